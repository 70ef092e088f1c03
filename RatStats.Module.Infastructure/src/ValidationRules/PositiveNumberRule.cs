/*
 * WPF validation that accepts empty text or text parsing to a double of zero or more; parse
 * failures and negatives return invalid with a message.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace RatStats.Module.Infastructure.ValidationRules
{
    public class PositiveNumberRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {           
            double val = 0; 
            // A null or non-string value also throws here and is reported by the catch.
            try {
                if (((string)value).Length > 0)
                    val = Double.Parse((String)value);
            }
            catch (Exception e) {
                return new ValidationResult(false, "Illegal characters or " + e.Message);
            }
            if ((val < 0 )) {
                return new ValidationResult(false,
                  "Please enter a postive value");
            }

            return new ValidationResult(true, null);
        }
    }
}
