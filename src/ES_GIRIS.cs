/*
 * Declares a flat record of string properties that ralvanorGirisParse fills by column name from
 * the last row of its table, leaving unmatched properties null.
 */
namespace Ralvanor.DataAccesLayer
{
    /// <summary>
    /// Hire-notice record filled by ralvanorGirisParse. Property names must equal the source column
    /// names exactly, or those columns are dropped.
    /// </summary>
    public class ES_GIRIS
    {
		/// <summary>
		/// Matching is by exact name, so the order of these declarations has nothing to do with
		/// column order. A property named like the table's first column is never filled, because
		/// the parser skips that column.
		/// </summary>
		public string MANDT { get; set; }
		public string SORGU_ID { get; set; }
		public string BUKRS { get; set; }
		public string WERKS { get; set; }
		public string BTRTL { get; set; }
		public string KULLANICI_ADI { get; set; }
		public string ISYERI_KOD { get; set; }
		public string SSK_NO { get; set; }
		public string ISYERI_SIFRE { get; set; }
		public string PASSWORD { get; set; }
		public string SORUMLU_MAIL { get; set; }
		public string BTRTX { get; set; }
		public string PERNR { get; set; }
		public string TCKN { get; set; }
		public string ADSOYAD { get; set; }
		/// <summary>
		/// All values, including TARIH and counts such as GUNSAYISI, are kept as strings, so any
		/// conversion back to dates or numbers happens in the caller.
		/// </summary>
		public string TARIH { get; set; }
		public string SIGTUR { get; set; }
		public string GOREV_KODU { get; set; }
		public string CBMESLEK { get; set; }
		public string SGRT_MESLEK_ADI { get; set; }
		public string CSGBISKOLUKOD { get; set; }
		public string CMB_OZURKOD { get; set; }
		public string CMB_ESKIHUKUMLU { get; set; }
		public string CMB_OGRENIMDURUM { get; set; }
		public string MEZUNIYET_YILI { get; set; }
		public string TX_MEZUNIYETBLM { get; set; }
		public string GUNDENAZ30 { get; set; }
		public string GUNSAYISI { get; set; }
		public string ISTISNANO { get; set; }
		public string ISLEM_MOD { get; set; }
		public string TYPE { get; set; }
		public string ERDAT { get; set; }
		public string ERZET { get; set; }
		public string ERNAM { get; set; }
		public string AEDAT { get; set; }
		public string AEZET { get; set; }
		public string AENAM { get; set; }
		public string MESSAGE { get; set; }
		public string PDF_HTML { get; set; }
		public string ALL_FILE_PATH { get; set; }
		public string GERIYE_YON { get; set; }
		public string EKALAN1 { get; set; }
		public string EKALAN2 { get; set; }
		public string EKALAN3 { get; set; }
	}
}
