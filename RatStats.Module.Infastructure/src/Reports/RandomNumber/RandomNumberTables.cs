/*
 * Lays out rows of drawn numbers for the random number reports. Text gives fixed-width columns,
 * Csv gives a titled comma-separated block, and Table gives an integer DataTable. Quote prepares
 * text cells for CSV.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RatStats.Module.Infastructure.Reports.RandomNumber
{
    /// <summary>The table of drawn numbers that the random number reports show, as text, as CSV and as a data table.</summary>
    public static class RandomNumberTables
    {
        internal static readonly string[] SetHeadings = { "FIRST", "SECOND", "THIRD", "FOURTH" };

        /// <summary>Each row is {selection order, number, ...}.</summary>
        internal static string Text(IEnumerable<string> headings, List<int[]> rows)
        {
            // The selection order is padded to 15, the width of its heading, and each number to
            // 10. For example, {3, 42} gives 14 spaces, "3", 8 spaces, then "42".
            return "SELECTION ORDER" + string.Concat(headings.Select(h => h.PadLeft(10))) + "\r\n"
                + string.Concat(rows.Select(r => r[0].ToString().PadLeft(15) + string.Concat(r.Skip(1).Select(n => n.ToString().PadLeft(10))) + "\r\n"));
        }

        internal static string Csv(string title, IEnumerable<string> headings, List<int[]> rows)
        {
            return "\r\n" + title + "\r\nSELECTION ORDER," + string.Join(",", headings) + "\r\n"
                + string.Concat(rows.Select(r => string.Join(",", r) + "\r\n"));
        }

        public static DataTable Table(IEnumerable<string> headings, List<int[]> rows)
        {
            var table = new DataTable();
            table.Columns.Add("SELECTION ORDER", typeof(int));
            foreach (string heading in headings)
            {
                table.Columns.Add(heading, typeof(int));
            }
            foreach (int[] row in rows)
            {
                // Each row needs one value per column, and DataTable rejects a row with more
                // values than there are columns.
                table.Rows.Add(row.Cast<object>().ToArray());
            }
            return table;
        }

        internal static string Quote(string text)
        {
            // Inner quotes are doubled, and null becomes an empty quoted cell. For example, A "B"
            // becomes "A ""B""".
            return "\"" + (text ?? "").Replace("\"", "\"\"") + "\"";
        }
    }
}
