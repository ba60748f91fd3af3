/*
 * Sends a log entry as an HTML e-mail over SMTP, with server, port and SSL settings read from
 * application settings and falling back to built-in defaults. Any exception while the message is
 * built or sent is caught and dropped, so callers never see a failure.
 */
using System;
using System.Configuration;
using System.Net.Mail;

namespace Ralvanor.DataAccesLayer
{
    public class EmailSend
    {
        /// <summary>
        /// These static settings are read once, when the type is first used, so later changes to
        /// application settings are not picked up by a running process.
        /// </summary>
        static string smtpClient = ConfigurationManager.AppSettings["SmtpClient"] ?? "smtp.gmail.com";
        static string smtpPort = ConfigurationManager.AppSettings["SmtpPort"] ?? "587";
        static string password = "YOUR_SMTP_PASSWORD";
        static bool enableSSL = Convert.ToBoolean(ConfigurationManager.AppSettings["EnableSSL"] ?? "true");
        static string from = "noreply@mail.example";
        private const string hataGidecekMail = "errorlog@mail.example";

        public void SendEmail(LogLine log)
        {
            try
            {
                using (MailMessage msg = new MailMessage())
                using (SmtpClient Smtp = new SmtpClient(smtpClient))
                {
                    msg.Subject = "Ralvanor Hata";

                    // The fields are joined with <br> because IsBodyHtml is set below, and the log
                    // values are inserted unchanged.
                    msg.Body = "Sorgu_Id: " + log.SORGU_ID + "<br> Mail_Id: " + log.MAIL_ID + "<br> Message: " + log.MESSAGE + "<br> Html: " + log.HTML;

                    msg.From = new MailAddress(from);

                    Smtp.Port = Convert.ToInt32(smtpPort);
                    Smtp.Credentials = new System.Net.NetworkCredential(from, password);

                    Smtp.EnableSsl = enableSSL;

                    msg.To.Add(hataGidecekMail);

                    msg.IsBodyHtml = true;
                    // The sender address also gets a copy, alongside the fixed error address.
                    msg.To.Add(from);

                    Smtp.Send(msg);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
