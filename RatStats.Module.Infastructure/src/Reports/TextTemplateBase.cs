/*
 * Holds the text a report builds up. Every Write appends to one builder, and the reports'
 * TransformText methods return that builder whole after calling WriteHeader first to put the
 * common heading on top. The empty classes at the end give the variable appraisal reports this
 * same base.
 */
using System;
using System.Globalization;
using System.Text;

namespace RatStats.Module.Infastructure.Reports
{
    /// <summary>
    /// What the generated text reports call on their base: Write appends to the text being built,
    /// ToStringHelper turns a value into text in the invariant culture.
    /// </summary>
    public class TextTemplateBase
    {
        /// <summary>
        /// Never cleared, so text from every Write on an instance stays in it.
        /// </summary>
        private readonly StringBuilder generationEnvironment = new StringBuilder();
        private readonly ToStringInstanceHelper toStringHelper = new ToStringInstanceHelper();

        protected StringBuilder GenerationEnvironment
        {
            get { return generationEnvironment; }
        }

        public ToStringInstanceHelper ToStringHelper
        {
            get { return toStringHelper; }
        }

        public void Write(string textToAppend)
        {
            generationEnvironment.Append(textToAppend);
        }

        /// <summary>The heading every text report starts with.</summary>
        protected void WriteHeader(DateTime logTime, string title, string auditReviewName)
        {
            Write("                              Windows RAT-STATS\r\n                             Statistical Software\r\nDate: ");
            // The date and time use the current culture's short formats, so the heading differs
            // between machines set to different cultures.
            Write(logTime.ToShortDateString() + "   " + title + "       Time: " + logTime.ToShortTimeString());
            Write("\r\n                                 AUDIT/REVIEW: " + auditReviewName + "\r\n\r\n");
        }

        public class ToStringInstanceHelper
        {
            public string ToStringWithCulture(object objectToConvert)
            {
                // A null value throws rather than printing as blank.
                if (objectToConvert == null)
                {
                    throw new ArgumentNullException("objectToConvert");
                }
                var formattable = objectToConvert as IFormattable;
                // Formattable values use the general format in the invariant culture, so 1234.5
                // becomes "1234.5" whatever the machine's culture; other objects use their own
                // ToString.
                return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : objectToConvert.ToString();
            }
        }
    }
}

namespace RatStats.Module.Infastructure.Reports.VariableAppraisals
{
    /// <summary>
    /// These bases add nothing to TextTemplateBase.
    /// </summary>
    public class Unrestricted_TXTBase : TextTemplateBase { }
    public class Stratified_TXTBase : TextTemplateBase { }
    public class TwoStageUnrestricted_TXTBase : TextTemplateBase { }
    public class StratifiedMultistage_TXTBase : TextTemplateBase { }
    public class StratifiedCluster_TXTBase : TextTemplateBase { }
    public class RHCTwoStage_TXTBase : TextTemplateBase { }
}
