/*
 * Turns a status flag and a message into a LogLine and delivers each entry by e-mail through
 * EmailSend.
 */
namespace Ralvanor.DataAccesLayer
{
    public static class LogLayer
    {
        public static void genel_log(bool status, string message)
        {
            LogLine log = new LogLine();
            if (status) log.TYPE = "S"; else log.TYPE = "E";
            log.MESSAGE = message;
            log.SORGU_ID = "GENEL HATA";
            insertLog(log);
        }

        public static void insertLog(LogLine log)
        {
            new EmailSend().SendEmail(log);
        }
    }
}
