using System.Configuration;

namespace ELRERIA.MCP.Demo.Util
{
    /// <summary>
    /// The settings every call reads, from the appSettings of the running program's App.config.
    /// </summary>
    public class ConfigUtil
    {
        public static string AppId = ConfigurationManager.AppSettings["AppId"];

        /// <summary>
        /// The service's base address, without a trailing slash.
        /// </summary>
        public static string YmApi = ConfigurationManager.AppSettings["YmApi"];
    }
}
