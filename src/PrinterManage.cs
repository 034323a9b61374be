/*
 * Wraps four printer endpoints under ConfigUtil.YmApi: each method builds app_id, access_token and
 * a device identifier, sends them, and returns the raw response string unparsed. The two queries
 * send GET parameters through CommonUtil.SendGetRequest, while bind and unbind post form data
 * through CommonUtil.HttpPostData; no state is kept between calls.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using ELRERIA.MCP.Demo.Util;
using System.Windows.Forms;

namespace ELRERIA.MCP.Demo.SDK
{
    public class PrinterManage
    {
        /// <summary>
        /// Uses the caller's device_id; the info and status queries differ only in their endpoint
        /// path.
        /// </summary>
        public string QueryPrinterInfo(string device_id)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("app_id", ConfigUtil.AppId);
            dic.Add("access_token", "t123456");
            dic.Add("device_id", device_id);
            string response = CommonUtil.SendGetRequest(ConfigUtil.YmApi + "/mcp/v2/sys/QueryPrinterInfo", dic);
            return response;
        }

        public string QueryPrinterStatus(string device_id)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("app_id", ConfigUtil.AppId);
            dic.Add("access_token", "t123456");
            dic.Add("device_id", device_id);
            string response = CommonUtil.SendGetRequest(ConfigUtil.YmApi + "/mcp/v2/sys/QueryPrinterStatus", dic);
            return response;
        }

        /// <summary>
        /// Bind and unbind take no arguments and send fixed device values; bind uses the
        /// device_codes key, unbind uses device_id.
        /// </summary>
        public string BindPrinter()
        {
            var dic = new NameValueCollection();
            dic.Add("app_id", ConfigUtil.AppId);
            dic.Add("access_token", "t123456");
            dic.Add("device_codes", "17080253UJ#948B");
            string response = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/BindPrinter", dic);
            return response;
        }

        public string UnBindPrinter()
        {
            var dic = new NameValueCollection();
            dic.Add("app_id", ConfigUtil.AppId);
            dic.Add("access_token", "t123456");
            dic.Add("device_id", "17080253UJ");
            string response = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/UnBindPrinter", dic);
            return response;
        }
    }
}
