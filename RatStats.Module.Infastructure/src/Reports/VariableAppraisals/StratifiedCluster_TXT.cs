namespace RatStats.Module.Infastructure.Reports.VariableAppraisals
{
    using RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport;
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 ""
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class StratifiedCluster_TXT : StratifiedCluster_TXTBase
    {
#line hidden
public StratifiedCluster_TXT(RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport.StratifiedCluster RD)
        {
            this.m_RD = RD;
        }
        private RatStats.Module.Infastructure.VariableAppraisal.StratifiedClusterSupport.StratifiedCluster m_RD;

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText()
        {
            this.Write("                              Windows RAT-STATS\r\n                             Statistical S" +
                    "oftware\r\nDate: ");
            
            #line 10 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortDateString()));
            
            #line default
            #line hidden
            this.Write("            Stratified Cluster Variable Appraisal                  Time: ");
            
            #line 10 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortTimeString()));
            
            #line default
            #line hidden
            this.Write("\r\n                                 AUDIT/REVIEW: ");
            
            #line 11 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditReviewName));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                  DATA FILE USED: ");
            
            #line 12 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DataFileInputFileName));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 14 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 if (m_RD.SelectedOutputType == RatStats.Module.Infastructure.Enums.StratifiedClusterOutputType.SampleUnit) {
            
            #line default
            #line hidden
            this.Write("STRATUM IDENTIFICATION          SAMPLE    SAMPLE\r\n  CLUSTER IDENTIFICATION         FRAME     " +
                    "SIZE   SAMPLED VALUE  POINT ESTIMATE\r\n===========================  ===========  " +
                    "======  =============  ==============\r\n");
            
            #line 17 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 foreach (Strata s in m_RD.MyStrata) { 
            
            #line default
            #line hidden
            
            #line 18 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.Identification.PadRight(25)));
            
            #line default
            #line hidden
            
            #line 18 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.SampleUniverse.ToString().PadLeft(15)));
            
            #line default
            #line hidden
            
            #line 18 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.SampleSize.ToString().PadLeft(8)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 20 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 foreach (SampleDataRow sdr in s.DataRows) { 
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 21 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sdr.Identification.PadRight(23)));
            
            #line default
            #line hidden
            
            #line 21 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sdr.SampleUniverse.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            
            #line 21 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sdr.SampleUniverse.ToString("#,##0").PadLeft(8)));
            
            #line default
            #line hidden
            
            #line 21 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(sdr.SampledValue.ToString("#,##0.00").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 22 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("\tSTRATUM TOTALS");
            
            #line 23 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.TotalSampleUniverse.ToString("#,##0").PadLeft(18)));
            
            #line default
            #line hidden
            
            #line 23 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.TotalSampleUniverse.ToString("#,##0").PadLeft(8)));
            
            #line default
            #line hidden
            
            #line 23 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.TotalSampledValue.ToString("#,##0.00").PadLeft(15)));
            
            #line default
            #line hidden
            
            #line 23 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.PointEstimate.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 25 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 }
            
            #line default
            #line hidden
            
            #line 26 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 } 
            
            #line default
            #line hidden
            
            #line 27 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 else {
            
            #line default
            #line hidden
            this.Write("\r\n                                SAMPLE    SAMPLE\r\n STRATUM IDENTIFICATION         FRAME  " +
                    "    SIZE   SAMPLED VALUE  POINT ESTIMATE\r\n===========================  ===========  " +
                    "======  =============  ==============\r\n");
            
            #line 30 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 foreach (Strata s in m_RD.MyStrata) { 
            
            #line default
            #line hidden
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.Identification.PadRight(25)));
            
            #line default
            #line hidden
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.SampleUniverse.ToString().PadLeft(15)));
            
            #line default
            #line hidden
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.SampleSize.ToString().PadLeft(8)));
            
            #line default
            #line hidden
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.TotalSampledValue.ToString("#,##0.00").PadLeft(15)));
            
            #line default
            #line hidden
            
            #line 31 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(s.PointEstimate.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 32 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 33 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
 } 
            
            #line default
            #line hidden
            this.Write("                                SAMPLE    SAMPLE\r\n                       " +
                    "         FRAME      SIZE   SAMPLED VALUE  POINT ESTIMATE\r\n===========================  ==" +
                    "=========  ======  =============  ==============\r\n\r\nSTRATA TOTALS");
            
            #line 37 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.StrataTotalSampleUniverse.ToString("#,##0").PadLeft(27)));
            
            #line default
            #line hidden
            
            #line 37 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.StrataTotalSampleSize.ToString("#,##0").PadLeft(8)));
            
            #line default
            #line hidden
            this.Write("\r\nCLUSTER UNIT TOTALS");
            
            #line 38 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ClusterUnitTotalSampleUniverse.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 38 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ClusterUnitTotalSampleUniverse.ToString("#,##0").PadLeft(8)));
            
            #line default
            #line hidden
            
            #line 38 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ClusterUnitTotalSampledValue.ToString("#,##0.00").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("\r\nOVERALL POINT ESTIMATE");
            
            #line 39 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallPointEstimate.ToString("#,##0").PadLeft(57)));
            
            #line default
            #line hidden
            this.Write("\r\nOVERALL STANDARD ERROR");
            
            #line 40 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallStandardError.ToString("#,##0").PadLeft(57)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nCONFIDENCE LEVEL      ---80 PERCENT--      ---90 PERCENT--      ---95 PERCENT-" +
                    "-\r\nLOWER LIMIT");
            
            #line 42 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(26)));
            
            #line default
            #line hidden
            
            #line 42 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 42 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nUPPER LIMIT");
            
            #line 43 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(26)));
            
            #line default
            #line hidden
            
            #line 43 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 43 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nPRECISION AMOUNT");
            
            #line 44 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 44 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 44 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nPRECISION PERCENT");
            
            #line 45 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.EightyPercent_Confidence.PrecisionPercent.ToString("#,##0.00%").PadLeft(20)));
            
            #line default
            #line hidden
            
            #line 45 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyPercent_Confidence.PrecisionPercent.ToString("#,##0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 45 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.NinetyFivePercent_Confidence.PrecisionPercent.ToString("#,##0.00%").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\nZ-VALUE USED");
            
            #line 46 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("#,##0.000000000000").PadLeft(25)));
            
            #line default
            #line hidden
            
            #line 46 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("#,##0.000000000000").PadLeft(21)));
            
            #line default
            #line hidden
            
            #line 46 "VariableAppraisals\Recycled Reports\StratifiedCluster_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("#,##0.000000000000").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
