// Stand-in for the Dorrenex.Installinator library, which can't be had here: the settings of one
// install, with only the members that the installer uses.
using System;
using System.IO;

namespace Dorrenex.Installinator
{
    public class InstallinatorConfig
    {
        public enum InstallPathTypes
        {
            ProgramFiles,
        }

        [Flags]
        public enum ShortcutLocations
        {
            None = 0,
            Desktop = 1,
            StartMenu = 2,
            QuickLaunch = 4,
        }

        string _absoluteDefaultInstallPath;

        public bool EnableConsoleOutput { get; set; }
        public string ProductName { get; set; }
        public string Publisher { get; set; }
        public string TargetExecutable { get; set; }
        public bool NeverDeleteShortcutsWhenUpgrading { get; set; }
        public Version InternalVersion { get; set; }
        public string DisplayVersion { get; set; }
        public string RegistryKeyPath { get; set; }
        public string RegistryInstallPathValueName { get; set; }
        public InstallPathTypes DefaultInstallPathType { get; set; }
        public string DefaultInstallPath { get; set; }
        public string InstallPath { get; set; }
        public bool IsPortableInstall { get; set; }
        public bool IsUpgrade { get; set; }
        public ShortcutLocations TargetExecutableShortcuts { get; set; }

        /// <summary>
        /// The folder of DefaultInstallPathType joined with DefaultInstallPath, until it is set.
        /// </summary>
        public string AbsoluteDefaultInstallPath
        {
            get
            {
                if (_absoluteDefaultInstallPath != null)
                {
                    return _absoluteDefaultInstallPath;
                }

                // Windows sets ProgramFiles; Mono has no such folder, so the variable can name one.
                string strProgramFiles = Environment.GetEnvironmentVariable("ProgramFiles");
                if (string.IsNullOrEmpty(strProgramFiles))
                {
                    strProgramFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                }

                return Path.Combine(strProgramFiles, DefaultInstallPath);
            }
            set { _absoluteDefaultInstallPath = value; }
        }
    }
}
