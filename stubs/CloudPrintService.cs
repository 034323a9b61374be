// A stand-in for the cloud printing service, for trying the library here: no printer exists, so a
// print request only records a task that waits until it is cancelled or its printer unbound. It
// keeps its state in memory and checks no more of app_id and access_token than that both are sent.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace ELRERIA.MCP.Demo.Stubs
{
    public class CloudPrintService
    {
        private const string Path = "/mcp/v2/sys/";
        private readonly Dictionary<string, string> printers = new Dictionary<string, string>();
        private readonly List<Dictionary<string, object>> tasks = new List<Dictionary<string, object>>();

        static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8070/";
            Start(prefix);
            Console.WriteLine("Cloud printing stand-in listening on " + prefix);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Listens on prefix and answers its requests one at a time on a background thread.
        /// </summary>
        public static void Start(string prefix)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            CloudPrintService service = new CloudPrintService();
            new Thread(() => { while (true) service.Answer(listener.GetContext()); }) { IsBackground = true }.Start();
        }

        private void Answer(HttpListenerContext context)
        {
            int query = context.Request.RawUrl.IndexOf('?');
            string text = query < 0 ? "" : context.Request.RawUrl.Substring(query + 1);
            if (context.Request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    text += "&" + reader.ReadToEnd();
                }
            }
            Dictionary<string, object> reply;
            try
            {
                string path = context.Request.Url.AbsolutePath;
                object data = Handle(path.StartsWith(Path) ? path.Substring(Path.Length) : path, HttpUtility.ParseQueryString(text, Encoding.UTF8));
                reply = new Dictionary<string, object> { { "code", 0 }, { "msg", "ok" }, { "data", data } };
            }
            catch (ArgumentException refusal)
            {
                reply = new Dictionary<string, object> { { "code", 1 }, { "msg", refusal.Message } };
            }
            byte[] body = Encoding.UTF8.GetBytes(new JavaScriptSerializer().Serialize(reply));
            context.Response.ContentType = "application/json; charset=utf-8";
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private object Handle(string name, NameValueCollection param)
        {
            Required(param, "app_id");
            Required(param, "access_token");
            switch (name)
            {
                case "BindPrinter":
                    Dictionary<string, string> codes = new Dictionary<string, string>();
                    foreach (string entry in Required(param, "device_codes").Split(','))
                    {
                        string[] parts = entry.Split('#');
                        if (parts.Length != 2 || parts[0] == "" || parts[1] == "")
                            throw new ArgumentException("device_codes entry " + entry + " is not device_id#check_code");
                        codes[parts[0]] = parts[1];
                    }
                    foreach (KeyValuePair<string, string> code in codes)
                        printers[code.Key] = code.Value;
                    return codes.Keys;
                case "UnBindPrinter":
                    string unbound = Bound(Required(param, "device_id"));
                    printers.Remove(unbound);
                    Cancel(unbound);
                    return unbound;
                case "QueryPrinterInfo":
                    string info = Bound(Required(param, "device_id"));
                    return new Dictionary<string, object> { { "device_id", info }, { "check_code", printers[info] } };
                case "QueryPrinterStatus":
                    string status = Bound(Required(param, "device_id"));
                    return new Dictionary<string, object> { { "device_id", status }, { "status", "online" }, { "waiting", TasksOf(status).Count } };
                case "PrintHtmlUrl":
                case "PrintHtmlCode":
                case "PrintRichHtmlCode":
                case "PrintHtmlToPic":
                case "PrintHtmlToGrayPic":
                    string[] devices = Required(param, "device_ids").Split(',');
                    foreach (string device in devices)
                        Bound(device);
                    string content = Required(param, "bill_content");
                    foreach (string device in devices)
                    {
                        tasks.Add(new Dictionary<string, object> {
                            { "cus_orderid", param["cus_orderid"] }, { "device_id", device }, { "kind", name }, { "state", "waiting" },
                            { "copies", param["copies"] }, { "paper_type", param["paper_type"] }, { "paper_width", param["paper_width"] },
                            { "paper_height", param["paper_height"] }, { "length", content.Length } });
                    }
                    return new Dictionary<string, object> { { "cus_orderid", param["cus_orderid"] }, { "device_ids", devices } };
                case "QueryPrintTaskStatus":
                    string order = Required(param, "cus_orderid");
                    List<Dictionary<string, object>> ordered = tasks.FindAll(task => (string)task["cus_orderid"] == order);
                    if (ordered.Count == 0)
                        throw new ArgumentException("cus_orderid " + order + " is not held");
                    return ordered;
                case "QueryNotPrintTask":
                    return TasksOf(Required(param, "device_id"));
                case "CancelNotPrintTask":
                    return Cancel(Required(param, "device_id"));
                default:
                    throw new ArgumentException("no such call: " + name);
            }
        }

        private static string Required(NameValueCollection param, string name)
        {
            if (string.IsNullOrEmpty(param[name]))
                throw new ArgumentException(name + " is empty");
            return param[name];
        }

        private string Bound(string device_id)
        {
            if (!printers.ContainsKey(device_id))
                throw new ArgumentException("device_id " + device_id + " is not bound");
            return device_id;
        }

        private List<Dictionary<string, object>> TasksOf(string device_id)
        {
            return tasks.FindAll(task => (string)task["device_id"] == device_id);
        }

        private int Cancel(string device_id)
        {
            return tasks.RemoveAll(task => (string)task["device_id"] == device_id);
        }
    }
}
