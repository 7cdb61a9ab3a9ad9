namespace YoubiiTube
{
    using System.Windows;

    /// <summary>
    /// The first window, the eye-tracking window: it opens MainWindow, whose Loaded handler then
    /// hides and closes it through MyGlobals.myTobiiWindow.
    /// </summary>
    public partial class TobiiWindow : Window
    {
        public TobiiWindow()
        {
            InitializeComponent();
            MyGlobals.myTobiiWindow = this;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            new MainWindow().Show();
        }
    }
}
