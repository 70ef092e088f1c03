using System.Collections.Generic;
using Prism.Regions;
using Xunit;

// The jobs share one Excel application, whose active workbook is the one opened last: tests that
// open workbooks must not run at the same time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
