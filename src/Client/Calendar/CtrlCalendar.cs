/*
 * Shows a month calendar under a strip of preset range links. Picking a preset or selecting days
 * raises DateChanged with a DateRange, then DateBrowserUnload. The preset links exist only after
 * the DateBrowserLoad action runs, and each language change relabels them. The batch action links
 * calendars to an entity on the server and announces each one through the default module.
 */
using System.Linq;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Base;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.DateBrowser.EventArgs;
using PELDEBEX.Client.Framework.Default.Types;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Calendar
{
    /// <summary>
    /// The calendar module: a date browser offering date ranges, and the linking of calendars to an entity.
    /// </summary>
    [Module(ModuleName.ModuleNameCalendar, AllowMultipleInstances = true)]
    public class CtrlCalendar : BaseUserControl
    {
        private readonly FlowLayoutPanel _ranges = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 60 };
        /// <summary>
        /// 366 lets a selection span a full leap year.
        /// </summary>
        private readonly MonthCalendar _month = new MonthCalendar { Dock = DockStyle.Fill, MaxSelectionCount = 366 };

        public CtrlCalendar()
        {
            // The Fill control is added before the Top panel, so the panel takes its strip first
            // and the calendar fills the rest.
            Controls.Add(_month);
            Controls.Add(_ranges);
            // A selection from the 3rd to the 5th becomes the 3rd at 00:00 through the 5th at
            // 23:59:59.9999999 local time, converted to UTC, so the last day is covered in full.
            _month.DateSelected += (o, e) => Choose(new DateRange
            {
                Type = DateRangeType.Custom,
                FromUtc = e.Start.Date.ToUniversalTime(),
                ToUtc = e.End.Date.AddDays(1).AddTicks(-1).ToUniversalTime()
            });
            RegisterHandlers();
            LanguageService.LanguageChanged += (o, l) =>
            {
                foreach (Control link in _ranges.Controls)
                {
                    // Tag holds the DateRangeType set in OnDateBrowserLoad, so its name is the
                    // language key; before any load there are no links to relabel.
                    link.Text = LanguageService.GetString(link.Tag.ToString());
                }
            };
        }

        public override void RegisterHandlers()
        {
            AddSupportedAction(DateActionType.DateBrowserLoad, OnDateBrowserLoad, false);
            AddSupportedAction(ActionAppoitment.PerformAppoitmentBatch, OnPerformAppoitmentBatch, false);
        }

        private System.EventArgs OnDateBrowserLoad(string action, object data, System.EventArgs e)
        {
            // Clearing first keeps repeated loads from stacking duplicate links.
            _ranges.Controls.Clear();
            foreach (DateRangeType type in new[] { DateRangeType.All, DateRangeType.Today, DateRangeType.ThisWeek, DateRangeType.ThisMonth })
            {
                LinkLabel link = new LinkLabel { Text = LanguageService.GetString(type.ToString()), AutoSize = true, Tag = type };
                // Each link captures its own type. The DateRange carries only that type, so its
                // bounds are worked out from the clock when read.
                link.Click += (o, t) => Choose(new DateRange { Type = type });
                _ranges.Controls.Add(link);
            }
            return null;
        }

        private void Choose(DateRange range)
        {
            RaiseSupportedEvent(DateEvent.DateChanged, this, new DateChangedEventArgs(range));
            // The unload is raised after DateChanged, so listeners get the new range before the
            // browser closes.
            RaiseSupportedEvent(DateActionType.DateBrowserUnload, this, System.EventArgs.Empty);
        }

        /// <summary>Links each calendar to the entity where not yet linked, then raises EventCalendarUpdate for it.</summary>
        private System.EventArgs OnPerformAppoitmentBatch(string action, object data, System.EventArgs e)
        {
            // The cast throws if the arguments are of another type.
            AssociateEventArgs args = (AssociateEventArgs) e;
            ICalendarDB calendarDB = ServerProvider.Server.CalendarDB;
            foreach (NewCalendarEventArgs item in args.Items)
            {
                IItemRelationDB relationDB = ServerProvider.Server.ItemRelationDB;
                // An entity already linked by the same type and id gets no second link, but the
                // update event below is still raised.
                if (!relationDB.ListAll(ItemType.Calendar, item.ItemId).Any(r => r.LeftType == args.EntityType && r.LeftId == args.Entity.Id))
                {
                    relationDB.Add(new ItemRelation(args.EntityType, args.Entity.Id, ItemType.Calendar, item.ItemId,
                        item.ItemDirection));
                }
                // The calendar is read without its file, and the event goes to the default module
                // rather than to this control's listeners.
                ModuleInfoCollection.DefaultModule.RaiseSupportedEvent(CalendarEvent.EventCalendarUpdate, this,
                    new UpdateCalendarArgs(item, calendarDB.Read(item.ItemId, false)));
            }
            return null;
        }
    }
}
