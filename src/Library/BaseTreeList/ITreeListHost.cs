using System.Data;

namespace PELDEBEX.Library.BaseTreeList
{
    /// <summary>
    /// What a CtrlBaseTreeList asks of the control that shows it: its table and how a row shows an item.
    /// </summary>
    public interface ITreeListHost<T>
    {
        void InitArgs();

        void AfterInit();

        /// <summary>Fills the row from the item; false leaves the item out.</summary>
        bool GetDataRow(T args, DataRow row);

        /// <summary>The table of the list: its first three columns are the key, the parent and the image index.</summary>
        DataTable GetDataTable();

        void CustomizeColumns();

        bool IsArgsVisible(T args);
    }
}
