/*
 * Displays one calendar's subject, local start and end times, location and the text of its body
 * file, driven by named actions. Load and unload fill or clear this control, and the view action
 * opens a new copy of the control in its own window, owned by the main form.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Base;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.Calendar.Editor.EventArgs;

namespace PELDEBEX.Client.Calendar.Item
{
    /// <summary>
    /// Shows a calendar's subject, times, location and body, and opens calendars in a window.
    /// </summary>
    [Module(ModuleName.ModuleNameCalendarPreview, AllowMultipleInstances = true)]
    public class CtrlCalendarPreview : BaseUserControl
    {
        private readonly Label _header = new Label { Dock = DockStyle.Top, Height = 48 };
        private readonly TextBox _body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };

        public CtrlCalendarPreview()
        {
            // The Fill body is added before the Top header because WinForms docks the last-added
            // control first. In the other order the body would take the whole area and lie under
            // the header.
            Controls.Add(_body);
            Controls.Add(_header);
            RegisterHandlers();
        }

        public override void RegisterHandlers()
        {
            // The load handler reads e as NewCalendarEventArgs, and unload passes two nulls so
            // Show blanks both the header and the body.
            AddSupportedAction("preview/load", (a, d, e) => Show(((NewCalendarEventArgs) e).Calendar,
                ((NewCalendarEventArgs) e).BinaryFilePath), false);
            AddSupportedAction("preview/unload", (a, d, e) => Show(null, null), false);
            AddSupportedAction(ActionName.VIEW_APPOINTMENT, OnViewAppointment, false);
        }

        private System.EventArgs OnViewAppointment(string action, object data, System.EventArgs e)
        {
            ViewAppointmentArgs args = (ViewAppointmentArgs) e;
            CtrlCalendarPreview view = new CtrlCalendarPreview { Dock = DockStyle.Fill };
            view.Show(args.Calendar, args.Path);
            Form form = new Form { Text = args.Calendar.Subject, Size = new Size(480, 360) };
            form.Controls.Add(view);
            form.Show(Global.Global.FrmMain);
            return null;
        }

        private System.EventArgs Show(ServerCluster.Calendar.Calendar calendar, string path)
        {
            _header.Text = calendar == null
                ? string.Empty
                : calendar.Subject + "\n" + calendar.StartTime.ToLocalTime() + " - " + calendar.EndTime.ToLocalTime() +
                  "\n" + calendar.Location;
            // A null path or a missing file leaves the body empty instead of failing.
            _body.Text = path != null && File.Exists(path) ? File.ReadAllText(path) : string.Empty;
            return null;
        }
    }
}
