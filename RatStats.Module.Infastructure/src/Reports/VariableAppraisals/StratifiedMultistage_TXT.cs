namespace RatStats.Module.Infastructure.Reports.VariableAppraisals
{
    using RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport;
    using System;
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 ""
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class StratifiedMultistage_TXT : StratifiedMultistage_TXTBase
    {
#line hidden
public StratifiedMultistage_TXT(RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport.StratifiedMultistage RD)
        {
            this.m_RD = RD;
        }
        private RatStats.Module.Infastructure.VariableAppraisal.StratifiedMultistageSupport.StratifiedMultistage m_RD;

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("                              Windows RAT-STATS\r\n                             Statistical S" +
                    "oftware\r\nDate: ");
            
            #line 11 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortDateString()));
            
            #line default
            #line hidden
            this.Write("            Stratified Multistage Variable Appraisal                  Time: ");
            
            #line 11 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortTimeString()));
            
            #line default
            #line hidden
            this.Write("\r\n                        AUDIT/REVIEW: ");
            
            #line 12 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditReviewName));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                        DATA FILE USED: ");
            
            #line 13 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DataFileInputFileName));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n             THE ESTIMATORS ARE BASED ON THE FOLLOWING ENTRIES:\r\n  STRATUM        POINT ESTIMATE     STANDARD ERROR\r\n");
            
            #line 16 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 foreach (StratumData sd in m_RD.MyStrata) { 
            
            #line default
            #line hidden
            
            #line 17 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sd.Index.ToString().PadLeft(7)));
            
            #line default
            #line hidden
            
            #line 17 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sd.PointEstimate.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            
            #line 17 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sd.StandardError.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 18 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("\r\n\r\n= = = = = = = = = = = = = = = = = = RESULTS = = = = = = = = = = = = = = = = = =\r\n\r\n                 POINT ESTIMATE              STANDARD ERROR\r\n\r\n");
            
            #line 22 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallPointEstimate.ToString("#,##0").PadLeft(31)));
            
            #line default
            #line hidden
            
            #line 22 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallStandardError.ToString("#,##0").PadLeft(28)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 24 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 if (m_RD.UserSelectedConfidenceLevelType == RatStats.Module.Infastructure.Enums.ConfidenceLevelType.Default) { 
            
            #line default
            #line hidden
            this.Write("CONFIDENCE LEVEL      ---80 PERCENT--      ---90 PERCENT--      ---95 PERCENT-" +
                    "-\r\nLOWER LIMIT");
            
            #line 26 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(26)));
            
            #line default
            #line hidden
            
            #line 26 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 26 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nUPPER LIMIT");
            
            #line 27 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(26)));
            
            #line default
            #line hidden
            
            #line 27 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 27 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nPRECISION AMOUNT");
            
            #line 28 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 28 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 28 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 29 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 if (m_RD.OverallPointEstimate > 0) { 
            
            #line default
            #line hidden
            this.Write("PRECISION PERCENT");
            
            #line 30 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(((double)m_RD.EightyPercent_Confidence.PrecisionPercent).ToString("#,##0.00%").PadLeft(20)));
            
            #line default
            #line hidden
            
            #line 30 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(((double)m_RD.NinetyPercent_Confidence.PrecisionPercent).ToString("#,##0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 30 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(((double)m_RD.NinetyFivePercent_Confidence.PrecisionPercent).ToString("#,##0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } else { 
            
            #line default
            #line hidden
            this.Write("PRECISION PERCENT\r\n");
            
            #line 32 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("Z-VALUE USED");
            
            #line 33 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("#,##0.000000000000").PadLeft(25)));
            
            #line default
            #line hidden
            
            #line 33 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("#,##0.000000000000").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 33 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("#,##0.000000000000").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 34 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } else if (m_RD.UserSelectedConfidenceLevelType == RatStats.Module.Infastructure.Enums.ConfidenceLevelType.Custom) { 
            
            #line default
            #line hidden
            this.Write("CONFIDENCE LEVEL      ---");
            
            #line 35 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Format("{0:n2}%", m_RD.CustomConfidenceLevel)));
            
            #line default
            #line hidden
            this.Write(" PERCENT-- \r\nLOWER LIMIT");
            
            #line 36 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.CustomPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(30)));
            
            #line default
            #line hidden
            this.Write("\r\nUPPER LIMIT");
            
            #line 37 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.CustomPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(30)));
            
            #line default
            #line hidden
            this.Write("\r\nPRECISION AMOUNT");
            
            #line 38 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.CustomPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 39 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 if (m_RD.OverallPointEstimate > 0) { 
            
            #line default
            #line hidden
            this.Write("PRECISION PERCENT");
            
            #line 40 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(((double)m_RD.CustomPercent_Confidence.PrecisionPercent).ToString("#,##0.00%").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 41 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } else { 
            
            #line default
            #line hidden
            this.Write("PRECISION PERCENT\r\n");
            
            #line 42 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("Z-VALUE USED");
            
            #line 43 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.CustomPercent_Confidence.Z_Value.ToString("#,##0.000000000000").PadLeft(29)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 44 "VariableAppraisals\Recycled Reports\StratifiedMultistage_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
