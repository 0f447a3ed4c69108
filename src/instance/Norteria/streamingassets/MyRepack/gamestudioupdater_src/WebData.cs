/*
 * Static HTTP helpers for the updater: one reads a whole response as text, the other saves a
 * response body to a local file.
 */
using System.Net;
using System.IO;


namespace GamestudioUpdater
{
    class WebData
    {
        public static string HTTPGetString(string uri)
        {
            WebClient wc = new WebClient();
            using (StreamReader strReader = new StreamReader(wc.OpenRead(uri)))
                return strReader.ReadToEnd();
        }

        public static void HTTPGetFile(string uri, string localfile)
        {
            WebClient wc = new WebClient();
            wc.DownloadFile(uri, localfile);
        }
    }
}
