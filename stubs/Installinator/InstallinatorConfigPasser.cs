// Stand-in for the Dorrenex.Installinator library, which can't be had here: hands a config to the
// elevated installer instance on its command line.
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text;

namespace Dorrenex.Installinator
{
    public static class InstallinatorConfigPasser
    {
        /// <summary>
        /// One "/Name=value" argument for every config value that is set, each quoted so that it
        /// survives the Windows command-line split.
        /// </summary>
        public static string ConfigToConsoleParameters(InstallinatorConfig config)
        {
            var parameters = new StringBuilder();
            foreach (PropertyInfo property in typeof(InstallinatorConfig).GetProperties())
            {
                object value = property.GetValue(config);
                if (value != null)
                {
                    parameters.Append(' ').Append(Quote("/" + property.Name + "=" + TypeDescriptor.GetConverter(property.PropertyType).ConvertToInvariantString(value)));
                }
            }

            return parameters.ToString().TrimStart();
        }

        /// <summary>
        /// Rebuilds the config from the split arguments. Arguments that are not "/Name=value" of a
        /// config value are passed over.
        /// </summary>
        public static InstallinatorConfig ConsoleParametersToConfig(string[] args)
        {
            var config = new InstallinatorConfig();
            foreach (string arg in args.Where(x => x.StartsWith("/") && x.Contains("=")))
            {
                int equals = arg.IndexOf('=');
                PropertyInfo property = typeof(InstallinatorConfig).GetProperty(arg.Substring(1, equals - 1));
                if (property != null)
                {
                    string value = arg.Substring(equals + 1);
                    property.SetValue(config, property.PropertyType == typeof(Version) ? new Version(value) : TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(value));
                }
            }

            return config;
        }

        /// <summary>
        /// Windows quoting: backslashes are doubled only where a quote follows them.
        /// </summary>
        static string Quote(string arg)
        {
            var quoted = new StringBuilder("\"");
            int backslashes = 0;
            foreach (char c in arg)
            {
                if (c == '\\')
                {
                    backslashes++;
                    continue;
                }

                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes).Append(c);
                backslashes = 0;
            }

            return quoted.Append('\\', backslashes * 2).Append('"').ToString();
        }
    }
}
