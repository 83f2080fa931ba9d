// Stand-in for the Dorrenex.Installinator library, which can't be had here: writes the files,
// folders, registry path and shortcuts of one install, with only the members that the installer
// uses. The UAC shield and the shell's .lnk format are not rebuilt (see the members below).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;
using Microsoft.Win32;

namespace Dorrenex.Installinator
{
    public class Installinator
    {
        public Installinator(InstallinatorConfig config)
        {
            Config = config;
        }

        public InstallinatorConfig Config { get; set; }

        public List<string> FilesCreated { get; } = new List<string>();

        public List<string> FoldersCreated { get; } = new List<string>();

        public void Log(string text)
        {
            if (Config.EnableConsoleOutput)
            {
                Console.WriteLine(text);
            }
        }

        public void ForceUpgrade(bool isUpgrade)
        {
            Config.IsUpgrade = isUpgrade;
        }

        #region "Registry"

        /// <summary>
        /// The install path stored under HKCU, or null.
        /// </summary>
        public string GetRegistryStoredInstallPath()
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(Config.RegistryKeyPath))
            {
                return key == null ? null : key.GetValue(Config.RegistryInstallPathValueName) as string;
            }
        }

        public string GetRegistryStoredTargetExecutablePath()
        {
            string strInstallPath = GetRegistryStoredInstallPath();
            return strInstallPath == null ? null : Path.Combine(strInstallPath, Config.TargetExecutable);
        }

        public void CreateRegistryPathStore()
        {
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(Config.RegistryKeyPath))
            {
                key.SetValue(Config.RegistryInstallPathValueName, Config.InstallPath);
            }
        }

        #endregion

        #region "Elevation"

        /// <summary>
        /// True when the current user can't create a file in the nearest existing folder of the path.
        /// </summary>
        public bool PathNeedsElevation(string path)
        {
            if (!IsAbsolute(path))
            {
                return false;
            }

            string strFolder = Path.GetFullPath(path);
            while (strFolder != null && !Directory.Exists(strFolder))
            {
                strFolder = Path.GetDirectoryName(strFolder);
            }

            try
            {
                using (File.Create(Path.Combine(strFolder, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose)) { }
                return false;
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                return true;
            }
        }

        public bool InstallPathNeedsElevation()
        {
            return PathNeedsElevation(Config.InstallPath);
        }

        /// <summary>
        /// Windows draws the UAC shield on the button; this stand-in shows the shield icon as its image.
        /// </summary>
        public void SetButtonElevationIndicator(bool show, Button button)
        {
            button.Image = show ? new Icon(SystemIcons.Shield, 16, 16).ToBitmap() : null;
            button.TextImageRelation = TextImageRelation.ImageBeforeText;
            // A button in the System style draws no image.
            button.FlatStyle = show ? FlatStyle.Standard : FlatStyle.System;
        }

        #endregion

        #region "Files"

        /// <summary>
        /// Creates InstallPath. Throws InvalidOperationException when it is not an absolute path or
        /// can't be created.
        /// </summary>
        public void CreateInstallDirectory()
        {
            if (!IsAbsolute(Config.InstallPath))
            {
                throw new InvalidOperationException("The install path must be an absolute path.");
            }

            try
            {
                CreateFolder(Config.InstallPath);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                throw new InvalidOperationException("The install path can't be created.", e);
            }
        }

        /// <summary>
        /// Writes every entry of the zip archive under InstallPath, over any old file. Throws
        /// IOException when a file can't be written or InstallPath is no folder.
        /// </summary>
        public void CreateFiles(byte[] zip)
        {
            if (!IsAbsolute(Config.InstallPath) || !Directory.Exists(Config.InstallPath))
            {
                throw new IOException("The install folder doesn't exist.");
            }

            using (var archive = new ZipArchive(new MemoryStream(zip)))
            {
                foreach (ZipArchiveEntry entry in archive.Entries)
                {
                    string strPath = Path.Combine(Config.InstallPath, entry.FullName.Replace('/', Path.DirectorySeparatorChar));
                    try
                    {
                        CreateFolder(Path.GetDirectoryName(strPath));
                        if (entry.Name.Length == 0)
                        {
                            continue;
                        }

                        using (Stream source = entry.Open())
                        using (FileStream target = File.Create(strPath))
                        {
                            source.CopyTo(target);
                        }
                    }
                    catch (UnauthorizedAccessException e)
                    {
                        throw new IOException(e.Message, e);
                    }

                    FilesCreated.Add(strPath);
                }
            }
        }

        static bool IsAbsolute(string path)
        {
            return !string.IsNullOrEmpty(path) && Path.IsPathRooted(path);
        }

        /// <summary>
        /// Creates the folder and its missing parents, adding each one to FoldersCreated.
        /// </summary>
        void CreateFolder(string path)
        {
            var missing = new List<string>();
            for (string strFolder = Path.GetFullPath(path); strFolder != null && !Directory.Exists(strFolder); strFolder = Path.GetDirectoryName(strFolder))
            {
                missing.Add(strFolder);
            }

            Directory.CreateDirectory(path);
            FoldersCreated.AddRange(missing);
        }

        public string GetTargetExecutablePath()
        {
            return Path.Combine(Config.InstallPath, Config.TargetExecutable);
        }

        #endregion

        #region "Shortcuts"

        public string GetDesktopShortcutPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Config.ProductName + ".lnk");
        }

        public string GetStartMenuShortcutPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "Start Menu", "Programs", Config.ProductName + ".lnk");
        }

        public string GetQuickLaunchShortcutPath()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Internet Explorer", "Quick Launch", Config.ProductName + ".lnk");
        }

        /// <summary>
        /// Writes a shortcut for each chosen location. The Windows shell's .lnk format is not
        /// rebuilt: the file holds the target path. On an upgrade, shortcuts that weren't chosen
        /// are removed unless NeverDeleteShortcutsWhenUpgrading.
        /// </summary>
        public void CreateShortcuts()
        {
            var shortcuts = new Dictionary<InstallinatorConfig.ShortcutLocations, string>
            {
                { InstallinatorConfig.ShortcutLocations.Desktop, GetDesktopShortcutPath() },
                { InstallinatorConfig.ShortcutLocations.StartMenu, GetStartMenuShortcutPath() },
                { InstallinatorConfig.ShortcutLocations.QuickLaunch, GetQuickLaunchShortcutPath() },
            };
            foreach (var shortcut in shortcuts)
            {
                if (Config.TargetExecutableShortcuts.HasFlag(shortcut.Key))
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(shortcut.Value));
                    File.WriteAllText(shortcut.Value, GetTargetExecutablePath());
                }
                else if (Config.IsUpgrade && !Config.NeverDeleteShortcutsWhenUpgrading)
                {
                    File.Delete(shortcut.Value);
                }
            }
        }

        #endregion
    }
}
