/*
 * Code-behind for a user control that only loads its XAML layout and adds no logic.
 */
namespace YoubiiTube
{
    using System.Windows;
    using System.Windows.Controls;
    /// <summary>
    /// Interaction logic for YouTubeResultControl.xaml
    /// </summary>
    public partial class YouTubeResultControl : UserControl
    {
        public YouTubeResultControl()
        {
            InitializeComponent();
        }
    }
}
