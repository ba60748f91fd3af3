/*
 * Declares a flat record that ralvanorCikisParse fills one column at a time by reflection, taking
 * values from the last row of the source table. Any property without a matching column, or
 * matching the table's first column, stays null.
 */
namespace Ralvanor.DataAccesLayer
{
    /// <summary>
    /// Exit-notice record filled by ralvanorCikisParse. Property names must equal the source column
    /// names exactly, or those columns are dropped.
    /// </summary>
    public class ES_CIKIS
    {
		/// <summary>
		/// Every property here is a string, so the parser's ChangeType call stores numeric or date
		/// cells as their text form instead of keeping their type. The parser matches by name only,
		/// so the order of these declarations does not matter.
		/// </summary>
		public string MANDT { get; set; }
		public string SORGU_ID { get; set; }
		public string BUKRS { get; set; }
		public string WERKS { get; set; }
		public string BTRTL { get; set; }
		public string BTRTX { get; set; }
		public string KULLANICI_ADI { get; set; }
		public string SSK_NO { get; set; }
		public string ISYERI_KOD { get; set; }
		public string ISYERI_SIFRE { get; set; }
		public string PASSWORD { get; set; }
		public string SORUMLU_MAIL { get; set; }
		public string PERNR { get; set; }
		public string TCKN { get; set; }
		public string ADSOYAD { get; set; }
		public string CBMESLEK { get; set; }
		public string MESLEK_ADI { get; set; }
		public string CMB_YUZDE { get; set; }
		public string TXTNEDENKODU { get; set; }
		public string BELGETUR1 { get; set; }
		public string BELGETUR2 { get; set; }
		public string CMB_4447 { get; set; }
		public string CSGBISKOLUKOD { get; set; }
		public string TX_CSGB_DOSYANO { get; set; }
		public string TX_CSGB_IL { get; set; }
		public string TX_CSGB_MESLEK { get; set; }
		public string TX_CSGB_S { get; set; }
		public string CIKIS_TARIHI { get; set; }
		public string ISE_GIRIS_TARIH1 { get; set; }
		public string ISE_GIRIS_TARIH2 { get; set; }
		/// <summary>
		/// The fields ending in 1 and those ending in 2 are separate properties, so each needs its
		/// own column, and one set can be filled while the other stays null.
		/// </summary>
		public string GUN1 { get; set; }
		public string HEU1 { get; set; }
		public string PRIM_IKRM1 { get; set; }
		public string ISTENCIKGUN1 { get; set; }
		public string ISTENCIKAY1 { get; set; }
		public string ISEGIRIGUN1 { get; set; }
		public string ISEGIRISAY1 { get; set; }
		public string EKSIKGUNSAYISI1 { get; set; }
		public string EKSIKGUNNEDENI1 { get; set; }
		public string GUN2 { get; set; }
		public string HEU2 { get; set; }
		public string PRIM_IKRM2 { get; set; }
		public string ISEGIRIGUN2 { get; set; }
		public string ISEGIRISAY2 { get; set; }
		public string EKSIKGUNSAYISI2 { get; set; }
		public string EKSIKGUNNEDENI2 { get; set; }
		public string ISTENCIKGUN2 { get; set; }
		public string ISTENCIKAY2 { get; set; }
		public string ISLEM_MOD { get; set; }
		public string MESSAGE { get; set; }
		public string TYPE { get; set; }
		public string ERDAT { get; set; }
		public string ERZET { get; set; }
		public string ERNAM { get; set; }
		public string AEDAT { get; set; }
		public string AEZET { get; set; }
		public string AENAM { get; set; }
		public string MAIL_ID { get; set; }
		public string PDF_HTML { get; set; }
		public string ALL_FILE_PATH { get; set; }
		public string GERIYE_YON { get; set; }
		public string EKALAN1 { get; set; }
		public string EKALAN2 { get; set; }
		public string EKALAN3 { get; set; }
	}
}
