using System;
using System.Text;

namespace RalvanorGlobals
{
    public static class RalvanorException
    {
        /// <summary>
        /// The exception's type, message and stack trace, then the same for each inner exception
        /// in turn.
        /// </summary>
        public static string ToDetailedString(Exception exception)
        {
            StringBuilder text = new StringBuilder();
            for (Exception ex = exception; ex != null; ex = ex.InnerException)
            {
                if (ex != exception)
                    text.AppendLine("--- Inner exception ---");
                text.AppendLine(ex.GetType().FullName + ": " + ex.Message);
                text.AppendLine(ex.StackTrace);
            }
            return text.ToString();
        }
    }
}
