/*
 * Drives the printing library through one full cycle against the configured service, printing each
 * reply as it arrives. It binds and inspects the printer, sends one task by each of the five print
 * calls, then lists, looks up and cancels the waiting tasks, and unbinds last. The PrintHtmlUrl
 * reply is kept so that its order id can be looked up later.
 */
using System;
using System.Text.RegularExpressions;
using ELRERIA.MCP.Demo.SDK;

namespace ELRERIA.MCP.Demo
{
    /// <summary>
    /// Calls each of the library's twelve methods once against the service that App.config names,
    /// and prints each reply under the call's name.
    /// </summary>
    class Program
    {
        static void Main()
        {
            string device_id = "17080253UJ";
            PrinterManage manage = new PrinterManage();
            PrintWay way = new PrintWay();
            PrintTask task = new PrintTask();
            Show("BindPrinter", manage.BindPrinter());
            Show("QueryPrinterInfo", manage.QueryPrinterInfo(device_id));
            Show("QueryPrinterStatus", manage.QueryPrinterStatus(device_id));
            string printed = way.PrintHtmlUrl(device_id);
            Show("PrintHtmlUrl", printed);
            Show("PrintHtmlCode", way.PrintHtmlCode(device_id));
            Show("PrintRichHtmlCode", way.PrintRichHtmlCode(device_id));
            Show("PrintHtmlToPic", way.PrintHtmlToPic(device_id));
            Show("PrintHtmlToGrayPic", way.PrintHtmlToGrayPic(device_id));
            Show("QueryNotPrintTask", task.QueryNotPrintTask(device_id));
            // Takes cus_orderid from the raw JSON text of the PrintHtmlUrl reply. With no match,
            // Groups[1].Value is an empty string, and that is what gets queried.
            Show("QueryPrintTaskStatus", task.QueryPrintTaskStatus(Regex.Match(printed, "\"cus_orderid\":\"([^\"]*)\"").Groups[1].Value));
            Show("CancelNotPrintTask", task.CancelNotPrintTask(device_id));
            // This repeats the listing at the top so the two outputs show the tasks before and
            // after the cancel.
            Show("QueryNotPrintTask", task.QueryNotPrintTask(device_id));
            Show("UnBindPrinter", manage.UnBindPrinter());
        }

        static void Show(string name, string reply)
        {
            Console.WriteLine(name + ": " + reply);
        }
    }
}
