/*
 * Report data for an unrestricted variable appraisal, built on VariableAppraisalDataSet;
 * MyReportData starts as a fresh ReportData, so it is never null at construction.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.IO;

using Excel = Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure.Reports.VariableAppraisals
{
    public class UnrestrictedVariableAppraisal : VariableAppraisalDataSet
    {
        public ReportData MyReportData = new ReportData();

        public class ReportData
        {
            /// <summary>
            /// The strings start empty rather than null, so DataFileInputFileName returns an empty
            /// string before a path is set.
            /// </summary>
            public string AuditTitle = "";
            public string DataFileInputPath = "";
            public string DataFileInputFileName {
                get { return System.IO.Path.GetFileName(DataFileInputPath); } }
            /// <summary>
            /// The universe size is a long while the sample size is an int.
            /// </summary>
            public long UniverseSize;
            public int SampleSize;
            public decimal TwoSidedConfidenceLevelPercent;
            public string TextFileOutputPath;
            public DateTime LogTime;
            public DataFileFormatType SelectedDataFileFormatType;
            public bool TextFileOutput;
            /// <summary>
            /// The examined, audited and difference groups are each created at once, so their data
            /// can be filled without null checks.
            /// </summary>
            public UnrestrictedVariableAppraisalGroupData ExaminedGroup = new UnrestrictedVariableAppraisalGroupData();
            public UnrestrictedVariableAppraisalGroupData AuditedGroup = new UnrestrictedVariableAppraisalGroupData();
            public UnrestrictedVariableAppraisalGroupData DifferenceGroup = new UnrestrictedVariableAppraisalGroupData();
        }
    }

}
