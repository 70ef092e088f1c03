/*
 * Holds the single region name constant, whose value equals its member name.
 */
namespace RatStats.Module.Infastructure.Constants.Regions
{
    public static class RegionNames
    {
        public const string PrimaryPageRegion = "PrimaryPageRegion";
    }
}
