/*
 * Wraps three cloud print endpoints: two queries sent through CommonUtil.SendGetRequest and one
 * clearing call sent through CommonUtil.HttpPostData. Each method builds app_id and access_token
 * plus one business parameter, appends its endpoint path to ConfigUtil.YmApi, and returns the raw
 * response text without parsing it.
 */
using System.Security.Cryptography;
using System.Collections.Specialized;
using ELRERIA.MCP.Demo.Util;
using System.Collections.Generic;

/**
 * 云打印业务相关接口
 */
namespace ELRERIA.MCP.Demo.SDK
{
    /// <summary>
    /// Has no fields, so one instance can serve any number of calls.
    /// </summary>
    public class PrintTask
    {
        /**
         * 2.4.1 查询打印任务状态
         */
        public string QueryPrintTaskStatus(string cus_orderid)
        {
            // Dictionary.Add throws ArgumentException on a repeated key, so each parameter name
            // must be added only once.
            Dictionary<string, string> param = new Dictionary<string, string>();
            //公共参数
            param.Add("app_id", ConfigUtil.AppId);
            param.Add("access_token", "t123456");
            param.Add("cus_orderid", cus_orderid);
            // Callers must parse the returned body themselves to read the task status.
            string responseText = CommonUtil.SendGetRequest(ConfigUtil.YmApi + "/mcp/v2/sys/QueryPrintTaskStatus", param);
            return responseText;
        }

        /**
         * 2.4.2 查询未打印任务
         */
        public string QueryNotPrintTask(string device_id)
        {
            Dictionary<string, string> param = new Dictionary<string, string>();
            //公共参数
            param.Add("app_id", ConfigUtil.AppId);
            param.Add("access_token", "t123456");
            //业务参数
            param.Add("device_id", device_id);
            
            string responseText = CommonUtil.SendGetRequest(ConfigUtil.YmApi + "/mcp/v2/sys/QueryNotPrintTask", param);
            return responseText;
        }

        /// <summary>
        /// 清除未打印任务
        /// </summary>
        public string CancelNotPrintTask(string device_id)
        {
            // Uses NameValueCollection because HttpPostData takes this type rather than a
            // Dictionary.
            NameValueCollection param = new NameValueCollection();
            //公共参数
            param.Add("app_id", ConfigUtil.AppId);
            param.Add("access_token", "t123456");
            //业务参数
            param.Add("device_id", device_id);

            string responseText = CommonUtil.HttpPostData(ConfigUtil.YmApi + "/mcp/v2/sys/CancelNotPrintTask", param);
            return responseText;
        }
    }
}
