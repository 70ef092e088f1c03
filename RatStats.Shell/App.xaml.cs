using System;
using System.Collections.Generic;
using System.Windows;
using Prism.Regions;
using RatStats.Module.Infastructure.Constants.Regions;
using RatStats.Module.Interface;

namespace RatStats.Shell
{
    /// <summary>
    /// Starts the program: the shell window, its one region, every screen of the module under its
    /// navigation name, and the home page.
    /// </summary>
    public partial class App : Application
    {
        private void OnStartup(object sender, StartupEventArgs e)
        {
            var shell = new ShellWindow();
            Dictionary<string, Func<object>> views = null;
            var regionManager = new RegionManager(shell.PrimaryPageRegion, name => views[name]());
            views = new InterfaceModule(regionManager).Views;
            views.Add("HomePageView", () => new HomePageView(regionManager));

            regionManager.RequestNavigate(RegionNames.PrimaryPageRegion, "HomePageView");
            shell.Show();
        }
    }
}
