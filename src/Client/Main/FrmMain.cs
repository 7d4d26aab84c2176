/*
 * Builds the whole window in its constructor: it creates the calendar list as its module's primary
 * instance, fills a two-level tree from the server and wires tree selection and drops to actions
 * on that list. Selecting a node sends PerformAppoitment with a MultiEntityArgs of the node's
 * entity and its parent, and dropping calendars sends PerformAppoitmentBatch with a MoveEventArgs.
 * The language menu has one item per strings file and relabels itself when the language changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework.DragDrop;
using PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs;
using PELDEBEX.Client.Language;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;
using PELDEBEX.ServerCluster.Relation;

namespace PELDEBEX.Client.Main
{
    /// <summary>
    /// The main form: the entities in a tree on the left (under each project its associated entities), the
    /// calendar list of the selected one (at first the first) on the right, and a Language menu. Calendars
    /// dragged onto a node move there.
    /// </summary>
    public class FrmMain : Form
    {
        public const string CalendarListModule = "Calendar.ListPanel.Modules.CtrlCalendarList";

        private readonly TreeView _tree = new TreeView { Dock = DockStyle.Left, Width = 220, AllowDrop = true, HideSelection = false };
        private readonly ToolStripMenuItem _languageMenu = new ToolStripMenuItem();

        public FrmMain()
        {
            // Set first, so Global.FrmMain already refers to this form while the rest of the
            // constructor runs.
            Global.Global.FrmMain = this;
            Text = "PELDEBEX";
            Size = new Size(1000, 600);
            // ifPrimary makes this instance the module's PrimaryModule, so actions performed
            // through the module's ModuleInfo reach the list shown on this form.
            CalendarList = ModuleInfoCollection.InstanceOf()[CalendarListModule].CreateModule(this, true);
            ((Control) CalendarList).Dock = DockStyle.Fill;
            Controls.Add((Control) CalendarList);
            // Docking is applied to the last-added control first, so the tree (added after the
            // splitter) takes the left edge, the splitter sits to its right and the list fills
            // what remains.
            Controls.Add(new Splitter { Dock = DockStyle.Left });
            Controls.Add(_tree);
            MenuStrip menu = new MenuStrip();
            menu.Items.Add(_languageMenu);
            foreach (string language in LanguageService.Languages)
            {
                // foreach gives each pass its own language variable, so each menu item's lambda
                // sets the language it was created for.
                _languageMenu.DropDownItems.Add(language, null, (o, e) => LanguageService.Language = language);
            }
            Controls.Add(menu);
            MainMenuStrip = menu;
            _languageMenu.Text = LanguageService.GetString("language");
            // Setting Language clears the cached strings, so this lookup loads the new file before
            // the label is read again.
            LanguageService.LanguageChanged += (o, e) => _languageMenu.Text = LanguageService.GetString("language");

            foreach (IEntityItem entity in ServerProvider.Server.ListEntities())
            {
                TreeNode node = _tree.Nodes.Add(entity.Name);
                node.Tag = entity;
                if (entity.EntityType == EntityType.Project)
                {
                    // Only projects get children, namely their associated entities one level deep;
                    // every other entity stays a leaf.
                    foreach (Entity member in EntityRelationDB.ListAllEntities(entity.EntityType, entity.Id, EntityRelationType.Association))
                    {
                        IEntityItem item = CommonDB.GetEntityItem(member);
                        node.Nodes.Add(item.Name).Tag = item;
                    }
                }
            }
            // A root node has no parent, so ParentEntity is null; a child under a project gets
            // that project as its parent.
            _tree.AfterSelect += (o, e) => CalendarList.PerformAction(ActionAppoitment.PerformAppoitment, this,
                new MultiEntityArgs(new List<IEntityItem> { (IEntityItem) e.Node.Tag }, (IEntityItem) e.Node.Parent?.Tag,
                    ((IEntityItem) e.Node.Tag).EntityType));
            // Only calendar drag items over an actual node are accepted; over empty space or with
            // other data the effect is None, and the tree then does not receive a drop.
            _tree.DragOver += (o, e) => e.Effect = NodeAt(e) != null && e.Data.GetDataPresent(typeof(DragItem<NewCalendarEventArgs>))
                ? DragDropEffects.Move
                : DragDropEffects.None;
            _tree.DragDrop += (o, e) => DropOn(NodeAt(e), e.Data.GetData(typeof(DragItem<NewCalendarEventArgs>)));
            // The first root node, if there is one, becomes the initial selection; with no
            // entities nothing is selected.
            _tree.SelectedNode = _tree.Nodes.Count > 0 ? _tree.Nodes[0] : null;
        }

        /// <summary>The calendar list, the primary instance of its module.</summary>
        public IModule CalendarList { get; }

        /// <summary>Moves the dragged calendars to the node's entity.</summary>
        public void DropOn(TreeNode node, object dragItem)
        {
            // The drag item is passed unchanged as Data; for a root node node.Parent is null, so
            // the Parent of the args is null as well.
            CalendarList.PerformAction(ActionAppoitment.PerformAppoitmentBatch, this,
                new MoveEventArgs(dragItem, (IEntityItem) node.Tag, (IEntityItem) node.Parent?.Tag));
        }

        private TreeNode NodeAt(DragEventArgs e)
        {
            // Drag events carry screen coordinates, so they are converted to the tree's client
            // area before hit-testing; null means there is no node at that point.
            return _tree.GetNodeAt(_tree.PointToClient(new Point(e.X, e.Y)));
        }
    }
}
