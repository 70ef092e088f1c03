/*
 * Writes the multi-step random numbers from a MultiStepRandomSample.ReportData as text. Headings
 * and Sets turn the report's sets of two, three or four numbers into heading names and integer
 * rows, which RandomNumberTables lays out. MultiStep_CSV uses the same two methods, so both
 * outputs show the same columns.
 */
using System.Collections.Generic;
using System.Linq;
using RatStats.Module.Infastructure.Enums;
using static RatStats.Module.Infastructure.MultiStepRandomSample;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>
    /// The multi-step random numbers as text: the seed and frame size, the ordered picks, then the
    /// spares in draw order, each set with its selection order.
    /// </summary>
    public class MultiStep_TXT : TextTemplateBase
    {
        private readonly ReportData m_RD;

        public MultiStep_TXT(ReportData RD)
        {
            m_RD = RD;
        }

        public virtual string TransformText()
        {
            WriteHeader(m_RD.LogTime, "MULTI-STAGE RANDOM NUMBERS", m_RD.AuditTitle);
            Write("     SEED NUMBER: " + m_RD.SeedNumber.ToString("0") + "\r\n");
            Write("     FRAME SIZE: " + m_RD.FrameSize.ToString("#,##0") + "\r\n");
            Write("     TOTAL NUMBERS GENERATED: " + m_RD.Total.ToString("#,##0") + "\r\n");
            Write("\r\nRANDOM NUMBERS IN ORDER\r\n" + RandomNumberTables.Text(Headings(m_RD), Sets(m_RD, false)));
            Write("\r\nSPARES IN DRAW ORDER\r\n" + RandomNumberTables.Text(Headings(m_RD), Sets(m_RD, true)));
            return GenerationEnvironment.ToString();
        }

        public static IEnumerable<string> Headings(ReportData RD)
        {
            // TwoSet takes FIRST and SECOND, and ThreeSet adds THIRD. Any other type takes all
            // four, which matches the default branch of Sets.
            return RandomNumberTables.SetHeadings.Take(RD.MSType == MultiStepRandomNumberType.TwoSet ? 2 : RD.MSType == MultiStepRandomNumberType.ThreeSet ? 3 : 4);
        }

        /// <summary>Each set as {selection order, first, second[, third[, fourth]]}.</summary>
        public static List<int[]> Sets(ReportData RD, bool spares)
        {
            // The type picks both the list and the row width, so each row has one more entry than
            // Headings has names. For example, a set of three gives {order, first, second, third}.
            // The spares flag only switches between the picks list and the spares list.
            switch (RD.MSType)
            {
                case MultiStepRandomNumberType.TwoSet:
                    return (spares ? RD.SetOfTwoSpares : RD.SetOfTwoNumbers).Select(s => new[] { s.SelectionOrder, s.FirstNumber, s.SecondNumber }).ToList();
                case MultiStepRandomNumberType.ThreeSet:
                    return (spares ? RD.SetOfThreeSpares : RD.SetOfThreeNumbers).Select(s => new[] { s.SelectionOrder, s.FirstNumber, s.SecondNumber, s.ThirdNumber }).ToList();
                default:
                    return (spares ? RD.SetOfFourSpares : RD.SetOfFourNumbers).Select(s => new[] { s.SelectionOrder, s.FirstNumber, s.SecondNumber, s.ThirdNumber, s.FourthNumber }).ToList();
            }
        }
    }
}
