/*
 * Tests MyToolbox's favourites and last-search setting, and how YouTubeProvider reads the
 * favourites back. The constructor points the static MyToolbox.settingsXml at a new file named by
 * a GUID, and Dispose deletes it. Each test therefore starts with no file, and LoadSettings falls
 * back to an empty settings root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;

namespace YoubiiTube.Tests
{
    // Every test here points MyToolbox at a settings file of its own in the temporary folder.
    public class SettingsTests : IDisposable
    {
        private readonly string settingsFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        public SettingsTests()
        {
            // Every MyToolbox method reads this static field, so replacing it moves all their
            // reads and writes to the test's file.
            MyToolbox.settingsXml = settingsFile;
        }

        public void Dispose()
        {
            File.Delete(settingsFile);
        }

        // As MainWindow.VideoIdInList and imgLoad_MouseDown read the favourites.
        private static List<string> SavedIds()
        {
            XElement root = MyToolbox.SetXElement(MyToolbox.settingsXml, "YT_ID", "", "");
            // Remove(0, 1) drops the "x" that starts each element name, so "x-Ab_c" gives "-Ab_c".
            return root.Elements().Select(idElm => idElm.Name.ToString().Remove(0, 1)).ToList();
        }

        [Fact]
        public void FavouritesAreSavedListedWithTitlesAndDeleted()
        {
            Assert.Empty(SavedIds());

            MyToolbox.SaveToYT_ID("x" + "9bZkp7q19f0", "title", "First");
            MyToolbox.SaveToYT_ID("x" + "-Ab_c", "title", "Second");
            // SaveToYT_ID adds only when no element of that name exists, so this call is ignored:
            // the title stays "First" and the ID keeps its first place.
            MyToolbox.SaveToYT_ID("x" + "9bZkp7q19f0", "title", "First again");
            Assert.Equal(new[] { "9bZkp7q19f0", "-Ab_c" }, SavedIds());

            // The result follows the order of the given list, not the file's order, so "-Ab_c"
            // comes first here.
            List<YouTubeInfo> videos = YouTubeProvider.LoadVideosFromList(new List<string> { "-Ab_c", "9bZkp7q19f0" });
            Assert.Equal(new[] { "-Ab_c", "9bZkp7q19f0" }, videos.Select(v => v.y2ID));
            Assert.Equal(new[] { "Second", "First" }, videos.Select(v => v.y2Title));
            Assert.Equal("https://i.ytimg.com/vi/-Ab_c/hqdefault.jpg", videos[0].y2ThumbNailUrl);

            MyToolbox.DeleteYT_ID("x" + "9bZkp7q19f0");
            Assert.Equal(new[] { "-Ab_c" }, SavedIds());
        }

        [Fact]
        public void LastSearchHasItsDefaultUntilSavedAndIsKeptInTheFile()
        {
            // With no file yet, the root has no Last_Search element, so the default comes back.
            Assert.Equal("Music", MyToolbox.ReadXmlSetting("Last_Search", "Music"));

            MyToolbox.SaveXmlSetting("Last_Search", "jazz piano");
            // SetElementValue replaces the value of the existing element, so the file keeps one
            // Last_Search holding "cats".
            MyToolbox.SaveXmlSetting("Last_Search", "cats");

            Assert.Equal("cats", MyToolbox.ReadXmlSetting("Last_Search", "Music"));
            // Reads the file directly, to show the value reached the disk and is not only returned
            // by ReadXmlSetting.
            Assert.Equal("cats", (string)XDocument.Load(settingsFile).Root.Element("Last_Search"));
        }
    }
}
