// Stand-in for Prism's region navigation (Prism is not served by any registry here): the one region
// the shell hosts, and navigation to a view by its name.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Prism.Regions
{
    public class RegionManager : IRegionManager
    {
        private readonly ContentControl regionHost;
        private readonly Func<string, object> createView;
        private readonly Dictionary<string, object> views = new Dictionary<string, object>();

        /// <param name="regionHost">The control that shows the region's current view.</param>
        /// <param name="createView">Makes a new view from its navigation name.</param>
        public RegionManager(ContentControl regionHost, Func<string, object> createView)
        {
            this.regionHost = regionHost;
            this.createView = createView;
        }

        public void RequestNavigate(string regionName, string source)
        {
            RequestNavigate(regionName, source, null);
        }

        /// <summary>
        /// Shows the view named by source ("Name" or "Name?key=value&amp;..."): the one made before
        /// when its view model takes the navigation, else a new one. The old view model hears
        /// OnNavigatedFrom, the new one OnNavigatedTo, with the query's and the given parameters.
        /// </summary>
        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            string[] parts = source.Split(new[] { '?' }, 2);
            var parameters = new NavigationParameters();
            if (parts.Length > 1)
            {
                foreach (string pair in parts[1].Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] keyValue = pair.Split(new[] { '=' }, 2);
                    parameters.Add(Uri.UnescapeDataString(keyValue[0]), keyValue.Length > 1 ? Uri.UnescapeDataString(keyValue[1]) : string.Empty);
                }
            }
            if (navigationParameters != null)
            {
                foreach (var parameter in navigationParameters)
                {
                    parameters.Add(parameter.Key, parameter.Value);
                }
            }
            var context = new NavigationContext(parameters);

            object view;
            if (!views.TryGetValue(parts[0], out view) || (ViewModelOf(view) is INavigationAware aware && !aware.IsNavigationTarget(context)))
            {
                view = createView(parts[0]);
                views[parts[0]] = view;
            }

            (ViewModelOf(regionHost.Content) as INavigationAware)?.OnNavigatedFrom(context);
            regionHost.Content = view;
            (ViewModelOf(view) as INavigationAware)?.OnNavigatedTo(context);
        }

        private static object ViewModelOf(object view)
        {
            var element = view as FrameworkElement;
            return element == null ? null : element.DataContext;
        }
    }
}
