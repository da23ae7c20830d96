namespace Private_Video
{
    public class PrivVideo
    {
        public string Name { get; set; }
        public string AlbumPath { get; set; }
        public string VideoPath { get; set; }
        /// <summary>
        /// The file of the same name in the album's Thumb folder; it is deleted with the file.
        /// </summary>
        public string ThumbPath { get; set; }
    }
}
