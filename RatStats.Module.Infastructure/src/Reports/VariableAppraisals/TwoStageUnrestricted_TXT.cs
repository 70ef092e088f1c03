namespace RatStats.Module.Infastructure.Reports.VariableAppraisals {
    using System.Linq;
    using System;
    using RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;
    using RatStats.Module.Infastructure.VariableAppraisal;
    using TwoStageUnrestrictedSupport = RatStats.Module.Infastructure.VariableAppraisal.TwoStageUnrestrictedSupport;
    using RatStats.Module.Infastructure.Enums;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class TwoStageUnrestricted_TXT : TwoStageUnrestricted_TXTBase {
        
        private TwoStageUnrestrictedSupport.TwoStageUnrestricted m_RD;
        public TwoStageUnrestricted_TXT(TwoStageUnrestrictedSupport.TwoStageUnrestricted RD) {
            this.m_RD = RD;
        }
        public virtual string TransformText() {
            this.Write("                              Windows RAT-STATS\r\n                             Statistical Software\r\nDate: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.LogTime.ToShortDateString()));
            this.Write("   TWO-STAGE UNRESTRICTED VARIABLE APPRAISAL       Time: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.LogTime.ToShortTimeString()));
            this.Write("\r\n                                 AUDIT/REVIEW: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.AuditReviewName));
            this.Write("\r\n\r\n     DATA FILE USED: ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.m_RD.DataFileInputFileName));
            this.Write("\r\n         \r\n");
  if (m_RD.SelectedDataFileFormat == DataFileFormatType.Examined || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedAudited || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedDifference || m_RD.SelectedDataFileFormat == DataFileFormatType.AuditedDifference) {
            this.Write("\r\n         ----------------------- E X A M I N E D ------------------------\r\nUNIT   SAMPLE SIZE/\r\n NBR   NONZERO ITEMS   SAMPLE MEAN     STD.DEV.   FRAME SIZE     POINT ESTIMATE\r\n\r\n");
   foreach (PrimaryUnit unit in m_RD.MyPrimaryUnits) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ID.ToString("#,##0").PadLeft(3)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.SampleSize.ToString("#,##0").PadLeft(10)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ExaminedGroup.Group_NonZero.ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ExaminedGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ExaminedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(13)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.UniverseSize.ToString("#,##0").PadLeft(16)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
   } 
            this.Write("\r\n");
 if (m_RD.SecondaryUnitsInUniverse > 1) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(29)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse - m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum()).ToString("#,##0").PadLeft(59)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SecondaryUnitsInUniverse.ToString("#,##0").PadLeft(59)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_TEMEST.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
 } else { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(44)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.ExaminedGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_TEMEST.ToString("#,##0").PadLeft(75)));
            this.Write("\r\n");
 } 
            this.Write("\r\nSTANDARD ERROR");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse * m_RD.OverallExaminedGroup.Group_StandardError).ToString("#,##0").PadLeft(65)));
            this.Write("\r\n\r\n                                           CONFIDENCE LIMITS\r\n                                        80% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        90% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        95% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n\r\n");
 } 
 if (m_RD.SelectedDataFileFormat == DataFileFormatType.Audited || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedAudited || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedDifference || m_RD.SelectedDataFileFormat == DataFileFormatType.AuditedDifference) {
            this.Write("         ----------------------- A U D I T E D ------------------------\r\nUNIT   SAMPLE SIZE/\r\n NBR   NONZERO ITEMS   SAMPLE MEAN     STD.DEV.   FRAME SIZE     POINT ESTIMATE\r\n\r\n");
   foreach (PrimaryUnit unit in m_RD.MyPrimaryUnits) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ID.ToString("#,##0").PadLeft(3)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.SampleSize.ToString("#,##0").PadLeft(10)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.AuditedGroup.Group_NonZero.ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.AuditedGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.AuditedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(13)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.UniverseSize.ToString("#,##0").PadLeft(16)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.AuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
   } 
            this.Write("\r\n");
 if (m_RD.SecondaryUnitsInUniverse > 1) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.AuditedGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(29)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.AuditedGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse - m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum()).ToString("#,##0").PadLeft(59)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SecondaryUnitsInUniverse.ToString("#,##0").PadLeft(59)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_TEMEST.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
 } else { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.AuditedGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(44)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.AuditedGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_TEMEST.ToString("#,##0").PadLeft(75)));
            this.Write("\r\n");
 } 
            this.Write("\r\nSTANDARD ERROR");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse * m_RD.OverallAuditedGroup.Group_StandardError).ToString("#,##0").PadLeft(65)));
            this.Write("\r\n\r\n                                           CONFIDENCE LIMITS\r\n                                        80% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        90% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        95% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n");
 } 
 if (m_RD.SelectedDataFileFormat == DataFileFormatType.Difference || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedAudited || m_RD.SelectedDataFileFormat == DataFileFormatType.ExaminedDifference || m_RD.SelectedDataFileFormat == DataFileFormatType.AuditedDifference) {
            this.Write("\r\n         ----------------------- D I F F E R E N C E ------------------------\r\nUNIT   SAMPLE SIZE/\r\n NBR   NONZERO ITEMS   SAMPLE MEAN     STD.DEV.   FRAME SIZE     POINT ESTIMATE\r\n\r\n");
   foreach (PrimaryUnit unit in m_RD.MyPrimaryUnits) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.ID.ToString("#,##0").PadLeft(3)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.SampleSize.ToString("#,##0").PadLeft(10)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.DifferenceGroup.Group_NonZero.ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.DifferenceGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.DifferenceGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(13)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.UniverseSize.ToString("#,##0").PadLeft(16)));
            this.Write(this.ToStringHelper.ToStringWithCulture(unit.DifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
   } 
            this.Write("\r\n");
 if (m_RD.SecondaryUnitsInUniverse > 1) { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.DifferenceGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_Mean.ToString("#,##0.00").PadLeft(15)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(29)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.DifferenceGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse - m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum()).ToString("#,##0").PadLeft(59)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SecondaryUnitsInUniverse.ToString("#,##0").PadLeft(59)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_TEMEST.ToString("#,##0").PadLeft(16)));
            this.Write("\r\n");
 } else { 
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.SampleSize).Sum().ToString("#,##0").PadLeft(13)));
            this.Write("/");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.DifferenceGroup.Group_NonZero).Sum().ToString("#,##0").PadRight(5)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.UniverseSize).Sum().ToString("#,##0").PadLeft(44)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Select(u => u.DifferenceGroup.Group_PointEstimate).Sum().ToString("#,##0").PadLeft(16)));
            this.Write("\r\n\r\nNOT SAMPLED\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.NumberOfPrimaryUnitsInUniverse - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(4)));
            this.Write("\r\nOVERALL TOTALS\r\n");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NumberOfPrimaryUnitsInUniverse.ToString("#,##0").PadLeft(4)));
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_TEMEST.ToString("#,##0").PadLeft(75)));
            this.Write("\r\n");
 } 
            this.Write("\r\nSTANDARD ERROR");
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SecondaryUnitsInUniverse * m_RD.OverallDifferenceGroup.Group_StandardError).ToString("#,##0").PadLeft(65)));
            this.Write("\r\n\r\n                                           CONFIDENCE LIMITS\r\n                                        80% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        90% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n                                        95% CONFIDENCE LEVEL\r\n               LOWER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               UPPER LIMIT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(34)));
            this.Write("\r\n               PRECISION AMOUNT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(29)));
            this.Write("                                \r\n               PRECISION PERCENT");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(29)));
            this.Write("                                \r\n               Z-VALUE USED ");
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("#,##0.000000000000").PadLeft(32)));
            this.Write("\r\n\r\n");
 } 
            this.Write(" \r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
