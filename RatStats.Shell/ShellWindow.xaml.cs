using System.Windows;

namespace RatStats.Shell
{
    /// <summary>The main window; PrimaryPageRegion shows the current screen.</summary>
    public partial class ShellWindow : Window
    {
        public ShellWindow()
        {
            InitializeComponent();
        }
    }
}
