/*
 * Runs a WPF window that searches YouTube, shows results as a paged grid of thumbnails, and plays
 * a picked video in an embedded browser. Controls respond either to mouse clicks or to Tobii
 * activation, depending on MyGlobals.TobiiLoadingFailed. Search results and the saved-video list
 * share y2List, which ShowThumbs draws from index 0 and btnDown_MouseLeftButtonDown pages through
 * using startIndex and maxThumbCount. Saved videos and the last search term live in an XML
 * settings store reached through MyToolbox. Each browser navigation hides the player until
 * y2Browser_LoadCompleted waits two seconds and shows it again through delay_Tick.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using Google.Apis.Services;
using Google.Apis.YouTube.v3;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.IO;
using System.Windows.Input;
using System.Xml.Linq;
using Microsoft.Win32;
using Tobii.TecSDK.Client.Interaction.Wpf;
using Tobii.TecSDK.Client.Wpf;
using System.Windows.Media;


namespace YoubiiTube
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// ID of the video last played, set in btnPlay_Click; while it is empty, imgYouTube and
        /// imgDeleteUrl do nothing.
        /// </summary>
        private string videoID = string.Empty;
        /// <summary>
        /// Videos currently behind the thumbnail grid, filled either by a search or by
        /// imgLoad_MouseDown from the saved list.
        /// </summary>
        private List<YouTubeInfo> y2List = new List<YouTubeInfo>();
        private string keyWords = string.Empty;
        public static MyKeyboard myKeyboard;
        /// <summary>
        /// Thumbnails per page, computed in ShowThumbs from the panel size;
        /// btnDown_MouseLeftButtonDown moves startIndex by this amount.
        /// </summary>
        private int maxThumbCount;
        private int startIndex;
        #region Constructors

        public MainWindow()
        {
            InitializeComponent();
        }

        #endregion
        /// <summary>
        /// Shows or hides the loading adorner and enables or disables WaitRectangle together, so
        /// the two always match.
        /// </summary>
        private void StartStopWait(bool start)
        {
            this.LoadingAdorner.IsAdornerVisible = start;
            this.WaitRectangle.IsEnabled = start;
            return;
        }
        /// <summary>
        /// Returns an open window whose Name matches, or a new MyKeyboard if none does; the caller
        /// casts the result to MyKeyboard with as.
        /// </summary>
        private Window MyKeyboardExists(string windowName)
        {
            foreach (Window w in Application.Current.Windows)
            {
                if (w.Name == windowName)
                {
                    return w;
                }
            }

            return new MyKeyboard();

        }
        /// <summary>
        /// Runs a keyword search and rebuilds the thumbnail grid; a non-empty term is stored as
        /// Last_Search before the request, so it is stored even when the request fails.
        /// </summary>
        public async Task SearchYouTube(string keyWords)
        {
            if (keyWords != string.Empty)
            {
                MyToolbox.SaveXmlSetting("Last_Search", keyWords);

                // Build a service
                var initializer = new Google.Apis.Services.BaseClientService.Initializer();
                initializer.ApiKey = "YOUR_API_KEY";
                initializer.ApplicationName = "YoubiiTube";

                var y2 = new YouTubeService(initializer);

                // Make a request
                var searchListRequest = y2.Search.List("snippet");
                searchListRequest.Q = keyWords;
                // Fifty is the largest page size the YouTube search endpoint accepts; only this
                // single page is fetched.
                searchListRequest.MaxResults = 50;

                // Obtain results; the callers do not await this search, so a failed request is
                // shown here.
                Google.Apis.YouTube.v3.Data.SearchListResponse searchListResponse;
                try
                {
                    searchListResponse = await searchListRequest.ExecuteAsync();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
                // Cleared only after a successful request, so a failed search leaves the previous
                // results in y2List.
                y2List.Clear();
                foreach (var searchResult in searchListResponse.Items)
                {
                    // Channel and playlist results are skipped, so the list can hold fewer than 50
                    // entries.
                    switch (searchResult.Id.Kind)
                    {
                        case "youtube#video":
                            YouTubeInfo yInfo = new YouTubeInfo();
                            yInfo.y2Title = searchResult.Snippet.Title;
                            yInfo.y2ID = searchResult.Id.VideoId;
                            yInfo.y2ThumbNailUrl = searchResult.Snippet.Thumbnails.High.Url;
                            y2List.Add(yInfo);
                            break;
                        default:
                            break;
                    }
                }
                // With no videos in the list the grid is not redrawn.
                if (y2List.Count() != 0)
                {
                    ShowThumbs();
                }
            }
            else
            {
                // Reached only from callers that don't check for empty text themselves, such as
                // pressing Return in the search box.
                MessageBox.Show("You need to enter a search word", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                // The search task is not awaited, so the icon swap below happens before results
                // arrive; showing imgLoadUrls again means the view is back in search mode.
                SearchYouTube(y2Search.Text);
                imgLoadUrls.Visibility = Visibility.Visible;
                imgReturn.Visibility = Visibility.Collapsed;
            }
        }

        private void imgSearch_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // An empty box is ignored silently here, unlike the Return key path, which reaches the
            // error message in SearchYouTube.
            if (y2Search.Text == string.Empty)
            {
                return;
            }
            SearchYouTube(y2Search.Text);
            imgLoadUrls.Visibility = Visibility.Visible;
            imgReturn.Visibility = Visibility.Collapsed;
        }

        private void btnStop_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            Application.Current.Shutdown();
        }

        private void y2Search_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Loads the full video page for the last played video instead of the embed URL used by
        /// btnPlay_Click.
        /// </summary>
        private void imgYouTube_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            if (videoID != string.Empty)
            {
                y2Browser.Source = new Uri(YouTubeProvider.GetVideoUrlFromID(videoID), UriKind.Absolute);
            }
        }

        #region Tobii
        /// <summary>
        /// Gives each control the tobiiStyle and registers gaze activation handlers matching the
        /// mouse handlers wired in mainWindow_Loaded; btnUp and btnDown share one handler that
        /// branches on sender.
        /// </summary>
        private void SetMainWindowTobiiCode()
        {
            Style myStyle = this.TryFindResource("tobiiStyle") as Style;
            btnDown.Style = myStyle;
            btnStop.Style = myStyle;
            btnUp.Style = myStyle;
            imgKeyboard.Style = myStyle;
            imgLoadUrls.Style = myStyle;
            imgReturn.Style = myStyle;
            imgSaveUrl.Style = myStyle;
            imgDeleteUrl.Style = myStyle;
            imgYouTube.Style = myStyle;
            imgReload.Style = myStyle;
            WindowBoundInteraction.AddActivateHandler(this.btnDown, btnDown_MouseLeftButtonDown);
            WindowBoundInteraction.AddActivateHandler(this.btnStop, btnStop_MouseLeftButtonDown);
            WindowBoundInteraction.AddActivateHandler(this.btnUp, btnDown_MouseLeftButtonDown);
            WindowBoundInteraction.AddActivateHandler(this.imgKeyboard, imgKeyboard_MouseLeftButtonDown);
            WindowBoundInteraction.AddActivateHandler(this.imgLoadUrls, imgLoad_MouseDown);
            WindowBoundInteraction.AddActivateHandler(this.imgReturn, imgReturn_MouseDown);
            WindowBoundInteraction.AddActivateHandler(this.imgSaveUrl, imgSave_MouseDown);
            WindowBoundInteraction.AddActivateHandler(this.imgDeleteUrl, imgDeleteUrl_MouseDown);
            WindowBoundInteraction.AddActivateHandler(this.imgYouTube, imgYouTube_MouseLeftButtonDown);
            WindowBoundInteraction.AddActivateHandler(this.imgReload, imgReload_MouseDown);
        }
        #endregion

        /// <summary>
        /// Sets up the window on load: clears the temp folder, wires input, sizes the player,
        /// starts the last search, closes the Tobii startup window and checks installation and
        /// licence.
        /// </summary>
        private void mainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // The temp folder is deleted recursively on every start, so nothing in it outlives a
            // session.
            if (Directory.Exists(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\YoubiiTube_tmp"))
            {
                Directory.Delete(Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\YoubiiTube_tmp", true);
            }

            btnUp.Visibility = Visibility.Hidden;
            btnDown.Visibility = Visibility.Hidden;
            y2Browser.Visibility = Visibility.Hidden;
            imgReload.Visibility = Visibility.Hidden;
            // When Tobii failed to load, plain MouseDown handlers take the place of the gaze
            // activation handlers set by SetMainWindowTobiiCode.
            if (MyGlobals.TobiiLoadingFailed == true)
            {
                btnDown.MouseDown += this.btnDown_MouseLeftButtonDown;
                btnStop.MouseDown += this.btnStop_MouseLeftButtonDown;
                btnUp.MouseDown += this.btnDown_MouseLeftButtonDown;
                imgKeyboard.MouseDown += this.imgKeyboard_MouseLeftButtonDown;
                imgLoadUrls.MouseDown += this.imgLoad_MouseDown;
                imgReturn.MouseDown += this.imgReturn_MouseDown;
                imgSaveUrl.MouseDown += this.imgSave_MouseDown;
                imgDeleteUrl.MouseDown += this.imgDeleteUrl_MouseDown;
                imgYouTube.MouseDown += this.imgYouTube_MouseLeftButtonDown;
                imgReload.MouseDown += this.imgReload_MouseDown;
            }
            else
            {
                SetMainWindowTobiiCode();
            }

            y2Search.Focus();
            y2Browser.Width = backgroundRectangle.ActualWidth;
            // Height is 0.609375 of the width; for a 1000-wide background that gives 609.375. If
            // that is taller than the background minus three title heights, say 700 − 3×40 = 580,
            // height becomes 580 and width 580 × 1.641 ≈ 951.8.
            y2Browser.Height = y2Browser.Width * .609375;
            if (y2Browser.Height > backgroundRectangle.ActualHeight - 3 * titleBlock.ActualHeight)
            {
                y2Browser.Height = backgroundRectangle.ActualHeight - 3 * titleBlock.ActualHeight;
                y2Browser.Width = y2Browser.Height * 1.641;
            }
            
            // Starts with the stored Last_Search, or "Music" when none is stored; the task is not
            // awaited, so loading continues at once.
            SearchYouTube(MyToolbox.ReadXmlSetting("Last_Search", "Music"));
            // Topmost stays on while the Tobii window is hidden and closed, and is cleared again
            // once the info.txt check is done.
            Topmost = true;
            MyGlobals.myTobiiWindow.Visibility = Visibility.Collapsed;
            // Blocks the UI thread for one second before closing the Tobii window.
            System.Threading.Thread.Sleep(1000);
            MyGlobals.myTobiiWindow.Close();
            try
            {
                if (File.Exists(MyToolbox.AppData() + "info.txt"))
                {
                    // Contents equal to "exit" set testversionOut, which makes btnPlay_Click
                    // refuse to play; any other contents load the start page instead.
                    if (File.ReadAllText(MyToolbox.AppData() + "info.txt") == "exit")
                    {
                        MyGlobals.testversionOut = true;
                        y2Browser.Source = new Uri("http://www.videovendor.example/youbiitube/index.htm", UriKind.Absolute);
                        // The player stays hidden and the adorner on until the page finishes
                        // loading and delay_Tick reveals them.
                        y2Browser.Visibility = Visibility.Hidden;
                        imgReload.Visibility = Visibility.Hidden;
                        StartStopWait(true);
                    }
                    else 
                    {
                        y2Browser.Source = new Uri("http://www.videovendor.example/youbiitube/start.htm", UriKind.Absolute);
                        y2Browser.Visibility = Visibility.Hidden;
                        imgReload.Visibility = Visibility.Hidden;
                        StartStopWait(true);
                    }
                }
            }
       
            catch (Exception)
            {
            }
            Topmost = false;
            // Check registry key
            RegistryKey key;
            // running on 64-bit
            if (Environment.Is64BitOperatingSystem)
            {
                // The 64-bit view is opened explicitly so the key is read from the 64-bit hive
                // even when the process itself runs as 32-bit.
                key = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(@"Software\Youbiitube");

            }
            else
            {
                key = Registry.LocalMachine.OpenSubKey(@"Software\Youbiitube");
            }
            
            if (key == null)
            {
                // Without the registry key the program shows a message and shuts down; the return
                // is needed because Shutdown does not stop this method from running on.
                MessageBox.Show("Programmet er ikke installeret korrekt");
                Application.Current.Shutdown();
                return;
            }
            // A missing "reg" value counts as "0", which opens the licence window modally before
            // the main window can be used.
            string myStr = (string)key.GetValue("reg", "0");
            if (myStr == "0")
            {
                LicenseWindow myWindow = new LicenseWindow();
                myWindow.ShowDialog();
            }
        }

        /// <summary>
        /// Grows the player by 20%, caps the width at the background width, then applies the same
        /// height ratio and height cap as mainWindow_Loaded.
        /// </summary>
        private void btnPlus_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            if (y2Browser.Width*1.2 > backgroundRectangle.ActualWidth)
            {
                y2Browser.Width = backgroundRectangle.ActualWidth;
            }
            else
            {
                y2Browser.Width = y2Browser.Width*1.2;
            }
            
            y2Browser.Height = y2Browser.Width * .609375;
            if (y2Browser.Height > backgroundRectangle.ActualHeight - 3*titleBlock.ActualHeight)
            {
                y2Browser.Height = backgroundRectangle.ActualHeight - 3 * titleBlock.ActualHeight;
                y2Browser.Width = y2Browser.Height * 1.641;
            }
        }

        /// <summary>
        /// Shrinks the player by 20% with the same width-to-height ratio, e.g. width 1000 becomes
        /// 833.3 and height 507.8; unlike growing, no bound is applied.
        /// </summary>
        private void btnMinus_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            y2Browser.Width = y2Browser.Width / 1.2;
            y2Browser.Height = y2Browser.Width * .609375;
        }
        #region Tobii
        /// <summary>
        /// Makes a thumbnail gaze-activatable so that activating it plays the video through
        /// btnPlay_Click.
        /// </summary>
        private void SetThumbNailTobiiCode(YouTubeResultControl control)
        {
            Style myStyle = this.TryFindResource("tobiiStyle") as Style;
            control.Style = myStyle;
            WindowBoundInteraction.AddActivateHandler(control, btnPlay_Click);
        }
        #endregion

        /// <summary>
        /// Pages the thumbnail grid for both arrow buttons. With maxThumbCount 4 and 10 videos,
        /// Down moves startIndex from 0 to 4 and shows items 4–7; the next Down moves to 8, clamps
        /// endIndex from 12 to 10 and hides Down. Up subtracts 4.
        /// </summary>
        private void btnDown_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // Same thumbnail height formula as ShowThumbs, so a page has the same layout either
            // way.
            double height = 2.5 * mainWrapPanel.ActualWidth / 6;
            
            if (sender == btnDown)
            {
                startIndex += maxThumbCount;
            }
            else if (sender == btnUp)
            {
                startIndex -= maxThumbCount;
            }
            int endIndex = startIndex + maxThumbCount;
            if (y2List == null)
            {
                return;
            }
            // startIndex has already been moved when this returns, so the grid and arrows stay as
            // they were.
            if (startIndex >= y2List.Count)
            {
                return;
            }
            if (startIndex == 0)
            {
                btnUp.Visibility = Visibility.Collapsed;
            }
            else
            {
                btnUp.Visibility = Visibility.Visible;
            }

            mainWrapPanel.Children.Clear();
            // Hitting the end of the list clamps endIndex and hides the Down arrow, since no later
            // page exists.
            if (y2List.Count <= endIndex)
            {
                endIndex = y2List.Count;
                btnDown.Visibility = Visibility.Collapsed;
            }
            else
            {
                btnDown.Visibility = Visibility.Visible;
            }
            // Add the search result to the form
            for (int i = startIndex; i < endIndex; i++)
            {
                YouTubeResultControl result = new YouTubeResultControl();
                if (MyGlobals.TobiiLoadingFailed == true)
                {
                    result.PreviewMouseLeftButtonDown += this.btnPlay_Click;
                }
                else
                {
                    SetThumbNailTobiiCode(result);
                }
                BitmapImage bitMap = new BitmapImage(new Uri(y2List[i].y2ThumbNailUrl, UriKind.RelativeOrAbsolute));

                result.imageMain.Source = bitMap;
                result.titleBlock.Text = y2List[i].y2Title;
                result.Tag = y2List[i].y2ID;

                // Half the panel width, so the wrap panel places two thumbnails per row.
                result.Width = mainWrapPanel.ActualWidth / 2;
                result.Height = height;
                result.titleBlock.Background = Brushes.DarkRed;
                result.gridMain.Background = Brushes.Black;
                mainWrapPanel.Children.Add(result);
            }
        }

        /// <summary>
        /// Plays the clicked thumbnail: turns its stored ID into an embed URL, loads it, and swaps
        /// the save or delete icon depending on whether the video is already saved.
        /// </summary>
        private void btnPlay_Click(object sender, RoutedEventArgs e)
        {
            // Once the test period flag is set in mainWindow_Loaded, no video can be started.
            if (MyGlobals.testversionOut == true)
            {
                MessageBox.Show("Denne testversion er ikke længere gyldig.");
                return;
            }
            // The player stays hidden behind the adorner until y2Browser_LoadCompleted and
            // delay_Tick show it again.
            StartStopWait(true);
            y2Browser.Visibility = Visibility.Collapsed;
            string url = YouTubeProvider.GetVideoUrlFromID((sender as YouTubeResultControl).Tag.ToString());
            url = YouTubeProvider.GetEmbedUrlFromLink(url);

            y2Browser.Source = new Uri(url, UriKind.Absolute);
            videoID = (sender as YouTubeResultControl).Tag.ToString();
            titleBlock.Text = (sender as YouTubeResultControl).titleBlock.Text;
            if (VideoIdInList(YouTubeProvider.GetVideoIDFromUrl(videoID)))
            {
                imgDeleteUrl.Visibility = Visibility.Visible;
                imgSaveUrl.Visibility = Visibility.Collapsed;
            }
            else
            {
                imgSaveUrl.Visibility = Visibility.Visible;
                imgDeleteUrl.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Saves the loaded video under its ID from urlBlock, which y2Browser_LoadCompleted fills,
        /// skipping an empty address or the start page loaded at startup.
        /// </summary>
        private void imgSave_MouseDown(object sender, RoutedEventArgs e)
        {
            if (urlBlock.Text == string.Empty)
            {
                return;
            }
            if (urlBlock.Text == "http://www.videovendor.example/youbiitube/start.htm")
            {
                return;
            }
            imgDeleteUrl.Visibility = Visibility.Visible;
            imgSaveUrl.Visibility = Visibility.Collapsed;
            // The ID is stored with an "x" in front; VideoIdInList and imgLoad_MouseDown strip
            // that first character again when reading.
            MyToolbox.SaveToYT_ID("x" + YouTubeProvider.GetVideoIDFromUrl(urlBlock.Text), "title", titleBlock.Text);

            // A visible imgReturn means the saved list is on screen, so it is reloaded to include
            // the new entry.
            if (imgReturn.Visibility == Visibility.Visible)
            {
                imgLoad_MouseDown(sender, e);
            }
        }

        /// <summary>
        /// One-shot handler: stops its own timer, then shows the player and reload button and hides
        /// the loading adorner.
        /// </summary>
        void delay_Tick(object sender, EventArgs e)
        {
            (sender as DispatcherTimer).Stop();
            y2Browser.Visibility = Visibility.Visible;
            imgReload.Visibility = Visibility.Visible;
            StartStopWait(false);
        }
        /// <summary>
        /// Redraws the grid from the first page of y2List. With a 1200-wide, 1100-high panel, each
        /// thumbnail is 2.5×1200/6 = 500 high, floor(1100/500) = 2 rows fit, so maxThumbCount is 4.
        /// </summary>
        private void ShowThumbs()
        {

            double height = 2.5 * mainWrapPanel.ActualWidth / 6;
            startIndex = 0;
            maxThumbCount = 2 * Convert.ToInt32(Math.Floor(mainWrapPanel.ActualHeight / height));
            int iCount = maxThumbCount;
            mainWrapPanel.Children.Clear();
            // A list that fits one page is shown in one go with both arrows hidden.
            if (y2List.Count <= iCount)
            {
                iCount = y2List.Count;
                btnDown.Visibility = Visibility.Hidden;
                btnUp.Visibility = Visibility.Hidden;
            }
            else
            {
                btnDown.Visibility = Visibility.Visible;
                btnUp.Visibility = Visibility.Hidden;
            }
            // Add the search result to the form
            for (int i = startIndex; i < iCount; i++)
            {
                YouTubeResultControl result = new YouTubeResultControl();
                if (MyGlobals.TobiiLoadingFailed == true)
                {
                    result.PreviewMouseLeftButtonDown += this.btnPlay_Click;
                }
                else
                {
                    SetThumbNailTobiiCode(result);
                }
                BitmapImage bitMap = new BitmapImage(new Uri(y2List[i].y2ThumbNailUrl, UriKind.RelativeOrAbsolute));

                result.imageMain.Source = bitMap;
                result.titleBlock.Text = y2List[i].y2Title;
                result.Tag = y2List[i].y2ID;

                result.Width = mainWrapPanel.ActualWidth / 2;
                result.Height = height;
                result.titleBlock.Background = Brushes.DarkRed;
                result.gridMain.Background = Brushes.Black;
                mainWrapPanel.Children.Add(result);
            }
        }
        #region XLM-List
        /// <summary>
        /// Reports whether a video ID is among the saved YT_ID entries, comparing it with each
        /// element name after its first character is removed.
        /// </summary>
        private bool VideoIdInList(string idFromUrl)
        {
            XElement root = MyToolbox.SetXElement(MyToolbox.settingsXml, "YT_ID", "", "");

            List<string> videoIds = new List<string>();

            foreach (XElement idElm in root.Elements())
            {
                // get xlm- key
                string nameKey = idElm.Name.ToString();
                // Drops the "x" prefix that imgSave_MouseDown puts in front of every saved ID.
                nameKey = nameKey.Remove(0, 1);

                videoIds.Add(nameKey);
            }

            // Check to see if value is in list
            int result = videoIds.IndexOf(idFromUrl);

            if (result == -1)
            {
                return false;
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Replaces y2List with the saved videos and shows them from the first page, then swaps the
        /// icons so imgReturn leads back to the last search.
        /// </summary>
        private void imgLoad_MouseDown(object sender, RoutedEventArgs e)
        {
            #region Video Load
            XElement root = MyToolbox.SetXElement(MyToolbox.settingsXml, "YT_ID", "", "");

            List<string> videoIds = new List<string>();

            foreach (XElement idElm in root.Elements())
            {
                // get xlm- key
                string nameKey = idElm.Name.ToString();
                nameKey = nameKey.Remove(0, 1);

                videoIds.Add(nameKey);
            }

            // Reversed so the last stored element comes first in the grid.
            videoIds.Reverse();
            y2List = YouTubeProvider.LoadVideosFromList(videoIds);
            ShowThumbs();
            imgLoadUrls.Visibility = Visibility.Collapsed;
            imgReturn.Visibility = Visibility.Visible;
            #endregion
        }

        /// <summary>
        /// Removes the loaded video from the saved list, using the ID from urlBlock, and refreshes
        /// the saved view if it is the one on screen.
        /// </summary>
        private void imgDeleteUrl_MouseDown(object sender, RoutedEventArgs e)
        {
            if (videoID == string.Empty)
            {
                return;
            }
            imgSaveUrl.Visibility = Visibility.Visible;
            imgDeleteUrl.Visibility = Visibility.Collapsed;
            MyToolbox.DeleteYT_ID("x" + YouTubeProvider.GetVideoIDFromUrl(urlBlock.Text));

            if (imgReturn.Visibility == Visibility.Visible)
            {
                imgLoad_MouseDown(sender, e);
            }
        }

        /// <summary>
        /// Opens the on-screen keyboard modally; after a non-empty entry it searches only if the
        /// dialog returned true, but always copies the text into the search box with the caret at
        /// the end.
        /// </summary>
        private void imgKeyboard_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            MyKeyboard myWindow = MyKeyboardExists("TobiiKeyboard") as MyKeyboard;
            var dialogResult = myWindow.ShowDialog();
            // An empty entry leaves the search box unchanged, whether the dialog was confirmed or
            // not.
            if (myWindow.textBox.Text == string.Empty)
            {
                return;
            }
            if (dialogResult == true)
            {
                SearchYouTube(myWindow.textBox.Text);
                imgLoadUrls.Visibility = Visibility.Visible;
                imgReturn.Visibility = Visibility.Collapsed;
            }
            y2Search.Text = myWindow.textBox.Text;
            y2Search.Focus();
            y2Search.CaretIndex = y2Search.Text.Length;
        }

        /// <summary>
        /// Leaves the saved-list view by running the stored Last_Search again, defaulting to
        /// "Music".
        /// </summary>
        private void imgReturn_MouseDown(object sender, RoutedEventArgs e)
        {

            SearchYouTube(MyToolbox.ReadXmlSetting("Last_Search", "Music"));
            imgLoadUrls.Visibility = Visibility.Visible;
            imgReturn.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Hides the player and shows the adorner, then assigns the current Source again to reload
        /// the page; LoadCompleted and delay_Tick show the player once more.
        /// </summary>
        private void imgReload_MouseDown(object sender, RoutedEventArgs e)
        {
            imgReload.Visibility = Visibility.Hidden;
            y2Browser.Visibility = Visibility.Hidden;
            StartStopWait(true);
            y2Browser.Source = y2Browser.Source;
        }

        /// <summary>
        /// Topmost is cleared first so the window doesn't stay above others when it is restored.
        /// </summary>
        private void TextBlock_MouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Topmost = false;
            this.WindowState = WindowState.Minimized;
        }

        /// <summary>
        /// Records the loaded address for save and delete, then starts a new two-second timer for
        /// each load before delay_Tick reveals the player.
        /// </summary>
        private void y2Browser_LoadCompleted(object sender, NavigationEventArgs e)
        {
            urlBlock.Text = e.Uri.AbsoluteUri;
            DispatcherTimer timer = new DispatcherTimer(DispatcherPriority.Normal);

            // Set the initial time-out.
            timer.Interval = TimeSpan.FromMilliseconds(2000);
            timer.Tick += delay_Tick;
            timer.Start();
        }

        private void y2Browser_MouseDown(object sender, MouseButtonEventArgs e)
        {
        
        }

        /// <summary>
        /// Hands the help page address to Process.Start, which opens it outside the application.
        /// </summary>
        private void imgHelp_MouseDown(object sender, MouseButtonEventArgs e)
        {
            Process.Start("http://www.videovendor.example/youbiitube/readmore.htm");
        }
    }
}
