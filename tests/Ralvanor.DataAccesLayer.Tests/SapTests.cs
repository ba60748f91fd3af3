using System;
using System.Data;
using System.Linq;
using Ralvanor.DataAccesLayer;
using SAP.Middleware.Connector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvanor.DataAccesLayer.Tests
{
    public class SapTests
    {
        static readonly SapParameters Logon = new SapParameters { AppServerHost = "sap.test", Client = "100", User = "RFCUSER", Password = "secret", SystemNumber = "00", Language = "TR" };

        // What the SAP side received in the last call.
        IRfcFunction call;
        RfcConfigParameters callLogon;

        void Module(string name, Action<IRfcFunction> play = null)
        {
            RfcRepository.FunctionModules[name] = (f, p) => { call = f; callLogon = p; if (play != null) play(f); };
        }

        DataTable Fetch(int prog, int sub, string structure, Action<IRfcStructure> fill)
        {
            Module("YMAPPI_RFC_GET_DATA", f => fill(f.GetStructure(structure)));
            return SAPFunction.get_data_from_sap("Q1", prog, sub, Logon);
        }

        [Fact]
        public void Fetch_HiringQuery_ReturnsOneRowTableTypedByElements()
        {
            DataTable table = Fetch(1, 1, "ES_GIRIS", s => { s.SetValue("MANDT", "100"); s.SetValue("TCKN", "12345678901"); s.SetValue("GUNSAYISI", 12); });

            Assert.Equal("ES_GIRIS", table.TableName);
            Assert.Equal(new[] { "MANDT", "TCKN", "GUNSAYISI" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(string), table.Columns["TCKN"].DataType);
            Assert.Equal(typeof(int), table.Columns["GUNSAYISI"].DataType);
            DataRow row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal("12345678901", row["TCKN"]);
            Assert.Equal(12, row["GUNSAYISI"]);
        }

        [Fact]
        public void SendIseGirisSonuc_DeliversRecordAndPageHtml()
        {
            Fetch(1, 1, "ES_GIRIS", s => { });
            Module("YMAPPI_RFC_SET_DATA");
            ES_GIRIS giris = new ES_GIRIS { SORGU_ID = "Q1", TCKN = "12345678901", ADSOYAD = "Ayse Yilmaz", PDF_HTML = "<p>ok</p>", TYPE = "S" };
            LogLine[] log = { new LogLine { PAGE_NAME = "LOGIN", HTML = "<a/>" }, new LogLine { PAGE_NAME = "ONAY", HTML = "<b/>" } };

            SAPFunction.SendIseGirisSonuc(giris, "M7", log);

            Assert.Equal("1", call.GetString("I_PROG"));
            Assert.Equal("1", call.GetString("I_SUB_PROG"));
            Assert.Equal("M7", call.GetString("I_MAIL_ID"));
            IRfcStructure sent = call.GetStructure("IS_GIRIS");
            Assert.Equal("12345678901", sent.GetString("TCKN"));
            Assert.Equal("Ayse Yilmaz", sent.GetString("ADSOYAD"));
            Assert.Equal("<p>ok</p>", sent.GetString("HTML"));
            Assert.Equal(new[] { "LOGIN:<a/>", "ONAY:<b/>" }, call.GetTable("IT_HTML").Select(r => r.GetString("PAGE_NAME") + ":" + r.GetString("HTML")));
            Assert.Equal("sap.test", callLogon[RfcConfigParameters.AppServerHost]);
        }
    }
}
