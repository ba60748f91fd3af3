/*
 * Declares a struct record whose properties are all strings, filled by manuelParse by column name
 * from the last row of its table.
 */
namespace Ralvanor.DataAccesLayer
{
    /// <summary>
    /// As a struct it is copied on assignment and on boxing, which is why manuelParse sets its
    /// properties on one boxed copy. Any other code that sets these properties by reflection must
    /// likewise keep and unbox that same box.
    /// </summary>
    public struct ManuelRapor
    {
		public string SORGU_ID { get; set; }
		public string BUKRS { get; set; }
		public string WERKS { get; set; }
		public string BTRTL { get; set; }
		public string KULLANICI_ADI { get; set; }
		public string ISYERI_KOD { get; set; }
		public string PASSWORD { get; set; }
		public string SORUMLU_MAIL { get; set; }
		public string TC_KIMLIK_NO { get; set; }
		public string RAPOR_BAS_TARIH { get; set; }
		public string RAPOR_BIT_TARIH { get; set; }
		public string SIGORTA_VARMI { get; set; }
		public string SIGORTA_BIT_TARIH { get; set; }
		public string YIL_1 { get; set; }
		public string YIL_2 { get; set; }
		public string YIL_3 { get; set; }
		public string AY_1 { get; set; }
		public string AY_2 { get; set; }
		public string AY_3 { get; set; }
		public string PR_IK_1 { get; set; }
		public string PR_IK_2 { get; set; }
		public string PR_IK_3 { get; set; }
		public string ISV_PR_IK_1 { get; set; }
		public string ISV_PR_IK_2 { get; set; }
		public string ISV_PR_IK_3 { get; set; }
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
