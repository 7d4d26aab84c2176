/*
 * Test harness that runs every test on one background STA thread, which takes actions one by one
 * from a blocking queue. Run queues a test, and that thread points the settings at a fresh file,
 * sets the language, starts the program on TestData.xml, shows the main form and hands the test
 * the form and its calendar list. Afterwards it disposes Answer's timers and all open forms, and
 * Run rethrows any failure on the caller's thread. The other helpers are called from inside tests
 * on that thread. They reach private fields and methods by reflection, pump messages until
 * conditions hold, and act as the user through the tree, rows, bar items and modal dialogs. With a
 * single thread, tests queued from several xUnit threads run one after another.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PELDEBEX.Client.Calendar.ListPanel;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.Client.Main;

namespace PELDEBEX.Client.Tests
{
    /// <summary>
    /// Runs each test on one UI thread with the program started on the tests' data, and acts as its user.
    /// </summary>
    public static class Ui
    {
        /// <summary>
        /// Every Run adds one action here; the single UI thread takes them in the order added.
        /// </summary>
        private static readonly BlockingCollection<Action> s_work = new BlockingCollection<Action>();
        /// <summary>
        /// Holds the timers made by Answer so that Run can dispose them after each test; the list
        /// itself is never cleared.
        /// </summary>
        private static readonly List<System.Windows.Forms.Timer> s_timers = new List<System.Windows.Forms.Timer>();

        static Ui()
        {
            // Marked as background so this thread does not keep the test process alive once the
            // tests end.
            Thread thread = new Thread(() =>
            {
                foreach (Action work in s_work.GetConsumingEnumerable())
                {
                    work();
                }
            }) { IsBackground = true };
            // WinForms and the clipboard need STA, and the apartment must be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        public static void Run(Action<FrmMain, CtrlCalendarList> test)
        {
            // Written on the UI thread and read here only after done is set, which orders the two.
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            s_work.Add(() =>
            {
                try
                {
                    // A fresh path with no file, so settings saved by one test are not read by the
                    // next.
                    Config.ItemList.ConfigFile = Path.GetTempFileName() + ".xml";
                    LanguageService.Language = "en";
                    Program.Start(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TestData.xml"));
                    using (FrmMain form = new FrmMain())
                    {
                        form.Show();
                        // The cast throws InvalidCastException if CalendarList holds another
                        // control type; the form is disposed whether the test returns or throws.
                        test(form, (CtrlCalendarList) form.CalendarList);
                    }
                }
                catch (Exception ex)
                {
                    error = ex;
                }
                finally
                {
                    // Runs even after a failure, so the next queued test starts with no running
                    // timer or open form; ToList copies OpenForms first so it is not enumerated
                    // while forms are disposed.
                    s_timers.ForEach(t => t.Dispose());
                    Application.OpenForms.Cast<Form>().ToList().ForEach(f => f.Dispose());
                    // Set last, so Run's wait ends only after the cleanup.
                    done.Set();
                }
            });
            done.Wait();
            if (error != null)
            {
                // Rethrows with the original stack trace kept; without an error Run simply
                // returns.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
        }

        /// <summary>Handles the UI's messages until the condition holds (10 s at most).</summary>
        public static void Pump(Func<bool> until)
        {
            // A timeout throws nothing, and the test's next assertion reports the failure instead;
            // a condition already true pumps nothing in the loop.
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!until() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
            // A further 50 ms lets messages posted by the work that made the condition true be
            // handled too.
            Pump(50);
        }

        public static void Pump(int milliseconds)
        {
            // Handles messages in 5 ms steps for the given time; zero or a negative value handles
            // none.
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(5);
            }
        }

        public static T Get<T>(object o, string name)
        {
            // Walks from the runtime type through its base types. A name no type declares ends in
            // a NullReferenceException once BaseType goes past object, and the cast to T needs the
            // exact type for value types such as bool.
            for (Type type = o.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
                if (field != null)
                {
                    return (T) field.GetValue(o);
                }
            }
        }

        public static void Call(object o, string method, params object[] args)
        {
            // The same walk as Get. A type with several overloads of that name makes GetMethod
            // throw AmbiguousMatchException, and exceptions from the method arrive wrapped in
            // TargetInvocationException.
            for (Type type = o.GetType(); ; type = type.BaseType)
            {
                MethodInfo info = type.GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance);
                if (info != null)
                {
                    info.Invoke(o, args);
                    return;
                }
            }
        }

        /// <summary>Clicks the bar item of the list named, in the context menu where the toolbar lacks it.</summary>
        public static void Click(CtrlCalendarList list, string item)
        {
            // links is the list object itself, so entries that ShowPopup adds show up in it
            // without reading the field again; if it is still empty, links[0] throws
            // ArgumentOutOfRangeException.
            List<ToolStripItem> links = Get<List<ToolStripItem>>(Get<BarItem>(list, item), "m_links");
            if (links.Count == 0)
            {
                Get<PopupMenu>(list, "popupMenu1").ShowPopup(new System.Drawing.Point(0, 0));
            }
            links[0].PerformClick();
            // Lets the work started by the click's handlers run before the test goes on.
            Pump(50);
        }

        public static BarItem Bar(CtrlCalendarList list, string item)
        {
            return Get<BarItem>(list, item);
        }

        /// <summary>Selects the entity's node in the tree and waits for its list.</summary>
        public static void Select(FrmMain form, string name)
        {
            // Single throws unless the form holds exactly one TreeView directly in its Controls.
            TreeView tree = form.Controls.OfType<TreeView>().Single();
            // First takes the first node with that text in parent-before-child order and throws if
            // there is none.
            tree.SelectedNode = Nodes(tree.Nodes).First(n => n.Text == name);
            Idle(form);
        }

        public static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Flattens the tree recursively, each node followed by all of its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        public static void Idle(FrmMain form)
        {
            // Waits while the list's private flag is true; a flag that is already false passes at
            // once, leaving only the trailing 50 ms pump.
            Pump(() => !Get<bool>(form.CalendarList, "_isBarEntityLevelChanging"));
        }

        /// <summary>The subjects of the list's rows, in their order.</summary>
        public static List<string> Rows(CtrlCalendarList list)
        {
            // The grid is read through the private m_grid field; a subject that is DBNull would
            // make the string cast throw InvalidCastException.
            return Get<DataGridView>(list.TreeList, "m_grid").Rows.Cast<DataGridViewRow>()
                .Select(r => (string) ((DataRowView) r.DataBoundItem)[ItemListCalendar.ColumnSubject]).ToList();
        }

        /// <summary>Selects and focuses the row of that subject.</summary>
        public static NewCalendarEventArgs Pick(CtrlCalendarList list, string subject)
        {
            // First throws if no row has that subject; the selection is cleared before focusing so
            // only the focused node is involved.
            NewCalendarEventArgs args = AllArgs(list).First(a => a.Calendar.Subject == subject);
            list.TreeList.Selection.Clear();
            list.TreeList.FocusedNode = list.TreeList.FindNodeByKeyID(args.UID);
            // Gives the list time to handle the focus change, such as updating its bar items.
            Pump(50);
            return args;
        }

        public static IEnumerable<NewCalendarEventArgs> AllArgs(CtrlCalendarList list)
        {
            // The values of the private m_args dictionary on the tree list.
            return Get<Dictionary<string, NewCalendarEventArgs>>(list.TreeList, "m_args").Values;
        }

        /// <summary>
        /// Answers the next modal dialogs by pressing these buttons, typing "Noted" into a text box first;
        /// returns the buttons each dialog had.
        /// </summary>
        public static List<string> Answer(params string[] presses)
        {
            // seen is returned at once and filled later, because a WinForms timer ticks only on
            // this thread while messages are pumped, including inside a modal dialog's own loop.
            List<string> seen = new List<string>();
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
            s_timers.Add(timer);
            timer.Tick += (o, e) =>
            {
                // For example, with Answer("Yes") and a dialog showing Yes and No, seen gets
                // "Yes/No", presses[0] is clicked, and the count of 1 equals the length of
                // presses, so the timer stops.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Collects the top-level controls and their direct children only; controls
                    // nested deeper are not searched.
                    List<Control> controls = dialog.Controls.Cast<Control>()
                        .SelectMany(c => new[] { c }.Concat(c.Controls.Cast<Control>())).ToList();
                    List<Button> buttons = controls.OfType<Button>().ToList();
                    controls.OfType<TextBox>().ToList().ForEach(t => t.Text = "Noted");
                    // The ampersand that marks a mnemonic is removed, so "&Yes" is matched as
                    // "Yes".
                    seen.Add(string.Join("/", buttons.Select(b => b.Text.Replace("&", ""))));
                    // First throws InvalidOperationException inside the tick if the dialog has no
                    // button with the expected text.
                    buttons.First(b => b.Text.Replace("&", "") == presses[seen.Count - 1]).PerformClick();
                    if (seen.Count == presses.Length)
                    {
                        // The stopped timer stays in s_timers and is disposed when Run ends.
                        timer.Stop();
                    }
                }
            };
            timer.Start();
            return seen;
        }
    }
}
