/*
 * Tests the record parsers of DataTableParse, which turn a DataTable into one record by copying
 * cells into the properties named like the columns. The theory runs each parser by reflection on
 * the same three-column table. The facts check text-to-int conversion in two parsers, and
 * HtmlParse, which builds one Attachment per row.
 */
using System.Data;
using Xunit;

namespace Ralvanor.DataAccesLayer.Tests
{
    public class DataTableParseTests
    {
        /// <summary>
        /// Columns added by name only are string columns, so every cell reaches the parser as text
        /// and any conversion is the parser's.
        /// </summary>
        static DataTable Table(params string[] columns)
        {
            DataTable table = new DataTable();
            foreach (string column in columns)
                table.Columns.Add(column);
            return table;
        }

        [Theory]
        [InlineData("ralvanorGirisParse")]
        [InlineData("ralvanorCikisParse")]
        [InlineData("ViziteParse")]
        [InlineData("manuelParse")]
        [InlineData("onayParse")]
        [InlineData("mappaParse")]
        public void Parse_FillsMatchingColumnsSkipsColumnZeroAndTakesTheLastRow(string method)
        {
            // The expected MESSAGE is the second row's. SORGU_ID, though present as column 0, must
            // stay null. NO_SUCH_FIELD has no property and must be passed over without error.
            DataTable table = Table("SORGU_ID", "MESSAGE", "NO_SUCH_FIELD");
            table.Rows.Add("Q1", "first", "x");
            table.Rows.Add("Q2", "last", "y");

            // Each parser is public static and takes only the table, so it is invoked by name with
            // a null target.
            object record = typeof(DataTableParse).GetMethod(method).Invoke(null, new object[] { table });

            Assert.Equal("last", record.GetType().GetProperty("MESSAGE").GetValue(record));
            Assert.Null(record.GetType().GetProperty("SORGU_ID").GetValue(record));
        }

        [Fact]
        public void ViziteParseAndOnayParse_ConvertNumericTextToInt()
        {
            DataTable vizite = Table("SORGU_ID", "C_ARSIV", "C_TARIH");
            vizite.Rows.Add("Q1", "7", "3");
            DataTable onay = Table("SORGU_ID", "CALISMA_DURUMU", "PERSONEL_DURUMU");
            onay.Rows.Add("Q1", "1", "2");

            ES_VIZITE v = DataTableParse.ViziteParse(vizite);
            ViziteOnay o = DataTableParse.onayParse(onay);

            Assert.Equal(new[] { 7, 3, 1, 2 }, new[] { v.C_ARSIV, v.C_TARIH, o.CALISMA_DURUMU, o.PERSONEL_DURUMU });
        }

        [Fact]
        public void HtmlParse_FillsOneAttachmentPerRowInOrder()
        {
            DataTable table = Table("ID", "fileName", "fileData");
            table.Rows.Add("1", "a.html", "PGEvPg==");
            table.Rows.Add("2", "b.pdf", "JVBERg==");

            Attachment[] attachments = DataTableParse.HtmlParse(table);

            Assert.Equal(new[] { "a.html", "b.pdf" }, System.Array.ConvertAll(attachments, a => a.fileName));
            Assert.Equal(new[] { "PGEvPg==", "JVBERg==" }, System.Array.ConvertAll(attachments, a => a.fileData));
        }
    }
}
