/*
 * Runs SAPFunction against the stub's RfcRepository.FunctionModules. Each test registers handlers
 * for the function modules it expects, calls the library, then checks what the handler captured in
 * call and callLogon. FunctionModules is static, and handlers from earlier tests stay registered,
 * so parallel runs are disabled for the assembly. The posting methods take no logon. As the host
 * checks show, they use the one from the last get_data_from_sap, so each posting test fetches
 * first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Ralvanor.DataAccesLayer;
using SAP.Middleware.Connector;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ralvanor.DataAccesLayer.Tests
{
    public class SapTests
    {
        /// <summary>
        /// Its host, sap.test, is what later asserts use to tell this logon from others.
        /// </summary>
        static readonly SapParameters Logon = new SapParameters { AppServerHost = "sap.test", Client = "100", User = "RFCUSER", Password = "secret", SystemNumber = "00", Language = "TR" };

        // What the SAP side received in the last call.
        IRfcFunction call;
        /// <summary>
        /// The logon values of the destination that the last call was invoked on.
        /// </summary>
        RfcConfigParameters callLogon;

        /// <summary>
        /// Setting through the indexer replaces a handler left by an earlier test, where Add would
        /// throw. The function and logon are recorded before play runs, so the imports can be read
        /// even when play is null.
        /// </summary>
        void Module(string name, Action<IRfcFunction> play = null)
        {
            RfcRepository.FunctionModules[name] = (f, p) => { call = f; callLogon = p; if (play != null) play(f); };
        }

        /// <summary>
        /// Registers the get-data module to fill only the given export structure, and fetches the
        /// fixed query Q1 with Logon. The rows from fill are then the only content the returned
        /// table can have.
        /// </summary>
        DataTable Fetch(int prog, int sub, string structure, Action<IRfcStructure> fill)
        {
            Module("YMAPPI_RFC_GET_DATA", f => fill(f.GetStructure(structure)));
            return SAPFunction.get_data_from_sap("Q1", prog, sub, Logon);
        }

        [Fact]
        public void Fetch_HiringQuery_ReturnsOneRowTableTypedByElements()
        {
            // The string and int setters give the elements CHAR and INT4 in the stub. The test
            // expects string and int columns from these, in the order the elements were set.
            DataTable table = Fetch(1, 1, "ES_GIRIS", s => { s.SetValue("MANDT", "100"); s.SetValue("TCKN", "12345678901"); s.SetValue("GUNSAYISI", 12); });

            Assert.Equal("ES_GIRIS", table.TableName);
            Assert.Equal(new[] { "MANDT", "TCKN", "GUNSAYISI" }, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(typeof(string), table.Columns["TCKN"].DataType);
            Assert.Equal(typeof(int), table.Columns["GUNSAYISI"].DataType);
            DataRow row = Assert.Single(table.Rows.Cast<DataRow>());
            Assert.Equal("12345678901", row["TCKN"]);
            Assert.Equal(12, row["GUNSAYISI"]);

            // A second fetch with another host must reach SAP with that host, not with the
            // destination made for the first one.
            SAPFunction.get_data_from_sap("Q1", 1, 1, new SapParameters { AppServerHost = "sap2.test" });
            Assert.Equal("sap2.test", callLogon[RfcConfigParameters.AppServerHost]);
        }

        [Fact]
        public void SendIseGirisSonuc_DeliversRecordAndPageHtml()
        {
            Fetch(1, 1, "ES_GIRIS", s => { });
            Module("YMAPPI_RFC_SET_DATA");
            // PDF_HTML is expected to arrive in the structure field HTML.
            ES_GIRIS giris = new ES_GIRIS { SORGU_ID = "Q1", TCKN = "12345678901", ADSOYAD = "Ayse Yilmaz", PDF_HTML = "<p>ok</p>", TYPE = "S" };
            LogLine[] log = { new LogLine { PAGE_NAME = "LOGIN", HTML = "<a/>" }, new LogLine { PAGE_NAME = "ONAY", HTML = "<b/>" } };

            SAPFunction.SendIseGirisSonuc(giris, "M7", log);

            // The stub turns an int or a string into the same text, so these asserts do not pin
            // which type the library sends.
            Assert.Equal("1", call.GetString("I_PROG"));
            Assert.Equal("1", call.GetString("I_SUB_PROG"));
            Assert.Equal("M7", call.GetString("I_MAIL_ID"));
            IRfcStructure sent = call.GetStructure("IS_GIRIS");
            Assert.Equal("12345678901", sent.GetString("TCKN"));
            Assert.Equal("Ayse Yilmaz", sent.GetString("ADSOYAD"));
            Assert.Equal("<p>ok</p>", sent.GetString("HTML"));
            // One IT_HTML row per LogLine, in the log's order, with PAGE_NAME and HTML.
            Assert.Equal(new[] { "LOGIN:<a/>", "ONAY:<b/>" }, call.GetTable("IT_HTML").Select(r => r.GetString("PAGE_NAME") + ":" + r.GetString("HTML")));
            Assert.Equal("sap.test", callLogon[RfcConfigParameters.AppServerHost]);
        }

        [Theory]
        [InlineData(1, 2, "ES_CIKIS")]
        [InlineData(2, 1, "ES_VIZITE")]
        [InlineData(3, 5, "ES_BILDIRGE")]
        public void Fetch_OtherQueries_ReadTheirStructureWithNumericColumns(int prog, int sub, string structure)
        {
            // A decimal and a double get BCD and FLOAT in the stub, and the test expects decimal
            // and double columns with the same values.
            DataTable table = Fetch(prog, sub, structure, s => { s.SetValue("SORGU_ID", "Q1"); s.SetValue("TUTAR", 12.50m); s.SetValue("ORAN", 0.25); });

            Assert.Equal(structure, table.TableName);
            // Q1 is the query id that Fetch passes.
            Assert.Equal("Q1", call.GetString("I_SORGU_ID"));
            Assert.Equal(prog, call.GetInt("I_PROG"));
            Assert.Equal(sub, call.GetInt("I_SUB_PROG"));
            Assert.Equal(typeof(decimal), table.Columns["TUTAR"].DataType);
            Assert.Equal(typeof(double), table.Columns["ORAN"].DataType);
            Assert.Equal(12.50m, table.Rows[0]["TUTAR"]);
            Assert.Equal(0.25, table.Rows[0]["ORAN"]);
        }

        [Fact]
        public void SendIstenCikisSonuc_DeliversRecordWithItsMailId()
        {
            Fetch(1, 2, "ES_CIKIS", s => { });
            Module("YMAPPI_RFC_SET_DATA");
            // The record's own MAIL_ID, M9, must stay in the structure, while the M8 argument goes
            // to the I_MAIL_ID import.
            ES_CIKIS cikis = new ES_CIKIS { SORGU_ID = "Q2", TCKN = "10987654321", CIKIS_TARIHI = "20261201", MAIL_ID = "M9", PDF_HTML = "<p/>" };

            SAPFunction.SendIstenCikisSonuc(cikis, "M8", new LogLine[0]);

            Assert.Equal("2", call.GetString("I_SUB_PROG"));
            Assert.Equal("M8", call.GetString("I_MAIL_ID"));
            IRfcStructure sent = call.GetStructure("IS_CIKIS");
            Assert.Equal("10987654321", sent.GetString("TCKN"));
            Assert.Equal("20261201", sent.GetString("CIKIS_TARIHI"));
            Assert.Equal("M9", sent.GetString("MAIL_ID"));
            Assert.Equal("<p/>", sent.GetString("HTML"));
        }

        [Fact]
        public void SendBildirgeSonuc_DeliversDeclarationAndNoHtmlForEmptyLog()
        {
            Fetch(3, 1, "ES_BILDIRGE", s => { });
            Module("YMAPPI_RFC_SET_DATA");

            SAPFunction.SendBildirgeSonuc(new ES_BILDIRGE { SORGU_ID = "Q3", AY = "11", YIL = "2026", XML = "<x/>" }, "M3", new LogLine[0]);

            Assert.Equal("3", call.GetString("I_PROG"));
            Assert.Equal("M3", call.GetString("I_MAIL_ID"));
            Assert.Equal("11/2026/<x/>", string.Join("/", new[] { "AY", "YIL", "XML" }.Select(call.GetStructure("IS_BILDIRGE").GetString)));
            // GetTable makes an empty table on first use, so this passes whether the library
            // leaves IT_HTML untouched or adds no rows to it.
            Assert.Empty(call.GetTable("IT_HTML"));
        }

        [Fact]
        public void SetTahakkukData_SendsHeadersAndItemsInOneCall()
        {
            Fetch(3, 1, "ES_BILDIRGE", s => { });
            // Counts invocations, to prove that headers and items travel together in one call.
            int calls = 0;
            Module("YMAPPI_RFC_SET_TAHAKKUK", f => calls++);
            var headers = new List<ZHR_BILDIRGE_TAHAKKUK_BASLIK> { new ZHR_BILDIRGE_TAHAKKUK_BASLIK { SORGU_ID = "Q3", TAHAKKUK_NO = 1, KANUN = "5510", TOPLAM_GUN = "30" } };
            var items = new List<ZHR_BILDIRGE_TAHAKKUK_KALEM>
            {
                new ZHR_BILDIRGE_TAHAKKUK_KALEM { SORGU_ID = "Q3", TAHAKKUK_NO = 1, ROW_NO = 1, ACIKLAMA = "PEK", DEGER1 = "100" },
                new ZHR_BILDIRGE_TAHAKKUK_KALEM { SORGU_ID = "Q3", TAHAKKUK_NO = 1, ROW_NO = 2, ACIKLAMA = "PRIM", DEGER1 = "20" },
            };

            SAPFunction.SetTahakkukData(headers, items, "Q3");

            Assert.Equal(1, calls);
            Assert.Equal("Q3", call.GetString("I_SORGU_ID"));
            IRfcStructure header = Assert.Single(call.GetTable("IT_TH_BASLIK"));
            Assert.Equal(1, header.GetInt("TAHAKKUK_NO"));
            Assert.Equal("5510", header.GetString("KANUN"));
            Assert.Equal("30", header.GetString("TOPLAM_GUN"));
            // Items keep their list order. ROW_NO is read back as an int, so 1 and 2 give
            // 1:PEK:100 and 2:PRIM:20.
            Assert.Equal(new[] { "1:PEK:100", "2:PRIM:20" }, call.GetTable("IT_TH_KALEM").Select(r => r.GetInt("ROW_NO") + ":" + r.GetString("ACIKLAMA") + ":" + r.GetString("DEGER1")));
        }

        [Fact]
        public void SetAgDestek_SendsItsRows()
        {
            Fetch(3, 1, "ES_BILDIRGE", s => { });
            Module("YMAPPI_RFC_SET_AG_DESTEK");

            // TUTAR goes as the text given, for example 250.5, with no number formatting.
            SAPFunction.SetAgDestek(new[]
            {
                new ZHR_BILDIRGE_ASGARI { SORGU_ID = "Q3", AY = "10", TUTAR = "250.5", HESAPLANAN_GUN = "30" },
                new ZHR_BILDIRGE_ASGARI { SORGU_ID = "Q3", AY = "11", TUTAR = "100", HESAPLANAN_GUN = "12" },
            }, "Q3");

            Assert.Equal("Q3", call.GetString("I_SORGU_ID"));
            Assert.Equal(new[] { "10:250.5:30", "11:100:12" }, call.GetTable("IT_AG_DESTEK").Select(r => r.GetString("AY") + ":" + r.GetString("TUTAR") + ":" + r.GetString("HESAPLANAN_GUN")));
        }

        [Fact]
        public void SendViziteKontrol_NumbersRowsSkipsMinusOneAndCountsThem()
        {
            Fetch(2, 1, "ES_VIZITE", s => { });
            Module("YMAPPI_RFC_SET_VIZITE");
            // The -1 entry must be dropped. Numbering runs on across both lists: the two kept date
            // rows get SIRA_NO 1 and 2 with type T, and the archive row gets 3 with type A.
            var tarih = new List<userDetail> { new userDetail { TCKimlikNo = "11111111111", RaporTakipNo = "R1" }, new userDetail { TCKimlikNo = "-1" }, new userDetail { TCKimlikNo = "22222222222", RaporTakipNo = "R2" } };
            var arsiv = new List<userDetail> { new userDetail { TCKimlikNo = "33333333333", RaporTakipNo = "R3" } };
            // C_TARIH is 9 on input, but the asserts expect the counts of rows sent: 2 date rows
            // and 1 archive row. The mail id argument lands in the structure's MAIL_ID.
            ES_VIZITE vizite = new ES_VIZITE { SORGU_ID = "Q4", C_TARIH = 9 };

            SAPFunction.SendViziteKontrol(vizite, tarih, arsiv, "M4", new LogLine[0]);

            Assert.Equal(new[] { "1:T:R1", "2:T:R2", "3:A:R3" }, call.GetTable("IT_VIZITE").Select(r => r.GetInt("SIRA_NO") + ":" + r.GetString("VIZITE_TURU") + ":" + r.GetString("RAPORTAKIPNO")));
            IRfcStructure sent = call.GetStructure("IS_VIZITE");
            Assert.Equal(2, sent.GetInt("C_TARIH"));
            Assert.Equal(1, sent.GetInt("C_ARSIV"));
            Assert.Equal("M4", sent.GetString("MAIL_ID"));
        }

        [Fact]
        public void UpdateExe_SendsItsFourImports()
        {
            Fetch(1, 1, "ES_GIRIS", s => { });
            Module("YMAPPI_RFC_UPDATE_EXE");

            SAPFunction.updateExe("Q5", 2, 1, "M5");

            // The int arguments 2 and 1 read back as text, giving Q5/2/1/M5.
            Assert.Equal("Q5/2/1/M5", string.Join("/", new[] { "I_SORGU_ID", "I_PROG", "I_SUB_PROG", "I_MAIL_ID" }.Select(call.GetString)));
        }

        [Fact]
        public void GetPdfAndGetHtml_ReturnTablesFilledBySapWithTheGivenLogon()
        {
            // A logon with its own user and client shows that getPdf invokes with the logon passed
            // in, not with the one from an earlier fetch.
            SapParameters other = new SapParameters { AppServerHost = "sap2.test", User = "PDFUSER", Client = "200" };
            // The handler writes its imports into the one PDF line: %PDF- then 1, 2 and M6 gives
            // %PDF-12M6.
            Module("YMAPPI_RFC_GET_PDF", f => { f.GetTable("ET_PDF").Append(); f.GetTable("ET_PDF").SetValue("LINE", "%PDF-" + f.GetString("I_PROG") + f.GetString("I_SUB_PROG") + f.GetString("I_MAIL_ID")); });

            IRfcTable pdf = SAPFunction.getPdf("M6", "1", "2", other);

            Assert.Equal("%PDF-12M6", Assert.Single(pdf).GetString("LINE"));
            Assert.Equal("PDFUSER/200", callLogon[RfcConfigParameters.User] + "/" + callLogon[RfcConfigParameters.Client]);

            // SetValue writes into the row that Append added last, so the two rows hold <a/> and
            // the mail id.
            Module("YMAPPI_RFC_GET_HTML", f => { IRfcTable t = f.GetTable("ET_HTML"); t.Append(); t.SetValue("HTML", "<a/>"); t.Append(); t.SetValue("HTML", f.GetString("I_MAIL_ID")); });

            IRfcTable html = SAPFunction.getHtml("M6", Logon);

            Assert.Equal(new[] { "<a/>", "M6" }, html.Select(r => r.GetString("HTML")));
            Assert.Equal("sap.test", callLogon[RfcConfigParameters.AppServerHost]);
        }

        // Writes a file and gives its path with backslashes, as the program's paths come.
        static string WriteFile(string name, byte[] bytes)
        {
            // A fresh random folder per file keeps fixed names such as a.pdf apart across tests
            // and runs.
            string path = Path.Combine(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName, name);
            File.WriteAllBytes(path, bytes);
            // Where the separator is '/', such a path only resolves if the library maps the
            // backslashes back before reading.
            return path.Replace('/', '\\');
        }

        [Fact]
        public void GetAttachment_ReadsEachListedFileAsBase64()
        {
            string a = WriteFile("a.pdf", new byte[] { 1, 2, 3 }), b = WriteFile("b.txt", new byte[] { 65, 66 });

            // The list is split on ';', and the empty entries, from ';;' and the trailing ';', are
            // expected to be skipped. Each file gives its name without folder and its bytes in
            // Base64: {1,2,3} gives AQID, and {65,66} gives QUI=.
            Attachment[] files = SAPFunction.getAttachment(a + ";;" + b + ";", "1000");

            Assert.Equal(new[] { "a.pdf:AQID", "b.txt:QUI=" }, files.Select(f => f.fileName + ":" + f.fileData));
        }

        [Fact]
        public void Post_WithFilePaths_SendsTheFilesAsAttachments()
        {
            Fetch(1, 1, "ES_GIRIS", s => { });
            Module("YMAPPI_RFC_SET_DATA");

            // A one-byte file, 255, must arrive as one IT_ATTACHMENT row with FILENAME sgk.pdf and
            // FILEDATA /w==.
            SAPFunction.SendIseGirisSonuc(new ES_GIRIS { ALL_FILE_PATH = WriteFile("sgk.pdf", new byte[] { 255 }) }, "M1", new LogLine[0]);

            IRfcStructure file = Assert.Single(call.GetTable("IT_ATTACHMENT"));
            Assert.Equal("sgk.pdf:/w==", file.GetString("FILENAME") + ":" + file.GetString("FILEDATA"));
        }
    }
}
