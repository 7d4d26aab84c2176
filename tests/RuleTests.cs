/*
 * xUnit tests that check the program's rules through the Ui helpers. Most tests pass a lambda to
 * Ui.Run, which runs it on one shared UI thread with the program started on the test data and the
 * main form shown. Inside that lambda a test selects tree nodes with Select, focuses rows with
 * Pick and answers dialogs with Answer. It then asserts on bar item visibility, rows, relations or
 * handler output. The date range, MultiEntityArgs and settings tests call their classes directly
 * on the test's own thread, with no form.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Calendar.ListPanel;
using PELDEBEX.Client.Config;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.Default.Types;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.DragDrop;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Xunit;
using static PELDEBEX.Client.Tests.Ui;

namespace PELDEBEX.Client.Tests
{
    /// <summary>The rules that the jobs rest on.</summary>
    public class RuleTests
    {
        /// <summary>
        /// Exactly one digit is appended to a last group of eleven zeros, so owner must be 0 to 9;
        /// any other value makes the Guid constructor throw a FormatException.
        /// </summary>
        private static OwnerItem Owned(int owner)
        {
            return new OwnerItem(ItemType.Calendar, new Guid("00000000-0000-0000-0000-00000000000" + owner));
        }

        /// <summary>
        /// Here ten zeros leave room for exactly two digits, so id must lie from 10 to 99; the
        /// type's name is passed as the third argument.
        /// </summary>
        private static EntityItem Item(EntityType type, int id)
        {
            return new EntityItem(type, new Guid("00000000-0000-0000-0000-0000000000" + id), type.ToString(), Guid.Empty);
        }

        /// <summary>
        /// Owned(1) and Owned(3) may delete while Owned(3) may not comment. The pair of owners 1
        /// and 2 may not delete, although owner 1 alone may, so with several owners the check does
        /// not pass on the first one that holds the right.
        /// </summary>
        [Fact]
        public void OwnersHaveEveryRightOthersOnlyTheirGrantsAndTheListHidesTheRest()
        {
            Run((form, list) =>
            {
                Assert.True(PermissionDB.IsAuthorized(Owned(1), AccessRight.Delete));
                Assert.True(PermissionDB.IsAuthorized(Owned(3), AccessRight.Delete));
                Assert.False(PermissionDB.IsAuthorized(Owned(3), AccessRight.Comment));
                Assert.False(PermissionDB.IsAuthorized(new IOwnerItem[] { Owned(1), Owned(2) }, AccessRight.Delete));
                Select(form, "Contact");
                Pick(list, "Foreign");
                // Visibility is read right after the 50 ms that Pick pumps, so the list has to
                // update its bar items from the focus change within that time.
                Assert.Equal(BarItemVisibility.Never, Bar(list, "BarDelete").Visibility);
                Assert.Equal(BarItemVisibility.Never, Bar(list, "BarCut").Visibility);
                Pick(list, "Meeting");
                Assert.Equal(BarItemVisibility.Always, Bar(list, "BarDelete").Visibility);
                Assert.Equal(BarItemVisibility.Never, Bar(list, "barChangeView").Visibility);
            });
        }

        [Fact]
        public void TheFacadeNamesWhatItPastesAndDropsThroughTheRegistrationOfTheAction()
        {
            Run((form, list) =>
            {
                Control control = new Control();
                string dropped = "";
                // Two drop handlers are registered for the same DragItem type on one control, one
                // with no action and one for DragDropAction.Move; each appends its own word to
                // dropped.
                Facade.AddSupportedDrop(control, typeof(DragItem<NewCalendarEventArgs>), 10, "item", "items",
                    (o, p) => DragDropEffects.Link, (o, p) => dropped += "plain ");
                Facade.AddSupportedDrop(control, typeof(DragItem<NewCalendarEventArgs>), DragDropAction.Move, 10,
                    "item", "items", (o, p) => DragDropEffects.Move, (o, p) => dropped += "move ");
                foreach (DragDropAction action in new[] { DragDropAction.Copy, DragDropAction.Move })
                {
                    DataObject data = new DataObject();
                    data.SetData(typeof(DragItem<NewCalendarEventArgs>), new DragItem<NewCalendarEventArgs>(
                        list.TreeList.SelectionArgs, null, action, ItemType.Calendar));
                    // The second argument keeps the data on the clipboard after the call;
                    // clipboard access needs the STA thread that Ui runs tests on.
                    Clipboard.SetDataObject(data, true);
                    // Both passes, Copy and Move, expect the plural name given at registration,
                    // with a count of 0.
                    Assert.Equal("Paste 0 items", Facade.GetPasteText(control, null));
                    Facade.DoDropAction(control, null, DragDropAction.Move);
                    Facade.DoDropAction(control, null);
                }
                // Of the four drop calls made over the two passes, exactly one run of each handler
                // is expected, the plain one first.
                Assert.Equal("plain move ", dropped);
                Clipboard.SetText("text");
                // Plain text matches no registered type, so no paste text is offered.
                Assert.Null(Facade.GetPasteText(control, null));
            });
        }

        [Fact]
        public void DateRangesRunFromTheirFirstLocalDayToJustBeforeTheNext()
        {
            DateTime today = DateTime.Today;
            DateRange range = new DateRange { Type = DateRangeType.Today };
            // Today runs from local midnight, converted to UTC, to one tick before the next local
            // midnight; Assert.Equal on DateTime compares ticks, not Kind.
            Assert.Equal(today.ToUniversalTime(), range.FromUtc);
            Assert.Equal(today.AddDays(1).ToUniversalTime().AddTicks(-1), range.ToUtc);
            range.Type = DateRangeType.ThisWeek;
            Assert.Equal(DayOfWeek.Monday, range.FromUtc.ToLocalTime().DayOfWeek);
            Assert.InRange(today.ToUniversalTime(), range.FromUtc, range.ToUtc);
            // Adding the tick back to ToUtc must give exactly seven days from the Monday start,
            // that is Monday 00:00 to the next Monday 00:00.
            Assert.Equal(TimeSpan.FromDays(7), range.ToUtc.AddTicks(1) - range.FromUtc);
            range.Type = DateRangeType.ThisMonth;
            Assert.Equal(new DateTime(today.Year, today.Month, 1), range.FromUtc.ToLocalTime());
            range.Type = DateRangeType.All;
            // All ends at DateTime.MaxValue and prints as the word All.
            Assert.Equal(DateTime.MaxValue, range.ToUtc);
            Assert.Equal("All", range.ToString());
            // A custom range keeps ToUtc exactly as given, with no tick taken off, and prints both
            // local short dates joined by " - ".
            range = new DateRange { Type = DateRangeType.Custom, FromUtc = today.ToUniversalTime(), ToUtc = today.AddDays(3).ToUniversalTime() };
            Assert.Equal(today.AddDays(3).ToUniversalTime(), range.ToUtc);
            Assert.Equal(today.ToShortDateString() + " - " + today.AddDays(3).ToShortDateString(), range.ToString());
        }

        [Fact]
        public void MultiEntityArgsAreEqualBySameEntitiesParentAndPanelButNotTheItemToSelect()
        {
            // Item builds new EntityItem objects on each call, so these comparisons go by content,
            // not by reference.
            MultiEntityArgs args = new MultiEntityArgs(new IEntityItem[] { Item(EntityType.Contact, 11) },
                Item(EntityType.Project, 13), EntityType.Contact) { SelectingItem = new NewCalendarEventArgs() };
            // args carries a SelectingItem and the compared object does not, yet they are equal,
            // so SelectingItem takes no part in Equals.
            Assert.True(args.Equals(new MultiEntityArgs(new IEntityItem[] { Item(EntityType.Contact, 11) },
                Item(EntityType.Project, 13), EntityType.Contact)));
            MultiEntityArgs noParent = new MultiEntityArgs(new IEntityItem[] { Item(EntityType.Contact, 11) }, null, EntityType.Contact);
            // noParent differs only in its parent, which Equals compares and EqualsEntities
            // ignores.
            Assert.False(args.Equals(noParent));
            Assert.True(args.EqualsEntities(noParent.Entities));
            // A list holding another entity, here a company, fails EqualsEntities.
            Assert.False(args.EqualsEntities(new IEntityItem[] { Item(EntityType.Company, 12) }));
        }

        [Fact]
        public void AFailedQueryIsReportedAndTheListQueriesAgainAfterIt()
        {
            Run((form, list) =>
            {
                Entity company = Item(EntityType.Company, 12).Entity;
                Guid missing = Guid.NewGuid();
                // The relation points from the company to a calendar id that no calendar has, so
                // the query for the company's list fails.
                ServerProvider.Server.ItemRelationDB.Add(new ItemRelation(company.EntityType, company.Id, ItemType.Calendar, missing, ItemDirection.None));
                // Answer must be set up before Select, because its timer ticks only while Select
                // pumps messages; seen then lists the buttons of each dialog.
                List<string> seen = Answer("OK");
                Select(form, "Company");
                // Exactly one dialog, having only an OK button, was shown for the failure.
                Assert.Equal(new[] { "OK" }, seen);
                ServerProvider.Server.RelationDB.Delete(company, ItemType.Calendar, new[] { missing });
                Select(form, "Process");
                // With the bad relation removed, selecting Process must run a new query and list
                // its calendars, so the list still queries after a failure.
                Assert.Equal(new[] { "Granted", "Meeting" }, Rows(list));
            });
        }

        [Fact]
        public void AQueryAskedForWhileOneRunsFollowsIt()
        {
            Run((form, list) =>
            {
                // Both selections are made with no message pumped in between, so the second is
                // asked for while the first can still be running; the rows expected belong to the
                // later node.
                TreeView tree = form.Controls.OfType<TreeView>().Single();
                tree.SelectedNode = tree.Nodes[0];
                tree.SelectedNode = tree.Nodes[1];
                Idle(form);
                Assert.Equal(new[] { "Company call" }, Rows(list));
            });
        }

        [Fact]
        public void ANewDownloadCancelsTheOneUnderWayAndEachCompletesOnTheListsThread()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                NewCalendarEventArgs[] meeting = { Pick(list, "Meeting") };
                // The first BeginRun below is the download expected to be cancelled by the second.
                PreviewWorker worker = new PreviewWorker(list.TreeList);
                List<(bool, bool)> completed = new List<(bool, bool)>();
                int chunks = 0;
                // Each completion records whether it succeeded and whether the list needed Invoke
                // at that moment, which is false only on the list's own thread.
                worker.WorkerCompleted += (o, ok, ret) => completed.Add((ok, list.InvokeRequired));
                worker.WorkerProgress += (o, done, total, file) => chunks++;
                worker.BeginRun(meeting, true, false, null);
                // This loop sleeps without pumping messages, so it ends only if WorkerProgress is
                // raised without waiting for the UI thread; it makes sure the first download is
                // under way before the second starts.
                while (chunks == 0)
                {
                    System.Threading.Thread.Sleep(1);
                }
                worker.BeginRun(meeting, false, false, null);
                Pump(() => completed.Count == 2);
                // The cancelled first run completes unsuccessfully and the second successfully,
                // both on the list's thread.
                Assert.Equal(new[] { (false, false), (true, false) }, completed);
            });
        }

        [Fact]
        public void MovingUnderAProcessParentKeepsTheProcessLink()
        {
            Run((form, list) =>
            {
                Select(form, "Process");
                NewCalendarEventArgs[] granted = { Pick(list, "Granted") };
                EntityItem process = Item(EntityType.Process, 14);
                // Answers a dialog expected during the move by pressing Yes.
                Answer("Yes");
                new MoveWorker(list.TreeList).Run(new MoveEventArgs<DragItem<NewCalendarEventArgs>, NewCalendarEventArgs>(
                    DragDropAction.Move, new DragItem<NewCalendarEventArgs>(granted, process.Entity, DragDropAction.Move,
                        ItemType.Calendar), granted, Item(EntityType.Company, 12), process), true, true, form);
                // After the move the calendar's relations, in the order ListAll returns them, must
                // come from a process and then a company, so the process link stays beside the
                // company one.
                Assert.Equal(new[] { "Process", "Company" }, ServerProvider.Server.ItemRelationDB
                    .ListAll(ItemType.Calendar, granted[0].ItemId).Select(r => r.LeftType.ToString()));
            });
        }

        [Fact]
        public void SettingsAreSavedAndReadBack()
        {
            // GetTempFileName creates an empty .tmp file; appending .xml gives a different path
            // with no file yet. This test changes ItemList's static settings on its own thread,
            // without Ui.Run.
            ItemList.ConfigFile = Path.GetTempFileName() + ".xml";
            ItemList.Calendar.SetEntityLevel(EntityType.Contact, EntityLevel.ProjectCalendar);
            ItemList.Calendar.DateValue = new DateRange { Type = DateRangeType.Custom, FromUtc = new DateTime(2026, 1, 2) };
            ItemList.Calendar.ShowPreview = true;
            ItemList.InstanceOf().SaveConfig();
            // Running the ConfigFile setter again with the saved path is how the test asks for the
            // settings to be read back from the file.
            ItemList.ConfigFile = ItemList.ConfigFile;
            Assert.Equal(EntityLevel.ProjectCalendar, ItemList.Calendar.GetEntityLevel(EntityType.Contact));
            // Company's level was never set and reads back as OwnerCalendar.
            Assert.Equal(EntityLevel.OwnerCalendar, ItemList.Calendar.GetEntityLevel(EntityType.Company));
            Assert.Equal(new DateTime(2026, 1, 2), ItemList.Calendar.DateValue.FromUtc);
            Assert.True(ItemList.Calendar.ShowPreview);
        }
    }
}
