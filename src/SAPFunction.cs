/*
 * Exchanges payroll and social-security records with SAP through RFC function calls made with the
 * SAP .NET Connector. One method reads a query's data by mapping a process and sub-process number
 * to a table name. The other methods fill import parameters, a single structure and row tables on
 * an IRfcFunction taken from SapConnect, then execute it with SapConnect.callRfcFunction.
 * getAttachment turns a ';'-separated list of file paths into base64 rows that the send methods
 * add to IT_ATTACHMENT. The class holds no shared state, so each call builds and sends its own
 * function handle and calls need no fixed order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using SAP.Middleware.Connector;

namespace Ralvanor.DataAccesLayer
{
    public static class SAPFunction
    { 

        #region getFromSap
        /// <summary>
        /// Picks the SAP table name from procces and sub_procces, then passes it with every
        /// argument unchanged to SapConnect.GetData and returns that DataTable.
        /// </summary>
        public static DataTable get_data_from_sap(string Sorgu_Id,int procces,int sub_procces,SapParameters sapPrm)
        {
            string tableName = null;


            // The process codes here match the I_PROG/I_SUB_PROG values the send methods use: 1/1
            // is entry (SendIseGirisSonuc), 1/2 is exit (SendIstenCikisSonuc), 3 is the
            // declaration flow (SendBildirgeSonuc). For example, procces 1 with sub_procces 2
            // selects "ES_CIKIS".
            if (procces == 1)
            {
                if (sub_procces == 1)
                { tableName = "ES_GIRIS"; }
                else if (sub_procces == 2)
                { tableName = "ES_CIKIS"; }
            }
            else if (procces == 2)
            {
                if (sub_procces == 1) 
                    { tableName = "ES_VIZITE"; }
                else if (sub_procces== 2) 
                    {tableName = "";}
                else if (sub_procces== 3) 
                    {tableName = "";}
            }
            else if (procces == 3) {

                // Process 3 ignores sub_procces and always selects "ES_BILDIRGE".
                tableName = "ES_BILDIRGE";
            
            }
            
           // If no branch matched, for example procces 4 or procces 1 with sub_procces 3,
           // tableName is still null when it is handed to GetData.
           return SapConnect.GetData(tableName,procces,sub_procces, Sorgu_Id, sapPrm);
        }

        #endregion

        #region BildirgeFunctions

        /// <summary>
        /// Sends accrual header rows and item rows to SAP together in one RFC call. Both tables are
        /// filled on the same function handle before the single execute, so SAP receives headers
        /// and items as one request.
        /// </summary>
        public static void SetTahakkukData(List<ZHR_BILDIRGE_TAHAKKUK_BASLIK> tahakkukBaslikList,List<ZHR_BILDIRGE_TAHAKKUK_KALEM> tahakkukKalemList, string Sorgu_Id)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_TAHAKKUK");

                IRfcTable structure = rfc.GetTable("IT_TH_BASLIK");
                // The import parameter I_SORGU_ID comes from the argument. Each row's SORGU_ID is
                // copied from its own item and is not replaced by Sorgu_Id.
                rfc.SetValue("I_SORGU_ID", Sorgu_Id);

                foreach (ZHR_BILDIRGE_TAHAKKUK_BASLIK item in tahakkukBaslikList)
                {
                    // Append adds a new row and makes it the current row, so the SetValue calls
                    // that follow write into that new row.
                    structure.Append();
                    structure.SetValue("SORGU_ID", item.SORGU_ID);
                    structure.SetValue("TAHAKKUK_NO", item.TAHAKKUK_NO);
                    structure.SetValue("AY", item.AY);
                    structure.SetValue("YIL", item.YIL);
                    structure.SetValue("KANUN", item.KANUN);
                    structure.SetValue("BELGE_TURU", item.BELGE_TURU);
                    structure.SetValue("MAHIYET", item.MAHIYET);
                    structure.SetValue("TOPLAM_CALISAN", item.TOPLAM_CALISAN);
                    structure.SetValue("TOPLAM_GUN", item.TOPLAM_GUN);
                    structure.SetValue("TOPLAM_PEK", item.TOPLAM_PEK);
                    structure.SetValue("TOPLAM_IZIN", item.TOPLAM_IZIN);
                    structure.SetValue("ERDAT", item.ERDAT);
                    structure.SetValue("ERZET", item.ERZET);
                    structure.SetValue("ERNAM", item.ERNAM);
                    structure.SetValue("AEDAT", item.AEDAT);
                    structure.SetValue("AEZET", item.AEZET);
                    structure.SetValue("AENAM", item.AENAM);

                }

                // The same variable now points at the item table, so every header row must already
                // be appended before this line. Item rows link to headers only through their own
                // TAHAKKUK_NO and SORGU_ID values.
                structure = rfc.GetTable("IT_TH_KALEM");
                foreach (ZHR_BILDIRGE_TAHAKKUK_KALEM item in tahakkukKalemList)
                {
                    structure.Append();
                    structure.SetValue("SORGU_ID", item.SORGU_ID);
                    structure.SetValue("ROW_NO", item.ROW_NO);
                    structure.SetValue("TAHAKKUK_NO", item.TAHAKKUK_NO);
                    structure.SetValue("ACIKLAMA", item.ACIKLAMA);
                    structure.SetValue("DEGER1", item.DEGER1);
                    structure.SetValue("DEGER2", item.DEGER2);
                    structure.SetValue("DEGER3", item.DEGER3);
                }

                // Executes once, after both tables are complete. An empty list simply leaves its
                // table without rows.
                rfc = SapConnect.callRfcFunction(rfc);
            }
            catch (Exception)
            {

                // Any exception from building or executing the call is rethrown unchanged to the
                // caller.
                throw;
            }

        }
        /// <summary>
        /// Sends the minimum-wage support rows for one query as the IT_AG_DESTEK table, one row per
        /// array element, in array order.
        /// </summary>
        public static void SetAgDestek(ZHR_BILDIRGE_ASGARI[] destekList, string Sorgu_Id)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_AG_DESTEK");
                rfc.SetValue("I_SORGU_ID", Sorgu_Id);
                IRfcTable structure = rfc.GetTable("IT_AG_DESTEK");
                // An empty array still executes the RFC, with the table holding no rows.
                foreach (ZHR_BILDIRGE_ASGARI item in destekList)
                {
                    structure.Append();
                    structure.SetValue("SORGU_ID", item.SORGU_ID);                    
                    structure.SetValue("AY", item.AY);
                    structure.SetValue("YIL", item.YIL);
                    structure.SetValue("TUTAR", item.TUTAR);
                    structure.SetValue("HESAPLANAN_GUN", item.HESAPLANAN_GUN);
                    structure.SetValue("TAHSILAT_TARIHI", item.TAHSILAT_TARIHI);
                    structure.SetValue("ERDAT", item.ERDAT);
                }

                rfc = SapConnect.callRfcFunction(rfc);
            }
            catch (Exception)
            {

                throw;
            }

        }
        /// <summary>
        /// Sends one declaration result through the shared YMAPPI_RFC_SET_DATA function. The record
        /// goes into the IS_BILDIRGE structure, optional files into IT_ATTACHMENT and page logs
        /// into IT_HTML, and everything is executed in one call.
        /// </summary>
        public static void SendBildirgeSonuc(ES_BILDIRGE bildirgeLine, string Mail_id, LogLine[] Log)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_DATA");               
                // "3" selects the declaration branch of YMAPPI_RFC_SET_DATA. The entry and exit
                // methods send "1" with a sub-program here instead.
                rfc.SetValue("I_PROG", "3");
                rfc.SetValue("I_MAIL_ID", Mail_id);

                // IS_BILDIRGE is a single structure, not a table, so one call carries exactly one
                // declaration record.
                IRfcStructure structure = rfc.GetStructure("IS_BILDIRGE");

                structure.SetValue("SORGU_ID", bildirgeLine.SORGU_ID);
                structure.SetValue("BUKRS", bildirgeLine.BUKRS);
                structure.SetValue("BUTXT", bildirgeLine.BUTXT);
                structure.SetValue("WERKS", bildirgeLine.WERKS);
                structure.SetValue("PBTXT", bildirgeLine.PBTXT);
                structure.SetValue("BTRTL", bildirgeLine.BTRTL);
                structure.SetValue("BTRTX", bildirgeLine.BTRTX);
                structure.SetValue("AY", bildirgeLine.AY);
                structure.SetValue("YIL", bildirgeLine.YIL);
                structure.SetValue("KULLANICI_ADI", bildirgeLine.KULLANICI_ADI);
                structure.SetValue("ISYERI_KOD", bildirgeLine.ISYERI_KOD);
                structure.SetValue("ISYERI_SIFRE", bildirgeLine.ISYERI_SIFRE);
                structure.SetValue("PASSWORD", bildirgeLine.PASSWORD);
                structure.SetValue("SORUMLU_MAIL", bildirgeLine.SORUMLU_MAIL);
                structure.SetValue("XML", bildirgeLine.XML);
                structure.SetValue("HTML", bildirgeLine.HTML);
                structure.SetValue("ISLEM_TIPI", bildirgeLine.ISLEM_TIPI);
                structure.SetValue("ISLEM_MOD", bildirgeLine.ISLEM_MOD);
                structure.SetValue("MESSAGE", bildirgeLine.MESSAGE);
                structure.SetValue("TYPE", bildirgeLine.TYPE);
                structure.SetValue("ID", bildirgeLine.ID);
                structure.SetValue("ERDAT", bildirgeLine.ERDAT);
                structure.SetValue("ERZET", bildirgeLine.ERZET);
                structure.SetValue("ERNAM", bildirgeLine.ERNAM);
                structure.SetValue("AEDAT", bildirgeLine.AEDAT);
                structure.SetValue("AEZET", bildirgeLine.AEZET);
                structure.SetValue("AENAM", bildirgeLine.AENAM);


                //Eklenen dosyaları IRfcTable'a Aktarma
                if (bildirgeLine.ALL_FILE_PATH != null && bildirgeLine.ALL_FILE_PATH != "")
                {

                    IRfcTable structureAttachment = rfc.GetTable("IT_ATTACHMENT");
                    // Every listed file is read before the RFC executes. If a path cannot be
                    // opened, FileStream throws and nothing is sent.
                    Attachment[] Attachments = getAttachment(bildirgeLine.ALL_FILE_PATH, bildirgeLine.WERKS + "_" + bildirgeLine.BTRTL);

                    foreach (Attachment line in Attachments)
                    {
                        structureAttachment.Append();
                        structureAttachment.SetValue("FILENAME", line.fileName);
                        structureAttachment.SetValue("FILEDATA", line.fileData);
                    }

                }

                // Only this method skips the IT_HTML table when Log is empty. The entry and exit
                // methods always fetch the table and just append no rows.
                if (Log.Length != 0)
                {
                    IRfcTable structureHtml = rfc.GetTable("IT_HTML");
                    foreach (LogLine line in Log)
                    {
                        structureHtml.Append();
                        structureHtml.SetValue("HTML", line.HTML);
                        structureHtml.SetValue("PAGE_NAME", line.PAGE_NAME);
                    }
                }
                rfc = SapConnect.callRfcFunction(rfc);
            }
            catch (Exception ex)
            {

                // Rethrows the same exception object that was caught.
                throw ex;
            }

        }

        #endregion

        /// <summary>
        /// Builds one Attachment per non-empty path in a ';'-separated list. Each holds the last
        /// path segment as its name and the whole file content as base64 text. The result keeps the
        /// order of the list.
        /// </summary>
        public static Attachment[] getAttachment(string path,string info)
        {   

            List<Attachment> attachmentList = new List<Attachment>();

            // For example, "C:\a\x.pdf;;C:\b\y.xml;" splits into four entries. The two empty ones
            // are skipped below, leaving two attachments.
            string[] PathList = path.Split(new char[] { ';' });
            
            foreach (string item in PathList)
            {
                
            
            // Empty entries come from doubled or trailing separators, and skipping them avoids
            // opening an empty path.
            if(item!="")
            {

                Attachment Att;
                Att = new Attachment();


                string fileData = null;
                string fileName = null;

                // The name is the text after the last backslash, so "C:\a\x.pdf" gives "x.pdf". A
                // path with no backslash is used whole as its name.
                string[] pathParts = item.Split(new char[] { '\\' });
                if (pathParts.Length != 0)
                    fileName = pathParts[pathParts.Length - 1];
                else
                    fileName = "Dosya Eki";

                // The file is opened read-only, and both the reader and the stream are closed by
                // the using blocks, even when reading throws.
                using (FileStream fileStream = new FileStream(item, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader binaryReader = new BinaryReader(fileStream))
                    {
                        // Reads the whole file in one call, using the stream length as the byte
                        // count.
                        Byte[] bytes = binaryReader.ReadBytes(Convert.ToInt32(fileStream.Length));
                        // Base64 turns the bytes into text so they can go into the FILEDATA string
                        // field.
                        fileData = Convert.ToBase64String(bytes);
                    }
                }

                Att.fileData = fileData;
                Att.fileName = fileName;
                attachmentList.Add(Att);

            }
            }

            return attachmentList.ToArray();
        }

        #region VizitePlatformu
        //Vizite Platormu
        public static void SendViziteKontrol(ES_VIZITE izinci_line, List<userDetail> tarih_user_list, List<userDetail> arsiv_user_list, string Mail_Id, LogLine[] Log)
        {
            // Sends one sick-leave query result to SAP. The query header goes into IS_VIZITE, and
            // the report rows from both lists go into one IT_VIZITE table. The header's row counts
            // are worked out while the rows are appended.
            IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_VIZITE");

            IRfcStructure structureIzinci = rfc.GetStructure("IS_VIZITE");

            //satir no
            int i = 1;

            // One table holds both lists. The rows are told apart by VIZITE_TURU: "T" for rows
            // from tarih_user_list and "A" for rows from arsiv_user_list.
            IRfcTable structureUser = rfc.GetTable("IT_VIZITE");

            // The counters restart at zero so they count only rows appended in this call, not any
            // values the caller left in them.
            izinci_line.C_TARIH = 0;
            izinci_line.C_ARSIV = 0;

            // A null list adds no rows and leaves its counter at zero.
            if (tarih_user_list != null)
            {

                foreach (userDetail user in tarih_user_list)
                {
                    // A row is sent only when the id is not "-1" and has 11 characters, so the
                    // marker, a null and a malformed id are skipped.
                    if (user.TCKimlikNo != "-1" && user.TCKimlikNo?.Length == 11)
                    {

                        structureUser.Append();
                        structureUser.SetValue("SORGU_ID", izinci_line.SORGU_ID);
                        structureUser.SetValue("VIZITE_TURU", "T");

                        // SIRA_NO uses the shared counter i, which starts at 1 and goes up only
                        // for rows that pass the filter.
                        structureUser.SetValue("SIRA_NO", i);
                        structureUser.SetValue("SORGU_TARIH",user.Tarih);
                        structureUser.SetValue("RAPORTIPI", user.RaporTuru);
                        structureUser.SetValue("TCKIMLIKNO", user.TCKimlikNo);
                        structureUser.SetValue("RAPORTAKIPNO", user.RaporTakipNo);
                        structureUser.SetValue("ADSOYAD", user.AdSoyad);
                        structureUser.SetValue("RAPORSIRANO", user.RaporSıraNo);
                        structureUser.SetValue("SAGLIKTESISADI", user.SağlıkTesisAdi);
                        structureUser.SetValue("DUZPOLKODU", user.DüzenleyenPoliklinikKodu);
                        structureUser.SetValue("POLIKINIKTARIHI", user.PolikinikTarihi);
                        structureUser.SetValue("POLDEFTERSNO", user.PoliklinikDefterSıraNo);
                        structureUser.SetValue("VAKA", user.Vaka);
                        structureUser.SetValue("RAPORDURUMU", user.RaporDurumu);
                        structureUser.SetValue("HASTANEYATISTARIHI", user.HastaneYatışTarihi);
                        structureUser.SetValue("HASTANECIKISTARIHI", user.HastaneÇıkısTarihi);
                        structureUser.SetValue("RAPORBASLAMATARIHI", user.RaporBaslamaTarihi);
                        structureUser.SetValue("RAPORBITISTARIHI", user.RaporBitişTarihi);
                        structureUser.SetValue("RAPORTURU", user.RaporTuru);
                        structureUser.SetValue("EKRANADUSTUGUTARIH", user.EkranaDustuguTarih);
                        structureUser.SetValue("CEZADURUMU", user.CezaDurumu);

                        // C_TARIH counts only appended rows, so skipped ids do not count. With
                        // three entries of which one is "-1", C_TARIH ends at 2.
                        izinci_line.C_TARIH++;
                        i++;
                    }

                }
            }


            if (arsiv_user_list != null)
            {
                foreach (userDetail arsiv in arsiv_user_list)
                {

                    // This uses the same id filter as the first loop, so archive rows follow the
                    // same rule.
                    if (arsiv.TCKimlikNo != "-1" && arsiv.TCKimlikNo?.Length == 11)
                    {
                        structureUser.Append();
                        structureUser.SetValue("SORGU_ID", izinci_line.SORGU_ID);
                        structureUser.SetValue("VIZITE_TURU", "A");

                        // Numbering continues from the first list without restarting. For example,
                        // two accepted "T" rows take SIRA_NO 1 and 2, so the first accepted "A"
                        // row gets 3.
                        structureUser.SetValue("SIRA_NO", i);
                        structureUser.SetValue("SORGU_TARIH", arsiv.Tarih);
                        structureUser.SetValue("RAPORTIPI", arsiv.RaporTuru);
                        structureUser.SetValue("TCKIMLIKNO", arsiv.TCKimlikNo);
                        structureUser.SetValue("RAPORTAKIPNO", arsiv.RaporTakipNo);
                        structureUser.SetValue("ADSOYAD", arsiv.AdSoyad);
                        structureUser.SetValue("RAPORSIRANO", arsiv.RaporSıraNo);
                        structureUser.SetValue("SAGLIKTESISADI", arsiv.SağlıkTesisAdi);
                        structureUser.SetValue("DUZPOLKODU", arsiv.DüzenleyenPoliklinikKodu);
                        structureUser.SetValue("POLIKINIKTARIHI", arsiv.PolikinikTarihi);
                        structureUser.SetValue("POLDEFTERSNO", arsiv.PoliklinikDefterSıraNo);
                        structureUser.SetValue("VAKA", arsiv.Vaka);
                        structureUser.SetValue("RAPORDURUMU", arsiv.RaporDurumu);
                        structureUser.SetValue("HASTANEYATISTARIHI", arsiv.HastaneYatışTarihi);
                        structureUser.SetValue("HASTANECIKISTARIHI", arsiv.HastaneÇıkısTarihi);
                        structureUser.SetValue("RAPORBASLAMATARIHI", arsiv.RaporBaslamaTarihi);
                        structureUser.SetValue("RAPORBITISTARIHI", arsiv.RaporBitişTarihi);
                        structureUser.SetValue("RAPORTURU", arsiv.RaporTuru);
                        structureUser.SetValue("EKRANADUSTUGUTARIH", arsiv.EkranaDustuguTarih);
                        structureUser.SetValue("CEZADURUMU", arsiv.CezaDurumu);

                        izinci_line.C_ARSIV++;
                        i++;
                    }
                }
            }

            // The header is filled only after both loops, because C_TARIH and C_ARSIV are known
            // only once every row has been filtered and counted.
            structureIzinci.SetValue("SORGU_ID", izinci_line.SORGU_ID);
            structureIzinci.SetValue("BUKRS", izinci_line.BUKRS);
            structureIzinci.SetValue("WERKS", izinci_line.WERKS);
            structureIzinci.SetValue("BTRTL", izinci_line.BTRTL);
            structureIzinci.SetValue("KULLANICI_ADI", izinci_line.KULLANICI_ADI);
            structureIzinci.SetValue("ISYERI_KOD", izinci_line.ISYERI_KOD);
            structureIzinci.SetValue("PASSWORD", izinci_line.PASSWORD);
            structureIzinci.SetValue("SORUMLU_MAIL", izinci_line.SORUMLU_MAIL);
            structureIzinci.SetValue("TARIH1", izinci_line.TARIH1);
            structureIzinci.SetValue("TARIH2", izinci_line.TARIH2);
            structureIzinci.SetValue("C_ARSIV", izinci_line.C_ARSIV);
            structureIzinci.SetValue("C_TARIH", izinci_line.C_TARIH);
            structureIzinci.SetValue("ISLEM", izinci_line.ISLEM);
            structureIzinci.SetValue("ID", izinci_line.ID);
            structureIzinci.SetValue("TYPE", izinci_line.TYPE);
            structureIzinci.SetValue("MESSAGE", izinci_line.MESSAGE);
            structureIzinci.SetValue("ERDAT", izinci_line.ERDAT);
            structureIzinci.SetValue("ERZET", izinci_line.ERZET);
            structureIzinci.SetValue("ERNAM", izinci_line.ERNAM);
            structureIzinci.SetValue("AEDAT", izinci_line.AEDAT);
            structureIzinci.SetValue("AEZET", izinci_line.AEZET);
            structureIzinci.SetValue("AENAM", izinci_line.AENAM);
            // Here the mail id goes into the structure's MAIL_ID field. The other send methods
            // pass it as the I_MAIL_ID import parameter instead.
            structureIzinci.SetValue("MAIL_ID", Mail_Id);
            
            // Only the execute step is inside the try. Exceptions while filling the structure or
            // table reach the caller without the message box.
            try
            {
                rfc = SapConnect.callRfcFunction(rfc);
            }
            catch (Exception e)
            {
                // MessageBox.Show is modal, so the thread waits until the box is closed and only
                // then rethrows the exception.
                System.Windows.Forms.MessageBox.Show(e.ToString());
                throw;
            }

        }

        #endregion
        #region IseGirisFunctions
        /// <summary>
        /// Sends one employment-entry result through YMAPPI_RFC_SET_DATA. It fills IS_GIRIS, adds
        /// optional file attachments and page logs, then executes in one call.
        /// </summary>
        public static void SendIseGirisSonuc(ES_GIRIS girisLine, string Mail_Id, LogLine[] Log)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_DATA");
                // Program "1" with sub-program "1" is the entry case, matching procces 1 and
                // sub_procces 1 in get_data_from_sap.
                rfc.SetValue("I_PROG", "1");
                rfc.SetValue("I_SUB_PROG", "1");
                rfc.SetValue("I_MAIL_ID", Mail_Id);
                IRfcStructure structure = rfc.GetStructure("IS_GIRIS");

                structure.SetValue("SORGU_ID", girisLine.SORGU_ID);
                structure.SetValue("BUKRS", girisLine.BUKRS);
                structure.SetValue("WERKS", girisLine.WERKS);
                structure.SetValue("BTRTL", girisLine.BTRTL);
                structure.SetValue("BTRTX", girisLine.BTRTX);
                structure.SetValue("KULLANICI_ADI", girisLine.KULLANICI_ADI);
                structure.SetValue("ISYERI_KOD", girisLine.ISYERI_KOD);
                structure.SetValue("ISYERI_SIFRE", girisLine.ISYERI_SIFRE);
                structure.SetValue("PASSWORD", girisLine.PASSWORD);
                structure.SetValue("SORUMLU_MAIL", girisLine.SORUMLU_MAIL);
                structure.SetValue("PERNR", girisLine.PERNR);
                structure.SetValue("TCKN", girisLine.TCKN);
                structure.SetValue("ADSOYAD", girisLine.ADSOYAD);
                structure.SetValue("TARIH", girisLine.TARIH);
                structure.SetValue("SIGTUR", girisLine.SIGTUR);
                structure.SetValue("GOREV_KODU", girisLine.GOREV_KODU);
                structure.SetValue("CBMESLEK", girisLine.CBMESLEK);
                structure.SetValue("SGRT_MESLEK_ADI", girisLine.SGRT_MESLEK_ADI);
                structure.SetValue("CSGBISKOLUKOD", girisLine.CSGBISKOLUKOD);
                structure.SetValue("CMB_OZURKOD", girisLine.CMB_OZURKOD);
                structure.SetValue("CMB_ESKIHUKUMLU", girisLine.CMB_ESKIHUKUMLU);
                structure.SetValue("CMB_OGRENIMDURUM", girisLine.CMB_OGRENIMDURUM);
                structure.SetValue("MEZUNIYET_YILI", girisLine.MEZUNIYET_YILI);
                structure.SetValue("TX_MEZUNIYETBLM", girisLine.TX_MEZUNIYETBLM);
                structure.SetValue("GUNDENAZ30", girisLine.GUNDENAZ30);
                structure.SetValue("GUNSAYISI", girisLine.GUNSAYISI);
                structure.SetValue("ISTISNANO", girisLine.ISTISNANO);
                structure.SetValue("ISLEM_MOD", girisLine.ISLEM_MOD);
                structure.SetValue("MESSAGE", girisLine.MESSAGE);
                // The structure's HTML field takes the record's PDF_HTML value.
                structure.SetValue("HTML", girisLine.PDF_HTML);
                structure.SetValue("TYPE", girisLine.TYPE);
                structure.SetValue("ERDAT", girisLine.ERDAT);
                structure.SetValue("ERZET", girisLine.ERZET);
                structure.SetValue("ERNAM", girisLine.ERNAM);
                structure.SetValue("AEDAT", girisLine.AEDAT);
                structure.SetValue("AEZET", girisLine.AEZET);
                structure.SetValue("AENAM", girisLine.AENAM);



                //Eklenen dosyaları IRfcTable'a Aktarma

                if (girisLine.ALL_FILE_PATH != null && girisLine.ALL_FILE_PATH != "")
                {

                    IRfcTable structureAttachment = rfc.GetTable("IT_ATTACHMENT");
                    // If any listed file cannot be read, the exception leaves this method before
                    // the RFC executes.
                    Attachment[] Attachments = getAttachment(girisLine.ALL_FILE_PATH, girisLine.WERKS + girisLine.BTRTL);

                    foreach (Attachment line in Attachments)
                    {
                        structureAttachment.Append();
                        structureAttachment.SetValue("FILENAME", line.fileName);
                        structureAttachment.SetValue("FILEDATA", line.fileData);
                    }

                }

                // The table is fetched even for an empty Log. The loop then appends nothing and
                // the call goes ahead.
                IRfcTable structureHtml = rfc.GetTable("IT_HTML");
                foreach (LogLine line in Log)
                {

                    structureHtml.Append();
                    structureHtml.SetValue("HTML", line.HTML);
                    structureHtml.SetValue("PAGE_NAME", line.PAGE_NAME);
                }

                // One execution sends the structure and both tables. Nothing is read back from the
                // returned function.
                rfc = SapConnect.callRfcFunction(rfc);





            }
            catch (Exception)
            {

                throw;
            }

        }

        #endregion

        #region IstenCikisFunctions      
        /// <summary>
        /// Sends one employment-exit result through YMAPPI_RFC_SET_DATA. It follows the same steps
        /// as the entry method but fills the IS_CIKIS structure and uses sub-program "2".
        /// </summary>
        public static void SendIstenCikisSonuc(ES_CIKIS cikisLine, string Mail_Id, LogLine[] Log)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_SET_DATA");
                // Program "1" with sub-program "2" is the exit case, matching procces 1 and
                // sub_procces 2 in get_data_from_sap.
                rfc.SetValue("I_PROG", "1");
                rfc.SetValue("I_SUB_PROG", "2");
                rfc.SetValue("I_MAIL_ID", Mail_Id);

                IRfcStructure structure = rfc.GetStructure("IS_CIKIS");

                structure.SetValue("SORGU_ID", cikisLine.SORGU_ID);
                structure.SetValue("BUKRS", cikisLine.BUKRS);
                structure.SetValue("WERKS", cikisLine.WERKS);
                structure.SetValue("BTRTL", cikisLine.BTRTL);
                structure.SetValue("BTRTX", cikisLine.BTRTX);
                structure.SetValue("KULLANICI_ADI", cikisLine.KULLANICI_ADI);
                structure.SetValue("ISYERI_KOD", cikisLine.ISYERI_KOD);
                structure.SetValue("ISYERI_SIFRE", cikisLine.ISYERI_SIFRE);
                structure.SetValue("PASSWORD", cikisLine.PASSWORD);
                structure.SetValue("SORUMLU_MAIL", cikisLine.SORUMLU_MAIL);
                structure.SetValue("PERNR", cikisLine.PERNR);
                structure.SetValue("TCKN", cikisLine.TCKN);
                structure.SetValue("ADSOYAD", cikisLine.ADSOYAD);
                structure.SetValue("CBMESLEK", cikisLine.CBMESLEK);
                structure.SetValue("MESLEK_ADI", cikisLine.MESLEK_ADI);
                structure.SetValue("CMB_YUZDE", cikisLine.CMB_YUZDE);
                structure.SetValue("TXTNEDENKODU", cikisLine.TXTNEDENKODU);
                structure.SetValue("BELGETUR1", cikisLine.BELGETUR1);
                structure.SetValue("BELGETUR2", cikisLine.BELGETUR2);
                structure.SetValue("CMB_4447", cikisLine.CMB_4447);
                structure.SetValue("CSGBISKOLUKOD", cikisLine.CSGBISKOLUKOD);
                structure.SetValue("TX_CSGB_DOSYANO", cikisLine.TX_CSGB_DOSYANO);
                structure.SetValue("TX_CSGB_IL", cikisLine.TX_CSGB_IL);
                structure.SetValue("TX_CSGB_MESLEK", cikisLine.TX_CSGB_MESLEK);
                structure.SetValue("TX_CSGB_S", cikisLine.TX_CSGB_S);
                structure.SetValue("CIKIS_TARIHI", cikisLine.CIKIS_TARIHI);
                structure.SetValue("ISE_GIRIS_TARIH1", cikisLine.ISE_GIRIS_TARIH1);
                structure.SetValue("ISE_GIRIS_TARIH2", cikisLine.ISE_GIRIS_TARIH2);
                structure.SetValue("GUN1", cikisLine.GUN1);
                structure.SetValue("HEU1", cikisLine.HEU1);
                structure.SetValue("PRIM_IKRM1", cikisLine.PRIM_IKRM1);
                structure.SetValue("ISTENCIKGUN1", cikisLine.ISTENCIKGUN1);
                structure.SetValue("ISTENCIKAY1", cikisLine.ISTENCIKAY1);
                structure.SetValue("ISEGIRIGUN1", cikisLine.ISEGIRIGUN1);
                structure.SetValue("ISEGIRISAY1", cikisLine.ISEGIRISAY1);
                structure.SetValue("EKSIKGUNSAYISI1", cikisLine.EKSIKGUNSAYISI1);
                structure.SetValue("EKSIKGUNNEDENI1", cikisLine.EKSIKGUNNEDENI1);
                structure.SetValue("GUN2", cikisLine.GUN2);
                structure.SetValue("HEU2", cikisLine.HEU2);
                structure.SetValue("PRIM_IKRM2", cikisLine.PRIM_IKRM2);
                structure.SetValue("ISEGIRIGUN2", cikisLine.ISEGIRIGUN2);
                structure.SetValue("ISEGIRISAY2", cikisLine.ISEGIRISAY2);
                structure.SetValue("EKSIKGUNSAYISI2", cikisLine.EKSIKGUNSAYISI2);
                structure.SetValue("EKSIKGUNNEDENI2", cikisLine.EKSIKGUNNEDENI2);
                structure.SetValue("HTML", cikisLine.PDF_HTML);
                // The structure's MAIL_ID comes from the record itself, while the I_MAIL_ID import
                // parameter above comes from the Mail_Id argument.
                structure.SetValue("MAIL_ID", cikisLine.MAIL_ID);
                structure.SetValue("BELGETUR1", cikisLine.BELGETUR1);
                structure.SetValue("BELGETUR2", cikisLine.BELGETUR2);
                structure.SetValue("ISTENCIKGUN1", cikisLine.ISTENCIKGUN1);
                structure.SetValue("ISTENCIKAY1", cikisLine.ISTENCIKAY1);
                structure.SetValue("ISLEM_MOD", cikisLine.ISLEM_MOD);
                structure.SetValue("MESSAGE", cikisLine.MESSAGE);
                structure.SetValue("TYPE", cikisLine.TYPE);
                structure.SetValue("ERDAT", cikisLine.ERDAT);
                structure.SetValue("ERZET", cikisLine.ERZET);
                structure.SetValue("ERNAM", cikisLine.ERNAM);
                structure.SetValue("AEDAT", cikisLine.AEDAT);
                structure.SetValue("AEZET", cikisLine.AEZET);
                structure.SetValue("AENAM", cikisLine.AENAM);




                //Eklenen dosyaları IRfcTable'a Aktarma

                if (cikisLine.ALL_FILE_PATH != null && cikisLine.ALL_FILE_PATH != "")
                {

                    IRfcTable structureAttachment = rfc.GetTable("IT_ATTACHMENT");
                    // Files are read before the call, so a missing file stops the send.
                    Attachment[] Attachments = getAttachment(cikisLine.ALL_FILE_PATH, cikisLine.WERKS + cikisLine.BTRTL);

                    foreach (Attachment line in Attachments)
                    {
                        structureAttachment.Append();
                        structureAttachment.SetValue("FILENAME", line.fileName);
                        structureAttachment.SetValue("FILEDATA", line.fileData);
                    }

                }

                // IT_HTML gets one row per log line, in array order, and no rows when Log is
                // empty.
                IRfcTable structureHtml = rfc.GetTable("IT_HTML");
                foreach (LogLine line in Log)
                {

                    structureHtml.Append();
                    structureHtml.SetValue("HTML", line.HTML);
                    structureHtml.SetValue("PAGE_NAME", line.PAGE_NAME);
                }


                // Executes the exit call once all fields and tables are filled.
                rfc = SapConnect.callRfcFunction(rfc);

            }
            catch (Exception)
            {
                throw;
            }

        }

        #endregion

        #region ExeUpdate
        /// <summary>
        /// Sends only the query id, program numbers and mail id to YMAPPI_RFC_UPDATE_EXE. Unlike
        /// the send methods, the program numbers go as ints rather than strings.
        /// </summary>
        public static void updateExe(string SorguId, int ProgId, int SubProgId, string mailId)
        {

            try
            {

                IRfcFunction rfc = SapConnect.GetSapFuncProperities("YMAPPI_RFC_UPDATE_EXE");

                rfc.SetValue("I_SORGU_ID", SorguId);
                rfc.SetValue("I_PROG", ProgId);
                rfc.SetValue("I_SUB_PROG", SubProgId);
                rfc.SetValue("I_MAIL_ID", mailId);

                // Nothing from the executed function is read. Any failure is rethrown to the
                // caller.
                rfc = SapConnect.callRfcFunction(rfc);


            }
            catch (Exception)
            {

                throw;
            }

        }
        #endregion

        #region GetHtmlPdf
        /// <summary>
        /// Fetches the PDF rows for a mail id and program pair. The function handle comes from the
        /// SapConnect variant that takes sapPrm, while the send methods use the variant without
        /// parameters.
        /// </summary>
        public static IRfcTable getPdf(string Mail_Id, string ProgId, string SubProgId, SapParameters sapPrm)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperitiesWithParameters("YMAPPI_RFC_GET_PDF", sapPrm);

                rfc.SetValue("I_PROG", ProgId);
                rfc.SetValue("I_SUB_PROG", SubProgId);
                rfc.SetValue("I_MAIL_ID", Mail_Id);

                rfc = SapConnect.callRfcFunction(rfc);
                // The table is read from the function returned by callRfcFunction, after
                // execution, so it holds the rows SAP exported.
                return rfc.GetTable("ET_PDF");
            }
            catch (Exception)
            {

                throw;
            } 
        }
        /// <summary>
        /// Fetches the ET_HTML export table for a mail id, using the same sapPrm-based handle and
        /// the same execute-then-read order as getPdf.
        /// </summary>
        public static IRfcTable getHtml(string Mail_Id, SapParameters sapPrm)
        {
            try
            {
                IRfcFunction rfc = SapConnect.GetSapFuncProperitiesWithParameters("YMAPPI_RFC_GET_HTML", sapPrm);
                
                rfc.SetValue("I_MAIL_ID", Mail_Id);

                rfc = SapConnect.callRfcFunction(rfc);
                // The caller receives the connector's IRfcTable itself, not a copy of its rows.
                return rfc.GetTable("ET_HTML");
            }
            catch (Exception)
            {

                throw;
            } 
        }


        #endregion
    }
}
