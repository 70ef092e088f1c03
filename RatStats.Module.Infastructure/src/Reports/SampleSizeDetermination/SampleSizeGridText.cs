using System;
using System.Linq;
using System.Reflection;

namespace RatStats.Module.Infastructure.Reports.SampleSizeDetermination
{
    /// <summary>
    /// The grid of sample sizes by confidence level and precision that the probe-sample and
    /// estimated-error-rate results hold in fields named CL{level}_SP{precision}_TEXT, with
    /// IncludeConfidenceLevel_{level} and IncludePrecision_{precision} saying which are chosen.
    /// </summary>
    public static class SampleSizeGridText
    {
        public static readonly string[] Levels = { "80", "90", "95", "99", "CUSTOM" };
        public static readonly string[] Precisions = { "1", "2", "5", "10", "15", "25", "CUSTOM" };

        /// <summary>The name the flags use for a level or precision: "Custom" for "CUSTOM".</summary>
        public static string FlagName(string name)
        {
            return name == "CUSTOM" ? "Custom" : name;
        }

        public static object Field(object data, string name)
        {
            return data.GetType().GetField(name, BindingFlags.Public | BindingFlags.Instance).GetValue(data);
        }

        /// <summary>The chosen levels as rows and the chosen precisions as columns, then the footnote.</summary>
        public static string Text(object data)
        {
            var levels = Levels.Where(l => (bool)Field(data, "IncludeConfidenceLevel_" + FlagName(l))).ToList();
            var precisions = Precisions.Where(p => (bool)Field(data, "IncludePrecision_" + FlagName(p))).ToList();
            string text = "CONFIDENCE   " + string.Concat(precisions.Select(p => (Label(data, "Precision_Custom", p) + " PREC.").PadLeft(14))) + "\r\n";
            foreach (string level in levels)
            {
                text += Label(data, "ConfidenceLevel_Custom", level).PadLeft(10) + "   "
                    + string.Concat(precisions.Select(p => ((string)Field(data, "CL" + level + "_SP" + p + "_TEXT")).PadLeft(14))) + "\r\n";
            }
            if ((bool)Field(data, "ShowNoteWarning"))
            {
                text += "\r\n(*) A sample size below 30 is not advised.\r\n";
            }
            return text;
        }

        private static string Label(object data, string customField, string name)
        {
            return (name == "CUSTOM" ? Convert.ToDouble(Field(data, customField)).ToString("0.##") : name) + "%";
        }
    }
}
