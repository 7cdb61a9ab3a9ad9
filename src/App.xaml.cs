using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using Tobii.TecSDK.Client;

namespace YoubiiTube
{
  /// <summary>
  /// Program-wide static state; TobiiLoadingFailed is set by the App constructor and read by
  /// OnStartup and OnExit.
  /// </summary>
  public static class MyGlobals
  {
    public static bool TobiiLoadingFailed;
    public static Window myTobiiWindow;
    public static bool testversionOut = false;
  }
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The resolve handler returns this loaded assembly.
        /// </summary>
        private readonly Assembly _tecClientAssembly;
        public App()
        {
            try
            {
                var tecVersionRegexPattern =
                @"Tobii\.TecSDK\.Client, Version=[0-9]+\.[0-9]+\.[0-9]+\.[0-9]+, Culture=neutral, PublicKeyToken=70326046dcdce6cb";
                var tecVersionRegex = new Regex(tecVersionRegexPattern);

                _tecClientAssembly = AppDomain.CurrentDomain
                            .Load("Tobii.TecSDK.Client, Version=2.0.0.0, Culture=neutral, PublicKeyToken=70326046dcdce6cb");

                // The runtime raises AssemblyResolve only when it cannot find a requested
                // assembly; returning null leaves that resolution failing as usual.
                AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
                {
                    if (tecVersionRegex.IsMatch(args.Name))
                    {
                        return _tecClientAssembly;
                    }
                    return null;
                };
            }
            catch (Exception)
            {
                // Once the flag is set, both TecClient.Init and TecClient.Close are skipped.
                MyGlobals.TobiiLoadingFailed = true;
            }
        }
        #region Single instance

        private static bool IsAppAlreadyRunning()
        {
            var currentProcess = Process.GetCurrentProcess();
            // Compares processes by name and excludes its own Id, so any other process with the
            // same executable name counts as already running.
            var isAppAlreadyRunning = Process.GetProcessesByName(currentProcess.ProcessName).Any(p => p.Id != currentProcess.Id);
            // Shutdown does not return early, so OnStartup returns at once when this is true.
            if (isAppAlreadyRunning) Current.Shutdown();
            return isAppAlreadyRunning;
        }

        #endregion

        #region Start and exit

        protected override void OnStartup(StartupEventArgs e)
        {
            if (IsAppAlreadyRunning()) return;
            if (!MyGlobals.TobiiLoadingFailed)
            {
                InitializeEyeControl();
            }
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                MessageBox.Show("Der er ikke forbindelse til Internettet!\nProgrammet fungerer kun hvis du er online!");
            }

            try
            {
                // Removes any earlier copy before the new download is started.
                File.Delete(MyToolbox.AppData() + "info.txt");
                WebClient webClient = new WebClient();
                // DownloadFileAsync returns before the transfer completes, so the file may not
                // exist yet when startup continues after the 300 ms pause.
                webClient.DownloadFileAsync(new Uri("http://updates.example/youbiitube/info.txt"), MyToolbox.AppData() + "info.txt");
                webClient.Dispose();
                Thread.Sleep(300);
            }
            catch (Exception)
            {

            }

            base.OnStartup(e);
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // Mirrors the startup check, so Close runs only when the assembly loaded.
            if (!MyGlobals.TobiiLoadingFailed)
            {
                CloseEyeControl();
            }
            base.OnExit(e);
        }

        #endregion

        #region Eye tracking handling

        private void InitializeEyeControl()
        {
          try
          {
            // A failure here only shows a message and leaves the flag clear, so OnExit still calls
            // Close.
            TecClient.Init("YoubiiTube");
          }
          catch (TecSdkException ex)
          {
            string errorMessage = string.Format("Couldy not initialize eye tracking. {0}", ex.Message);
            MessageBox.Show(errorMessage, "Error");
          }
        }

        private static void CloseEyeControl()
        {
            TecClient.Close();
        }

        #endregion
    }
}
