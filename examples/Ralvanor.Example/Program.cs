using System;
using System.Reflection;
using Ralvanor.DataAccesLayer;

namespace Ralvanor.Example
{
    /// <summary>
    /// What a caller of the library does at start: the version check, the licence check, then one
    /// hiring query fetched from SAP, shown, and posted back.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: Ralvanor.Example LICENCE-KEY QUERY-ID");
                return 2;
            }

            Console.WriteLine("Version check: " + Ftp.ftpVersion(Assembly.GetExecutingAssembly()));

            SapParameters sapPrm = Ftp.licenseCheck(args[0]);
            if (string.IsNullOrEmpty(sapPrm.AppServerHost))
            {
                Console.WriteLine("Licence refused: no SAP logon was granted for this key.");
                return 1;
            }

            ES_GIRIS girisLine = DataTableParse.ralvanorGirisParse(SAPFunction.get_data_from_sap(args[1], 1, 1, sapPrm));
            Console.WriteLine(girisLine.ADSOYAD + " " + girisLine.TCKN);
            SAPFunction.SendIseGirisSonuc(girisLine, "", new LogLine[0]);
            return 0;
        }
    }
}
