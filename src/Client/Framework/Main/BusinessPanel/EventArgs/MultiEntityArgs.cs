using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Client.Framework.Default.EventArgs;
using PELDEBEX.ServerCluster.Entity;
using PELDEBEX.ServerCluster.Object;

namespace PELDEBEX.Client.Framework.Main.BusinessPanel.EventArgs
{
    /// <summary>
    /// The entities a panel shows, the parent they were chosen under (may be null), the panel's entity type
    /// and an item to select.
    /// </summary>
    public class MultiEntityArgs : System.EventArgs
    {
        public MultiEntityArgs(IList<IEntityItem> entities, IEntityItem parentEntity, EntityType panelEntityType)
        {
            Entities = entities;
            ParentEntity = parentEntity;
            PanelEntityType = panelEntityType;
        }

        public IList<IEntityItem> Entities { get; }

        public IEntityItem ParentEntity { get; }

        public EntityType PanelEntityType { get; }

        public ItemEventArgs SelectingItem { get; set; }

        /// <summary>Same entities, same parent and same panel type; the item to select may differ.</summary>
        public bool Equals(MultiEntityArgs other)
        {
            return other != null && PanelEntityType == other.PanelEntityType && EqualsEntities(other.Entities) &&
                   Equals(ParentEntity?.Entity, other.ParentEntity?.Entity);
        }

        /// <summary>Same entities in the same order.</summary>
        public bool EqualsEntities(IList<IEntityItem> entities)
        {
            return entities != null && Entities.Select(e => e.Entity).SequenceEqual(entities.Select(e => e.Entity));
        }
    }
}
