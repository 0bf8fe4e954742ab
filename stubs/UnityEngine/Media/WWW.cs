// Stand-in for UnityEngine.WWW: only its URL escaping (no network).
using System.Net;

namespace UnityEngine
{
    public class WWW
    {
        private WWW()
        {
        }

        // Form-style escaping: spaces become '+', other reserved characters %XX.
        public static string EscapeURL(string s)
        {
            return WebUtility.UrlEncode(s);
        }
    }
}
