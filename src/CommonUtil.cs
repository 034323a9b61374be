using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;

namespace ELRERIA.MCP.Demo.Util
{
    /// <summary>
    /// Sends the service's requests and returns the reply body as UTF-8 text.
    /// </summary>
    public class CommonUtil
    {
        /// <summary>
        /// GETs url with the parameters URL-encoded as UTF-8 in the query string.
        /// </summary>
        public static string SendGetRequest(string url, Dictionary<string, string> param)
        {
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> pair in param)
            {
                query.Append(query.Length == 0 ? "?" : "&");
                query.Append(Uri.EscapeDataString(pair.Key)).Append("=").Append(Uri.EscapeDataString(pair.Value));
            }
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return client.DownloadString(url + query);
            }
        }

        /// <summary>
        /// POSTs the parameters as an application/x-www-form-urlencoded form, UTF-8.
        /// </summary>
        public static string HttpPostData(string url, NameValueCollection param)
        {
            using (WebClient client = new WebClient())
            {
                return Encoding.UTF8.GetString(client.UploadValues(url, "POST", param));
            }
        }
    }
}
