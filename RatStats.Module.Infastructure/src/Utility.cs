/*
 * Holds general helpers: an extension that fills every array element with one value, a
 * Newton's-method square root for decimal, and a holder for an Excel worksheet preview.
 */
using System.Data;

namespace RatStats.Module.Infastructure
{
    using System.Reflection;
    using System.Windows;   

    public static class Utility
    {
        #region Class Methods



        public static void Populate<T>(this T[] arr, T value)
        {
            for (int i = 0; i < arr.Length; i++)
            {
                arr[i] = value;
            }
        }

        public static decimal Sqrt(decimal x, decimal? guess = null)
        {
            // Zero returns early, since the default guess of 0 would cause a division by zero.
            if (x == 0) return 0;
            decimal ourGuess = guess.GetValueOrDefault(x / 2m);
            decimal result = x / ourGuess;
            decimal average = (ourGuess + result) / 2m;
            // e.g. Sqrt(16) goes 8 → 5 → 4.1 → … until the average stops changing.
            if (average == ourGuess) // This checks for the maximum precision possible with a decimal.
                return average;
            else
                return Sqrt(x, average);
        }
        #endregion


        public class ExcelPreview
        {
            public string WorksheetName { get; set; }
            public object[,] RowData { get; set; }
            public DataTable DataPreview { get; set; }
        }
    }
}
