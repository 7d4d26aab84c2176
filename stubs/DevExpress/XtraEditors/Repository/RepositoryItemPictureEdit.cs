// Stand-in for the DevExpress WinForms controls, on System.Windows.Forms.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The editor of a picture column: the TreeList shows an Image column as pictures.</summary>
    public class RepositoryItemPictureEdit
    {
        public BorderStyles BorderStyle { get; set; }

        public PictureSizeMode SizeMode { get; set; }

        public string Name { get; set; }
    }
}
