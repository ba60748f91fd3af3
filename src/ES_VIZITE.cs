/*
 * Declares the record that ViziteParse fills by column name from the last row of its table.
 */
namespace Ralvanor.DataAccesLayer
{
    public class ES_VIZITE
    {
        public string SORGU_ID { get; set; }
        public string BUKRS { get; set; }
        public string WERKS { get; set; }
        public string BTRTL { get; set; }
        public string KULLANICI_ADI { get; set; }
        public string ISYERI_KOD { get; set; }
        public string PASSWORD { get; set; }
        public string SORUMLU_MAIL { get; set; }
        public string TARIH1 { get; set; }
        public string TARIH2 { get; set; }
        /// <summary>
        /// C_ARSIV and C_TARIH are int, so their cells must convert to Int32: a DBNull or
        /// non-numeric text there makes the parse throw, and without a matching column they stay 0.
        /// </summary>
        public int C_ARSIV { get; set; }
        public int C_TARIH { get; set; }
        public string ISLEM { get; set; }
        /// <summary>
        /// If ID is the table's first column it is never read, since the parser starts at column 1.
        /// </summary>
        public string ID { get; set; }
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
		public string EKALAN1 { get; set; }
		public string EKALAN2 { get; set; }
		public string EKALAN3 { get; set; }
	}
}
