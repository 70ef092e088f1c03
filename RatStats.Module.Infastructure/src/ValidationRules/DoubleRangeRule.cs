/*
 * Checks WPF text input as a double within Min and Max, inclusive. A null or non-string value, or
 * text that fails to parse, yields an error carrying the exception message. A parsed value outside
 * the range yields a range message.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.Globalization;

namespace RatStats.Module.Infastructure.ValidationRules
{
    public class DoubleRangeRule : ValidationRule
    {
        public Double Min { get; set; }
        public Double Max { get; set; }

        public override ValidationResult Validate(Object value, CultureInfo cultureInfo)
        {
            Double doubleValue = 0;

            try
            {
                // An empty string skips parsing and is checked as 0. Double.Parse here uses the
                // current culture, not cultureInfo.
                if (((String)value).Length > 0)
                    doubleValue = Double.Parse((String)value);
            }
            catch (Exception e)
            {
                return new ValidationResult(false,
                  "Illegal characters or " + e.Message);
            }

            if ((doubleValue < this.Min) || (doubleValue > this.Max))
            {
                return new ValidationResult(false,
                  "Please enter value in the range: " +
                  string.Format("{0:0.##}", Min) + " - " + string.Format("{0:#,##0.##}", Max) + ".");
            }
            else
            {
                return new ValidationResult(true, null);
            }
        }

    }
}
