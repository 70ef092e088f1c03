/*
 * Builds a fixed-width plain-text report of a two-stage variable appraisal from the results object
 * passed to the constructor, and returns it as one string. TransformText only reads that object.
 * It writes a header, then a first table whose layout is chosen by SelectedDataFileFormatType,
 * then a primary-unit table, then up to three blocks of point estimates, variance components and
 * 80/90/95% confidence limits: one for examined values, one for audited values and one for
 * difference values. The combined formats ExaminedAudited, ExaminedDifference and
 * AuditedDifference use the switch's default table and print all three blocks. Apart from row
 * numbers and the count of primary units not sampled, every figure comes ready-made from the
 * results object. Column alignment depends only on the literal spacing in the heading strings and
 * on the PadLeft and PadRight widths, so these must be changed together.
 */
#pragma warning disable 1591

namespace RatStats.Module.Infastructure.Reports.VariableAppraisals {
    using System;
    
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    #line 1 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "14.0.0.0")]
    public class RHCTwoStage_TXT : RHCTwoStage_TXTBase {
#line hidden
        /// <summary>
        /// The results object that every section reads. Only the constructor assigns it and it is
        /// private, so one call to TransformText describes a single appraisal run throughout.
        /// </summary>
        private RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStage m_RD;

        /// <summary>
        /// Stores the reference without checking it. A null argument is accepted here and fails
        /// only later, with a NullReferenceException, when TransformText first reads LogTime.
        /// </summary>
        public RHCTwoStage_TXT(RatStats.Module.Infastructure.VariableAppraisal.RHCTwoStageSupport.RHCTwoStage RD) {
            m_RD = RD;
        }

        /// <summary>
        /// Create the template output
        /// </summary>
        public virtual string TransformText() {
            // Opening banner. The text ends with "Date: " so that the date written next completes
            // the same line rather than starting a new one.
            this.Write("                              Windows RAT-STATS\r\n                             Statistical " +
                    "Software\r\nDate: ");
            
            #line 9 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // ToShortDateString follows the current culture's short date pattern, so the length
            // and order of the date differ between machines. Nothing later on this line is padded
            // to make up for that, so the title and time that follow shift with the date's length.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortDateString()));
            
            #line default
            #line hidden
            // The run of spaces places the report title between the date and the time. It is a
            // fixed literal, so a longer culture date pushes both the title and the time further
            // right.
            this.Write("            RHC Two Stage Variable Appraisal                  Time: ");
            
            #line 9 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Time part of the same LogTime value, in the current culture's short time pattern; it
            // ends the first header line.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.LogTime.ToShortTimeString()));
            
            #line default
            #line hidden
            // Starts a new line and indents the audit/review label by literal spaces so that it
            // sits under the title.
            this.Write("\r\n                                 AUDIT/REVIEW: ");
            
            #line 10 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The name is written as-is, with no padding or truncation. An empty name leaves the
            // label standing alone, and a long one simply runs past the usual line width.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.AuditReviewName));
            
            #line default
            #line hidden
            // A blank line separates the audit name from the data file label.
            this.Write("\r\n\r\nDATA FILE USED: ");
            
            #line 12 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The input file name is written unpadded, so its full length appears however long it
            // is.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.DataFileInputFileName));
            
            #line default
            #line hidden
            // Two line breaks leave a blank line before whichever first table the switch below
            // chooses.
            this.Write("\r\n\r\n");
            
            #line 13 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"

// Chooses the first table's layout. Examined, Audited and Difference each print one value set per
// unit (a sum and a nonzero count). Every other value falls to default, including the three
// combined formats and any value not named here. The default prints examined, difference and
// audited figures side by side.
switch(m_RD.SelectedDataFileFormatType)
{
  // Examined-only layout: each row holds the row number, the sample size, the examined sum and the
  // examined nonzero count, followed by a totals line.
  case RatStats.Module.Infastructure.Enums.DataFileFormatType.Examined:

#line default
#line hidden
            // Three heading lines. On the third line, the rulers under SAMPLE SIZE, the examined
            // sum and NUMBER OF NONZERO ITEMS end at columns 28, 44 and 59. The pad widths 16+12,
            // +16 and +15 in the loop below reach exactly those columns.
            this.Write("             PRIMARY  SAMPLE  ===EXAMINED====   NUMBER OF\r\n              UNIT     SIZ" +
                    "E     SAMPLE TOTAL  NONZERO ITEMS\r\n             =======  ======   ======" +
                    "=======  =============\r\n");
            
            #line 18 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one row per sampled primary unit, in list order. If the list is empty, only
            // the headings and the totals line are written.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // The row label is the position plus one, so the first unit shows as 1. For n = 0, "1"
            // is padded to 16 characters as 15 spaces followed by "1". PadLeft never truncates, so
            // a wider value pushes the rest of the row to the right.
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(16)));
            
            #line default
            #line hidden
            // The sample size uses its default ToString, while the totals line below formats the
            // summed sample with "#,##0". Width 12 ends the value at column 28, under the SAMPLE
            // SIZE ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(12)));
            
            #line default
            #line hidden
            // "#,##0.00" groups thousands and keeps two decimals, using the current culture's
            // separators. For example, 12345.678 becomes "12,345.68" in a culture with comma
            // groups and point decimals. Width 16 ends it at column 44.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // The nonzero count is shown with thousands grouping and no decimals. Width 15 ends it
            // at column 59, under the last ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            // Two trailing spaces and a CRLF close each row; the spaces do not affect the column
            // positions.
            this.Write("  \r\n");
            
            #line 25 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // After a blank line, the label is 9 spaces plus "TOTALS:", 16 characters in all. That
            // width matches the 16-wide row number, so the 12-wide sample total ends at column 28
            // just as the row values do.
            this.Write("\r\n         TOTALS:");
            
            #line 27 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The total sample size is read from the results object rather than added up from the
            // rows shown above. Unlike the rows, it is formatted with grouping.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(12)));
            
            #line default
            #line hidden
            // Overall examined sum in the same 16-character field as the rows, ending at column
            // 44.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // Overall examined nonzero count in the 15-wide field, ending at column 59.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            // Ends the totals line. The break that follows leaves the switch, so a report contains
            // exactly one first-table layout.
            this.Write(" \r\n");
            
            #line 28 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            break;
          // Audited-only layout. It has the same columns, widths and ruler positions (28, 44, 59)
          // as the examined case, but reads AuditedGroup for each unit and OverallAuditedGroup for
          // the totals.
          case RatStats.Module.Infastructure.Enums.DataFileFormatType.Audited:

#line default
#line hidden
            // The headings differ from the examined table only in the "====AUDITED====" label over
            // the sum column; the rulers are the same length.
            this.Write("             PRIMARY  SAMPLE  ====AUDITED====   NUMBER OF\r\n              UNIT     S" +
                    "IZE     SAMPLE TOTAL  NONZERO ITEMS\r\n             =======  ======   ====" +
                    "=========  =============\r\n");
            
            #line 33 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one row per primary unit, in the same order and with the same one-based
            // numbering as every other table in the report.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // The row number is padded to 16, matching the 16-character "TOTALS:" label further
            // down.
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(16)));
            
            #line default
            #line hidden
            // The sample size is padded to 12 and ends at column 28.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(12)));
            
            #line default
            #line hidden
            // The audited sum has two decimals and thousands grouping, and is padded to 16 to end
            // at column 44.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // The audited nonzero count is padded to 15 and ends at column 59.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("  \r\n");
            
            #line 40 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The totals label has the same 16-character form as in the examined case, so the
            // total columns line up with the rows.
            this.Write("\r\n         TOTALS:");
            
            #line 42 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The summed sample size is shared by all three single-format layouts; only the value
            // sets that follow it change.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(12)));
            
            #line default
            #line hidden
            // The overall audited sum sits under the per-unit audited sums.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // The overall audited nonzero count ends at column 59, like the row values.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write(" \r\n");
            
            #line 43 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            break;
          // Difference-only layout, reading DifferenceGroup and OverallDifferenceGroup. If a sum
          // is negative, "#,##0.00" puts a minus sign in front, and that sign counts toward the
          // 16-character width. For example, -1234.5 becomes "-1,234.50" in a comma/point culture.
          case RatStats.Module.Infastructure.Enums.DataFileFormatType.Difference:

#line default
#line hidden
            // The headings match the other single-format tables except for the "==DIFFERENCE==="
            // label; the ruler positions are unchanged.
            this.Write("             PRIMARY  SAMPLE  ==DIFFERENCE===   NUMBER OF\r\n              UNIT     SI" +
                    "ZE     SAMPLE TOTAL  NONZERO ITEMS\r\n             =======  ======   ====" +
                    "=========  =============\r\n");
            
            #line 48 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one row per primary unit, numbered from 1 as in the other tables.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(16)));
            
            #line default
            #line hidden
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(12)));
            
            #line default
            #line hidden
            // The difference sum has two decimals and grouping, and is padded to end at column 44.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // The count of nonzero differences is padded to 15, ending at column 59.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write("  \r\n");
            
            #line 55 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The 16-character totals label keeps the total columns aligned with the rows above.
            this.Write("\r\n         TOTALS:");
            
            #line 57 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(12)));
            
            #line default
            #line hidden
            // The overall difference sum sits in the sum column.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(16)));
            
            #line default
            #line hidden
            // The overall count of nonzero differences sits in the last column.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(15)));
            
            #line default
            #line hidden
            this.Write(" \r\n");
            
            #line 58 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            break;
          // Reached for any format other than Examined, Audited and Difference. The three combined
          // formats land here, so this one table shows examined, difference and audited figures
          // for each unit together.
          default:

#line default
#line hidden
            // Six columns. The rulers end at columns 4, 12, 29, 40, 58 and 76. The pad widths
            // below add up to these: 4, +8, +17, +11, +18 and +18.
            this.Write(" PU   SAMPLE         EXAMINED    NONZERO        TOTAL OF          TOTAL OF\r\nNBR" +
                    "   SIZE            VALUE      DIFFS        DIFF VALUES        ADJ VALUES\r\n" +
                    "====  ======         ========    =======       ===========        ==========" +
                    "\r\n");
            
            #line 62 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            
            // Writes one row per primary unit. Each row draws on all three of that unit's value
            // sets (examined, difference and audited).
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // A width of 4 ends the row number at column 4, under the "====" below PU NBR. This
            // layout numbers units from 1 as the others do.
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            // Width 8 takes the sample size to column 12, the end of its "======" ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(8)));
            
            #line default
            #line hidden
            // The examined sum is padded to 17 and ends at column 29, under the EXAMINED VALUE
            // ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(17)));
            
            #line default
            #line hidden
            // The NONZERO DIFFS column takes its count from DifferenceGroup, not ExaminedGroup.
            // Width 11 ends it at column 40.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
            // TOTAL OF DIFF VALUES is the difference sum, padded to 18 so that it ends at column
            // 58.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(18)));
            
            #line default
            #line hidden
            // TOTAL OF ADJ VALUES is filled from AuditedGroup's sum. Width 18 ends it at column
            // 76, the last ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(18)));
            
            #line default
            #line hidden
            // Two trailing spaces and a CRLF end the row.
            this.Write("  \r\n");
            
            #line 67 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // This layout's totals line has no label and starts straight after the last row's line
            // break. A width of 12 on its own reaches column 12, the same place where row number
            // plus sample size (4 + 8) end.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(12)));
            
            #line default
            #line hidden
            // The overall examined sum is padded to 17, ending at column 29 under the per-unit
            // examined sums.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_Sum.ToString("#,##0.00").PadLeft(17)));
            
            #line default
            #line hidden
            // The overall count of nonzero differences is padded to 11, ending at column 40.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_NonZero.ToString("#,##0").PadLeft(11)));
            
            #line default
            #line hidden
            // This single space plus the 17-wide field that follows together equal the rows'
            // 18-wide difference column. For example, 40 + 1 + 17 = 58, so the overall difference
            // sum ends where the row values do.
            this.Write(" ");
            
            #line 68 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The overall difference sum is padded to 17; the space written before it completes
            // the 18-character column.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_Sum.ToString("#,##0.00").PadLeft(17)));
            
            #line default
            #line hidden
            // The overall audited sum is padded to 18, ending at column 76 under TOTAL OF ADJ
            // VALUES.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_Sum.ToString("#,##0.00").PadLeft(18)));
            
            #line default
            #line hidden
            // Ends the totals line and writes a line holding only spaces before the text after the
            // switch.
            this.Write("\r\n         \r\n");
            
            #line 69 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            break;
}
            
            #line default
            #line hidden
            // From here on, text is written for every format. A blank line leads into the label
            // for the primary unit file.
            this.Write("\r\nPRIMARY UNIT FILE USED: ");
            
            #line 72 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The primary unit file name is written unpadded, however long it is.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.PrimaryFileInputFileName));
            
            #line default
            #line hidden
            // Headings for the primary-unit table. The rulers are 4, 30, 13, 13, 13 and 5
            // characters long, separated by single spaces. The loop below writes a literal space
            // before each padded value to match.
            this.Write("\r\n\r\n                                                                              UNIT" +
                    "S\r\nP.U.                                  SECONDARY       PRIMARY         " +
                    "           IN\r\nNBR  PRIMARY UNIT ID                   FRAME        UNIT SI" +
                    "ZE     GROUP SIZE  GROUP\r\n==== ============================== ============" +
                    "= ============= ============= =====\r\n");
            
            #line 77 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one row per primary unit, in the same order as the first table, so row number
            // k refers to the same unit in both tables.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // The row number is padded to 4, the same length as the "====" ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 79 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // PadRight(30) left-aligns the unit ID in a 30-character field, the length of its
            // ruler. An ID longer than 30 characters is not cut, so every column after it moves
            // right on that row.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].UnitID.ToString().PadRight(30)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 79 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The secondary frame size is shown with its default ToString, right-aligned in 13
            // characters. It ends at column 49 (4+1+30+1+13).
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondaryUniverse.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 79 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The primary unit size is padded to 13 after a space, ending at column 63.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].PrimaryUnitSize.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 79 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The group size is padded to 13 after a space, ending at column 77.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].GroupSize.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 79 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The units-in-group count is padded to 5 after a space, ending at column 83, under
            // the "=====" ruler.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].UnitsInGroup.ToString().PadLeft(5)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 80 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The label "    TOTALS:" is 11 characters long. Padding the first total to 38 takes
            // it to column 49, the same column where the per-unit frame sizes end.
            this.Write("\r\n    TOTALS:");
            
            #line 82 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The summed secondary frame sizes come from the results object and use the default
            // ToString, so unlike the earlier totals they carry no thousands grouping.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondaryUniverse.ToString().PadLeft(38)));
            
            #line default
            #line hidden
            // Each later total is padded one wider than its row field, here 14 against 13, to take
            // in the separating space the rows write. The result ends at column 63.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumPrimaryUnitSize.ToString().PadLeft(14)));
            
            #line default
            #line hidden
            // The group size total is padded to 14 and ends at column 77.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumGroupSize.ToString().PadLeft(14)));
            
            #line default
            #line hidden
            // The units-in-group total is padded to 6 (5 plus the space) and ends at column 83.
            // The same sum is used below as the population count of primary units.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumUnitsInGroup.ToString().PadLeft(6)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 84 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
// Prints the examined estimates block for Examined and for each of the three combined formats,
// AuditedDifference included. Audited or Difference on its own skips it. When more than one block
// applies, they are always printed in the order examined, audited, difference.
if(m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.Examined
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedAudited
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedDifference
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.AuditedDifference)
{

#line default
#line hidden
            // Headings for the point-estimate table. The rulers end at columns 7, 15, 31, 46, 56
            // and 71. Each value below is preceded by the same literal spaces as its ruler, then
            // padded to the ruler's length.
            this.Write("                           --- POINT ESTIMATES ---\r\n\r\n                               ===" +
                    "EXAMINED====\r\n   P.U.  SAMPLE                    SECONDARY      SIZES       POI" +
                    "NT\r\n   NBR    SIZE     SAMPLE MEAN      FRAME         RATIO     ESTIMATE\r\n " +
                    "  ====  ======  ==============  =============  ========  =============\r\n");
            
            #line 89 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one point-estimate row per primary unit, with the same one-based numbering as
            // the earlier tables.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // Three spaces of indent plus the 4-wide row number end at column 7, under the first
            // ruler.
            this.Write("   ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Two spaces plus a 6-wide sample size reach column 15.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(6)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The examined sample mean has two decimals and grouping. Two spaces plus width 14 end
            // it at column 31.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.Group_Mean.ToString("#,##0.00").PadLeft(14)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The secondary frame size is repeated here for each unit in the default format,
            // ending at column 46.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondaryUniverse.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The sizes ratio is formatted with three decimals, so 0.25 appears as "0.250". Width
            // 8 ends it at column 56. A ratio of 10,000 or more formats to 10 characters, and
            // PadLeft does not cut it, so the final column shifts right.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].Ratio.ToString("#,##0.000").PadLeft(8)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 91 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The unit's examined point estimate is rounded to a whole number with grouping;
            // 1234.6 shows as "1,235". Width 13 ends it at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 92 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The label " TOTALS:  " is 10 characters long. With the 5-wide sample total it
            // reaches column 15, under the per-unit sample sizes. A total of more than five
            // formatted characters, such as "100,000", pushes the rest of the line right.
            this.Write("\r\n TOTALS:  ");
            
            #line 94 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(5)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 94 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Two spaces plus width 29 jump from column 15 past the mean column to column 46, so
            // the summed frame sizes sit under the per-unit frame sizes.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondaryUniverse.ToString("#,##0").PadLeft(29)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 94 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Two spaces plus width 23 skip the ratio column, which has no total. The overall
            // point estimate ends at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(23)));
            
            #line default
            #line hidden
            // Headings for the variance table; this table has no rulers. The values below take the
            // row number to column 6 and the three variances to columns 27, 49 and 71.
            this.Write("   \r\n\r\n\r\n                         --- VARIANCE COMPONENTS ---\r\n\r\n   " +
                    "P.U.             WITHIN                BETWEEN               TOTAL\r\n   NBR  " +
                    "          VARIANCE              VARIANCE              VARIANCE\r\n");
            
            #line 101 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one variance row per primary unit, in the same order as the point-estimate
            // rows.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            // Two spaces plus a width of 4 end the row number at column 6.
            this.Write("  ");
            
            #line 103 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 103 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Each unit's within-cluster variance is rounded to a whole number and grouped, and
            // padded to 19 after two spaces, ending at column 27.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 103 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The between-cluster variance is padded to 20 after two spaces, ending at column 49.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 103 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The unit's overall cluster variance goes under the TOTAL VARIANCE heading and ends
            // at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].ExaminedGroup.OverallClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 104 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The label "TOTALS: " is 8 characters long. A 19-wide field ends at column 27, and
            // each later total is padded to 21 after a single space. That equals the rows' two
            // spaces plus 20, so the totals end at 49 and 71.
            this.Write("\r\nTOTALS: ");
            
            #line 106 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The summed within-cluster variance is read from OverallExaminedGroup rather than
            // added from the rows.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 106 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The overall between-cluster variance ends at column 49.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 106 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The overall total variance ends at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.OverallClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            // Each of the three count labels is padded with spaces to 29 characters. With the
            // 42-wide values, all three counts end at column 71.
            this.Write("\r\n\r\n\r\nPRIMARY UNITS SAMPLED:       ");
            
            #line 109 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The number of primary units sampled is the number of entries in the list, which is
            // also the number of rows printed in each table.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Count.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS NOT SAMPLED:   ");
            
            #line 110 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The not-sampled count is the only figure derived here: the population count minus
            // the number sampled. For example, 40 units in groups with 6 sampled gives 34. If the
            // list is longer than the sum, the result is negative and "#,##0" shows a leading
            // minus.
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SumUnitsInGroup - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS IN POPULATION: ");
            
            #line 111 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The population count of primary units is the same SumUnitsInGroup shown as the UNITS
            // IN GROUP total above.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumUnitsInGroup.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            // The label is 37 characters long, and the 34-wide value brings the point estimate to
            // column 71, in line with the counts above.
            this.Write("\r\n\r\nPOINT ESTIMATE OF POPULATION TOTAL:  ");
            
            #line 113 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The population total estimate repeats the overall examined point estimate shown in
            // the TOTALS row, rounded to a whole number.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nSTANDARD ERROR                       ");
            
            #line 115 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The standard error is rounded to a whole number with grouping, and also ends at
            // column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.StandardError.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            // Each confidence label is padded to 35 characters. The 24-wide limits, amounts and
            // Z-values therefore end at column 59.
            this.Write("\r\n\r\n                                        CONFIDENCE LIMITS\r\n           " +
                    "                            80% CONFIDENCE LEVEL\r\n           LOWER LIMIT    " +
                    "         ");
            
            #line 118 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The lower limit of the 80% interval, rounded to a whole number with grouping.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            // Three trailing spaces follow the lower limit and do not move the columns.
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 118 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 118 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 80% precision amount is rounded and grouped like the limits.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 118 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // "0.00%" multiplies by 100 and puts the percent sign after the digits, so 0.0532
            // becomes "5.32%". Width 25 is one more than the other values so that the digits end
            // at column 59 and the sign sits at column 60.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 118 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The Z-value is read from the results object, not from the value group, so the same
            // ZVAL80 appears in all three estimate blocks. Its fixed twelve decimals turn 1.5 into
            // "1.500000000000".
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            // The 90% block uses the same label widths and value widths as the 80% block.
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 120 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 90% lower limit from OverallExaminedGroup.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 120 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 120 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 120 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 90% precision percent uses the same 25 width as at 80%, with the sign placed
            // past the aligned digits.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 120 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The shared 90% Z-value.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            // The 95% block follows the same layout as the two before it.
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 122 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 122 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 122 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 122 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 95% precision percent, formatted the same way as the others.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallExaminedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 122 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The shared 95% Z-value closes the examined block.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            // Two line breaks after the block leave space before whatever block comes next.
            this.Write("\r\n\r\n");
            
            #line 124 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
}

#line default
#line hidden
            // Written for every format. When the examined block was skipped, this line break
            // directly follows the primary-unit totals.
            this.Write("\r\n");
            
            #line 126 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
// Prints the audited estimates block for Audited and for each of the three combined formats,
// ExaminedDifference included. It has the same sections, labels and widths as the examined block
// but reads AuditedGroup and OverallAuditedGroup.
if(m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.Audited
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedAudited
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedDifference
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.AuditedDifference)
{

#line default
#line hidden
            // Same headings and ruler positions as the examined point-estimate table; only the
            // "====AUDITED====" label differs.
            this.Write("                           --- POINT ESTIMATES ---\r\n\r\n                               ===" +
                    "AUDITED====\r\n   P.U.  SAMPLE                    SECONDARY      SIZES       PO" +
                    "INT\r\n   NBR    SIZE     SAMPLE MEAN      FRAME         RATIO     ESTIMATE\r\n  " +
                    " ====  ======  ==============  =============  ========  =============\r\n");
            
            #line 131 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one audited point-estimate row per primary unit, numbered from 1.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            this.Write("   ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(6)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited sample mean has two decimals and ends at column 31.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.Group_Mean.ToString("#,##0.00").PadLeft(14)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondaryUniverse.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The sizes ratio is read from the unit itself, not from the value group, so it is the
            // same figure as in the examined and difference blocks.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].Ratio.ToString("#,##0.000").PadLeft(8)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 133 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited point estimate for the unit, rounded to a whole number, ending at column
            // 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 134 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The totals line has the same layout as in the examined block: the sample total ends
            // at column 15, the summed frame sizes at 46 and the overall point estimate at 71.
            this.Write("\r\n TOTALS:  ");
            
            #line 136 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(5)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 136 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondaryUniverse.ToString("#,##0").PadLeft(29)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 136 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The overall audited point estimate.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(23)));
            
            #line default
            #line hidden
            // Variance headings identical to the examined block's.
            this.Write("   \r\n\r\n\r\n                         --- VARIANCE COMPONENTS ---\r\n\r\n   " +
                    "P.U.             WITHIN                BETWEEN               TOTAL\r\n   NBR  " +
                    "          VARIANCE              VARIANCE              VARIANCE\r\n");
            
            #line 143 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one audited variance row per primary unit.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 145 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 145 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The unit's audited within-cluster variance, rounded, ending at column 27.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 145 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited between-cluster variance, ending at column 49.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 145 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited overall cluster variance, ending at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].AuditedGroup.OverallClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 146 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The 8-character label and the 19/21/21 widths match the row columns, as in the
            // examined block.
            this.Write("\r\nTOTALS: ");
            
            #line 148 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The summed within-cluster variance comes from OverallAuditedGroup.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 148 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 148 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.OverallClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\r\nPRIMARY UNITS SAMPLED:       ");
            
            #line 151 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The sample counts are repeated in every block. They do not depend on the value set,
            // so they print the same numbers each time.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Count.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS NOT SAMPLED:   ");
            
            #line 152 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The same not-sampled calculation as in the examined block, giving the same result.
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SumUnitsInGroup - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS IN POPULATION: ");
            
            #line 153 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumUnitsInGroup.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nPOINT ESTIMATE OF POPULATION TOTAL:  ");
            
            #line 155 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited population total estimate, matching the audited TOTALS row.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.Group_PointEstimate.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nSTANDARD ERROR                       ");
            
            #line 157 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited standard error, rounded, ending at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.StandardError.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        CONFIDENCE LIMITS\r\n           " +
                    "                            80% CONFIDENCE LEVEL\r\n           LOWER LIMIT    " +
                    "         ");
            
            #line 160 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 80% audited lower limit from OverallAuditedGroup.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 160 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 160 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 160 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited 80% precision percent; width 25 leaves the percent sign in column 60.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 160 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The same ZVAL80 printed in the examined block; only the limits change between
            // blocks.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 162 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 90% audited lower limit.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 162 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 162 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 162 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited 90% precision percent.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 162 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 164 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 95% audited lower limit.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 164 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 164 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 164 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The audited 95% precision percent.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallAuditedGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 164 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The shared 95% Z-value closes the audited block.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            // Two line breaks after the block, as at the end of the examined block.
            this.Write("\r\n\r\n");
            
            #line 166 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
}

#line default
#line hidden
            
            #line 169 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
// Prints the difference estimates block for Difference and for each of the three combined formats,
// ExaminedAudited included. For a combined format it comes after the examined and audited blocks.
// It reads DifferenceGroup and OverallDifferenceGroup.
if(m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.Difference
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedAudited
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.ExaminedDifference
 || m_RD.SelectedDataFileFormatType == RatStats.Module.Infastructure.Enums.DataFileFormatType.AuditedDifference)
{

#line default
#line hidden
            // Same headings and ruler positions as the other point-estimate tables, with
            // "===DIFFERENCE====" over the sample mean column.
            this.Write("                           --- POINT ESTIMATES ---\r\n\r\n                               ===" +
                    "DIFFERENCE====\r\n   P.U.  SAMPLE                    SECONDARY      SIZES       " +
                    "POINT\r\n   NBR    SIZE     SAMPLE MEAN      FRAME         RATIO     ESTIMATE\r\n" +
                    "   ====  ======  ==============  =============  ========  =============\r\n");
            
            #line 174 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one difference point-estimate row per primary unit.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            this.Write("   ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondarySample.ToString().PadLeft(6)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The mean difference has two decimals. A negative mean has a minus sign that counts
            // toward its 14 characters.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_Mean.ToString("#,##0.00").PadLeft(14)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].SecondaryUniverse.ToString().PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].Ratio.ToString("#,##0.000").PadLeft(8)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 176 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The unit's difference point estimate, rounded to a whole number, ending at column
            // 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(13)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 177 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            // The totals line has the same layout as in the other blocks, with values ending at
            // columns 15, 46 and 71.
            this.Write("\r\n TOTALS:  ");
            
            #line 179 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondarySample.ToString("#,##0").PadLeft(5)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 179 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumSecondaryUniverse.ToString("#,##0").PadLeft(29)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 179 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The overall difference point estimate.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(23)));
            
            #line default
            #line hidden
            this.Write("   \r\n\r\n\r\n                         --- VARIANCE COMPONENTS ---\r\n\r\n   " +
                    "P.U.             WITHIN                BETWEEN               TOTAL\r\n   NBR  " +
                    "          VARIANCE              VARIANCE              VARIANCE\r\n");
            
            #line 186 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // Writes one difference variance row per primary unit.
            for(int n = 0; n < m_RD.MyPrimaryUnits.Count; n++)
            {
                
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 188 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture((n+1).ToString().PadLeft(4)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 188 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The unit's difference within-cluster variance, rounded, ending at column 27.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 188 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference between-cluster variance, ending at column 49.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("  ");
            
            #line 188 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference overall cluster variance, ending at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits[n].DifferenceGroup.OverallClusterVariance.ToString("#,##0").PadLeft(20)));
            
            #line default
            #line hidden
            this.Write("\r\n");
            
            #line 189 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            }
            
            #line default
            #line hidden
            this.Write("\r\nTOTALS: ");
            
            #line 191 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The summed within-cluster variance comes from OverallDifferenceGroup.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.WithinClusterVariance.ToString("#,##0").PadLeft(19)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 191 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.BetweenClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write(" ");
            
            #line 191 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.OverallClusterVariance.ToString("#,##0").PadLeft(21)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n\r\nPRIMARY UNITS SAMPLED:       ");
            
            #line 194 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.MyPrimaryUnits.Count.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS NOT SAMPLED:   ");
            
            #line 195 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The not-sampled count, calculated once more from the same two figures.
            this.Write(this.ToStringHelper.ToStringWithCulture((m_RD.SumUnitsInGroup - m_RD.MyPrimaryUnits.Count).ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\nPRIMARY UNITS IN POPULATION: ");
            
            #line 196 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.SumUnitsInGroup.ToString("#,##0").PadLeft(42)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nPOINT ESTIMATE OF POPULATION TOTAL:  ");
            
            #line 198 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference population total estimate, which can be negative. It is rounded and
            // grouped.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.Group_PointEstimate.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\nSTANDARD ERROR                       ");
            
            #line 200 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference standard error, ending at column 71.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.StandardError.ToString("#,##0").PadLeft(34)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                        CONFIDENCE LIMITS\r\n           " +
                    "                            80% CONFIDENCE LEVEL\r\n           LOWER LIMIT    " +
                    "         ");
            
            #line 203 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 80% difference lower limit from OverallDifferenceGroup.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 203 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 203 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 203 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference 80% precision percent; "0.00%" scales the value by 100 before
            // formatting it.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.EightyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 203 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL80.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       90% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 205 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 90% difference lower limit.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 205 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 205 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 205 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference 90% precision percent.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyPercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 205 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL90.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n                                       95% CONFIDENCE LEVEL\r\n           LO" +
                    "WER LIMIT             ");
            
            #line 207 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The 95% difference lower limit.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.LowerLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("   \r\n           UPPER LIMIT             ");
            
            #line 207 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.UpperLimit.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION AMOUNT        ");
            
            #line 207 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionAmount.ToString("#,##0").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n           PRECISION PERCENT       ");
            
            #line 207 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The difference 95% precision percent.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.OverallDifferenceGroup.NinetyFivePercent_Confidence.PrecisionPercent.ToString("0.00%").PadLeft(25)));
            
            #line default
            #line hidden
            this.Write("\r\n           Z-VALUE USED            ");
            
            #line 207 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
            // The shared 95% Z-value closes the difference block, which is the last one.
            this.Write(this.ToStringHelper.ToStringWithCulture(m_RD.ZVAL95.ToString("0.000000000000").PadLeft(24)));
            
            #line default
            #line hidden
            this.Write("\r\n\r\n");
            
            #line 209 "H:\RAT-STATS\Web_5.3.3_2016\VELLABEX-RAT_Template_Library\Reports\VariableAppraisals\RHCTwoStage_TXT.tt"
}

#line default
#line hidden
            // Returns GenerationEnvironment as a string. Formats that match none of the three
            // estimate conditions end after the primary-unit table and a single line break.
            return this.GenerationEnvironment.ToString();
        }
    }
}

#line default
#line hidden
#pragma warning restore 1591
