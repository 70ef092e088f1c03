using System.Collections.Generic;
using Prism.Regions;

namespace RatStats.Tests
{
    /// <summary>Catches each navigation a view model asks for.</summary>
    public class RecordingRegionManager : IRegionManager
    {
        public List<(string Target, NavigationParameters Parameters)> Requests = new List<(string, NavigationParameters)>();

        public void RequestNavigate(string regionName, string source)
        {
            Requests.Add((source, null));
        }

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            Requests.Add((source, navigationParameters));
        }
    }
}
