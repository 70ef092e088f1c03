/*
 * Data holders for an unrestricted attribute appraisal report. ReportData carries the universe and
 * sample sizes, the quantity identified, projections and standard errors, the chosen confidence
 * level and interval type, four confidence intervals and the text output choice.
 */
using System;
using System.Windows;
using System.Windows.Controls;


using Excel = Microsoft.Office.Interop.Excel;
using RatStats.Module.Infastructure;
using RatStats.Module.Infastructure.Enums;
using System.Reflection;
using System.Windows.Markup;

namespace RatStats.Module.Infastructure
{
    public class UnrestrictedAttributeAppraisal
    {
        public class ReportData
        {
            public string AuditTitle;
            public int UniverseSize;
            public int SampleSize;
            public int CI_QuantityIdentified;
            public double CI_ProjectedQuantity;
            public double CI_Percent;
            public double SE_ProjectedQuantity;
            public double SE_Percent;
            public double CustomConfidenceLevel;
            public Enums.ConfidenceLevelType UserSelectedConfidenceLevelType = Enums.ConfidenceLevelType.Default;
            /// <summary>
            /// Has no initializer, so it holds the enum's zero value until set.
            /// </summary>
            public Enums.ConfidenceIntervalType UserSelectedConfidenceIntervalType;
            public ConfidenceInterval EightyPercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval NinetyPercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval NinetyFivePercent_ConfidenceInterval = new ConfidenceInterval();
            public ConfidenceInterval CustomPercent_ConfidenceInterval = new ConfidenceInterval();
            public bool TextFileOutput;
            public string TextFileOutputPath;
            public DateTime LogTime;
        }

        /// <summary>
        /// Separate from StratifiedAttributeAppraisal's ConfidenceInterval: the same fields, but a
        /// distinct type, so one cannot be assigned to the other. Each limit is given as a quantity
        /// and a percent, and is null until filled.
        /// </summary>
        public class ConfidenceInterval
        {
            public double? LowerLimitQuantity;
            public double? LowerLimitPercent;
            public double? UpperLimitQuantity;
            public double? UpperLimitPercent;
        }
    }
}
