/*
 * Holds the settings and results of a stratified cluster appraisal as public state, with no
 * methods of its own. The input settings sit beside the per-stratum list, the stratum and
 * cluster-unit totals, the overall estimate, standard error and variance, and four
 * confidence-limit records. Those settings are the audit name, the data file path and format, the
 * stratum count, and the text and Excel output choices. Whatever code fills the object decides the
 * order of work, since the class enforces none.
 */
using System;
using System.Collections.Generic;
using System.IO;
using RatStats.Module.Infastructure.Enums;


namespace RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport
{
    public class StratifiedCluster
    {
        public DataFileFormatType SelectedDataFileFormat;

        public String AuditReviewName { get; set; }
        public String DataFileInputPath = "";
        public String DataFileInputFileName
        {
            // Derived from the path on each read, so the default empty path gives an empty name.
            get { return Path.GetFileName(DataFileInputPath); }
        }

        public int NumberOfStrata { get; set; }

        public bool TextFileOutput;
        public String TextFileOutputPath;

        public bool ExcelFileOutput;
        public String ExcelFileOutputPath;

        public DateTime LogTime;

        public List<Strata> MyStrata = new List<Strata>();

        public StratifiedClusterOutputType SelectedOutputType { get; set; }
        public double StrataTotalSampleUniverse { get; set; }
        public double StrataTotalSampleSize { get; set; }
        public double StrataTotalSampledValue { get; set; }

        public double ClusterUnitTotalSampleUniverse { get; set; }
        public double ClusterUnitTotalSampleSize { get; set; }
        public double ClusterUnitTotalSampledValue { get; set; }

        public double OverallPointEstimate { get; set; }
        public double OverallStandardError { get; set; }
        public double OverallVariance { get; set; }

        public ConfidenceLimit EightyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyPercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit NinetyFivePercent_Confidence = new ConfidenceLimit();
        public ConfidenceLimit CustomPercent_Confidence = new ConfidenceLimit();

        /// <summary>
        /// Two-sided standard normal critical values for 80, 90 and 95 percent confidence; they are
        /// settable, so an instance can override them.
        /// </summary>
        public double ZVAL80 { get; set; } = 1.281551565545;
        public double ZVAL90 { get; set; } = 1.644853626951;
        public double ZVAL95 { get; set; } = 1.95996398454;

        public ConfidenceLevelType UserSelectedConfidenceLevelType = ConfidenceLevelType.Default;
        public double CustomConfidenceLevel = 0.0;
    }
}
