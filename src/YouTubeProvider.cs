namespace YoubiiTube
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    /// <summary>
    /// YouTube's addresses for a video: the watch page, the embedded player and the ID in either.
    /// </summary>
    public static class YouTubeProvider
    {
        // An ID after "v=" in a watch address or after "/embed/", or a bare ID.
        private static readonly Regex videoIdRegex = new Regex(@"[?&]v=([A-Za-z0-9_-]+)|/embed/([A-Za-z0-9_-]+)|^([A-Za-z0-9_-]+)$");

        public static string GetVideoUrlFromID(string id)
        {
            return "https://www.youtube.com/watch?v=" + id;
        }

        public static string GetEmbedUrlFromLink(string url)
        {
            return "https://www.youtube.com/embed/" + GetVideoIDFromUrl(url);
        }

        public static string GetVideoIDFromUrl(string url)
        {
            Match match = videoIdRegex.Match(url);
            return match.Groups[1].Value + match.Groups[2].Value + match.Groups[3].Value;
        }

        /// <summary>
        /// The favourites with the titles saved for them, in the order of ids.
        /// </summary>
        public static List<YouTubeInfo> LoadVideosFromList(List<string> ids)
        {
            var favourites = MyToolbox.SetXElement(MyToolbox.settingsXml, "YT_ID", "", "");
            var videos = new List<YouTubeInfo>();
            foreach (string id in ids)
            {
                videos.Add(new YouTubeInfo
                {
                    y2ID = id,
                    y2Title = (string)favourites.Element("x" + id)?.Attribute("title") ?? string.Empty,
                    y2ThumbNailUrl = "https://i.ytimg.com/vi/" + id + "/hqdefault.jpg"
                });
            }
            return videos;
        }
    }
}
