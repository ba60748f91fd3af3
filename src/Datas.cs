/*
 * Supplies plain record types and a static bridge that logs on to an SAP system through the .NET
 * connector and calls remote functions. A caller's SapParameters are stored by
 * ECCDestinationConfig.SetParameters, the shared cfg instance is registered with
 * RfcDestinationManager once, and the connector then asks that instance for the logon values of
 * destination "MKO". LoginSap runs a fixed remote function with a query ID and two process numbers
 * and returns one structure from the result, which GetData turns into a one-row DataTable. The
 * dest, repo and sapParameters fields are static and shared, so each call overwrites what the
 * previous call left there.
 */
using System;
using System.Data;



namespace Ralvanor.DataAccesLayer
{
    /// <summary>
    /// Every property is a string, so any numeric value must be parsed by whoever reads it.
    /// </summary>
    public class ES_BILDIRGE
    {
        public string SORGU_ID { get; set; }
        public string BUKRS { get; set; }
        public string BUTXT { get; set; }
        public string WERKS { get; set; }
        public string PBTXT { get; set; }
        public string BTRTL { get; set; }
        public string BTRTX { get; set; }
        public string AY { get; set; }
        public string YIL { get; set; }
        public string KULLANICI_ADI { get; set; }
        public string ISYERI_KOD { get; set; }
        public string ISYERI_SIFRE { get; set; }
        public string PASSWORD { get; set; }
        public string SORUMLU_MAIL { get; set; }
        public string FIRMA_ADI { get; set; }
        public string XML { get; set; }
        public string HTML { get; set; }
        public string ISLEM_TIPI { get; set; }
        public string ISLEM_MOD { get; set; }
        public string ERDAT { get; set; }
        public string ERZET { get; set; }
        public string ERNAM { get; set; }
        public string AEDAT { get; set; }
        public string AEZET { get; set; }
        public string AENAM { get; set; }
        public string ID { get; set; }
        public string TYPE { get; set; }
        public string MESSAGE { get; set; }
        public string PDF_PAGE { get; set; }
        public string ALL_FILE_PATH { get; set; }
        public string EKALAN1 { get; set; }
        public string EKALAN2 { get; set; }
        public string EKALAN3 { get; set; }

    }
    /// <summary>
    /// TAHAKKUK_NO and ROW_NO are int, unlike the string fields around them, so they default to 0
    /// rather than null when unset.
    /// </summary>
    public class ZHR_BILDIRGE_TAHAKKUK_KALEM
    {
       
        public string SORGU_ID { get; set; }
        public int TAHAKKUK_NO { get; set; }
        public int ROW_NO { get; set; }
        public string AY { get; set; }
        public string YIL { get; set; }
        public string ACIKLAMA { get; set; }
        public string DEGER1 { get; set; }
        public string DEGER2 { get; set; }
        public string DEGER3 { get; set; }
         
    }
    /// <summary>
    /// TAHAKKUK_NO is an int here as well, matching the item type, while the TOPLAM_ totals are
    /// kept as strings.
    /// </summary>
    public class ZHR_BILDIRGE_TAHAKKUK_BASLIK
    {
        
        public string SORGU_ID { get; set; }
        public int TAHAKKUK_NO { get; set; }        
        public string AY { get; set; }
        public string YIL { get; set; }
        public string KANUN { get; set; }
        public string BELGE_TURU { get; set; }
        public string MAHIYET { get; set; }
        public string TOPLAM_CALISAN { get; set; }
        public string TOPLAM_GUN { get; set; }
        public string TOPLAM_PEK { get; set; }
        public string TOPLAM_IZIN { get; set; }
        public string ERDAT { get; set; }
        public string ERZET { get; set; }
        public string ERNAM { get; set; }
        public string AEDAT { get; set; }
        public string AEZET { get; set; }
        public string AENAM { get; set; }

    }
    public class ZHR_BILDIRGE_ASGARI
    {
        public string SORGU_ID { get; set; }
        public string AY { get; set; }
        public string YIL { get; set; }
        public string FIRMAADI { get; set; }
        public string HESAPLANAN_GUN { get; set; }
        public string TUTAR { get; set; }
        public string TAHSILAT_TARIHI { get; set; }
        public string ERDAT { get; set; }
        
    }

    /// <summary>
    /// As a struct it is copied on assignment, so changing a copy's fileName or fileData leaves the
    /// original unchanged.
    /// </summary>
    public struct Attachment
    {
        public string fileName { get; set; }
        public string fileData { get; set; }

    }


    /// <summary>
    /// A default LogLine has every property null.
    /// </summary>
    public struct LogLine
    {
        public string LICENCE { get; set; }
        public string SORGU_ID { get; set; }
        public string MAIL_ID { get; set; }
        public string TYPE { get; set; }
        public string MESSAGE { get; set; }
        public string PAGE_NAME { get; set; }
        public String HTML { get; set; }
    }

    /// <summary>
    /// GetParameters copies AppServerHost through AbapDebug into the connector settings of "MKO",
    /// and every value is passed as a string.
    /// </summary>
    public class SapParameters
    {
        public String AppServerHost { get; set; }
        public String SAPRouter { get; set; }
        public String Client { get; set; }
        public String User { get; set; }
        public String Password { get; set; }
        public String SystemNumber { get; set; }
        public String Language { get; set; }
        public String PoolSize { get; set; }
        public String SystemID { get; set; }
        public String AbapDebug { get; set; }
        public String BildirgeOnay { get; set; }
        public String Yetki { get; set; }
    }

    public static class SapConnect
    {
        /// <summary>
        /// The one configuration object handed to RfcDestinationManager. SetParameters raises
        /// ConfigurationChanged on this instance, so it has to be the same object that was
        /// registered.
        /// </summary>
        private static ECCDestinationConfig cfg = new ECCDestinationConfig();
        /// <summary>
        /// dest and repo hold whatever the latest call fetched. Each method that uses them fetches
        /// them again first, so no value is relied on across calls.
        /// </summary>
        private static SAP.Middleware.Connector.RfcDestination dest;
        private static SAP.Middleware.Connector.RfcRepository repo;
        /// <summary>
        /// Read by GetParameters when the connector builds "MKO". It stays null until SetParameters
        /// runs, so a destination lookup before any SetParameters call throws a
        /// NullReferenceException inside GetParameters.
        /// </summary>
        private static SapParameters sapParameters;


        /// <summary>
        /// Flattens one structure into a DataTable with one column per field and exactly one row.
        /// All columns are added first because NewRow takes the table's schema at the moment it is
        /// called. For example, a structure with a CHAR field and a BCD field gives a string column
        /// and a decimal column, filled by GetString and GetDecimal.
        /// </summary>
        private static DataTable ToDataTable(this SAP.Middleware.Connector.IRfcStructure sapStructure, string name)
        {
            var myDataTable = new DataTable(name);
            for (var i = 0; i < sapStructure.ElementCount; i++)
            {
                var elementMetadata = sapStructure.GetElementMetadata(i);
                myDataTable.Columns.Add(elementMetadata.Name, GetDataType(elementMetadata.DataType));
            }
            var newDataRow = myDataTable.NewRow();

            for (var i = 0; i < sapStructure.ElementCount; i++)
            {
                var elementMetadata = sapStructure.GetElementMetadata(i);
                // Each case reads the value with the getter that matches the column type chosen by
                // GetDataType, so no conversion is needed on assignment. DATE is read as text, and
                // any unlisted type, such as NUM, falls to GetString.
                switch (elementMetadata.DataType)
                {
                    case SAP.Middleware.Connector.RfcDataType.DATE:
                        newDataRow[elementMetadata.Name] = sapStructure.GetString(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.BCD:
                        newDataRow[elementMetadata.Name] = sapStructure.GetDecimal(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.CHAR:
                        newDataRow[elementMetadata.Name] = sapStructure.GetString(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.STRING:
                        newDataRow[elementMetadata.Name] = sapStructure.GetString(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.INT2:
                        newDataRow[elementMetadata.Name] = sapStructure.GetInt(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.INT4:
                        newDataRow[elementMetadata.Name] = sapStructure.GetInt(elementMetadata.Name);
                        break;
                    case SAP.Middleware.Connector.RfcDataType.FLOAT:
                        newDataRow[elementMetadata.Name] = sapStructure.GetDouble(elementMetadata.Name);
                        break;
                    default:
                        newDataRow[elementMetadata.Name] = sapStructure.GetString(elementMetadata.Name);
                        break;
                }
            }

            myDataTable.Rows.Add(newDataRow);
            return myDataTable;
        }

        /// <summary>
        /// NUM, BYTE and INT1 break out of the switch, as does any unlisted type, and all of them
        /// get string. Only BCD, INT2, INT4 and FLOAT produce non-string columns.
        /// </summary>
        private static Type GetDataType(SAP.Middleware.Connector.RfcDataType rfcDataType)
        {
            switch (rfcDataType)
            {
                case SAP.Middleware.Connector.RfcDataType.DATE:
                    return typeof(string);
                case SAP.Middleware.Connector.RfcDataType.CHAR:
                    return typeof(string);
                case SAP.Middleware.Connector.RfcDataType.STRING:
                    return typeof(string);
                case SAP.Middleware.Connector.RfcDataType.BCD:
                    return typeof(decimal);
                case SAP.Middleware.Connector.RfcDataType.INT2:
                    return typeof(int);
                case SAP.Middleware.Connector.RfcDataType.INT4:
                    return typeof(int);
                case SAP.Middleware.Connector.RfcDataType.FLOAT:
                    return typeof(double);
                case SAP.Middleware.Connector.RfcDataType.NUM:
                    break;
                case SAP.Middleware.Connector.RfcDataType.BYTE:
                    break;
                case SAP.Middleware.Connector.RfcDataType.INT1:
                    break;
            }

            return typeof(string);
        }

        /// <summary>
        /// tableName names both the structure taken from the function result and the returned
        /// DataTable.
        /// </summary>
        public static DataTable GetData(String tableName, int procces, int subProcces, String Sorgu_Id, SapParameters sapPrm)
        {
            return SapConnect.ECCDestinationConfig.LoginSap(tableName, procces, subProcces, Sorgu_Id, sapPrm).ToDataTable(tableName);
        }

        /// <summary>
        /// Uses the logon values stored by an earlier SetParameters call. It returns an unfilled
        /// function object, which can be filled and passed to callRfcFunction.
        /// </summary>
        public static SAP.Middleware.Connector.IRfcFunction GetSapFuncProperities(String FuncName)
        {
            // The configuration can be registered only once per process, so cfg is made once and
            // kept: it is the registered instance, whose ConfigurationChanged the connector hears.
            if (!SAP.Middleware.Connector.RfcDestinationManager.IsDestinationConfigurationRegistered())
                SAP.Middleware.Connector.RfcDestinationManager.RegisterDestinationConfiguration(cfg);

            dest = SAP.Middleware.Connector.RfcDestinationManager.GetDestination("MKO");
            repo = dest.Repository;
            return repo.CreateFunction(FuncName);
        }


        /// <summary>
        /// Works like GetSapFuncProperities but stores sapPrm first. SetParameters runs before the
        /// lookup, so the CHANGED event lets the connector drop a destination built with earlier
        /// values.
        /// </summary>
        public static SAP.Middleware.Connector.IRfcFunction GetSapFuncProperitiesWithParameters(String FuncName, SapParameters sapPrm)
        {
            ECCDestinationConfig.SetParameters(sapPrm);
            if (!SAP.Middleware.Connector.RfcDestinationManager.IsDestinationConfigurationRegistered())
                SAP.Middleware.Connector.RfcDestinationManager.RegisterDestinationConfiguration(cfg);

            dest = SAP.Middleware.Connector.RfcDestinationManager.GetDestination("MKO");
            repo = dest.Repository;
            return repo.CreateFunction(FuncName);
        }

        /// <summary>
        /// Runs the function against a freshly fetched "MKO" destination. It returns the same
        /// object, now holding the exports and tables that the call filled in.
        /// </summary>
        public static SAP.Middleware.Connector.IRfcFunction callRfcFunction(SAP.Middleware.Connector.IRfcFunction rfc_func)
        {
            dest = SAP.Middleware.Connector.RfcDestinationManager.GetDestination("MKO");
            rfc_func.Invoke(dest);
            return rfc_func;
           
        }

        public class ECCDestinationConfig : SAP.Middleware.Connector.IDestinationConfiguration
        {

            public event SAP.Middleware.Connector.RfcDestinationManager.ConfigurationChangeHandler ConfigurationChanged;

            // SetParameters raises ConfigurationChanged when the logon values are set again.
            public bool ChangeEventsSupported()
            {
                return true;
            }

            /// <summary>
            /// Stores the logon values that GetParameters reads and tells the connector that "MKO"
            /// changed. The connector keeps a destination once it is made, so without the event a
            /// later logon with other values would still use the first ones.
            /// </summary>
            internal static void SetParameters(SapParameters sapPrm)
            {
                sapParameters = sapPrm;
                if (cfg.ConfigurationChanged != null)
                    cfg.ConfigurationChanged("MKO", new SAP.Middleware.Connector.RfcConfigurationEventArgs(SAP.Middleware.Connector.RfcConfigParameters.EventType.CHANGED));
            }

            /// <summary>
            /// Any destination name other than "MKO" gets an empty parameter set.
            /// </summary>
            public SAP.Middleware.Connector.RfcConfigParameters GetParameters(String destinationName)
            {
                SAP.Middleware.Connector.RfcConfigParameters parms = new SAP.Middleware.Connector.RfcConfigParameters();
                if (destinationName.Equals("MKO"))
                {
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.AppServerHost, sapParameters.AppServerHost);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.SAPRouter, sapParameters.SAPRouter);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.Client, sapParameters.Client);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.User, sapParameters.User);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.Password, sapParameters.Password);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.SystemNumber, sapParameters.SystemNumber);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.Language, sapParameters.Language);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.PoolSize, sapParameters.PoolSize);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.SystemID, sapParameters.SystemID);
                    parms.Add(SAP.Middleware.Connector.RfcConfigParameters.AbapDebug, sapParameters.AbapDebug);
                }
                return parms;
            }

            /// <summary>
            /// Order matters here: the values are stored before registration and lookup, so even a
            /// first GetDestination sees them. The function name is fixed. The query ID and both
            /// process numbers are passed as I_SORGU_ID, I_PROG and I_SUB_PROG, and tableName picks
            /// which result structure is returned.
            /// </summary>
            public static SAP.Middleware.Connector.IRfcStructure LoginSap(String tableName, int procces, int subProcces, String Sorgu_Id, SapParameters sapPrm)
            {
                try
                {
                    SetParameters(sapPrm);

                    if (!SAP.Middleware.Connector.RfcDestinationManager.IsDestinationConfigurationRegistered())
                        SAP.Middleware.Connector.RfcDestinationManager.RegisterDestinationConfiguration(cfg);

                    dest = SAP.Middleware.Connector.RfcDestinationManager.GetDestination("MKO");
                    repo = dest.Repository;
                    SAP.Middleware.Connector.IRfcFunction rfc_func = repo.CreateFunction("YMAPPI_RFC_GET_DATA");
                    rfc_func.SetValue("I_SORGU_ID", Sorgu_Id);
                    rfc_func.SetValue("I_PROG", procces);
                    rfc_func.SetValue("I_SUB_PROG", subProcces);
                    rfc_func.Invoke(dest);
                    return rfc_func.GetStructure(tableName);
                }
                catch (Exception ex)
                {
                    // The error is shown in a message box and then rethrown with throw;, which
                    // keeps the original stack trace, so callers still see the failure.
                    System.Windows.Forms.MessageBox.Show(ex.ToString());
                    throw;
                }
            }
        }

    }

}
