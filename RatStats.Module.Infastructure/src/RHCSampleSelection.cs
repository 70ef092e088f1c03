/*
 * Holds the state and report data for RHC sample selection. PrimaryDataRows and PrimaryGroups
 * carry the input rows and their grouping. ReportData collects unit counts, seeds, the input path,
 * output choices and the chosen units per group.
 */
using System;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using System.IO;


using Excel = Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;

namespace RatStats.Module.Infastructure
{
    public class RHCSampleSelection
    {
        #region Report Data
        public class ReportData
        {
            public DateTime LogTime { get; set; }

            /// <summary>
            /// Nullable, so a count that was never entered stays null rather than reading as zero.
            /// </summary>
            public int? PrimaryUnitsInPopulation { get; set; }
            public int? PrimaryUnitsSampled { get; set; }
            public string DataFileInputPath { get; set; }
            public string DataFileInputFileName {
                // Derived from DataFileInputPath on each read: null while the path is null, and
                // empty if the path ends in a directory separator.
                get { return System.IO.Path.GetFileName(DataFileInputPath); } }

            public bool CompleteOutputTextFileOutput { get; set; }
            public string CompleteOutputTextFileOutputPath { get; set; }

            public bool SummaryOutputTextFileOutput { get; set; }
            public string SummaryOutputTextFileOutputPath { get; set; }

            public bool SummaryExcelFileOutput { get; set; }
            public string SummaryExcelFileOutputPath { get; set; }

            public double? FirstSeed { get; set; }
            public double? SecondSeed { get; set; }
            public int? NumberOfUnits { get; set; }

            public Enums.RHCSampleUnitType SampleUnitType { get; set; }
            /// <summary>
            /// These two lists have no initializer and are null until assigned, unlike the outer
            /// class's lists, which start empty.
            /// </summary>
            public List<ReportGroup> SelectedPrimaryUnitsByGroup { get; set; }
            public List<RHCPrimaryGroup> PrimaryGroups { get; set; }
        }

        /// <summary>
        /// One row of the report: a chosen primary unit with its group ID, group size and number of
        /// units in the group.
        /// </summary>
        public class ReportGroup
        {
            public int GroupID { get; set; }
            public RHCPrimaryDataRow PrimaryUnit { get; set; }
            public double GroupSize { get; set; }
            public int UnitsInGroup { get; set; }
        }
        #endregion

        public List<RHCPrimaryDataRow> PrimaryDataRows = new List<RHCPrimaryDataRow>();
        public List<RHCPrimaryGroup> PrimaryGroups = new List<RHCPrimaryGroup>();
    }
}
