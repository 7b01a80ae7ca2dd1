/*
 * Reads an appSettings value by name, or null when the key is absent.
 */
using System.Configuration;

namespace ShareTable.Resource
{
    public static class ConfigExt
    {
        public static string GetAppConfig(string name)
        {
            return ConfigurationManager.AppSettings[name];
        }
    }
}
