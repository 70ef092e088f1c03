using System.IO;
using RatStats.Module.Infastructure.Enums;
using RatStats.Module.Infastructure.Reports.VariableAppraisals;

namespace RatStats.Module.Infastructure.Reports.VariableAppraisals {
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class Stratified_TXT : Stratified_TXTBase {
        private const string EightyPercentHeading = "\r\n\r\n                                          CONFIDENCE LIMITS\r\n                                         80% CONFIDENCE LEVEL\r\n";
        private const string NinetyPercentHeading = "\r\n\r\n                                         90% CONFIDENCE LEVEL\r\n";
        private const string NinetyFivePercentHeading = "\r\n\r\n                                         95% CONFIDENCE LEVEL\r\n";
        private const string TValueLabel = "T-VALUE USED ";
        private const string ZValueLabel = "Z-VALUE USED ";

        private StratifiedVariableAppraisal m_RD;

        public Stratified_TXT(StratifiedVariableAppraisal RD) {
            this.m_RD = RD;
        }

        public virtual string TransformText() {
            this.Write("                              Windows RAT-STATS\r\n                             Statistical Software\r\nDate: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.LogTime.ToShortDateString()));
            this.Write("            Stratified Variable Appraisal                  Time: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.LogTime.ToShortTimeString()));
            this.Write("\r\n                                 AUDIT/REVIEW: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.AuditReviewName));
            this.Write("\r\n\r\nDATA FILE USED: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Path.GetFileName(this.m_RD.DataFileInputFileName)));
            this.Write("\r\n\r\n\r\n");

            DataFileFormatType format = this.m_RD.SelectedDataFileFormat;
            switch (format) {
                case DataFileFormatType.Examined:
                    this.Write("         STRATUM     SAMPLE\r\n          NUMBER      SIZE        EXAMINED VALUE   NONZERO ITEMS\r\n");
                    foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                        this.WriteValue(stratum.StratumID, 16);
                        this.WriteValue(stratum.SampleSize.ToString(), 11);
                        this.WriteValue(stratum.ExaminedGroup.Group_Sum.ToString("#,##0.00"), 21);
                        this.WriteValue(stratum.ExaminedGroup.Group_NonZero.ToString("#,##0"), 16);
                        this.Write("  \r\n");
                    }
                    this.Write("\r\n         TOTALS");
                    this.WriteValue(this.m_RD.OverallSampleSize.ToString("#,##0"), 9);
                    this.WriteValue(this.m_RD.OverallExaminedGroup.Group_Sum.ToString("#,##0.00"), 21);
                    this.WriteValue(this.m_RD.OverallExaminedGroup.Group_NonZero.ToString("#,##0"), 16);
                    this.Write(" \r\n");
                    break;
                case DataFileFormatType.Audited:
                    this.Write("         STRATUM     SAMPLE\r\n          NUMBER      SIZE        AUDITED VALUE   NONZERO ITEMS\r\n");
                    foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                        this.WriteValue(stratum.StratumID, 16);
                        this.WriteValue(stratum.SampleSize.ToString(), 11);
                        this.WriteValue(stratum.AuditedGroup.Group_Sum.ToString("#,##0.00"), 20);
                        this.WriteValue(stratum.AuditedGroup.Group_NonZero.ToString("#,##0"), 16);
                        this.Write("  \r\n");
                    }
                    this.Write("\r\n         TOTALS");
                    this.WriteValue(this.m_RD.OverallSampleSize.ToString("#,##0"), 9);
                    this.WriteValue(this.m_RD.OverallAuditedGroup.Group_Sum.ToString("#,##0.00"), 20);
                    this.WriteValue(this.m_RD.OverallAuditedGroup.Group_NonZero.ToString("#,##0"), 16);
                    this.Write(" \r\n");
                    break;
                case DataFileFormatType.Difference:
                    this.Write("         STRATUM     SAMPLE\r\n          NUMBER      SIZE        DIFFERENCE VALUE   NONZERO ITEMS\r\n");
                    foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                        this.WriteValue(stratum.StratumID, 16);
                        this.WriteValue(stratum.SampleSize.ToString(), 11);
                        this.WriteValue(stratum.DifferenceGroup.Group_Sum.ToString("#,##0.00"), 23);
                        this.WriteValue(stratum.DifferenceGroup.Group_NonZero.ToString("#,##0"), 16);
                        this.Write("  \r\n");
                    }
                    this.Write("\r\n         TOTALS");
                    this.WriteValue(this.m_RD.OverallSampleSize.ToString("#,##0"), 9);
                    this.WriteValue(this.m_RD.OverallDifferenceGroup.Group_Sum.ToString("#,##0.00"), 23);
                    this.WriteValue(this.m_RD.OverallDifferenceGroup.Group_NonZero.ToString("#,##0"), 17);
                    this.Write(" \r\n");
                    break;
                default:
                    this.Write(" STR       SAMPLE         EXAMINED         NONZERO        TOTAL OF          TOTAL OF\r\n NBR        SIZE            VALUE           DIFFS        DIFF VALUES        AUD VALUES\r\n");
                    foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                        this.WriteValue(stratum.StratumID, 4);
                        this.WriteValue(stratum.SampleSize.ToString(), 11);
                        this.WriteValue(stratum.ExaminedGroup.Group_Sum.ToString("#,##0.00"), 20);
                        this.WriteValue(stratum.DifferenceGroup.Group_NonZero.ToString("#,##0"), 16);
                        this.WriteValue(stratum.DifferenceGroup.Group_Sum.ToString("#,##0.00"), 16);
                        this.WriteValue(stratum.AuditedGroup.Group_Sum.ToString("#,##0.00"), 16);
                        this.Write("  \r\n");
                    }
                    this.Write("TOTALS");
                    this.WriteValue(this.m_RD.OverallSampleSize.ToString("#,##0"), 9);
                    this.WriteValue(this.m_RD.OverallExaminedGroup.Group_Sum.ToString("#,##0.00"), 20);
                    this.WriteValue(this.m_RD.OverallDifferenceGroup.Group_NonZero.ToString("#,##0"), 16);
                    this.Write(" ");
                    this.WriteValue(this.m_RD.OverallDifferenceGroup.Group_Sum.ToString("#,##0.00"), 15);
                    this.WriteValue(this.m_RD.OverallAuditedGroup.Group_Sum.ToString("#,##0.00"), 16);
                    this.Write("\r\n         \r\n");
                    break;
            }

            if (format == DataFileFormatType.Examined || format == DataFileFormatType.ExaminedAudited || format == DataFileFormatType.ExaminedDifference || format == DataFileFormatType.AuditedDifference) {
                this.Write("\r\n             ----------------------- E X A M I N E D ------------------------\r\n");
                foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                    var group = stratum.ExaminedGroup;
                    this.WriteStratumStatistics(stratum, group.Group_Mean, group.Group_StandardDeviation, group.Group_SkewAmt, group.Group_KurtAmt, group.Group_StandardError, group.Group_PointEstimate);
                    this.WriteConfidenceLevel(EightyPercentHeading, group.EightyPercent_Confidence.LowerLimit, group.EightyPercent_Confidence.UpperLimit, group.EightyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.EightyPercent_Confidence.PrecisionPercent, TValueLabel, group.EightyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyPercentHeading, group.NinetyPercent_Confidence.LowerLimit, group.NinetyPercent_Confidence.UpperLimit, group.NinetyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyPercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyFivePercentHeading, group.NinetyFivePercent_Confidence.LowerLimit, group.NinetyFivePercent_Confidence.UpperLimit, group.NinetyFivePercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyFivePercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyFivePercent_Confidence.T_Value);
                    this.Write("\r\n\r\n");
                    var likelihood = group.EmpiricalLikelihood_Confidence;
                    if (likelihood.Success) {
                        decimal universeSize = (decimal)stratum.UniverseSize;
                        this.WriteEmpiricalLikelihood(stratum.TwoSidedConfidenceLevelPercent.ToString("0.00"), likelihood.LowerLimit * universeSize, likelihood.UpperLimit * universeSize, likelihood.PointEstimate * universeSize, "#,##0.00",
                            likelihood.LowerChiSquareTarget.ToString("#,##0.000000"), likelihood.ELlower.ToString("#,##0.000000"), likelihood.UpperChiSquareTarget.ToString("#,##0.000000"), likelihood.ELupper.ToString("#,##0.000000"));
                    }
                    this.Write("\r\n");
                }
                var overall = this.m_RD.OverallExaminedGroup;
                this.WriteOverallStatistics(overall.Group_PointEstimate, overall.Group_StandardError);
                this.WriteConfidenceLevel(EightyPercentHeading, overall.EightyPercent_Confidence.LowerLimit, overall.EightyPercent_Confidence.UpperLimit, overall.EightyPercent_Confidence.PrecisionAmount, overall.EightyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL80);
                this.WriteConfidenceLevel(NinetyPercentHeading, overall.NinetyPercent_Confidence.LowerLimit, overall.NinetyPercent_Confidence.UpperLimit, overall.NinetyPercent_Confidence.PrecisionAmount, overall.NinetyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL90);
                this.WriteConfidenceLevel(NinetyFivePercentHeading, overall.NinetyFivePercent_Confidence.LowerLimit, overall.NinetyFivePercent_Confidence.UpperLimit, overall.NinetyFivePercent_Confidence.PrecisionAmount, overall.NinetyFivePercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL95);
                this.Write("\r\n\r\n");
                var overallLikelihood = overall.EmpiricalLikelihood_Confidence;
                if (overallLikelihood.Success) {
                    decimal overallUniverseSize = (decimal)this.m_RD.OverallUniverseSize;
                    this.WriteEmpiricalLikelihood(this.m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00"), overallLikelihood.LowerLimit * overallUniverseSize, overallLikelihood.UpperLimit * overallUniverseSize, overallLikelihood.PointEstimate * overallUniverseSize, "#,##0.00",
                        overallLikelihood.LowerChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELlower.ToString("#,##0.000000"), overallLikelihood.UpperChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELupper.ToString("#,##0.000000"));
                }
                this.Write("\r\n");
            }

            if (format == DataFileFormatType.Audited || format == DataFileFormatType.ExaminedAudited || format == DataFileFormatType.ExaminedDifference || format == DataFileFormatType.AuditedDifference) {
                this.Write("\r\n             ----------------------- A U D I T E D ------------------------\r\n");
                foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                    var group = stratum.AuditedGroup;
                    this.WriteStratumStatistics(stratum, group.Group_Mean, group.Group_StandardDeviation, group.Group_SkewAmt, group.Group_KurtAmt, group.Group_StandardError, group.Group_PointEstimate);
                    this.WriteConfidenceLevel(EightyPercentHeading, group.EightyPercent_Confidence.LowerLimit, group.EightyPercent_Confidence.UpperLimit, group.EightyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.EightyPercent_Confidence.PrecisionPercent, TValueLabel, group.EightyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyPercentHeading, group.NinetyPercent_Confidence.LowerLimit, group.NinetyPercent_Confidence.UpperLimit, group.NinetyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyPercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyFivePercentHeading, group.NinetyFivePercent_Confidence.LowerLimit, group.NinetyFivePercent_Confidence.UpperLimit, group.NinetyFivePercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyFivePercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyFivePercent_Confidence.T_Value);
                    this.Write("\r\n\r\n");
                    var likelihood = group.EmpiricalLikelihood_Confidence;
                    if (likelihood.Success) {
                        decimal universeSize = (decimal)stratum.UniverseSize;
                        this.WriteEmpiricalLikelihood(stratum.TwoSidedConfidenceLevelPercent.ToString("0.00"), likelihood.LowerLimit * universeSize, likelihood.UpperLimit * universeSize, likelihood.PointEstimate * universeSize, "#,##0",
                            likelihood.LowerChiSquareTarget.ToString("#,##0.000000"), likelihood.ELlower.ToString("#,##0.000000"), likelihood.UpperChiSquareTarget.ToString("#,##0.000000"), likelihood.ELupper.ToString("#,##0.000000"));
                    }
                    this.Write("\r\n");
                }
                var overall = this.m_RD.OverallAuditedGroup;
                this.WriteOverallStatistics(overall.Group_PointEstimate, overall.Group_StandardError);
                this.WriteConfidenceLevel(EightyPercentHeading, overall.EightyPercent_Confidence.LowerLimit, overall.EightyPercent_Confidence.UpperLimit, overall.EightyPercent_Confidence.PrecisionAmount, overall.EightyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL80);
                this.WriteConfidenceLevel(NinetyPercentHeading, overall.NinetyPercent_Confidence.LowerLimit, overall.NinetyPercent_Confidence.UpperLimit, overall.NinetyPercent_Confidence.PrecisionAmount, overall.NinetyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL90);
                this.WriteConfidenceLevel(NinetyFivePercentHeading, overall.NinetyFivePercent_Confidence.LowerLimit, overall.NinetyFivePercent_Confidence.UpperLimit, overall.NinetyFivePercent_Confidence.PrecisionAmount, overall.NinetyFivePercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL95);
                this.Write("\r\n\r\n");
                var overallLikelihood = overall.EmpiricalLikelihood_Confidence;
                if (overallLikelihood.Success) {
                    decimal overallUniverseSize = (decimal)this.m_RD.OverallUniverseSize;
                    this.WriteEmpiricalLikelihood(this.m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00"), overallLikelihood.LowerLimit * overallUniverseSize, overallLikelihood.UpperLimit * overallUniverseSize, overallLikelihood.PointEstimate * overallUniverseSize, "#,##0.00",
                        overallLikelihood.LowerChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELlower.ToString("#,##0.000000"), overallLikelihood.UpperChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELupper.ToString("#,##0.000000"));
                }
                this.Write("\r\n");
            }

            if (format == DataFileFormatType.Difference || format == DataFileFormatType.ExaminedAudited || format == DataFileFormatType.ExaminedDifference || format == DataFileFormatType.AuditedDifference) {
                this.Write("\r\n             ----------------------- D I F F E R E N C E ------------------------\r\n");
                foreach (StratifiedVariableAppraisalDataset stratum in this.m_RD.Strata) {
                    var group = stratum.DifferenceGroup;
                    this.WriteStratumStatistics(stratum, group.Group_Mean, group.Group_StandardDeviation, group.Group_SkewAmt, group.Group_KurtAmt, group.Group_StandardError, group.Group_PointEstimate);
                    this.WriteConfidenceLevel(EightyPercentHeading, group.EightyPercent_Confidence.LowerLimit, group.EightyPercent_Confidence.UpperLimit, group.EightyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.EightyPercent_Confidence.PrecisionPercent, TValueLabel, group.EightyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyPercentHeading, group.NinetyPercent_Confidence.LowerLimit, group.NinetyPercent_Confidence.UpperLimit, group.NinetyPercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyPercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyPercent_Confidence.T_Value);
                    this.WriteConfidenceLevel(NinetyFivePercentHeading, group.NinetyFivePercent_Confidence.LowerLimit, group.NinetyFivePercent_Confidence.UpperLimit, group.NinetyFivePercent_Confidence.PrecisionAmount * stratum.UniverseSize, group.NinetyFivePercent_Confidence.PrecisionPercent, TValueLabel, group.NinetyFivePercent_Confidence.T_Value);
                    this.Write("\r\n\r\n");
                    var likelihood = group.EmpiricalLikelihood_Confidence;
                    if (likelihood.Success) {
                        decimal universeSize = (decimal)stratum.UniverseSize;
                        this.WriteEmpiricalLikelihood(stratum.TwoSidedConfidenceLevelPercent.ToString("0.00"), likelihood.LowerLimit * universeSize, likelihood.UpperLimit * universeSize, likelihood.PointEstimate * universeSize, "#,##0",
                            likelihood.LowerChiSquareTarget.ToString("#,##0.000000"), likelihood.ELlower.ToString("#,##0.000000"), likelihood.UpperChiSquareTarget.ToString("#,##0.000000"), likelihood.ELupper.ToString("#,##0.000000"));
                    }
                    this.Write("\r\n");
                }
                var overall = this.m_RD.OverallDifferenceGroup;
                this.WriteOverallStatistics(overall.Group_PointEstimate, overall.Group_StandardError);
                this.WriteConfidenceLevel(EightyPercentHeading, overall.EightyPercent_Confidence.LowerLimit, overall.EightyPercent_Confidence.UpperLimit, overall.EightyPercent_Confidence.PrecisionAmount, overall.EightyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL80);
                this.WriteConfidenceLevel(NinetyPercentHeading, overall.NinetyPercent_Confidence.LowerLimit, overall.NinetyPercent_Confidence.UpperLimit, overall.NinetyPercent_Confidence.PrecisionAmount, overall.NinetyPercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL90);
                this.WriteConfidenceLevel(NinetyFivePercentHeading, overall.NinetyFivePercent_Confidence.LowerLimit, overall.NinetyFivePercent_Confidence.UpperLimit, overall.NinetyFivePercent_Confidence.PrecisionAmount, overall.NinetyFivePercent_Confidence.PrecisionPercent, ZValueLabel, this.m_RD.ZVAL95);
                this.Write("\r\n\r\n");
                var overallLikelihood = overall.EmpiricalLikelihood_Confidence;
                if (overallLikelihood.Success) {
                    decimal overallUniverseSize = (decimal)this.m_RD.OverallUniverseSize;
                    this.WriteEmpiricalLikelihood(this.m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00"), overallLikelihood.LowerLimit * overallUniverseSize, overallLikelihood.UpperLimit * overallUniverseSize, overallLikelihood.PointEstimate * overallUniverseSize, "#,##0.00",
                        overallLikelihood.LowerChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELlower.ToString("#,##0.000000"), overallLikelihood.UpperChiSquareTarget.ToString("#,##0.000000"), overallLikelihood.ELupper.ToString("#,##0.000000"));
                }
                this.Write("\r\n");
            }

            this.Write(" ");
            return this.GenerationEnvironment.ToString();
        }

        private void WriteValue(string text, int width) {
            this.Write(this.ToStringHelper.ToStringWithCulture(text.PadLeft(width)));
        }

        private void WriteStratumStatistics(StratifiedVariableAppraisalDataset stratum, double mean, double standardDeviation, double skewness, double kurtosis, double standardError, double pointEstimate) {
            this.Write("Stratum ");
            this.WriteValue(stratum.StratumID, 4);
            this.Write("   MEAN / FRAME");
            this.WriteValue(mean.ToString("#,##0.00"), 30);
            this.WriteValue(stratum.UniverseSize.ToString("#,##0"), 17);
            this.Write("\r\n               STANDARD DEVIATION");
            this.WriteValue(standardDeviation.ToString("#,##0.00"), 27);
            this.Write("\r\n               SKEWNESS");
            this.WriteValue(skewness.ToString("#,##0.00"), 37);
            this.Write("\r\n               KURTOSIS");
            this.WriteValue(kurtosis.ToString("#,##0.00"), 37);
            this.Write("\r\n               STANDARD ERROR (MEAN)");
            this.WriteValue(standardError.ToString("#,##0.00"), 24);
            this.Write("\r\n               STANDARD ERROR (TOTAL)");
            this.WriteValue((standardError * stratum.UniverseSize).ToString("#,##0.00"), 23);
            this.Write("\r\n               POINT ESTIMATE");
            this.WriteValue(pointEstimate.ToString("#,##0.00"), 31);
        }

        private void WriteOverallStatistics(double pointEstimate, double standardError) {
            this.Write("OVERALL    POINT ESTIMATE / FRAME");
            this.WriteValue(pointEstimate.ToString("#,##0.00"), 24);
            this.WriteValue(this.m_RD.OverallUniverseSize.ToString("#,##0"), 17);
            this.Write("\r\n           STANDARD ERROR");
            this.WriteValue(standardError.ToString("#,##0.00"), 35);
        }

        private void WriteConfidenceLevel(string heading, double lowerLimit, double upperLimit, double precisionAmount, double precisionPercent, string valueLabel, double value) {
            this.Write(heading);
            this.Write("               LOWER LIMIT");
            this.WriteValue(lowerLimit.ToString("#,##0.00"), 34);
            this.Write("\r\n               UPPER LIMIT");
            this.WriteValue(upperLimit.ToString("#,##0.00"), 34);
            this.Write("\r\n               PRECISION AMOUNT");
            this.WriteValue(precisionAmount.ToString("#,##0.00"), 29);
            this.Write("                                \r\n               PRECISION PERCENT");
            this.WriteValue(precisionPercent.ToString("0.00%"), 29);
            this.Write("                                \r\n               " + valueLabel);
            this.WriteValue(value.ToString("#,##0.000000000000"), 32);
        }

        private void WriteEmpiricalLikelihood(string confidenceLevelPercent, decimal lowerLimit, decimal upperLimit, decimal pointEstimate, string amountFormat, string lowerTarget, string lowerObtained, string upperTarget, string upperObtained) {
            this.Write("     ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            this.Write(this.ToStringHelper.ToStringWithCulture(confidenceLevelPercent));
            this.Write("% CONFIDENCE LEVEL\r\n               LOWER LIMIT             ");
            this.WriteValue(lowerLimit.ToString(amountFormat), 20);
            this.Write("\r\n               UPPER LIMIT             ");
            this.WriteValue(upperLimit.ToString(amountFormat), 20);
            this.Write("\r\n               POINT ESTIMATE          ");
            this.WriteValue(pointEstimate.ToString(amountFormat), 20);
            this.Write("\r\n               TARGET CHI-SQUARE(LL)   ");
            this.WriteValue(lowerTarget, 24);
            this.Write("\r\n               OBTAINED CHI-SQUARE(LL) ");
            this.WriteValue(lowerObtained, 24);
            this.Write("\r\n               TARGET CHI-SQUARE(UL)   ");
            this.WriteValue(upperTarget, 24);
            this.Write("\r\n               OBTAINED CHI-SQUARE(UL) ");
            this.WriteValue(upperObtained, 24);
            this.Write("\t\t\t\t\t\r\n");
        }
    }
}
