/*
 * Sends mails through the library and reads them back as files from the new folder of the Maildir
 * that RALVANOR_MAILDIR names.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace Ralvanor.DataAccesLayer.Tests
{
    public class MailTests
    {
        // The message in the Maildir of with-servers.sh whose text holds the marker.
        static string Received(string marker)
        {
            string dir = Path.Combine(Environment.GetEnvironmentVariable("RALVANOR_MAILDIR"), "new");
            // Single fails if no message, or more than one, holds the marker. For that reason each
            // test puts a fresh GUID into its mail.
            return Directory.GetFiles(dir).Select(File.ReadAllText).Single(m => m.Contains(marker));
        }

        [Fact]
        public void SendEmail_MailsTheLogLineToTheErrorAddressAndTheSender()
        {
            string id = Guid.NewGuid().ToString("N");

            new EmailSend().SendEmail(new LogLine { SORGU_ID = id, MAIL_ID = "M1", MESSAGE = "Giris hatasi", HTML = "<p>x</p>" });

            string mail = Received(id);
            Assert.Contains("Subject: Ralvanor Hata", mail);
            // Both the error address and the sender must be on the one To header line.
            string to = mail.Split('\n').First(l => l.StartsWith("To:"));
            Assert.Contains("errorlog@mail.example", to);
            Assert.Contains("noreply@mail.example", to);
            Assert.Contains("Mail_Id: M1", mail);
            Assert.Contains("Message: Giris hatasi", mail);
            Assert.Contains("Html: <p>x</p>", mail);
        }

        [Fact]
        public void GenelLog_MailsAGeneralError()
        {
            string message = "Baglanti koptu " + Guid.NewGuid().ToString("N");

            // A general error has no query, so GENEL HATA is expected where a query id would
            // stand.
            LogLayer.genel_log(false, message);

            Assert.Contains("Sorgu_Id: GENEL HATA", Received(message));
        }
    }
}
