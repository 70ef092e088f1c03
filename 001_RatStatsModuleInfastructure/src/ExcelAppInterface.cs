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
        /// caller; the CLSID is the registered Excel application class.
        /// </summary>
        public static Excel.Application excelApp = (Excel.Application)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("00024500-0000-0000-C000-000000000046")));
    }
}
