using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

namespace RatStats.Tests
{
    /// <summary>Reads a view's XAML to tell what it shows for a bound value.</summary>
    public static class Screen
    {
        /// <summary>
        /// The text the view shows for the binding to path: the source's value in the binding's
        /// StringFormat, as WPF formats it.
        /// </summary>
        public static string Shown(object source, string view, string path)
        {
            string folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "RatStats.sln")))
            {
                folder = Path.GetDirectoryName(folder.TrimEnd(Path.DirectorySeparatorChar));
            }
            string xaml = File.ReadAllText(Path.Combine(folder, "RatStats.Module.Interface", "src", "Views", view + ".xaml"));
            Match binding = Regex.Match(xaml, @"\{Binding " + path + @"(, StringFormat='(?<format>[^']*)')?\}");
            Assert.True(binding.Success, view + " does not show " + path);
            object value = source.GetType().GetProperty(path).GetValue(source);
            string format = binding.Groups["format"].Value;
            return format.Contains("{0") ? string.Format(format.Replace("{}", ""), value) : string.Format("{0:" + format + "}", value);
        }
    }
}
