/*
 * Holds one album's display data; Path is computed on each read from the app's album root and
 * Name, e.g. root "R" and name "Trip" give "R/Trip/", and assigning Path has no effect.
 */
namespace Private_Video
{
    public class VideoAlbum
    {
        public string Path
        {
            get
            {
                return (System.Windows.Application.Current as App).PrivateVideoAlbumRoot + "/" + Name + "/";
            }
            set { }
        }
        public string Name { get; set; }
        public string ThumbPath { get; set; }
        public int VideoCount { get; set; }

        public string DisplayNotification { get; set; }
        public string Notification { get; set; }
        public string GroupTag { get; set; }
    }
}
