/*
 * Declares the struct record that onayParse fills by column name from the last row of its table.
 */
namespace Ralvanor.DataAccesLayer
{
    public struct ViziteOnay
    {
		public string SORGU_ID { get; set; }
		public string BUKRS { get; set; }
		public string WERKS { get; set; }
		public string BTRTL { get; set; }
		public string KULLANICI_ADI { get; set; }
		public string ISYERI_KOD { get; set; }
		public string TC_KIMLIK_NO { get; set; }
		public string PASSWORD { get; set; }
		public string SORUMLU_MAIL { get; set; }
		/// <summary>
		/// CALISMA_DURUMU and PERSONEL_DURUMU are int, so their cells must convert to Int32;
		/// without a matching column they stay 0.
		/// </summary>
		public int CALISMA_DURUMU { get; set; }
		public string ISTEN_CIKIS_TARIHI { get; set; }
		public int PERSONEL_DURUMU { get; set; }
		public string MESSAGE { get; set; }
		public string TYPE { get; set; }
		public string ERDAT { get; set; }
		public string ERZET { get; set; }
		public string ERNAM { get; set; }
		public string AEDAT { get; set; }
		public string AEZET { get; set; }
		public string AENAM { get; set; }
		public string MAIL_ID { get; set; }
		public string ALL_FILE_PATH { get; set; }
	}
}
