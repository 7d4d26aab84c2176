/*
 * Shows the calendar items related to one selected entity in a tree list, with an optional preview
 * pane, a date-range dropdown and a choice between owner-level and project-level scope. A module
 * action stores the target in _msgInfo. UpdateView then builds a QueryParam from it, and a
 * QueryWorker fills the tree. When a query completes, its parameter is compared with the latest
 * one and the query is rerun on a mismatch, so only the newest request settles. Framework events
 * for new, updated, removed, synced and changed items either patch single rows or reload the list,
 * whenever their item relations point at the first entity in _msgInfo. The toolbar, context menu,
 * keys and drag-drop route open, delete, copy, cut, paste and comment to worker objects, and
 * button visibility follows the selection and its permissions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlTypes;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;

using DragCopyWorkers;

using Microsoft.Extensions.Logging;

using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Attributes;
using PELDEBEX.Client.Framework.Base;
using PELDEBEX.Client.Framework.Business;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.DateBrowser.EventArgs;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.Client.Framework.Default.Types;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Framework.Synchronization.EventArgs;
using PELDEBEX.Client.Icon;
using PELDEBEX.Client.Language;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.FormLibrary;
using PELDEBEX.ServerCluster.Calendar;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.License;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;
using PELDEBEX.Utils.Common;

namespace PELDEBEX.Client.Calendar.ListPanel
{
    /// <summary>
    /// Registers the control as a module that may be created more than once. Each instance holds
    /// its own query state, preview module and date browser module.
    /// </summary>
    [Module("Calendar.ListPanel.Modules.CtrlCalendarList", AllowMultipleInstances = true)]
    public sealed class CtrlCalendarList : BaseUserControl, ITreeListHost<NewCalendarEventArgs>
    {
        /// <summary>
        /// Setting the level keeps the two check items mutually exclusive and copies the chosen
        /// item's caption and image onto the parent submenu, so the toolbar shows the active level
        /// without being opened. A value other than the two known levels only stores the field and
        /// leaves the menu untouched.
        /// </summary>
        private EntityLevel EntityLevel
        {
            get => _entityLevel;
            set
            {
                _entityLevel = value;
                if (_entityLevel == EntityLevel.OwnerCalendar)
                {
                    BarEntityLevelType.Checked = true;
                    BarEntityLevelProject.Checked = false;
                    
                    // Mirrors the checked item on the submenu button itself.
                    barSubItem1.Caption = BarEntityLevelType.Caption;
                    barSubItem1.ImageIndex = BarEntityLevelType.ImageIndex;
                    
                }
                else if (_entityLevel == EntityLevel.ProjectCalendar)
                {
                    BarEntityLevelType.Checked = false;
                    BarEntityLevelProject.Checked = true;
                    
                    barSubItem1.Caption = BarEntityLevelProject.Caption;
                    barSubItem1.ImageIndex = BarEntityLevelProject.ImageIndex;
                }
            }
        }

        /// <summary>
        /// The order matters. InitializeComponent creates the bars and tree that InitComponent
        /// configures. InitComponent creates _calendarModule, which RegisterHandlers then
        /// subscribes to.
        /// </summary>
        public CtrlCalendarList()
        {
            // The server proxy is captured once; the query, cut, copy, comment and relation
            // lookups all use this instance.
            _server = Access.Proxy.ServerProvider.Server;
            // Seeds the day-rollover check in OnTimer, so the first automatic refresh waits until
            // the day changes.
            _timePreviousUpdate = DateTime.UtcNow;

            InitializeComponent();

            // Add your initialization code here.
            InitComponent();
            RegisterControlHandlers();
            // Must follow InitComponent, because two of the subscriptions go to _calendarModule,
            // which is created there.
            RegisterHandlers();
            // Registers this control as a drop target for dragged calendar items.
            InitDD();
        }

        /// <summary>
        /// Wires icons, the context menu, the embedded date browser, localized captions and the
        /// saved preview state. It runs inside SuspendLayout so these changes are laid out once.
        /// </summary>
        private void InitComponent()
        {
            SuspendLayout();

            BarManager.Images = ControlIconList.ImageList;
            BarOpen.ImageIndex = ControlIconList.Open;
            BarDelete.ImageIndex = ControlIconList.Remove;
            BarCopy.ImageIndex = ControlIconList.Copy;
            BarCut.ImageIndex = ControlIconList.Cut;
            BarPaste.ImageIndex = ControlIconList.Paste;

            _iconCalendar = ControlIconList.Calendar;
            _iconMeetingList = ControlIconList.MeetingList;
            _iconAppointmentList = ControlIconList.AppointmentList;
            _iconMeetingCommentList = ControlIconList.MeetingComment;
            _iconCalendarCommentList = ControlIconList.CalendarComment;

            barChangeView.ImageIndex = ControlIconList.Comment;
            barButtonItemDate.ImageIndex = ControlIconList.Date;
            BarToggleViewPreview.ImageIndex = ControlIconList.MoveDown;


            
            barSubItem1.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            BarEntityLevelType.ImageIndex = ControlIconList.Minus;
            BarEntityLevelProject.ImageIndex = ControlIconList.Plus;

            
            TreeList.EnableKeyEvents = true;
            TreeList.CurrentItemType = ItemType.Calendar;

            // Right-clicking the tree opens popupMenu1, whose items are the same bar items as the
            // toolbar. The two therefore share visibility and handlers.
            BarManager.SetPopupContextMenu(TreeList, popupMenu1);
            
            // Creates the date browser module that this control owns. OnDateChangeCalendar ignores
            // date events whose sender is not this exact instance.
            _calendarModule =
                Framework.ModuleInfoCollection.InstanceOf()[ModuleName.ModuleNameCalendar]
                    .CreateModule(this);

            // Places the date browser's UI inside the dropdown container shown by
            // barButtonItemDate.
            _calendarModule.ShowUI(false, PopupBarCalendarDate, true);
            _calendarModule.PerformAction(DateActionType.DateBrowserLoad, this, new DateLoadEventArgs(true));

            BarToggleViewPreview.PaintStyle = BarItemPaintStyle.CaptionGlyph;

            InitLanguage();
            ResumeLayout(false);

            PanelPreview.Visible = false;
            _splitter.Visible = false;

            // A custom range prints its own text. Any other range type's string form is used as a
            // resource key and translated. This runs after InitLanguage, so it replaces the
            // generic date caption set there.
            barButtonItemDate.Caption = Config.ItemList.Calendar.DateValue.Type == DateRangeType.Custom
                ? Config.ItemList.Calendar.DateValue.ToString()
                : LanguageService.GetString(Config.ItemList.Calendar.DateValue.ToString());

            // Captured on the UI thread, so that QueryWorkerCompleted can restart a query on this
            // thread from whatever thread the worker completes on.
            _scheduler = TaskScheduler.FromCurrentSynchronizationContext();
            
            // Restores the saved preview state. The handler is called by hand because DownChanged
            // is only subscribed later, in RegisterControlHandlers.
            BarToggleViewPreview.Down = Config.ItemList.Calendar.ShowPreview;
            BarToggleViewPreview_DownChanged(null, null);
        }

        private void RegisterControlHandlers()
        {
            TreeList.AsyncSelectionChanged += TreeList_SelectionChanged;
            TreeList.CustomDrawColumnHeader += TreeList_CustomDrawColumnHeader;
            TreeList.KeyOpen += TreeList_KeyOpen;
            TreeList.KeyDelete += TreeList_KeyDelete;

            TreeList.DragDrop += TreeList_DragDrop;
            TreeList.DragOver += TreeList_DragOver;
            TreeList.DragLeave += TreeList_DragLeave;

            TreeList.AsyncFocusedNodeChanged += FocusedArgChanged;

            BarOpen.ItemClick += BarDoAction_ItemClick;
            BarDelete.ItemClick += BarDoAction_ItemClick;
            BarCopy.ItemClick += BarDoAction_ItemClick;
            BarCut.ItemClick += BarDoAction_ItemClick;
            BarPaste.ItemClick += BarDoAction_ItemClick;
            barChangeView.ItemClick += BarDoAction_ItemClick;
            

            BarEntityLevelType.ItemClick += BarEntityLevel_ItemClick;
            BarEntityLevelProject.ItemClick += BarEntityLevel_ItemClick;

            _previewTimer.Tick += OnTimer;

            BarToggleViewPreview.DownChanged += BarToggleViewPreview_DownChanged;
            SizeChanged += CtrlCalendarList_SizeChanged;

            popupMenu1.BeforePopup += popupMenu1_BeforePopup;

            LanguageService.LanguageChanged += Language_Changed;
        }

        /// <summary>
        /// Caps the preview pane at 40% of the client width while the preview is shown and the main
        /// form is not minimized. Example: with a client width of 1000 and a pane width of 500, the
        /// pane is cut to 400; a pane of 300 is left alone.
        /// </summary>
        private void CtrlCalendarList_SizeChanged(object sender, EventArgs e)
        {
            if (Global.Global.FrmMain?.WindowState != FormWindowState.Minimized &&
                BarToggleViewPreview.Down)
            {
                if (PanelPreview.Width > ClientSize.Width*0.4)
                {
                    PanelPreview.Width = (int) (ClientSize.Width*0.4);
                }
            }
        }
        /// <summary>
        /// Persists the toggle state, then shows or hides the preview pane and splitter. The
        /// preview module is created lazily on the first show and kept afterwards, so hiding only
        /// hides the panel. The flag prevents the method from re-entering itself while it runs.
        /// </summary>
        private void BarToggleViewPreview_DownChanged(object sender, ItemClickEventArgs e)
        {
            if (_isBarToggleViewPreviewChanging) return;
            _isBarToggleViewPreviewChanging = true;
            SuspendLayout();
            try
            {
                Config.ItemList.Calendar.ShowPreview = BarToggleViewPreview.Down;
                Config.ItemList.InstanceOf().SaveConfig();
                if (BarToggleViewPreview.Down)
                {
                    if (_previewModule == null)
                    {
                        // Created only once per control and docked to fill PanelPreview. Later
                        // toggles reuse this instance.
                        _previewModule =
                            Framework.ModuleInfoCollection.InstanceOf()[
                                ModuleName.ModuleNameCalendarPreview].CreateModule(this, true);
                        _previewModule.InstanceId = "PREVIEW_IN_CALENDAR_LIST";
                        UserControl u = (UserControl) _previewModule;
                        u.Dock = DockStyle.Fill;
                        PanelPreview.Controls.Add(u);
                    }
                    _splitter.Visible = true;
                    PanelPreview.Visible = true;
                    // WinForms docks controls from the back of the z-order to the front. The
                    // Fill-docked tree must be frontmost so it takes only the space left beside
                    // the right-docked panel and splitter.
                    TreeList.BringToFront();
                }
                else
                {
                    if (_previewModule != null)
                    {
                        _splitter.Visible = false;
                        PanelPreview.Visible = false;
                    }
                }
                // Runs in both branches, so the focused item's preview is requested as soon as the
                // pane appears.
                Preview();
            }
            finally
            {
                ResumeLayout(true);
                // Cleared in finally so an exception does not leave the toggle blocked for good.
                _isBarToggleViewPreviewChanging = false;
            }
        }

        /// <summary>
        /// Logs the newly focused item's binary path (or its absence) and requests a preview for
        /// it.
        /// </summary>
        private void FocusedArgChanged(object sender, FocusedNodeChangedEventArgs e)
        {
            NewCalendarEventArgs focusedArgs = TreeList.FocusedArgs;
            if (focusedArgs == null)
            {
                _log.LogDebug("NewCalendarArgs is null");
            }
            else
            {
                _log.LogDebug("The binary file path for new calendar is {P}", focusedArgs.BinaryFilePath);
            }

            Preview();
        }

        /// <summary>
        /// Starts a background load of the focused item for the preview pane; the result arrives in
        /// PreviewComplete. Without a focused item nothing happens and the current preview stays. A
        /// worker is created only when none exists; PreviewComplete clears the field, so the next
        /// call builds a fresh one.
        /// </summary>
        private void Preview()
        {
            if (TreeList.FocusedArgs == null)
            {
                return;
            }

            
            var arg = TreeList.FocusedArgs;
            // Remembers the item being previewed, for the log line in PreviewArgChanged.
            curPreviewArgs = arg;

            if (_previewWorker is null)
            {
                _previewWorker = new PreviewWorker(TreeList);
                _previewWorker.WorkerCompleted += PreviewComplete;
                _previewWorker.WorkerException += PreviewException;
                _previewWorker.WorkerProgress += PreviewProgress;
            }

            try
            {
                // Passes a one-element list. Exceptions thrown while starting the run are caught
                // below; failures during the run are reported through PreviewException instead.
                _previewWorker.BeginRun(new List<NewCalendarEventArgs> {arg}, false, false, null);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Loading calendar preview");

                PELDEBEXMessageBox.Show(
                    LanguageService.GetString(ResourceNo.WorkerExceptionCanNotDo,
                        LanguageService.GetString(ResourceNo.EntityDisplayName).ToLower()),
                    LanguageService.GetString(ResourceNo.ErrorMessageBoxText), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        private void PreviewProgress(object sender, long current, long total, string m)
        {
        }

        /// <summary>
        /// Reports a failed preview load with the exception text, using this control as the owner
        /// of the message box.
        /// </summary>
        private void PreviewException(object sender, Exception exception)
        {
            string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
            PELDEBEXMessageBox.Show(this, exception.Message, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Worker callback. It clears _previewWorker first, so any later Preview call creates a new
        /// worker. When called off the UI thread, it posts the rest asynchronously with
        /// BeginInvoke, reusing a cached delegate instead of allocating one per call.
        /// </summary>
        private void PreviewComplete(object sender, bool ifSuccessful,
            IList<NewCalendarEventArgs> ret)
        {
            _previewWorker = null;
            if (InvokeRequired)
            {
                if (_previewCompleteDelegate == null)
                {
                    _previewCompleteDelegate = PreviewComplete;
                }

                BeginInvoke(_previewCompleteDelegate, ifSuccessful, ret);
            }
            else
            {
                PreviewComplete(ifSuccessful, ret);
            }
        }

        /// <summary>
        /// Runs on the UI thread. A failed run changes nothing. An empty result unloads the
        /// preview; otherwise only the first returned item is loaded. Example: ret with 0 items
        /// leads to PreviewArgChanged(null) and then "preview/unload".
        /// </summary>
        private void PreviewComplete(bool ifSuccessful, IList<NewCalendarEventArgs> ret)
        {
            if (!ifSuccessful)
            {
                return;
            }

            PreviewArgChanged(ret.Count == 0 ? null : ret[0]);
        }

        /// <summary>
        /// Sends either "preview/load" with the item or "preview/unload" to the preview module,
        /// addressed by module name rather than through the _previewModule reference.
        /// </summary>
        private void PreviewArgChanged(NewCalendarEventArgs args)
        {
            if (args != null)
            {
                _log.LogDebug("Calling preview/load with {P}", curPreviewArgs.BinaryFilePath);
                Actions.PerformAction(ModuleName.ModuleNameCalendarPreview, "preview/load", this,
                    args);
            }
            else
            {
                _log.LogDebug("Preview args is null, unload");
                Actions.PerformAction(ModuleName.ModuleNameCalendarPreview, "preview/unload", this,
                    null);
            }
        }

        #region ModuleHandler

        /// <summary>
        /// Subscribes two actions on this module, five item events on the shared default module and
        /// two date events on this control's own date browser. DisposeModule removes the five
        /// default-module events.
        /// </summary>
        public override void RegisterHandlers()
        {
            AddSupportedAction(ActionAppoitment.PerformAppoitment, OnDoActionPerformCalendar, false);
            AddSupportedAction(ActionAppoitment.PerformAppoitmentBatch, OnDoActionPerformCalendarBatch, false);
            Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(CalendarEvent.EventCalendarNew, OnAddNewCalendar, false);
            Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(CalendarEvent.EventCalendarUpdate, OnUpdateCalendar, false);
            Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(CalendarEvent.EventCalendarRemove, OnRemoveCalendar, false);
            Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(ModuleEvent.ItemUpdated, OnItemsUpdated, false);
            Framework.ModuleInfoCollection.DefaultModule.AddSupportedEvent(ModuleEvent.SyncItems, OnCalendarSync, false);
            _calendarModule.AddSupportedEvent(DateEvent.DateChanged, OnDateChangeCalendar, false);
            _calendarModule.AddSupportedEvent(DateActionType.DateBrowserUnload, OnCalendarUnload, false);
        }

        /// <summary>
        /// Created in InitializeComponent; this control acts as its host, supplying the table
        /// schema, the rows and the column setup.
        /// </summary>
        public CtrlBaseTreeList<NewCalendarEventArgs> TreeList { get; private set; }

        #region ITreeListHost<NewCalendarEventArgs> Members

        /// <summary>
        /// No per-load setup is needed before rows are built.
        /// </summary>
        public void InitArgs()
        {
        }

        public void AfterInit()
        {
        }

        /// <summary>
        /// Fills one tree row from an item. The icon is chosen from two attributes: meetings versus
        /// other calendar types, and whether a comment is attached (non-empty CommentId). Example:
        /// a meeting with an empty CommentId gets _iconMeetingList, and any non-meeting with a
        /// comment gets _iconCalendarCommentList. Every item is accepted, since the method always
        /// returns true.
        /// </summary>
        public bool GetDataRow(NewCalendarEventArgs args, DataRow row)
        {
            row[ItemListCalendar.ColumnUID] = args.UID;
            row[ItemListCalendar.ColumnParent] = args.ParentID;
            row[ItemListCalendar.ColumnImage] = args.ImageIndex;
            int imgIndex;
            if (args.Calendar.CalendarType == CalendarType.Meeting)
            {
                imgIndex = args.CommentId != Guid.Empty ? _iconMeetingCommentList : _iconMeetingList;
            }
            else
            {
                imgIndex = args.CommentId != Guid.Empty ? _iconCalendarCommentList : _iconAppointmentList;
            }

            // Stores the Image itself, matching the Image-typed column declared in GetDataTable.
            row[ItemListCalendar.ColumnIcon] = ControlIconList.ImageList.Images[imgIndex];
            row[ItemListCalendar.ColumnSubject] = args.Calendar.Subject;
            // Times are shown in local time. ToLocalTime treats a DateTime of Unspecified kind as
            // UTC.
            row[ItemListCalendar.ColumnTimeStart] = args.Calendar.StartTime.ToLocalTime();
            row[ItemListCalendar.ColumnTimeEnd] = args.Calendar.EndTime.ToLocalTime();
            row[ItemListCalendar.ColumnLocation] = args.Calendar.Location;

            // Resolves the category id to its display name; an unknown id yields an empty cell.
            row[ItemListCalendar.ColumnVisualLabel] = GetVisualLabel(args.Calendar.VisualLabelId);

            return true;
        }

        /// <summary>
        /// Maps a category id to its name, using the category list read once from the server and
        /// cached for the life of the control. If no category matches, or anything throws, the
        /// result is an empty string. When the read itself fails, the cache stays null, so the next
        /// call tries again.
        /// </summary>
        private string GetVisualLabel(Guid visualLabelId)
        {
            string strVisualCategory = string.Empty;
            try
            {
                if (_visualLabelList is null)
                {
                    _visualLabelList = Access.Proxy.ServerProvider.Server.CalendarCategoryDB.ReadAll();
                }
                foreach (CalendarCategory item in _visualLabelList)
                {
                    if (item.Id == visualLabelId)
                    {
                        strVisualCategory = item.Name;
                        break;
                    }
                }
            }
            catch
            {
            }

            return strVisualCategory;
        }

        /// <summary>
        /// Builds the row schema that GetDataRow fills by column name. UID is the primary key, so
        /// adding a second row with the same UID breaks the table's key constraint.
        /// </summary>
        public DataTable GetDataTable()
        {
            DataTable tbl = new DataTable(ItemListCalendar.CalendarDataBaseTable);
            // The array initializer adds the UID column and captures it as the key column in one
            // step.
            DataColumn[] primaryKeyCols =
            {
                tbl.Columns.Add(ItemListCalendar.ColumnUID, typeof (string)),
            };
            tbl.PrimaryKey = primaryKeyCols;
            tbl.Columns.Add(ItemListCalendar.ColumnParent, typeof (string));
            tbl.Columns.Add(ItemListCalendar.ColumnImage, typeof (int));

            tbl.Columns.Add(ItemListCalendar.ColumnIcon, typeof (Image));
            tbl.Columns.Add(ItemListCalendar.ColumnSubject, typeof (string));
            tbl.Columns.Add(ItemListCalendar.ColumnTimeStart, typeof (DateTime));
            tbl.Columns.Add(ItemListCalendar.ColumnTimeEnd, typeof (DateTime));
            tbl.Columns.Add(ItemListCalendar.ColumnLocation, typeof (string));
            tbl.Columns.Add(ItemListCalendar.ColumnVisualLabel, typeof (string));
            return tbl;
        }

        /// <summary>
        /// Sets the icon column to a fixed, 20-pixel, read-only picture cell that cannot be sorted,
        /// moved or resized, and gives both time columns a short date format. ChangeLanguage
        /// assigns localized captions to the subject, time, location and label columns, so
        /// whichever of the two runs last decides those captions.
        /// </summary>
        public void CustomizeColumns()
        {
            RepositoryItemPictureEdit picture = new RepositoryItemPictureEdit();
            picture.BorderStyle = BorderStyles.NoBorder;
            picture.SizeMode = PictureSizeMode.Clip;
            picture.Name = @"pictureIcon";

            TreeList.Columns[ItemListCalendar.ColumnIcon].ColumnEdit = picture;
            TreeList.Columns[ItemListCalendar.ColumnIcon].Caption = @"◙";
            TreeList.Columns[ItemListCalendar.ColumnIcon].Width = 20;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowEdit = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowFocus = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowMove = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowMoveToCustomizationForm = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowSize = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.AllowSort = false;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.FixedWidth = true;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.ReadOnly = true;
            TreeList.Columns[ItemListCalendar.ColumnIcon].OptionsColumn.ShowInCustomizationForm = false;

            TreeList.Columns[ItemListCalendar.ColumnSubject].Caption = ItemListCalendar.ColumnSubject;
            TreeList.Columns[ItemListCalendar.ColumnSubject].Width = 200;
            TreeList.Columns[ItemListCalendar.ColumnTimeStart].Caption = @"◑";
            TreeList.Columns[ItemListCalendar.ColumnTimeStart].Format.FormatType = FormatType.DateTime;
            // "d" is the short date pattern, so the time of day is not shown in the start and end
            // columns.
            TreeList.Columns[ItemListCalendar.ColumnTimeStart].Format.FormatString = @"d";
            TreeList.Columns[ItemListCalendar.ColumnTimeEnd].Caption = @"◐";
            TreeList.Columns[ItemListCalendar.ColumnTimeEnd].Format.FormatType = FormatType.DateTime;
            TreeList.Columns[ItemListCalendar.ColumnTimeEnd].Format.FormatString = @"d";
            TreeList.Columns[ItemListCalendar.ColumnLocation].Caption = ItemListCalendar.ColumnLocation;
            TreeList.Columns[ItemListCalendar.ColumnVisualLabel].Caption = ItemListCalendar.ColumnVisualLabel;
        }

        /// <summary>
        /// Every item loaded by the query is shown; no row is hidden on the client side.
        /// </summary>
        public bool IsArgsVisible(NewCalendarEventArgs args)
        {
            return true;
        }

        /// <summary>
        /// The tree's own filtering is turned off for this list.
        /// </summary>
        public bool IsFilteringAllowed()
        {
            return false;
        }

        #endregion

        /// <summary>
        /// Used by sync events to reload. On the first call it binds the tree to this host and
        /// creates the single query worker, guarded by _loadData so the worker handlers are
        /// attached only once. It needs _msgInfo to be non-null, which OnCalendarSync checks before
        /// calling.
        /// </summary>
        private void LoadDataForTree()
        {
            if (!_loadData)
            {
                TreeList.LoadData(this);
                ChangeLanguage();
                // One worker serves every query of this control. Its completion handler relies on
                // Param to tell whether a newer query is pending.
                _worker = new QueryWorker(TreeList, _server.CalendarDB);
                _worker.WorkerException += QueryWorkerException;
                _worker.WorkerCompleted += QueryWorkerCompleted;
                _loadData = true;
            }
            
            if (_msgInfo.Entities.Count != 0)
            {
                UpdateView();
            }

            // Applies the newest-first default only when the user has not chosen a sort, so a
            // user's sort order survives reloads.
            if (TreeList.SortedColumnCount == 0)
            {
                TreeList.Columns[ItemListCalendar.ColumnTimeStart].SortOrder = SortOrder.Descending;
            }

        }

        /// <summary>
        /// Main entry point when another panel selects an entity. It prepares the tree on first
        /// use, then compares the new request with the current one. An identical request only
        /// reselects its item. A request for the same non-project entities with the same selected
        /// item is ignored. Anything else becomes the new target and triggers a query.
        /// </summary>
        private EventArgs OnDoActionPerformCalendar(string action, object data, EventArgs e)
        {
            if (!_loadData)
            {
                TreeList.LoadData(this);
                ChangeLanguage();
                _worker = new QueryWorker(TreeList, _server.CalendarDB);
                _worker.WorkerException += QueryWorkerException;
                _worker.WorkerCompleted += QueryWorkerCompleted;
                _loadData = true;
            }

            MultiEntityArgs arg = (MultiEntityArgs) e;
            if (_msgInfo != null)
            {
                // Same request as before, so only the item to select is reapplied, without
                // querying again. Invoke runs it on the UI thread and waits for it.
                if (arg.Equals(_msgInfo))
                {
                    if (InvokeRequired)
                    {
                        Invoke(new Action<MultiEntityArgs>(
                            items_Changed), arg);
                    }
                    else
                    {
                        items_Changed(arg);
                    }
                    return null;
                }
                
                // Example: a contact panel sends the same contact again with no project parent and
                // the same selected item, so the method returns early. If either the old or the
                // new request has a project parent, the query runs even when the entities match.
                if (
                    (arg.ParentEntity is null ||
                    arg.ParentEntity.EntityType != EntityType.Project) &&
                    (_msgInfo.ParentEntity is null ||
                     _msgInfo.ParentEntity.EntityType != EntityType.Project) &&
                    arg.EqualsEntities(_msgInfo.Entities) &&
                        _msgInfo.SelectingItem == arg.SelectingItem)
                {
                    return null;
                }
            }
            
            // From here on, these args decide every query and every event filter in this control.
            _msgInfo = arg;

            if (_msgInfo != null)
            {
                if (_msgInfo.Entities != null && _msgInfo.Entities.Count > 0)
                {
                    // Tells the tree which entity the rows being loaded belong to.
                    TreeList.LoadingEntity = _msgInfo.Entities[0];
                }

                // The owner/project level choice is offered only on contact panels.
                barSubItem1.Visibility = _msgInfo.PanelEntityType == EntityType.Contact
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                // Restores the level saved for this panel type. The setter also updates the check
                // items and the submenu caption.
                EntityLevel = Config.ItemList.Calendar.GetEntityLevel(_msgInfo.PanelEntityType);
            }

            UpdateView();

            if (TreeList.SortedColumnCount == 0)
            {
                TreeList.Columns[ItemListCalendar.ColumnTimeStart].SortOrder = SortOrder.Descending;
            }

            return null;
        }

        /// <summary>
        /// Runs when a query ends. If UpdateView has stored a different parameter while this query
        /// ran, the query is scheduled again on the UI thread and the busy flag stays set. Example:
        /// the user changes the date during a load, so UpdateView only replaces
        /// _queryCalendarParam. This completion sees the mismatch and reruns, and the second
        /// completion matches and clears the flag.
        /// </summary>
        private void QueryWorkerCompleted(object sender, bool ifSuccessful,
            IList<NewCalendarEventArgs> ret)
        {
            if (!_worker.Param.Equals(_queryCalendarParam))
            {
                Task.Factory.StartNew(DoQueryCalendar, Task.Factory.CancellationToken, TaskCreationOptions.None,
                    _scheduler);
                return;
            }

            // Cleared before the success check, so a failed query still lets the next UpdateView
            // start a new one.
            _isBarEntityLevelChanging = false;

            if (!ifSuccessful)
            {
                return;
            }

            // After a successful load, reapplies the item that the request asked to select.
            if (InvokeRequired)
            {
                Invoke(new Action<MultiEntityArgs>(
                    items_Changed), _msgInfo);

            }
            else
            {
                items_Changed(_msgInfo);
            }
        }


        /// <summary>
        /// Selects and focuses the node whose key is "Array_" followed by the requested item id;
        /// for example, an id of 42 looks up "Array_42". The selection is replaced rather than
        /// extended, and the buttons are refreshed. Nothing happens if there is no requested item
        /// or no matching node.
        /// </summary>
        private void items_Changed(MultiEntityArgs multiEntityArgs)
        {
            if (multiEntityArgs?.SelectingItem != null)
            {
                string strItemId = string.Format("Array_{0}", multiEntityArgs.SelectingItem.ItemId);
                TreeListNode nodeFind = TreeList.FindNodeByKeyID(strItemId);
                if (nodeFind != null)
                {
                    TreeList.Selection.Clear();
                    TreeList.Selection.Add(nodeFind);
                    TreeList.FocusedNode = nodeFind;
                    UpdateUI();
                    _log.LogDebug("Sound Played For New Calendar");
                }
            }
        }

        /// <summary>
        /// Logs the failed query and shows a generic "cannot load" message naming the entity
        /// display name.
        /// </summary>
        private void QueryWorkerException(object sender, Exception exception)
        {
            _log.LogError(exception, "Loading calendar list");

            PELDEBEXMessageBox.Show(
                LanguageService.GetString(ResourceNo.WorkerExceptionCanNotDo,
                    LanguageService.GetString(ResourceNo.EntityDisplayName).ToLower()),
                LanguageService.GetString(ResourceNo.ErrorMessageBoxText), MessageBoxButtons.OK,
                MessageBoxIcon.Exclamation);
        }

        /// <summary>
        /// Only reacts to this control's own date browser, matched by reference, because the event
        /// is shared. The new range must be saved to the config before UpdateView, since DateFrom
        /// and DateTo read it from there.
        /// </summary>
        private EventArgs OnDateChangeCalendar(string action, object data, EventArgs e)
        {
            if (data != _calendarModule)
            {
                return null;
            }

            DateChangedEventArgs args = (DateChangedEventArgs) e;
            barButtonItemDate.Caption = args.Value.Type == DateRangeType.Custom
                ? args.Value.ToString()
                : LanguageService.GetString(args.Value.ToString());
            Config.ItemList.Calendar.DateValue = args.Value;
            Config.ItemList.InstanceOf().SaveConfig();
            UpdateView();
            return null;
        }

        /// <summary>
        /// Closes the date dropdown when the date browser unloads.
        /// </summary>
        private EventArgs OnCalendarUnload(string action, object data, EventArgs e)
        {
            PopupBarCalendarDate.HidePopup();
            return null;
        }

        /// <summary>
        /// Decides whether a newly created calendar item belongs in this list. Recurrence masters
        /// and exceptions are skipped. The item's relations are read from the server. A match
        /// triggers a full requery rather than a single inserted row, so the date range and level
        /// filters are applied by the server query.
        /// </summary>
        private EventArgs OnAddNewCalendar(string action, object data, EventArgs e)
        {
            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return null;
            }

            NewCalendarEventArgs args = (NewCalendarEventArgs) e;
            if (args.Calendar.RecurrenceType == RecurrenceType.RecurrencePatternException ||
                args.Calendar.RecurrenceType == RecurrenceType.RecurrenceMaster)
            {
                return null;
            }

            try
            {
                bool found = false;
                // Relations whose left side is the owning entity are the ones tested against the
                // current target.
                IList<ItemRelation> li = _server.ItemRelationDB.ListAll(ItemType.Calendar, args.Calendar.Id);
                foreach (ItemRelation relation in li)
                {
                    if (_msgInfo.Entities[0].Id == relation.LeftId &&
                        _msgInfo.Entities[0].EntityType == relation.LeftType)
                    {
                        found = true;
                        break;
                    }

                    // Project level on a contact panel also counts items related to any company
                    // associated with the contact. Example: contact C is associated with company
                    // K. A new item related to K appears in C's list only while the level is
                    // ProjectCalendar.
                    if (_msgInfo.Entities[0].EntityType == EntityType.Contact &&
                        EntityLevel == EntityLevel.ProjectCalendar)
                    {
                        foreach (Entity entity in
                            Access.Cache.Shared.EntityRelationDB.ListAllEntities(_msgInfo.Entities[0].EntityType,
                                _msgInfo.Entities[0].Id, EntityRelationType.Association))
                        {
                            if (entity.EntityType == EntityType.Company && entity.Id == relation.LeftId)
                            {
                                found = true;
                                break;
                            }
                        }
                    }

                    // Leaves the outer loop once the inner company loop has found a match.
                    if (found)
                    {
                        break;
                    }
                }

                if (found)
                {
                    UpdateView();
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Adding new calendar event arg");

                PELDEBEXMessageBox.Show(
                    LanguageService.GetString(ResourceNo.WorkerExceptionCanNotDo,
                        LanguageService.GetString(ResourceNo.EntityDisplayName).ToLower()),
                    LanguageService.GetString(ResourceNo.ErrorMessageBoxText), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }

            return null;
        }

        /// <summary>
        /// Updates the list from the relations carried in the event, without a server call. If any
        /// relation's left side is the first target entity, the row is refreshed, or added when it
        /// is missing. Otherwise an existing row is removed, because the item no longer belongs
        /// here. Only direct relations to the first entity are tested.
        /// </summary>
        private EventArgs OnUpdateCalendar(string action, object data, EventArgs e)
        {
            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return null;
            }

            UpdateCalendarArgs args = (UpdateCalendarArgs) e;
            NewCalendarEventArgs cp = TreeList.FindArgs(args.Args.UID);
            foreach (ItemRelation relation in args.CalendarLong.ItemRelations)
            {
                if (_msgInfo.Entities[0].Id == relation.LeftId &&
                    _msgInfo.Entities[0].EntityType == relation.LeftType)
                {
                    if (cp != null)
                    {
                        TreeList.UpdateArgs(args.Args, false, true);
                    }
                    else
                    {
                        TreeList.AddArgs(args.Args);
                    }

                    return null;
                }
            }

            if (cp != null)
            {
                TreeList.RemoveArgs(cp);
            }

            return null;
        }

        /// <summary>
        /// Removes the row with the event's UID; an unknown UID leaves the list as it is.
        /// </summary>
        private EventArgs OnRemoveCalendar(string action, object data, EventArgs e)
        {
            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return null;
            }

            NewCalendarEventArgs args = (NewCalendarEventArgs) e;
            NewCalendarEventArgs cp = TreeList.FindArgs(args.UID);
            if (cp != null)
            {
                TreeList.RemoveArgs(cp);
            }

            return null;
        }

        /// <summary>
        /// Reloads the list when a synced calendar record relates to the first target entity.
        /// Records of other item types are ignored. Any error is logged and shown with its raw
        /// message.
        /// </summary>
        private EventArgs OnCalendarSync(string action, object data, EventArgs e)
        {
            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return null;
            }

            SyncEventArgs sargs = (SyncEventArgs) e;
            if (sargs.ItemSyncRecord.ItemType != ItemType.Calendar)
            {
                return null;
            }

            try
            {
                foreach (ItemRelation relation in sargs.ItemSyncRecord.ItemRelations)
                {
                    if (_msgInfo.Entities[0].Id == relation.LeftId &&
                        _msgInfo.Entities[0].EntityType == relation.LeftType)
                    {
                        LoadDataForTree();
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Handling calendar sync");
                string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
                PELDEBEXMessageBox.Show(ex.Message, strCaption);
            }

            return null;
        }

        /// <summary>
        /// Applies per-field changes to rows already in the list, and requests at most one full
        /// requery for items not yet listed that turn out to be related. Example: of a batch of
        /// three, one is listed and two unlisted ones are related; the listed row is patched in
        /// place and UpdateView runs once after the loop.
        /// </summary>
        private EventArgs OnItemsUpdated(string action, object data, EventArgs e)
        {
            // An exact type match is required, so subclasses of this event type are ignored as
            // well.
            if (e.GetType() != typeof(ItemUpdatedEventArgs<NewCalendarEventArgs>))
            {
                return null;
            }
            ItemUpdatedEventArgs<NewCalendarEventArgs> iargs = (ItemUpdatedEventArgs<NewCalendarEventArgs>) e;
            bool ifNeedToUpdateView = false;
            for (int i = 0; i < iargs.Args.Count; i++)
            {
                NewCalendarEventArgs tmp = iargs.Args[i];
                NewCalendarEventArgs cp = TreeList.FindArgs(tmp.UID);
                if (cp is null)
                {
                    // Unlisted items can only be matched against a current target, so they are
                    // skipped when there is none.
                    if (_msgInfo is null || _msgInfo.Entities.Count == 0)
                    {
                        continue;
                    }

                    foreach (ItemRelation relation in _server.ItemRelationDB.ListAll(
                                ItemType.Calendar, tmp.Calendar.Id))
                    {
                        if (_msgInfo.Entities[0].Id == relation.LeftId &&
                            _msgInfo.Entities[0].EntityType == relation.LeftType)
                        {
                            ifNeedToUpdateView = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Only the changed field is copied onto the listed item before the row is
                    // redrawn. Update types not listed here leave the row unchanged.
                    switch (iargs.Type)
                    {
                        case ItemUpdatedType.ImageIndex:
                            cp.CommentId = tmp.CommentId;
                            TreeList.UpdateArgs(cp, false, true);
                            break;
                        case ItemUpdatedType.BinaryFilePath:
                            cp.BinaryFilePath = tmp.BinaryFilePath;
                            // Receiving a binary path also marks the item as read.
                            if (!cp.IsRead)
                            {
                                cp.IsRead = true;
                                TreeList.UpdateArgs(cp, false, false);
                            }
                            else
                            {
                                TreeList.UpdateArgs(cp, false, false);
                            }
                            break;
                        case ItemUpdatedType.IsKnown:
                            cp.IsKnown = tmp.IsKnown;
                            TreeList.UpdateArgs(cp, true, false);
                            break;
                        case ItemUpdatedType.IsRead:
                            cp.IsRead = tmp.IsRead;
                            TreeList.UpdateArgs(cp, true, false);
                            break;
                    }
                }
            }

            if (ifNeedToUpdateView)
            {
                UpdateView();
            }

            return null;
        }

        /// <summary>
        /// True only when the parent is a project whose ShareItems flag is set in the shared
        /// project cache. Without a project parent, the result is false.
        /// </summary>
        private bool IsSharedProject
        {
            get
            {
                if (_msgInfo != null && _msgInfo.ParentEntity != null &&
                    _msgInfo.ParentEntity.EntityType == EntityType.Project)
                {
                    Guid pid = _msgInfo.ParentEntity.Id;
                    return Access.Cache.Shared.ProjectDB.ProjectFromProjectId(pid).ShareItems;
                }
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the list for the current target. The tree is cleared first, so a missing target
        /// leaves it empty. The preview is unloaded and a new QueryParam is built from the target,
        /// an optional project restriction, the level and the clamped date range. A query starts
        /// only when none is in flight; otherwise the stored parameter is picked up by
        /// QueryWorkerCompleted.
        /// </summary>
        private void UpdateView()
        {
            TreeList.ResetAll();

            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return;
            }

            Actions.PerformAction(ModuleName.ModuleNameCalendarPreview, "preview/unload", this,
                null);

            Entity choice = null;
            // Only a project that does not share its items restricts the query to that project.
            // Example: with parent project P and ShareItems false, choice is P; with ShareItems
            // true, choice stays null.
            if (_msgInfo != null && _msgInfo.ParentEntity?.Entity?.EntityType == EntityType.Project &&
                !IsSharedProject)
            {
                choice = _msgInfo.ParentEntity.Entity;
            }

            Entity target;
            // Under a project parent, a system entity is queried through its SystemId as a new
            // Entity of the same type, instead of through the entity itself.
            if (_msgInfo != null && _msgInfo.ParentEntity?.Entity?.EntityType == EntityType.Project &&
                _msgInfo.Entities[0].IfSystem)
            {
                target = new Entity(_msgInfo.Entities[0].Entity.EntityType,
                    _msgInfo.Entities[0].SystemId);
            }
            else
            {
                target = _msgInfo.Entities[0].Entity;
            }

            _queryCalendarParam = new QueryParam(target, choice, EntityLevel, DateFrom, DateTo);

            // The flag marks a query in flight. It is cleared in QueryWorkerCompleted once the
            // finished query matches the latest parameter.
            if (!_isBarEntityLevelChanging)
            {
                _isBarEntityLevelChanging = true;
                DoQueryCalendar();
            }
        }

        /// <summary>
        /// Always runs the newest stored parameter, with the main form passed to the worker.
        /// </summary>
        private void DoQueryCalendar()
        {
            _worker.BeginRun(_queryCalendarParam, true, false, Global.Global.FrmMain);
        }

        /// <summary>
        /// Runs an OpenWorker over the selected items. Exceptions thrown by Run are logged and
        /// shown with their message.
        /// </summary>
        private void OpenWideMode()
        {
            IList<NewCalendarEventArgs> args = TreeList.SelectionArgs;

            OpenWorker worker = new OpenWorker(TreeList);
            try
            {
                worker.Run(args, true, true, Global.Global.FrmMain);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Open calendar item");

                string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
                PELDEBEXMessageBox.Show(this, ex.Message, strCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Hands the selected items to a move worker, with the first target entity as the source. A
        /// current target with at least one entity is required, because it is read before the try
        /// block.
        /// </summary>
        private void Cut()
        {
            IList<NewCalendarEventArgs> li = TreeList.SelectionArgs;

            MoveDragObjectWorker worker = new MoveDragObjectWorker(TreeList, _server.CalendarDB, _msgInfo.Entities[0].Entity);
            try
            {
                worker.Run(li, true, true, Global.Global.FrmMain);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Cutting calendar item");

                string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
                PELDEBEXMessageBox.Show(this, ex.Message, strCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Hands the selected items to a copy worker, with the first target entity as the source.
        /// The same requirement for a current target applies as in Cut.
        /// </summary>
        private void Copy()
        {
            IList<NewCalendarEventArgs> al = TreeList.SelectionArgs;

            CopyWorker worker = new CopyWorker(TreeList, _server.CalendarDB, _msgInfo.Entities[0].Entity);
            try
            {
                worker.Run(al, true, true, Global.Global.FrmMain);
            }
            catch (Exception ex)
            {
                _log.LogError(ex, "Copying calendar item");

                string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
                PELDEBEXMessageBox.Show(this, ex.Message, strCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// The parameter captures the selection and the current level before the confirmation.
        /// Answering anything but Yes leaves the items untouched. The worker also receives the
        /// current target args.
        /// </summary>
        private void Delete()
        {
            DeleteParam<NewCalendarEventArgs> param = new DeleteParam<NewCalendarEventArgs>
            {
                Args = TreeList.SelectionArgs,
                EntityLevel = EntityLevel,
            };

            if (PELDEBEXMessageBox.Show(this,
                    LanguageService.GetString(ResourceNo.ConfirmationBeforeDelete),
                    LanguageService.GetString(ResourceNo.ConfirmationMessageBoxText), MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            DeleteWorker worker = new DeleteWorker(TreeList, _msgInfo);
            try
            {
                worker.Run(param, true, true, Global.Global.FrmMain);
            }
            catch (Exception er)
            {
                _log.LogError(er, "Deleting calendar item");

                string strCaption = LanguageService.GetString(ResourceNo.ErrorMessageBoxText);
                PELDEBEXMessageBox.Show(this, er.Message, strCaption, MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        #endregion

        /// <summary>
        /// Registers two drop handlers for dragged calendar items: one for the default action and
        /// one for Move, both with the same effect and drop callbacks. Singular and plural item
        /// names are lowercased; a null name stays null.
        /// </summary>
        private void InitDD()
        {
            PELDEBEX.Client.DragDrop.Facade.AddSupportedDrop(this, typeof (DragItem<NewCalendarEventArgs>), 10, Config.ItemName.Appointment?.ToLower(),
                Config.ItemName.AppointmentPlural?.ToLower(), GetDropEffect, DoDropAction);
            PELDEBEX.Client.DragDrop.Facade.AddSupportedDrop(this, typeof (DragItem<NewCalendarEventArgs>), DragDropAction.Move,
                10, Config.ItemName.Appointment?.ToLower(),
                Config.ItemName.AppointmentPlural?.ToLower(), GetDropEffect, DoDropAction);
        }

        /// <summary>
        /// Offers Move and Link for any payload; the permission check is made separately in
        /// TreeList_DragOver.
        /// </summary>
        private static DragDropEffects GetDropEffect(object data, IDragParam param)
        {
            return DragDropEffects.Move | DragDropEffects.Link;
        }

        /// <summary>
        /// Accepts either a drag item, whose ListViews are used, or a plain list of items. It
        /// returns when there is neither, or when there is no current target. A Move drag is
        /// carried out by a MoveWorker toward an explicit destination, or toward the current
        /// target. Any other drop is sent to the calendar module as a batch association for the
        /// current target.
        /// </summary>
        private void DoDropAction(object data, IDragParam param)
        {
            DragItem<NewCalendarEventArgs> drag = data as DragItem<NewCalendarEventArgs>;
            // Example: a drag item with null ListViews falls back to treating the payload as a
            // list. Since the payload is not a list, the result is null and the method returns.
            IList<NewCalendarEventArgs> il = (drag != null ? drag.ListViews : null) ?? (data as IList<NewCalendarEventArgs>);
            if (il is null)
            {
                return;
            }

            if (_msgInfo is null || _msgInfo.Entities.Count == 0)
            {
                return;
            }

            if (drag != null && drag.DragDropAction == DragDropAction.Move)
            {
                // OnDoActionPerformCalendarBatch passes a CopyItemParam to set the destination
                // explicitly. Otherwise the current target and its parent are used.
                CopyItemParam copyParam = param as CopyItemParam;
                IEntityItem destEntity, parent;
                if (copyParam == null)
                {
                    destEntity = _msgInfo.Entities[0];
                    parent = _msgInfo.ParentEntity;
                }
                else
                {
                    destEntity = copyParam.DestEntity;
                    parent = copyParam.ParentEntity;
                }

                MoveEventArgs<DragItem<NewCalendarEventArgs>, NewCalendarEventArgs> args = new MoveEventArgs<DragItem<NewCalendarEventArgs>, NewCalendarEventArgs>(DragDropAction.Move,
                    drag, drag.ListViews, destEntity, parent);
                MoveWorker worker = new MoveWorker(TreeList);
                worker.Run(args, true, true, Global.Global.FrmMain);
            }
            else
            {
                Actions.PerformAction(ModuleName.ModuleNameCalendar, ActionAppoitment.PerformAppoitmentBatch, this, new AssociateEventArgs(DragDropAction.Move,
                    il, _msgInfo.Entities[0].EntityType, _msgInfo.Entities[0], _msgInfo.ParentEntity?.EntityType, _msgInfo.ParentEntity));
            }
        }

        /// <summary>
        /// Handles a batch action by treating it as a drop toward the entity and parent carried in
        /// the event, then requeries. The second cast requires e to be a MoveEventArgs. If its Data
        /// is not a drag item, drag is null, DoDropAction returns at its list check, and only the
        /// refresh happens.
        /// </summary>
        private EventArgs OnDoActionPerformCalendarBatch(string action, object data, EventArgs e)
        {
            DragItem<NewCalendarEventArgs> drag = (e as MoveEventArgs)?.Data as DragItem<NewCalendarEventArgs>;
            CopyItemParam copyParam = new CopyItemParam(((MoveEventArgs) e).Entity, ((MoveEventArgs) e).Parent);
            DoDropAction(drag, copyParam);

            UpdateView();
            return EventArgs.Empty;
        }

        #region Internal Event Handler

        /// <summary>
        /// Recomputes toolbar and menu visibility inside BeginUpdate/EndUpdate, so the bars repaint
        /// once. Open and Copy need any selection. Comment needs the feature enabled, exactly one
        /// selected item and the Comment right. Cut and Delete need a selection and the Delete
        /// right for the selected items.
        /// </summary>
        private void UpdateUI()
        {
            BarManager.BeginUpdate();
            try
            {
                BarOpen.Visibility = BarCopy.Visibility = TreeList.Selection.Count > 0
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;

                barChangeView.Visibility = Global.Global.IsEnabled(ClientFeatureType.CalendarCommenting) && TreeList.Selection.Count == 1 && Access.Cache.Shared.PermissionDB.IsAuthorized(
                                TreeList.SelectionArgs.ToArray(),
                                AccessRight.Comment)
                            ? BarItemVisibility.Always
                            : BarItemVisibility.Never;

                BarCut.Visibility = TreeList.Selection.Count != 0 && Access.Cache.Shared.PermissionDB.IsAuthorized(
                                        TreeList.SelectionArgs.ToArray(),
                                        AccessRight.Delete)
                                        ? BarItemVisibility.Always
                                        : BarItemVisibility.Never;

                BarDelete.Visibility = TreeList.Selection.Count != 0 && Access.Cache.Shared.PermissionDB.IsAuthorized(
                                                TreeList.SelectionArgs.ToArray(),
                                                AccessRight.Delete)
                    ? BarItemVisibility.Always
                    : BarItemVisibility.Never;
            }
            finally
            {
                BarManager.EndUpdate();
            }
        }

        /// <summary>
        /// Ticks every second and requeries once the day changes, so day-relative ranges move
        /// forward; the date caption is rebuilt too. The timer is stopped while the handler runs,
        /// so a slow refresh cannot overlap the next tick. While the client is not authenticated,
        /// the stored time is not advanced, so the check repeats on every tick.
        /// </summary>
        private void OnTimer(object sender, EventArgs e)
        {
            _previewTimer.Enabled = false;
            DateTime now = DateTime.Now;
            try
            {
                if (now.Day != _timePreviousUpdate.Day &&
                    PELDEBEX.Client.Access.Event.ClientEvent.Instance.IfConnected == ConnectionStatus.Authenticated)
                {
                    _timePreviousUpdate = now;
                    UpdateView();
                    barButtonItemDate.Caption = Config.ItemList.Calendar.DateValue.Type == DateRangeType.Custom
                        ? Config.ItemList.Calendar.DateValue.ToString()
                        : LanguageService.GetString(Config.ItemList.Calendar.DateValue.ToString());
                }
            }
            finally
            {
                _previewTimer.Enabled = true;
            }
        }

        /// <summary>
        /// A check item toggles itself before this handler runs. If the clicked item is now
        /// unchecked, it was already the active level, so it is rechecked and nothing changes.
        /// Otherwise its partner is unchecked, and a real change is saved for the current panel
        /// type and requeried. This needs a current target, which is set before the submenu is ever
        /// shown.
        /// </summary>
        private void BarEntityLevel_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (!((BarCheckItem) e.Item).Checked)
            {
                ((BarCheckItem) e.Item).Checked = true;
                return;
            }

            EntityLevel level;
            if (e.Item == BarEntityLevelType)
            {
                level = EntityLevel.OwnerCalendar;
                // Set the fellow entity level menu item to unchecked
                BarEntityLevelProject.Checked = false;
            }
            else
            {
                level = EntityLevel.ProjectCalendar;
                // Set the fellow entity level menu item to unchecked
                BarEntityLevelType.Checked = false;
            }

            if (EntityLevel == level)
            {
                return;
            }

            EntityLevel = level;
            // The level is stored per panel type, so other panel types keep their own choice.
            Config.ItemList.Calendar.SetEntityLevel(_msgInfo.PanelEntityType, EntityLevel);
            Config.ItemList.InstanceOf().SaveConfig();
            UpdateView();

            TreeList.Focus();
        }

        /// <summary>
        /// Refreshes button visibility for the new selection.
        /// </summary>
        private void TreeList_SelectionChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        /// <summary>
        /// Uses BarOpen's visibility as the gate, so the Open key follows the same rules as the
        /// toolbar. The previous cursor is restored even if opening throws.
        /// </summary>
        private void TreeList_KeyOpen(object sender, IList<NewCalendarEventArgs> args, KeyEventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (BarOpen.Visibility == BarItemVisibility.Always)
                {
                    OpenWideMode();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Checks the Delete right for the selection, then also requires the Delete button to be
        /// visible, before asking for confirmation.
        /// </summary>
        private void TreeList_KeyDelete(object sender, IList<NewCalendarEventArgs> args, KeyEventArgs e)
        {
            if (!Access.Cache.Shared.PermissionDB.IsAuthorized(
                    TreeList.SelectionArgs.ToArray(), AccessRight.Delete))
            {
                return;
            }

            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (BarDelete.Visibility == BarItemVisibility.Always)
                {
                    Delete();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        #endregion

        /// <summary>
        /// A clipboard item marked Move is dropped through the Move registration from InitDD;
        /// anything else goes through the default registration.
        /// </summary>
        private void Paste()
        {
            object clipBoardObject = PELDEBEX.Client.DragDrop.Facade.GetClipBoardObject(this, null);
            if (clipBoardObject is DragItem<NewCalendarEventArgs> dragItem &&
                dragItem.DragDropAction == DragDropAction.Move)
            {
                PELDEBEX.Client.DragDrop.Facade.DoDropAction(this, null,
                    DragDropAction.Move);
                return;
            }

            PELDEBEX.Client.DragDrop.Facade.DoDropAction(this, null);
        }

        #region Event handler for the tool bar/popup menu

        /// <summary>
        /// Dispatches a toolbar or menu click by comparing the clicked item with each bar item. The
        /// wait cursor is restored in finally.
        /// </summary>
        private void BarDoAction_ItemClick(object sender, ItemClickEventArgs e)
        {
            Cursor current = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                if (e.Item == BarOpen)
                {
                    OpenWideMode();
                }
                else if (e.Item == BarDelete)
                {
                    Delete();
                }
                else if (e.Item == BarCopy)
                {
                    Copy();
                }
                else if (e.Item == BarCut)
                {
                    Cut();
                }
                else if (e.Item == BarPaste)
                {
                    Paste();
                }
                else if (e.Item == barChangeView)
                {
                    ChangeReadState();
                }
            }
            finally
            {
                Cursor.Current = current;
            }
        }

        /// <summary>
        /// Runs a CommentWorker over the selected items. This is what the barChangeView button
        /// triggers. A failure shows a "cannot do" message naming the comment list.
        /// </summary>
        private void ChangeReadState()
        {
            IList<NewCalendarEventArgs> al = TreeList.SelectionArgs;
            CommentWorker worker = new CommentWorker(TreeList, _server.CalendarDB);
            try
            {
                worker.Run(al, true, true, Global.Global.FrmMain);
            }
            catch (Exception er)
            {
                _log.LogError(er, "Changing calendar read state");

                PELDEBEXMessageBox.Show(
                    LanguageService.GetString(ResourceNo.WorkerExceptionCanNotDo,
                        LanguageService.GetString(ResourceNo.EntityCommentList).ToLower()),
                    LanguageService.GetString(ResourceNo.ErrorMessageBoxText), MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Before the menu opens, Paste is shown only when the clipboard holds something pasteable
        /// and the user may create calendar items. Its caption becomes the paste text, or a
        /// placeholder when there is none.
        /// </summary>
        private void popupMenu1_BeforePopup(object sender, EventArgs e)
        {
            string s = PELDEBEX.Client.DragDrop.Facade.GetPasteText(this, null);
            BarPaste.Visibility = s != null && Access.Cache.Shared.PermissionDB.IsAuthorized(new OwnerItem(
                            ItemType.Calendar, Global.Global.LoginUserId), AccessRight.Create)
                ? BarItemVisibility.Always
                : BarItemVisibility.Never;
            BarPaste.Caption = s ?? LanguageService.GetString(ResourceNo.PasteMenuItemTextEmpty);
        }

        #endregion

        /// <summary>
        /// Without the Save right on the user's own calendar items, the drop is refused; otherwise
        /// the drag-drop facade decides the effect.
        /// </summary>
        private void TreeList_DragOver(object sender, DragEventArgs e)
        {
            if (!Access.Cache.Shared.PermissionDB.IsAuthorized(
                    new OwnerItem(ItemType.Calendar, Global.Global.LoginUserId),
                    AccessRight.Save))
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                e.Effect = PELDEBEX.Client.DragDrop.Facade.GetDropEffect(this, e, null);
            }
        }

        /// <summary>
        /// Hands the drop and its event data to the drag-drop facade.
        /// </summary>
        private void TreeList_DragDrop(object sender, DragEventArgs e)
        {
            PELDEBEX.Client.DragDrop.Facade.DoDropAction(this, e, null);
        }

        private void TreeList_DragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Draws the default header background and then the calendar icon on the icon column, but
        /// only while that column is unsorted, so a sorted column keeps its normal sort glyph.
        /// Other headers are left to default drawing. Errors are logged so that painting continues.
        /// </summary>
        private void TreeList_CustomDrawColumnHeader(object sender, CustomDrawColumnHeaderEventArgs e)
        {
            try
            {
                if (e.Column is null)
                {
                    return;
                }

                if (e.Column.FieldName != ItemListCalendar.ColumnIcon)
                {
                    return;
                }

                if (e.Column.SortOrder != SortOrder.None)
                {
                    return;
                }

                e.Painter.DrawObject(e.ObjectArgs);

                e.Graphics.DrawImageUnscaled(ControlIconList.ImageList.Images[_iconCalendar], e.CaptionRect.Location);
                e.Handled = true;
            }
            catch (Exception er)
            {
                _log.LogError(er, "Drawing calendar list column header");
            }
        }

        /// <summary>
        /// Clamps the range start to SqlDateTime.MinValue, because DateTime.MinValue lies before
        /// the SQL datetime range. Example: an open-ended range whose FromUtc is DateTime.MinValue
        /// is sent as SqlDateTime.MinValue.
        /// </summary>
        private DateTime DateFrom
        {
            get => Config.ItemList.Calendar.DateValue.FromUtc > SqlDateTime.MinValue.Value
                ? Config.ItemList.Calendar.DateValue.FromUtc
                : (DateTime) SqlDateTime.MinValue;
        }

        /// <summary>
        /// Clamps the range end to SqlDateTime.MaxValue for the same reason; DateTime.MaxValue lies
        /// beyond the SQL datetime range.
        /// </summary>
        private DateTime DateTo
        {
            get => Config.ItemList.Calendar.DateValue.ToUtc < SqlDateTime.MaxValue.Value
                ? Config.ItemList.Calendar.DateValue.ToUtc
                : (DateTime) SqlDateTime.MaxValue;
        }

        /// <summary>
        /// The language event may be raised off the UI thread, so the refresh is posted to this
        /// control's thread.
        /// </summary>
        private void Language_Changed(object sender, string language)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action(LanguageChangedHandle));
            }
            else
            {
                LanguageChangedHandle();
            }
        }

        /// <summary>
        /// Toolbar captions are refreshed first, then column captions.
        /// </summary>
        private void LanguageChangedHandle()
        {
            InitLanguage();
            ChangeLanguage();
        }

        /// <summary>
        /// Sets localized captions and hints for the bar items. The submenu and date button get
        /// generic texts, replacing the current level name and range text until a level, date or
        /// day change sets them again.
        /// </summary>
        private void InitLanguage()
        {
            barSubItem1.Caption = LanguageService.GetString(ResourceNo.EntityGroupType);
            barSubItem1.Hint = LanguageService.GetString(ResourceNo.EntityGroupTypeHint);

            BarEntityLevelType.Caption = LanguageService.GetString(ResourceNo.EntityGroupType);
            BarEntityLevelType.Hint = LanguageService.GetString(ResourceNo.EntityOwnerCalendarHint);

            BarEntityLevelProject.Caption = LanguageService.GetString(ResourceNo.EntityGroupProject);
            BarEntityLevelProject.Hint = LanguageService.GetString(ResourceNo.EntityProjectCalendarHint);

            barButtonItemDate.Caption = LanguageService.GetString(ResourceNo.DateTimeRange);
            barButtonItemDate.Hint = LanguageService.GetString(ResourceNo.DateTimeRangeHint);

            BarOpen.Caption = LanguageService.GetString(ResourceNo.OpenMenuItemText);
            BarOpen.Hint = LanguageService.GetString(ResourceNo.OpenToolTip);

            BarDelete.Caption = LanguageService.GetString(ResourceNo.DeleteMenuItemText);
            BarDelete.Hint = LanguageService.GetString(ResourceNo.DeleteToolTip);

            barChangeView.Caption = LanguageService.GetString(ResourceNo.SetReadMenuItemText);
            barChangeView.Hint = LanguageService.GetString(ResourceNo.SetReadToolTip);

            BarToggleViewPreview.Caption = LanguageService.GetString(ResourceNo.PreviewText);
            BarToggleViewPreview.Hint = LanguageService.GetString(ResourceNo.PreviewHint);

            BarCopy.Caption = LanguageService.GetString(ResourceNo.CopyMenuItemText);
            BarCopy.Hint = LanguageService.GetString(ResourceNo.CopyToolTip);

            BarCut.Caption = LanguageService.GetString(ResourceNo.CutMenuItemText);
            BarCut.Hint = LanguageService.GetString(ResourceNo.CutToolTip);
        }

        /// <summary>
        /// Column captions need the tree's columns to exist, as they do after TreeList.LoadData.
        /// The category column takes its caption from the configured entity name instead of a
        /// resource string.
        /// </summary>
        private void ChangeLanguage()
        {
            TreeList.Columns[ItemListCalendar.ColumnSubject].Caption =
                LanguageService.GetString(ResourceNo.ColumnHeaderSubjectText);
            TreeList.Columns[ItemListCalendar.ColumnTimeStart].Caption =
                LanguageService.GetString(ResourceNo.ColumnHeaderStartTimeText);
            TreeList.Columns[ItemListCalendar.ColumnTimeEnd].Caption =
                LanguageService.GetString(ResourceNo.ColumnHeaderEndTimeText);
            TreeList.Columns[ItemListCalendar.ColumnLocation].Caption =
                LanguageService.GetString(ResourceNo.ColumnHeaderLocationText);
            TreeList.Columns[ItemListCalendar.ColumnVisualLabel].Caption = Config.EntityName.Category;
        }

        /// <summary>
        /// Removes the five handlers registered on the shared default module and the language
        /// subscription, so these sources stop calling into a disposed control.
        /// </summary>
        protected override void DisposeModule()
        {
            Framework.ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(CalendarEvent.EventCalendarNew, OnAddNewCalendar);
            Framework.ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(CalendarEvent.EventCalendarUpdate, OnUpdateCalendar);
            Framework.ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(CalendarEvent.EventCalendarRemove, OnRemoveCalendar);
            Framework.ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(ModuleEvent.ItemUpdated, OnItemsUpdated);
            Framework.ModuleInfoCollection.DefaultModule.RemoveSupportedEvent(ModuleEvent.SyncItems, OnCalendarSync);
            LanguageService.LanguageChanged -= Language_Changed;
        }

        /// <summary>
        /// Creates the bar manager with one top bar and two categories, the tree, the context menu,
        /// a one-second timer that drives OnTimer, and the right-docked splitter and preview panel.
        /// The order in which controls are added sets the docking z-order that InitComponent
        /// adjusts later.
        /// </summary>
        private void InitializeComponent()
        {
            barDockControlLeft = new BarDockControl();
            BarManager = new BarManager();
            bar1 = new Bar();
            barSubItem1 = new BarSubItem();
            BarEntityLevelType = new BarCheckItem();
            BarEntityLevelProject = new BarCheckItem();
            barButtonItemDate = new BarButtonItem();
            PopupBarCalendarDate = new PopupControlContainer();
            BarOpen = new BarButtonItem();
            BarDelete = new BarButtonItem();
            barChangeView = new BarButtonItem();
            BarToggleViewPreview = new BarButtonItem();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlRight = new BarDockControl();
            BarCut = new BarButtonItem();
            BarCopy = new BarButtonItem();
            BarPaste = new BarButtonItem();
            TreeList = new CtrlBaseTreeList<NewCalendarEventArgs>();
            bar2 = new Bar();
            popupMenu1 = new PopupMenu();
            _previewTimer = new System.Windows.Forms.Timer();
            _splitter = new SplitterControl();
            PanelPreview = new PanelControl();
            ((ISupportInitialize) BarManager).BeginInit();
            ((ISupportInitialize) PopupBarCalendarDate).BeginInit();
            ((ISupportInitialize) TreeList).BeginInit();
            ((ISupportInitialize) popupMenu1).BeginInit();
            ((ISupportInitialize) PanelPreview).BeginInit();
            SuspendLayout();
            //
            // barDockControlLeft
            //
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = DockStyle.Left;
            barDockControlLeft.Location = new Point(0, 29);
            barDockControlLeft.Manager = BarManager;
            barDockControlLeft.Size = new Size(0, 530);
            //
            // BarManager
            //
            BarManager.Bars.AddRange(new Bar[] {bar1});
            BarManager.Categories.AddRange(new BarManagerCategory[]
            {
                new BarManagerCategory("Main", new Guid("6f1c2a4e-8b3d-4c59-9e7a-2d5b1f0c3a81")),
                new BarManagerCategory("Edit", new Guid("b2e7d914-3c6a-4f08-a5d1-7e9c0b4f2a63"))
            });
            BarManager.DockControls.Add(barDockControlTop);
            BarManager.DockControls.Add(barDockControlBottom);
            BarManager.DockControls.Add(barDockControlLeft);
            BarManager.DockControls.Add(barDockControlRight);
            BarManager.Form = this;
            BarManager.Items.AddRange(new BarItem[]
            {
                BarOpen, BarDelete, barButtonItemDate, BarCut, BarCopy, BarPaste, barChangeView,
                BarToggleViewPreview, barSubItem1, BarEntityLevelType, BarEntityLevelProject
            });
            BarManager.MaxItemId = 13;
            //
            // bar1
            //
            bar1.BarName = "Main";
            bar1.CanDockStyle = BarCanDockStyle.Top;
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = BarDockStyle.Top;
            bar1.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(barSubItem1),
                new LinkPersistInfo(barButtonItemDate),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, BarOpen, "", true, true, true, 0, null,
                    BarItemPaintStyle.CaptionGlyph),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, BarDelete, "", true, true, true, 0, null,
                    BarItemPaintStyle.Standard),
                new LinkPersistInfo(BarLinkUserDefines.PaintStyle, barChangeView, "", true, true, true, 0, null,
                    BarItemPaintStyle.Standard),
                new LinkPersistInfo(BarToggleViewPreview, true)
            });
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = "Main";
            //
            // barSubItem1
            //
            barSubItem1.Caption = "Level";
            barSubItem1.Id = 12;
            barSubItem1.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(BarEntityLevelType),
                new LinkPersistInfo(BarEntityLevelProject)
            });
            barSubItem1.Name = "barSubItem1";
            //
            // BarEntityLevelType
            //
            BarEntityLevelType.Caption = "Owner";
            BarEntityLevelType.Id = 11;
            BarEntityLevelType.Name = "BarEntityLevelType";
            //
            // BarEntityLevelProject
            //
            BarEntityLevelProject.Caption = "Project";
            BarEntityLevelProject.Id = 10;
            BarEntityLevelProject.Name = "BarEntityLevelProject";
            //
            // barButtonItemDate
            //
            barButtonItemDate.ActAsDropDown = true;
            barButtonItemDate.ButtonStyle = BarButtonStyle.DropDown;
            barButtonItemDate.Caption = "Date";
            barButtonItemDate.CategoryGuid = new Guid("6f1c2a4e-8b3d-4c59-9e7a-2d5b1f0c3a81");
            barButtonItemDate.DropDownControl = PopupBarCalendarDate;
            barButtonItemDate.Hint = "Date range";
            barButtonItemDate.Id = 5;
            barButtonItemDate.Name = "barButtonItemDate";
            barButtonItemDate.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            //
            // PopupBarCalendarDate
            //
            PopupBarCalendarDate.BorderStyle = BorderStyles.NoBorder;
            PopupBarCalendarDate.Location = new Point(272, 28);
            PopupBarCalendarDate.Manager = BarManager;
            PopupBarCalendarDate.Name = "PopupBarCalendarDate";
            PopupBarCalendarDate.Size = new Size(180, 250);
            PopupBarCalendarDate.TabIndex = 12;
            PopupBarCalendarDate.Visible = false;
            //
            // BarOpen
            //
            BarOpen.Caption = "Open";
            BarOpen.CategoryGuid = new Guid("6f1c2a4e-8b3d-4c59-9e7a-2d5b1f0c3a81");
            BarOpen.Hint = "Open";
            BarOpen.Id = 0;
            BarOpen.Name = "BarOpen";
            BarOpen.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            //
            // BarDelete
            //
            BarDelete.Caption = "Delete";
            BarDelete.CategoryGuid = new Guid("6f1c2a4e-8b3d-4c59-9e7a-2d5b1f0c3a81");
            BarDelete.Hint = "Delete";
            BarDelete.Id = 1;
            BarDelete.Name = "BarDelete";
            BarDelete.PaintStyle = BarItemPaintStyle.CaptionGlyph;
            //
            // barChangeView
            //
            barChangeView.Caption = "Comment";
            barChangeView.Id = 8;
            barChangeView.Name = "barChangeView";
            //
            // BarToggleViewPreview
            //
            BarToggleViewPreview.ButtonStyle = BarButtonStyle.Check;
            BarToggleViewPreview.Caption = "Preview";
            BarToggleViewPreview.Id = 9;
            BarToggleViewPreview.Name = "BarToggleViewPreview";
            //
            // barDockControlTop
            //
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = DockStyle.Top;
            barDockControlTop.Location = new Point(0, 0);
            barDockControlTop.Manager = BarManager;
            barDockControlTop.Size = new Size(753, 29);
            //
            // barDockControlBottom
            //
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = DockStyle.Bottom;
            barDockControlBottom.Location = new Point(0, 559);
            barDockControlBottom.Manager = BarManager;
            barDockControlBottom.Size = new Size(753, 0);
            //
            // barDockControlRight
            //
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = DockStyle.Right;
            barDockControlRight.Location = new Point(753, 29);
            barDockControlRight.Manager = BarManager;
            barDockControlRight.Size = new Size(0, 530);
            //
            // BarCut
            //
            BarCut.Caption = "Cut";
            BarCut.CategoryGuid = new Guid("b2e7d914-3c6a-4f08-a5d1-7e9c0b4f2a63");
            BarCut.Id = 9;
            BarCut.Name = "BarCut";
            //
            // BarCopy
            //
            BarCopy.Caption = "Copy";
            BarCopy.CategoryGuid = new Guid("b2e7d914-3c6a-4f08-a5d1-7e9c0b4f2a63");
            BarCopy.Id = 7;
            BarCopy.Name = "BarCopy";
            //
            // BarPaste
            //
            BarPaste.Caption = "Paste";
            BarPaste.CategoryGuid = new Guid("b2e7d914-3c6a-4f08-a5d1-7e9c0b4f2a63");
            BarPaste.Id = 6;
            BarPaste.Name = "BarPaste";
            //
            // TreeList
            //
            TreeList.AllowDrop = true;
            TreeList.Appearance.Empty.BackColor = Color.FromArgb(236, 246, 255);
            TreeList.Appearance.Empty.Options.UseBackColor = true;
            TreeList.Appearance.EvenRow.BackColor = Color.FromArgb(236, 246, 255);
            TreeList.Appearance.EvenRow.BorderColor = Color.FromArgb(236, 246, 255);
            TreeList.Appearance.EvenRow.ForeColor = Color.Black;
            TreeList.Appearance.EvenRow.Options.UseBackColor = true;
            TreeList.Appearance.EvenRow.Options.UseBorderColor = true;
            TreeList.Appearance.EvenRow.Options.UseForeColor = true;
            TreeList.Appearance.FocusedCell.BackColor = Color.White;
            TreeList.Appearance.FocusedCell.ForeColor = Color.Black;
            TreeList.Appearance.FocusedCell.Options.UseBackColor = true;
            TreeList.Appearance.FocusedCell.Options.UseForeColor = true;
            TreeList.Appearance.FocusedRow.BackColor = Color.FromArgb(38, 109, 189);
            TreeList.Appearance.FocusedRow.BorderColor = Color.FromArgb(59, 139, 206);
            TreeList.Appearance.FocusedRow.ForeColor = Color.White;
            TreeList.Appearance.FocusedRow.Options.UseBackColor = true;
            TreeList.Appearance.FocusedRow.Options.UseBorderColor = true;
            TreeList.Appearance.FocusedRow.Options.UseForeColor = true;
            TreeList.Appearance.FooterPanel.BackColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.FooterPanel.BorderColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.FooterPanel.ForeColor = Color.Black;
            TreeList.Appearance.FooterPanel.Options.UseBackColor = true;
            TreeList.Appearance.FooterPanel.Options.UseBorderColor = true;
            TreeList.Appearance.FooterPanel.Options.UseForeColor = true;
            TreeList.Appearance.GroupButton.BackColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.GroupButton.BorderColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.GroupButton.Options.UseBackColor = true;
            TreeList.Appearance.GroupButton.Options.UseBorderColor = true;
            TreeList.Appearance.GroupFooter.BackColor = Color.FromArgb(170, 216, 254);
            TreeList.Appearance.GroupFooter.BorderColor = Color.FromArgb(170, 216, 254);
            TreeList.Appearance.GroupFooter.ForeColor = Color.Black;
            TreeList.Appearance.GroupFooter.Options.UseBackColor = true;
            TreeList.Appearance.GroupFooter.Options.UseBorderColor = true;
            TreeList.Appearance.GroupFooter.Options.UseForeColor = true;
            TreeList.Appearance.HideSelectionRow.BackColor = Color.FromArgb(105, 170, 225);
            TreeList.Appearance.HideSelectionRow.BorderColor = Color.FromArgb(83, 155, 215);
            TreeList.Appearance.HideSelectionRow.ForeColor = Color.FromArgb(236, 246, 255);
            TreeList.Appearance.HideSelectionRow.Options.UseBackColor = true;
            TreeList.Appearance.HideSelectionRow.Options.UseBorderColor = true;
            TreeList.Appearance.HideSelectionRow.Options.UseForeColor = true;
            TreeList.Appearance.HorzLine.BackColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.HorzLine.Options.UseBackColor = true;
            TreeList.Appearance.OddRow.BackColor = Color.FromArgb(247, 251, 255);
            TreeList.Appearance.OddRow.BorderColor = Color.FromArgb(247, 251, 255);
            TreeList.Appearance.OddRow.ForeColor = Color.Black;
            TreeList.Appearance.OddRow.Options.UseBackColor = true;
            TreeList.Appearance.OddRow.Options.UseBorderColor = true;
            TreeList.Appearance.OddRow.Options.UseForeColor = true;
            TreeList.Appearance.Preview.ForeColor = Color.FromArgb(83, 155, 215);
            TreeList.Appearance.Preview.Options.UseForeColor = true;
            TreeList.Appearance.Row.BackColor = Color.FromArgb(247, 251, 255);
            TreeList.Appearance.Row.ForeColor = Color.Black;
            TreeList.Appearance.Row.Options.UseBackColor = true;
            TreeList.Appearance.Row.Options.UseForeColor = true;
            TreeList.Appearance.SelectedRow.BackColor = Color.FromArgb(83, 155, 215);
            TreeList.Appearance.SelectedRow.ForeColor = Color.White;
            TreeList.Appearance.SelectedRow.Options.UseBackColor = true;
            TreeList.Appearance.SelectedRow.Options.UseForeColor = true;
            TreeList.Appearance.TreeLine.BackColor = Color.FromArgb(59, 133, 195);
            TreeList.Appearance.TreeLine.Options.UseBackColor = true;
            TreeList.Appearance.VertLine.BackColor = Color.FromArgb(104, 184, 251);
            TreeList.Appearance.VertLine.Options.UseBackColor = true;
            TreeList.BorderStyle = BorderStyles.NoBorder;
            TreeList.Dock = DockStyle.Fill;
            TreeList.Location = new Point(0, 29);
            TreeList.Name = "TreeList";
            TreeList.OptionsNavigation.AutoMoveRowFocus = true;
            TreeList.OptionsBehavior.Editable = false;
            TreeList.OptionsNavigation.MoveOnEdit = false;
            TreeList.OptionsBehavior.ResizeNodes = false;
            TreeList.OptionsMenu.EnableColumnMenu = false;
            TreeList.OptionsMenu.EnableFooterMenu = false;
            TreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            TreeList.OptionsSelection.MultiSelect = true;
            TreeList.OptionsView.AutoCalcPreviewLineCount = true;
            TreeList.OptionsView.EnableAppearanceEvenRow = true;
            TreeList.OptionsView.EnableAppearanceOddRow = true;
            TreeList.OptionsView.ShowButtons = false;
            TreeList.OptionsView.FocusRectStyle = DrawFocusRectStyle.None;
            TreeList.OptionsView.ShowIndicator = false;
            TreeList.OptionsView.ShowPreview = true;
            TreeList.OptionsView.ShowRoot = false;
            TreeList.OptionsView.ShowVertLines = false;
            TreeList.ShowButtonMode = ShowButtonModeEnum.ShowOnlyInEditor;
            TreeList.Size = new Size(753, 530);
            TreeList.TabIndex = 13;
            //
            // bar2
            //
            bar2.BarName = "Main";
            bar2.CanDockStyle = BarCanDockStyle.Top;
            bar2.DockCol = 0;
            bar2.DockRow = 0;
            bar2.DockStyle = BarDockStyle.Top;
            bar2.OptionsBar.AllowQuickCustomization = false;
            bar2.OptionsBar.UseWholeRow = true;
            bar2.Text = "Main";
            //
            // popupMenu1
            //
            popupMenu1.LinksPersistInfo.AddRange(new LinkPersistInfo[]
            {
                new LinkPersistInfo(BarOpen),
                new LinkPersistInfo(BarDelete),
                new LinkPersistInfo(BarCut, true),
                new LinkPersistInfo(BarCopy),
                new LinkPersistInfo(BarPaste),
                new LinkPersistInfo(barChangeView, true)
            });
            popupMenu1.Manager = BarManager;
            popupMenu1.Name = "popupMenu1";
            //
            // _previewTimer
            //
            _previewTimer.Enabled = true;
            _previewTimer.Interval = 1000;
            //
            // _splitter
            //
            _splitter.Dock = DockStyle.Right;
            _splitter.Location = new Point(404, 29);
            _splitter.Name = "_splitter";
            _splitter.Size = new Size(5, 530);
            _splitter.TabIndex = 25;
            _splitter.TabStop = false;
            //
            // PanelPreview
            //
            PanelPreview.Dock = DockStyle.Right;
            PanelPreview.Location = new Point(409, 29);
            PanelPreview.Name = "PanelPreview";
            PanelPreview.Size = new Size(344, 530);
            PanelPreview.TabIndex = 24;
            //
            // CtrlCalendarList
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(_splitter);
            Controls.Add(PanelPreview);
            Controls.Add(TreeList);
            Controls.Add(PopupBarCalendarDate);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "CtrlCalendarList";
            Size = new Size(753, 559);
            ((ISupportInitialize) BarManager).EndInit();
            ((ISupportInitialize) PopupBarCalendarDate).EndInit();
            ((ISupportInitialize) TreeList).EndInit();
            ((ISupportInitialize) popupMenu1).EndInit();
            ((ISupportInitialize) PanelPreview).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        /// <summary>
        /// Signature of the cached BeginInvoke target used in PreviewComplete.
        /// </summary>
        private delegate void PreviewResultDelegate(bool ifSuccessful, List<NewCalendarEventArgs> ret);

        /// <summary>
        /// This control's own date browser. It provides the date dropdown, and its date events are
        /// matched to this instance by reference.
        /// </summary>
        private IModule _calendarModule;

        /// <summary>
        /// One logger shared by all instances, named after the declaring type.
        /// </summary>
        private static readonly ILogger _log =
            AppLogger.CreateLogger(System.Reflection.MethodBase.GetCurrentMethod()?.DeclaringType);

        /// <summary>
        /// Server proxy used by the query, copy, cut, comment and relation lookups.
        /// </summary>
        private readonly Access.Proxy.IClientImpl _server;

        /// <summary>
        /// Category list read once by GetVisualLabel; null until the first successful read.
        /// </summary>
        private IEnumerable<CalendarCategory> _visualLabelList;

        // for sub module.
        private IModule _previewModule;

        /// <summary>
        /// The current preview worker, or null once the last run has completed.
        /// </summary>
        private PreviewWorker _previewWorker;

        /// <summary>
        /// Created on first use and reused by PreviewComplete to marshal results to the UI thread.
        /// </summary>
        private PreviewResultDelegate _previewCompleteDelegate;

        // This is used for preview
        private NewCalendarEventArgs curPreviewArgs;
        /// <summary>
        /// The current target. It is null until the first module action, and every event filter
        /// compares against its first entity.
        /// </summary>
        private MultiEntityArgs _msgInfo;
        /// <summary>
        /// Backing field of EntityLevel; assign through the property so the menu stays in step.
        /// </summary>
        private EntityLevel _entityLevel;
        /// <summary>
        /// Image indices into ControlIconList.ImageList, read in InitComponent; this one is used
        /// for the icon column header.
        /// </summary>
        private int _iconCalendar;
        private int _iconMeetingList;
        private int _iconAppointmentList;
        private int _iconMeetingCommentList;
        private int _iconCalendarCommentList;
        /// <summary>
        /// Time of the last day-rollover refresh, compared by day in OnTimer.
        /// </summary>
        private DateTime _timePreviousUpdate;
        /// <summary>
        /// True while a query is in flight, which stops UpdateView from starting an overlapping
        /// run.
        /// </summary>
        private bool _isBarEntityLevelChanging;
        /// <summary>
        /// UI-thread scheduler used to rerun stale queries.
        /// </summary>
        private TaskScheduler _scheduler;
        private bool _isBarToggleViewPreviewChanging;
        /// <summary>
        /// The single query worker, created on first load.
        /// </summary>
        private QueryWorker _worker;
        /// <summary>
        /// Set once the tree has been bound and the query worker created.
        /// </summary>
        private bool _loadData;
        /// <summary>
        /// Latest query parameter. QueryWorkerCompleted compares it with the finished worker's
        /// parameter.
        /// </summary>
        private QueryParam _queryCalendarParam;

        private IContainer components;
        private BarDockControl barDockControlLeft;
        private BarManager BarManager;
        private Bar bar1;
        private BarButtonItem barButtonItemDate;
        private PopupControlContainer PopupBarCalendarDate;
        private BarButtonItem BarOpen;
        private BarButtonItem BarDelete;
        private BarButtonItem barChangeView;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlRight;
        private BarButtonItem BarCopy;
        private BarButtonItem BarCut;
        private BarButtonItem BarPaste;
        private Bar bar2;
        private PopupMenu popupMenu1;
        /// <summary>
        /// Fires every second, so OnTimer can detect a day change.
        /// </summary>
        private System.Windows.Forms.Timer _previewTimer;
        private SplitterControl _splitter;
        private PanelControl PanelPreview;
        private BarButtonItem BarToggleViewPreview;
        private BarSubItem barSubItem1;
        private BarCheckItem BarEntityLevelType;
        private BarCheckItem BarEntityLevelProject;
    }
}
