namespace RatStats.Module.Infastructure.Reports.VariableAppraisals
{
    using RatStats.Module.Infastructure;
    using RatStats.Module.Infastructure.Enums;
    using RatStats.Module.Infastructure.Reports.VariableAppraisals;

    /// <summary>
    /// Class to produce the content of the Unrestricted_TXT template
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class Unrestricted_TXT : Unrestricted_TXTBase
    {
        private RatStats.Module.Infastructure.Reports.VariableAppraisals.UnrestrictedVariableAppraisal.ReportData m_RD;

        public Unrestricted_TXT(RatStats.Module.Infastructure.Reports.VariableAppraisals.UnrestrictedVariableAppraisal.ReportData RD)
        {
            m_RD = RD;
        }

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("                              Windows RAT-STATS\r\n                             Statistical Software\r\nDate: ");
            
            #line 20 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortDateString()));
            
            #line default
            #line hidden
            this.Write("            Unrestricted Variable Appraisal                  Time: ");
            
            #line 20 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortTimeString()));
            
            #line default
            #line hidden
            this.Write("\r\n                                 AUDIT/REVIEW: ");
            
            #line 21 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditTitle));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nDATA FILE USED: ");
            
            #line 24 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DataFileInputFileName));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 26 "Unrestricted_TXT.tt"

switch (m_RD.SelectedDataFileFormatType)
{
    case DataFileFormatType.Examined:

            
            #line default
            #line hidden
            this.Write("SAMPLE SIZE       SUM OF EXAMINED VALUES        NONZERO ITEMS\r\n");
            
            #line 35 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SampleSize.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
             
            #line 35 "Unrestricted_TXT.tt"

                                this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(29)));
                    
            #line default
            #line hidden
             
            #line 35 "Unrestricted_TXT.tt"

                                                                   Write(m_RD.ExaminedGroup.Group_NonZero.ToString("#,##0").PadLeft(21));
            
            #line default
            #line hidden
            this.Write("\r\n           ----------------------- E X A M I N E D ------------------------\r\n           MEAN / FRAME        ");
            
            #line 36 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 36 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 37 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 38 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 39 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 40 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 41 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 42 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 44 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 45 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 46 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EightyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 47 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 48 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 50 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 51 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 52 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 53 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 54 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 56 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 57 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 58 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 59 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 60 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\r\n");
            
            #line 63 "Unrestricted_TXT.tt"

                    if (m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 65 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 66 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 67 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 68 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 69 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 70 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 71 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 72 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\t\t   \t\t\t\t\r\n");
            
            #line 74 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            this.Write("\r\n\t\t                      \r\n");
            
            #line 76 "Unrestricted_TXT.tt"
     
    break;
    case DataFileFormatType.Audited:

            
            #line default
            #line hidden
            this.Write("SAMPLE SIZE       SUM OF AUDITED VALUES        NONZERO ITEMS\r\n");
            
            #line 80 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SampleSize.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
             
            #line 80 "Unrestricted_TXT.tt"

                                this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(28)));
                    
            #line default
            #line hidden
             
            #line 80 "Unrestricted_TXT.tt"

                                                                   Write(m_RD.AuditedGroup.Group_NonZero.ToString("#,##0").PadLeft(21));
            
            #line default
            #line hidden
            this.Write("\r\n           ----------------------- A U D I T E D ------------------------\r\n           MEAN / FRAME        ");
            
            #line 81 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 81 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 82 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 83 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 84 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 85 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 86 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 87 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 89 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 90 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 91 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EightyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 92 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 93 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 95 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 96 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 97 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 98 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 99 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 101 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 102 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 103 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 104 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 105 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 108 "Unrestricted_TXT.tt"

                    if (m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 110 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 111 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 112 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 113 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 114 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 115 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 116 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 117 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\t\t\t\t\t\t\t\r\n");
            
            #line 119 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 121 "Unrestricted_TXT.tt"
     
    break;
    case DataFileFormatType.Difference:

            
            #line default
            #line hidden
            this.Write("SAMPLE SIZE       SUM OF DIFFERENCE VALUES        NONZERO ITEMS\r\n");
            
            #line 125 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SampleSize.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
             
            #line 125 "Unrestricted_TXT.tt"

                                this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(29)));
                    
            #line default
            #line hidden
             
            #line 125 "Unrestricted_TXT.tt"

                                                                   Write(m_RD.DifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(20));
            
            #line default
            #line hidden
            this.Write("\r\n           ----------------------- D I F F E R E N C E ------------------------\r\n           MEAN / FRAME        ");
            
            #line 126 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 126 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 127 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 128 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 129 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 130 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 131 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 132 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 134 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 135 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 136 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EightyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 137 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 138 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 140 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 141 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 142 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 143 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 144 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 146 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 147 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 148 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 149 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 150 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 153 "Unrestricted_TXT.tt"

                    if (m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 155 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 156 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 157 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 158 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 159 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 160 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 161 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 162 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\t\t\t\t\t\t\t\r\n");
            
            #line 164 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            
            #line 164 "Unrestricted_TXT.tt"

    break;
    default:

            
            #line default
            #line hidden
            this.Write("SAMPLE SIZE       SUM OF EXAMINED VALUES        NONZERO ITEMS        SUM OF AUDITE" +
                    "D VALUES    SUM OF DIFFERENCE VALUES\r\n");
            
            #line 168 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SampleSize.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
             
            #line 168 "Unrestricted_TXT.tt"
 this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(29)));
            
            #line default
            #line hidden
             
            #line 168 "Unrestricted_TXT.tt"
                                Write(m_RD.DifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(21));
            
            #line default
            #line hidden
             
            #line 168 "Unrestricted_TXT.tt"
                                                       this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(29)));
            
            #line default
            #line hidden
             
            #line 168 "Unrestricted_TXT.tt"
                                                                                   this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(28)));
            
            #line default
            #line hidden
            this.Write("\r\n           ----------------------- E X A M I N E D ------------------------\r\n           MEAN / FRAME        ");
            
            #line 169 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 169 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 170 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 171 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 172 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 173 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 174 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 175 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 177 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 178 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 179 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EightyPercent_Confidence.PrecisionAmount  * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 180 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 181 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 183 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 184 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 185 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 186 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 187 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 189 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 190 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 191 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 192 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 193 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 196 "Unrestricted_TXT.tt"

                    if (m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 198 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 199 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 200 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 201 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 202 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 203 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 204 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 205 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ExaminedGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\t\r\n\r\n\t\t   \t\t\t\t\t\r\n");
            
            #line 207 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            this.Write("           ----------------------- A U D I T E D ------------------------\r\n           MEAN / FRAME        ");
            
            #line 209 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 209 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 210 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 211 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 212 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 213 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 214 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 215 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 217 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 218 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 219 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EightyPercent_Confidence.PrecisionAmount  * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 220 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 221 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 223 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 224 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 225 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 226 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 227 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 229 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 230 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 231 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 232 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 233 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 236 "Unrestricted_TXT.tt"

                    if (m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 238 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 239 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 240 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 241 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 242 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 243 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\t\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 244 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 245 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditedGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\t\r\n\t\t   \r\n\t\t   \t\t\t\t\r\n");
            
            #line 248 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            this.Write("\r\n           ----------------------- D I F F E R E N C E ------------------------\r\n           MEAN / FRAME        ");
            
            #line 250 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_Mean.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             ");
            
            #line 250 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.UniverseSize.ToString("#,##0")));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD DEVIATION     ");
            
            #line 251 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_StandardDeviation.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           SKEWNESS               ");
            
            #line 252 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_SkewAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           KURTOSIS               ");
            
            #line 253 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_KurtAmt.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           STANDARD ERROR (MEAN)  ");
            
            #line 254 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_StandardError.ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("             \r\n           STANDARD ERROR (TOTAL) ");
            
            #line 255 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.Group_StandardError*m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE         ");
            
            #line 256 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        STANDARD RAT-STATS CONFIDENCE INTERVAL\r\n                                       80% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 258 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 259 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 260 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EightyPercent_Confidence.PrecisionAmount  * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 261 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 262 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EightyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 264 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 265 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 266 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.NinetyPercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 267 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 268 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyPercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 270 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 271 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 272 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount * m_RD.UniverseSize).ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 273 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n           T-VALUE USED            ");
            
            #line 274 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.NinetyFivePercent_Confidence.T_Value.ToString().PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 277 "Unrestricted_TXT.tt"

                    if (m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.Success)
                    {
            
            #line default
            #line hidden
            this.Write("                          ALTERNATIVE CONFIDENCE INTERVAL CALCULATED USING THE EMPIRICAL LIKELIHOOD APPROACH\r\n                                      ");
            
            #line 279 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.TwoSidedConfidenceLevelPercent.ToString("0.00")));
            
            #line default
            #line hidden
            this.Write("% CONFIDENCE LEVEL\r\n           LOWER LIMIT             ");
            
            #line 280 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.LowerLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           UPPER LIMIT             ");
            
            #line 281 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.UpperLimit * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           POINT ESTIMATE          ");
            
            #line 282 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.PointEstimate * (decimal)m_RD.UniverseSize).ToString("#,##0.00").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(LL)   ");
            
            #line 283 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.LowerChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(LL) ");
            
            #line 284 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.ELlower.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           TARGET CHI-SQUARE(UL)   ");
            
            #line 285 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.UpperChiSquareTarget.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           OBTAINED CHI-SQUARE(UL) ");
            
            #line 286 "Unrestricted_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DifferenceGroup.EmpiricalLikelihood_Confidence.ELupper.ToString("#,##0.000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\t\t\t\t\t\t\t\r\n");
            
            #line 288 "Unrestricted_TXT.tt"
}
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 290 "Unrestricted_TXT.tt"
     
    break;
}

            
            #line default
            #line hidden
            return this.GenerationEnvironment.ToString();
        }
    }
}
