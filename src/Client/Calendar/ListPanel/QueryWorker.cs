/*
 * Loads calendar items for an entity within a start-to-end range and wraps each one as list-panel
 * args.
 */
using System.Collections.Generic;
using System.Linq;
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Access.Cache.Shared;
using PELDEBEX.Client.Access.Proxy;

namespace PELDEBEX.Client.Calendar.ListPanel
{
	public class QueryWorker : QueryWorker<NewCalendarEventArgs>
	{
		private readonly ICalendarDB m_itemDB;

        public QueryWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList, ICalendarDB itemDB)
		{
			m_treeList = treeList;
			m_itemDB = itemDB;
			m_itemType = ServerCluster.Object.ItemType.CALENDAR;
		}


		protected override IList<NewCalendarEventArgs> QueryDB(QueryParam param)
		{
			var entityItem = CommonDB.GetEntityItem(param.Entity);

			// A non-public entity with no entity item returns an empty list without querying the
			// store, and a public entity always goes on to the query.
			if (param.Entity.EntityType != ServerCluster.Object.EntityType.PUBLIC && entityItem == null)
			{
				return new List<NewCalendarEventArgs>();
			}

			// GetArgs turns each returned calendar into one args object, keeping the store's
			// order.
			return m_itemDB.ReadAll(param.Entity, param.ParentEntity,param.EntityLevel,param.Start,param.End).Select(o => GetArgs(o)).ToList();
		}
		public NewCalendarEventArgs GetArgs(ServerCluster.Calendar.Calendar item)
		{
			return new NewCalendarEventArgs(item,true);
		}
	}
}
