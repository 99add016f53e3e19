using System.Diagnostics;
using System.Web;

namespace SynTools
{
    public static class Tools
    {
        /// <summary>
        /// Turns HTML entities such as &amp;eacute; back into their characters.
        /// </summary>
        public static string HTMLdecode(string texte)
        {
            return HttpUtility.HtmlDecode(texte);
        }

        /// <summary>
        /// Returns the current call stack as text.
        /// </summary>
        public static string pile()
        {
            return new StackTrace(1, true).ToString();
        }
    }
}
