using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraBars;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Calendar.Item;
using PELDEBEX.Client.Calendar.ListPanel;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Synchronization.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using Xunit;
using static PELDEBEX.Client.Tests.Ui;

namespace PELDEBEX.Client.Tests
{
    /// <summary>One test a job, through the calendar list as the main form joins it.</summary>
    public class JobTests
    {
        private static readonly Guid Contact = new Guid("00000000-0000-0000-0000-000000000011");

        private static IClientImpl Server => ServerProvider.Server;

        private static bool Linked(NewCalendarEventArgs args, string entity)
        {
            return Server.ItemRelationDB.ListAll(ItemType.Calendar, args.ItemId)
                .Any(r => Server.GetEntityItem(new Entity(r.LeftType, r.LeftId)).Name == entity);
        }

        [Fact]
        public void ShowsTheEntitysCalendarsNewestFirstAndSelectsTheSelectingItem()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                Assert.Equal(new[] { "Foreign", "Plan", "Meeting", "Old" }, Rows(list));
                Select(form, "Company");
                Assert.Equal(new[] { "Company call" }, Rows(list));
                NewCalendarEventArgs call = AllArgs(list).Single();
                list.TreeList.Selection.Clear();
                list.PerformAction(ActionAppoitment.PerformAppoitment, form, new MultiEntityArgs(
                    new[] { list.TreeList.LoadingEntity }, null, EntityType.Company) { SelectingItem = call });
                Assert.Same(call, list.TreeList.FocusedArgs);
            });
        }

        [Fact]
        public void TheDatePopupNarrowsTheListAndKeepsTheChoice()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                Control browser = (Control) Get<IModule>(list, "_calendarModule");
                Call(browser.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>())
                    .First(c => c.Text == "Today"), "OnClick", EventArgs.Empty);
                Idle(form);
                Assert.Empty(Rows(list));
                Config.ItemList.ConfigFile = Config.ItemList.ConfigFile;
                Assert.Equal("Today", Config.ItemList.Calendar.DateValue.ToString());
                Assert.Equal("Today", Bar(list, "barButtonItemDate").Caption);
            });
        }

        [Fact]
        public void TheProjectLevelAddsTheAssociatedCompanysCalendars()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                Assert.Equal(BarItemVisibility.Always, Bar(list, "barSubItem1").Visibility);
                Click(list, "BarEntityLevelProject");
                Idle(form);
                Assert.Contains("Company call", Rows(list));
            });
        }

        [Fact]
        public void PreviewShowsTheFocusedCalendarsBody()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                Pick(list, "Meeting");
                Click(list, "BarToggleViewPreview");
                TextBox body = Get<Control>(list, "PanelPreview").Controls.OfType<CtrlCalendarPreview>().Single()
                    .Controls.OfType<TextBox>().Single();
                Pump(() => body.Text.Length > 0);
                Assert.StartsWith("Meeting body.", body.Text);
            });
        }

        [Fact]
        public void OpenByToolbarAndEnterShowsTheCalendarInAWindow()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                Pick(list, "Meeting");
                Click(list, "BarOpen");
                Call(list.TreeList, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Form[] windows = Application.OpenForms.Cast<Form>().Where(f => f.Text == "Meeting").ToArray();
                Assert.Equal(2, windows.Length);
                Assert.StartsWith("Meeting body.", windows[0].Controls[0].Controls.OfType<TextBox>().Single().Text);
            });
        }

        [Fact]
        public void DeleteAsksThenRemovesTheCalendarOrOnlyUnlinksItFromThePublicFolder()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                NewCalendarEventArgs meeting = Pick(list, "Meeting");
                Answer("Yes");
                Click(list, "BarDelete");
                Assert.DoesNotContain("Meeting", Rows(list));
                Assert.Empty(Server.ItemRelationDB.ListAll(ItemType.Calendar, meeting.ItemId));
                Assert.Throws<InvalidOperationException>(() => Server.CalendarDB.Read(meeting.ItemId, false));

                Pick(list, "Plan");
                Answer("No");
                Click(list, "BarDelete");
                Assert.Contains("Plan", Rows(list));

                Select(form, "Public");
                NewCalendarEventArgs party = Pick(list, "Party");
                Answer("Yes");
                Call(list.TreeList, "OnKeyDown", new KeyEventArgs(Keys.Delete));
                Assert.Empty(Rows(list));
                Assert.Empty(Server.ItemRelationDB.ListAll(ItemType.Calendar, party.ItemId));
                Assert.Equal("Party", Server.CalendarDB.Read(party.ItemId, false).Subject);
            });
        }

        [Theory]
        [InlineData("BarCopy")]
        [InlineData("BarCut")]
        public void PastingACopiedOrCutCalendarLinksItToTheOtherEntity(string command)
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                NewCalendarEventArgs meeting = Pick(list, "Meeting");
                Click(list, command);
                Select(form, "Company");
                Get<PopupMenu>(list, "popupMenu1").ShowPopup(new System.Drawing.Point(0, 0));
                Assert.Equal("Paste 1 appointment", Bar(list, "BarPaste").Caption);
                Click(list, "BarPaste");
                Assert.Contains("Meeting", Rows(list));
                Assert.True(Linked(meeting, "Company") && Linked(meeting, "Contact"));
            });
        }

        [Fact]
        public void DroppingOnAnEntityMovesTheCalendarsAndSkipsDuplicates()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                NewCalendarEventArgs meeting = Pick(list, "Meeting");
                NewCalendarEventArgs plan = list.TreeList.FindArgs("Array_00000000-0000-0000-0000-000000000024");
                TreeNode[] nodes = Nodes(form.Controls.OfType<TreeView>().Single().Nodes).ToArray();
                var seen = Answer("Yes", "OK");
                form.DropOn(nodes.First(n => n.Text == "Company"), new DragItem<NewCalendarEventArgs>(
                    new[] { meeting }, new Entity(EntityType.Contact, Contact), DragDropAction.Move, ItemType.Calendar));
                form.DropOn(nodes.First(n => n.Text == "Project"), new DragItem<NewCalendarEventArgs>(
                    new[] { plan }, new Entity(EntityType.Contact, Contact), DragDropAction.Move, ItemType.Calendar));
                Idle(form);
                Assert.Equal(new[] { "Yes/No", "OK" }, seen);
                Assert.True(Linked(meeting, "Company") && !Linked(meeting, "Contact"));
                Assert.True(Linked(plan, "Project") && Linked(plan, "Contact"));
                Assert.DoesNotContain("Meeting", Rows(list));
            });
        }

        [Fact]
        public void ACommentGivesTheRowTheCommentIconAfterAReloadToo()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                NewCalendarEventArgs meeting = Pick(list, "Meeting");
                Answer("OK");
                new CommentWorker(list.TreeList, Server.CalendarDB).Run(list.TreeList.SelectionArgs, true, true, form);
                Assert.NotEqual(Guid.Empty, list.TreeList.FindArgs(meeting.UID).CommentId);
                Select(form, "Company");
                Select(form, "Contact");
                Assert.NotEqual(Guid.Empty, list.TreeList.FindArgs(meeting.UID).CommentId);
            });
        }

        [Fact]
        public void TheListFollowsTheEventsOnTheDefaultModule()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                ModuleCore hub = ModuleInfoCollection.DefaultModule;
                NewCalendarEventArgs meeting = Pick(list, "Meeting");
                hub.RaiseSupportedEvent(CalendarEvent.EventCalendarRemove, this, meeting);
                Assert.DoesNotContain("Meeting", Rows(list));
                hub.RaiseSupportedEvent(CalendarEvent.EventCalendarUpdate, this,
                    new UpdateCalendarArgs(meeting, Server.CalendarDB.Read(meeting.ItemId, false)));
                Assert.Contains("Meeting", Rows(list));

                Guid callId = new Guid("00000000-0000-0000-0000-000000000023");
                Server.ItemRelationDB.Add(new ItemRelation(EntityType.Contact, Contact, ItemType.Calendar, callId, ItemDirection.None));
                hub.RaiseSupportedEvent(CalendarEvent.EventCalendarNew, this,
                    new NewCalendarEventArgs(Server.CalendarDB.Read(callId, false), true));
                Idle(form);
                Assert.Contains("Company call", Rows(list));

                NewCalendarEventArgs commented = new NewCalendarEventArgs(meeting.Calendar, true) { CommentId = Guid.NewGuid() };
                hub.RaiseSupportedEvent(ModuleEvent.ItemUpdated, this,
                    new ItemUpdatedEventArgs<NewCalendarEventArgs>(new[] { commented }, ItemUpdatedType.ImageIndex));
                Assert.Equal(commented.CommentId, list.TreeList.FindArgs(meeting.UID).CommentId);

                list.TreeList.ResetAll();
                SyncEventArgs sync = new SyncEventArgs(new ItemSyncRecord
                {
                    ItemType = ItemType.Calendar, ItemRelations = Server.ItemRelationDB.ListAll(ItemType.Calendar, callId)
                });
                hub.RaiseSupportedEvent(ModuleEvent.SyncItems, this, sync);
                Idle(form);
                Assert.Equal(5, Rows(list).Count);

                object query = Get<object>(list, "_queryCalendarParam");
                list.Dispose();
                hub.RaiseSupportedEvent(ModuleEvent.SyncItems, this, sync);
                Assert.Same(query, Get<object>(list, "_queryCalendarParam"));
            });
        }

        [Fact]
        public void ChangingTheLanguageChangesCaptionsAndColumnHeaders()
        {
            Run((form, list) =>
            {
                Select(form, "Contact");
                LanguageService.Language = "de";
                Pump(50);
                Assert.Equal("Öffnen", Bar(list, "BarOpen").Caption);
                Assert.Equal("Betreff", list.TreeList.Columns[ItemListCalendar.ColumnSubject].Caption);
                Assert.Equal(new[] { "Alle", "Heute", "Diese Woche", "Dieser Monat" }, ((Control) Get<IModule>(list,
                    "_calendarModule")).Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>()).Select(c => c.Text));
                list.Dispose();
                LanguageService.Language = "en";
                Assert.Equal("Öffnen", Bar(list, "BarOpen").Caption);
            });
        }
    }
}
