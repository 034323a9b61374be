using System.Collections.Generic;
using System.Web.Script.Serialization;
using ELRERIA.MCP.Demo.SDK;
using ELRERIA.MCP.Demo.Stubs;
using ELRERIA.MCP.Demo.Util;
using Xunit;

namespace ELRERIA.MCP.Demo.Tests
{
    /// <summary>
    /// Every test runs against the stand-in in stubs/, started once at the address that App.config
    /// gives. Each test starts with the printer that BindPrinter binds, and unbinding it afterwards
    /// drops whatever the test printed.
    /// </summary>
    public class PrinterJobTests : System.IDisposable
    {
        private const string Device = "17080253UJ";
        private readonly PrinterManage manage = new PrinterManage();
        private readonly PrintWay way = new PrintWay();
        private readonly PrintTask task = new PrintTask();

        static PrinterJobTests()
        {
            // HttpListener prefixes must end in a slash, and YmApi has none. The static
            // constructor starts the listener once for the class rather than once per test.
            CloudPrintService.Start(ConfigUtil.YmApi + "/");
        }

        public PrinterJobTests()
        {
            // xUnit builds a new instance for each test, so this bind runs before every test.
            manage.BindPrinter();
        }

        public void Dispose()
        {
            manage.UnBindPrinter();
        }

        [Fact]
        public void BindPrinterBindsThePrinterWithItsCheckCode()
        {
            // Unbinding first means the bind under test starts with no printer bound.
            manage.UnBindPrinter();
            Assert.Equal("{\"code\":0,\"msg\":\"ok\",\"data\":[\"17080253UJ\"]}", manage.BindPrinter());
            Assert.Contains("\"check_code\":\"948B\"", manage.QueryPrinterInfo(Device));
        }

        [Fact]
        public void UnBindPrinterUnbindsThePrinter()
        {
            Assert.Equal("{\"code\":0,\"msg\":\"ok\",\"data\":\"17080253UJ\"}", manage.UnBindPrinter());
            Assert.Contains("\"msg\":\"device_id 17080253UJ is not bound\"", manage.QueryPrinterStatus(Device));
        }

        [Fact]
        public void QueryPrinterInfoNamesThePrinter()
        {
            Assert.Contains("\"data\":{\"device_id\":\"17080253UJ\",\"check_code\":\"948B\"}", manage.QueryPrinterInfo(Device));
        }

        [Fact]
        public void QueryPrinterStatusCountsTheWaitingTasks()
        {
            way.PrintHtmlUrl(Device);
            // waiting counts the printer's recorded tasks. One print call after the constructor's
            // fresh bind gives 1.
            Assert.Contains("\"data\":{\"device_id\":\"17080253UJ\",\"status\":\"online\",\"waiting\":1}", manage.QueryPrinterStatus(Device));
        }

        [Theory]
        [InlineData("PrintHtmlUrl")]
        [InlineData("PrintHtmlCode")]
        [InlineData("PrintRichHtmlCode")]
        [InlineData("PrintHtmlToPic")]
        [InlineData("PrintHtmlToGrayPic")]
        public void PrintCallRecordsATaskOfItsKind(string call)
        {
            // Reflection calls the PrintWay method named by the test data, passing only the device
            // id.
            string reply = (string)typeof(PrintWay).GetMethod(call).Invoke(way, new object[] { Device });
            Assert.Contains("\"device_ids\":[\"17080253UJ\"]", reply);
            Assert.Contains("\"kind\":\"" + call + "\"", task.QueryNotPrintTask(Device));
        }

        [Fact]
        public void QueryPrintTaskStatusListsTheCallersOrder()
        {
            JavaScriptSerializer json = new JavaScriptSerializer();
            string reply = way.PrintHtmlUrl(Device);
            // The order id comes from the library's request and is echoed back in the reply's
            // data.
            string order = (string)((Dictionary<string, object>)json.Deserialize<Dictionary<string, object>>(reply)["data"])["cus_orderid"];
            Assert.Contains("\"data\":[{\"cus_orderid\":\"" + order + "\",\"device_id\":\"17080253UJ\"", task.QueryPrintTaskStatus(order));
        }

        [Fact]
        public void QueryNotPrintTaskListsThePrintersTasks()
        {
            way.PrintHtmlUrl(Device);
            way.PrintHtmlToPic(Device);
            string reply = task.QueryNotPrintTask(Device);
            // Splitting on the device_id field turns n matches into n+1 parts, so two tasks give 3
            // parts, and 3 - 1 = 2.
            Assert.Equal(2, reply.Split(new[] { "\"device_id\":\"17080253UJ\"" }, System.StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void CancelNotPrintTaskDropsThePrintersTasks()
        {
            way.PrintHtmlUrl(Device);
            // data is the number of tasks removed: 1 for the single print.
            Assert.Equal("{\"code\":0,\"msg\":\"ok\",\"data\":1}", task.CancelNotPrintTask(Device));
            Assert.Contains("\"data\":[]", task.QueryNotPrintTask(Device));
        }

        [Fact]
        public void ParametersReachTheServiceIntact()
        {
            // The '&', '=', space and non-ASCII characters would break a query string or form
            // unless each is escaped as UTF-8.
            string value = "a&b=c d 打印机";
            JavaScriptSerializer json = new JavaScriptSerializer();
            Assert.Equal("device_id " + value + " is not bound", json.Deserialize<Dictionary<string, object>>(manage.QueryPrinterInfo(value))["msg"]);
            Assert.Equal("device_id " + value + " is not bound", json.Deserialize<Dictionary<string, object>>(way.PrintHtmlUrl(value))["msg"]);
            way.PrintHtmlCode(Device);
            Assert.Contains("\"length\":7340", task.QueryNotPrintTask(Device));
        }

        [Fact]
        public void EmptyDeviceIdIsRefusedInTheReply()
        {
            // The refusal comes back as the reply body, and its message shows that print calls
            // send the id as device_ids.
            Assert.Equal("{\"code\":1,\"msg\":\"device_ids is empty\"}", way.PrintRichHtmlCode(""));
        }
    }
}
