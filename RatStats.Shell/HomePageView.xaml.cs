/*
 * Shows the home page, where each button's Tag holds a view's navigation name and a click passes
 * it to the region manager given at construction.
 */
using System.Windows;
using System.Windows.Controls;
using Prism.Regions;
using RatStats.Module.Infastructure.Constants.Regions;

namespace RatStats.Shell
{
    /// <summary>The home page: one button for each entry screen, grouped by area.</summary>
    public partial class HomePageView : UserControl
    {
        private readonly IRegionManager regionManager;

        public HomePageView(IRegionManager regionManager)
        {
            InitializeComponent();
            this.regionManager = regionManager;
        }

        private void Navigate_Click(object sender, RoutedEventArgs e)
        {
            // Any Tag that is not a string throws here.
            regionManager.RequestNavigate(RegionNames.PrimaryPageRegion, (string)((Button)sender).Tag);
        }
    }
}
