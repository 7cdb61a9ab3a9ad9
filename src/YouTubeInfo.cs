namespace YoubiiTube
{
    /// <summary>
    /// One video on a thumbnail: its title, its ID and its thumbnail picture's address.
    /// </summary>
    public class YouTubeInfo
    {
        public string y2Title;
        public string y2ID;
        public string y2ThumbNailUrl;
    }
}
