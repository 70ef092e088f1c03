/*
 * Holds the inputs and results of a stratified multistage appraisal. These are the file path,
 * audit name, stratum count, text output options, one StratumData entry per stratum, the overall
 * estimate and standard error, and four confidence-limit records. Its ConfidenceLimit type keeps
 * PrecisionPercent nullable, so a percent can be left absent instead of reading as zero. No
 * methods run here; callers fill and read the fields.
 */
namespace RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport
{
    using System;
    using Enums;
    using System.Collections.Generic;
    using System.IO;

    public class StratifiedMultistage
    {
        public String DataFileInputPath = "";
        public String DataFileInputFileName
        {
            get { return Path.GetFileName(DataFileInputPath); }
        }

        public String AuditReviewName { get; set; }

        public int NumberOfStrata { get; set; }

        public bool TextFileOutput;
        public String TextFileOutputPath;
        public DateTime LogTime;

        public List<StratumData> MyStrata = new List<StratumData>();

        public double OverallPointEstimate { get; set; }
        public double OverallStandardError { get; set; }

        public ConfidenceLimit EightyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyFivePercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit CustomPercent_Confidence = new ConfidenceLimit();

        public double ZVAL80 { get; set; } = 1.281551565545;
        public double ZVAL90 { get; set; } = 1.644853626951;
        public double ZVAL95 { get; set; } = 1.95996398454;

        /// <summary>
        /// Starts at the Default level with a custom level of 0.0 until a caller sets them.
        /// </summary>
        public ConfidenceLevelType UserSelectedConfidenceLevelType = ConfidenceLevelType.Default;
        public double CustomConfidenceLevel = 0.0;
    }

    public class ConfidenceLimit
    {
        public double LowerLimit { get; set; }
        public double UpperLimit { get; set; }
        public double PrecisionAmount { get; set; }
        public double? PrecisionPercent { get; set; }
        public double Z_Value { get; set; }
    }
}
