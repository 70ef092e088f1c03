using System;
using System.Runtime.InteropServices;

using Excel = Microsoft.Office.Interop.Excel;

namespace RatStats.Module.Infastructure
{
    public class ExcelAppInterface
    {
        ~ExcelAppInterface()
        {
            excelApp.Quit();
        }

        /// <summary>
        /// One Excel instance is created when the class is first touched and shared by every
        /// caller.
        /// </summary>
        public static Excel.Application excelApp = new Excel.Application();
    }
}
