/*
 * Declares a page-state enum and value structs used as row shapes across the data access layer.
 * Nearly all fields are strings. The exceptions are the int fields sira and Sec and the list held
 * by bildirgeparse.
 */
using System;
using System.Collections.Generic;

namespace Ralvanor.DataAccesLayer
{
    /// <summary>
    /// NULL is the first member, so it has value 0, which is also what default(Current_Page) gives.
    /// </summary>
    public enum Current_Page { NULL, START, HATALIGIRIS, LOGIN_PAGE, HOME_PAGE, DATE_PAGE, LIST_USERS_PAGE, USER_DETAILS_PAGE, KAYIT_YOK,KAYIT_YOK_DEVAM, CIKIS, STOP, DEGIS, ONAY_PDF, MANUEL_HOME, MANUEL_GIRIS, MANUEL_DETAY, MANUEL_HATA, MANUEL_ONAY } 
    
    /// <summary>
    /// In a default value bilgirge_line_array is null, so a list must be assigned before lines are
    /// added. Copies of the struct share that one list.
    /// </summary>
    public struct bildirgeparse
    {
        public int sira;
        public List<bilgirge_line> bilgirge_line_array;
    }

    public struct bilgirge_line
    {
        public String SIRA;
        public String SIGORTALISICIL;
        public String TCKNO;
        public String AD;
        public String SOYAD;
        public String PEK;
        public String PRIM_IKRAMIYE;
        public String GUN;
        public String MESLEKKOD;
        public String EKSIKGUNNEDENI;
        public String EKSIKGUNSAYISI;
        public String ILKSOYAD;
    }

    public struct userDetail
    {
        public String Tarih;
        public String TCKimlikNo;
        public String AdSoyad;
        public String RaporTakipNo;
        public String RaporSıraNo;
        public String SağlıkTesisAdi;
        public String DüzenleyenPoliklinikKodu;
        public String PolikinikTarihi;
        public String PoliklinikDefterSıraNo;
        public String Vaka;
        public String RaporDurumu;
        public String HastaneYatışTarihi;
        public String HastaneÇıkısTarihi;
        public String RaporBaslamaTarihi;
        public String RaporBitişTarihi;
        public String RaporTuru;
        public String EkranaDustuguTarih;
        public String CezaDurumu;
    }

    public struct userDetailManuelVizite
    {
        public String TCKimlikNo;
        public String SicilNo;
        public String AdSoyad;
        public String RaporBaslangicTarihi;
        public String IseBaslamaTarihi;
        public String NitelikDurumu;
        public String NitelikBitisTarihi;
        public String Yil1;
        public String Yil2;
        public String Yil3;
        public String Ay1;
        public String Ay2;
        public String Ay3;
        public String PrIk1;
        public String PrIk2;
        public String PrIk3;
        public String IsvPrIk1;
        public String IsvPrIk2;
        public String IsvPrIk3;
    }

    /// <summary>
    /// Sec is the only non-string field, an int that defaults to 0.
    /// </summary>
    public struct userList
    {
        public int Sec;
        public String TCKimlikNo;
        public String AdSoyad;
        public String Giris;
        public String Cikis;
        public String CezaDurumu;

    }
}
