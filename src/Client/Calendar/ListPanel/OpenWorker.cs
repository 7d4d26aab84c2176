/*
 * Downloads calendar items to temporary files, then opens each one in the calendar preview module.
 * Download reads an item through the server's calendar store, relays transfer progress while
 * subscribed, and returns the temporary location. CancelDownload acts on the store that the latest
 * Download saved. _RunAfter passes each item's calendar and file path to the preview.
 */
using PELDEBEX.Library.BaseWorker;
using PELDEBEX.Library.BaseTreeList;
using PELDEBEX.Client.Framework.Calendar.Action.EventArgs;
using PELDEBEX.Client.Framework;
using PELDEBEX.Client.Access.Proxy;
using PELDEBEX.Client.Framework.Calendar.Editor.EventArgs;
using System.Collections.Generic;
using System;

namespace PELDEBEX.Client.Calendar.ListPanel
{
	public class OpenWorker : DownloadWorker<NewCalendarEventArgs>
	{
		private ICalendarDB m_transferer;
		public OpenWorker(CtrlBaseTreeList<NewCalendarEventArgs> treeList)
		{
			m_treeList = treeList;
			m_itemType = ServerCluster.Object.ItemType.CALENDAR;
		}
		protected override string Download(NewCalendarEventArgs args, bool ifRaiseProgress)
		{
			m_transferer = ServerProvider.Server.CalendarDB;
			if (ifRaiseProgress)
			{
				m_transferer.OnProgress += new EventHandler<ServerCluster.Common.FileTransferEventArgs>(transferer_OnProgress);
			}
			try
			{
				return m_transferer.Read(args.ItemId, true).TempLoc;
			}
			finally
			{
				if (ifRaiseProgress)
				{
					// The finally block removes the handler even when Read throws, so the store
					// stops calling into this worker. A new delegate matches the old one because
					// delegates compare by target and method.
					m_transferer.OnProgress -= new EventHandler<ServerCluster.Common.FileTransferEventArgs>(transferer_OnProgress);
				}
			}
		}

		private void transferer_OnProgress(object sender, ServerCluster.Common.FileTransferEventArgs e)
		{
			base.OnWorkerProgress(e.BytesTransferred, e.BytesTotal, e.Message);
		}

		protected override void CancelDownload()
		{
			m_transferer.CancelFileUpload();
		}
		protected override IList<NewCalendarEventArgs> _RunAfter(IList<NewCalendarEventArgs> param)
		{
			foreach (NewCalendarEventArgs ea in param)
			{
				Actions.PerformAction(ModuleName.ModuleNameCalendarPreview, ActionName.VIEW_APPOINTMENT, this,
					new ViewAppointmentArgs(ea.Calendar, ea.BinaryFilePath));
			}
			return base._RunAfter(param);
		}
	}
}
