/*
 * Exposes named indexes into one shared ImageList, which is built when the class is first used, so
 * callers can set an ImageIndex by name.
 */
using System.Drawing;
using System.Windows.Forms;

namespace PELDEBEX.Client.Icon
{
    /// <summary>
    /// The client's icons, by index. The icons themselves are missing: each is a blank placeholder image.
    /// </summary>
    public static class ControlIconList
    {
        /// <summary>
        /// The values run from 0 to 14 without gaps, and each one must match the position of its
        /// image in the list built below.
        /// </summary>
        public const int Open = 0;
        public const int Remove = 1;
        public const int Copy = 2;
        public const int Cut = 3;
        public const int Paste = 4;
        public const int Calendar = 5;
        public const int MeetingList = 6;
        public const int AppointmentList = 7;
        public const int MeetingComment = 8;
        public const int CalendarComment = 9;
        public const int Comment = 10;
        public const int Date = 11;
        public const int MoveDown = 12;
        public const int Minus = 13;
        public const int Plus = 14;

        public static ImageList ImageList { get; } = CreateImageList();

        private static ImageList CreateImageList()
        {
            ImageList list = new ImageList();
            // Plus is the highest index, so the loop adds Plus + 1 = 15 images, one per constant;
            // a new highest constant has to take Plus's place here.
            for (int i = 0; i <= Plus; i++)
            {
                list.Images.Add(new Bitmap(16, 16));
            }
            return list;
        }
    }
}
