/*
 * Checks YouTubeProvider's round trip, in which an ID becomes a watch address and then an embed
 * address and is read back from both, and that an ID is found bare or among other query
 * parameters.
 */
using Xunit;

namespace YoubiiTube.Tests
{
    public class YouTubeProviderTests
    {
        [Fact]
        public void WatchAddressGivesEmbedAddressAndBackTheId()
        {
            string watch = YouTubeProvider.GetVideoUrlFromID("-9b_Zk");
            string embed = YouTubeProvider.GetEmbedUrlFromLink(watch);

            Assert.Equal("https://www.youtube.com/embed/-9b_Zk", embed);
            Assert.Equal("-9b_Zk", YouTubeProvider.GetVideoIDFromUrl(embed));
            Assert.Equal("-9b_Zk", YouTubeProvider.GetVideoIDFromUrl(watch));
        }

        /// <summary>
        /// In the second case "&amp;v=" matches the pattern's first branch, and the ID stops at
        /// "&amp;t" because "&amp;" is outside its character class.
        /// </summary>
        [Theory]
        [InlineData("9bZkp7q19f0", "9bZkp7q19f0")]
        [InlineData("https://www.youtube.com/watch?feature=share&v=9bZkp7q19f0&t=10", "9bZkp7q19f0")]
        public void IdIsFoundBareOrAmongOtherParameters(string address, string id)
        {
            Assert.Equal(id, YouTubeProvider.GetVideoIDFromUrl(address));
        }
    }
}
