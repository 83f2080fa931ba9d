/*
 * Drives the installer window. The constructor builds the shared static Installer, moves an older
 * registry path into the new key and detects an upgrade. It also wires the options dialog so that
 * path and install-type edits update the button shield, the Install/Upgrade wording and the
 * shortcut boxes. An install starts from the button, from Shown in /SILENT mode, or straight from
 * the constructor in an elevated second instance started with /continuefromelevation.
 * RunInstallCore either writes the files itself or relaunches the process elevated and waits for
 * it; only the non-elevated instance then writes the registry path store, the shortcuts and the
 * uninstall entry.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Dorrenex.Installinator;
using UploadinatorInstaller.Properties;
using System.Linq;

namespace UploadinatorInstaller
{
    public partial class FormMain : GradientForm
    {
        const string _guid = "ED1AADA0-C227-4C57-AA87-F1501F869215";

        /// <summary>
        /// Shared by every method here; in an elevated instance its Config is replaced by the one
        /// parsed from the command line.
        /// </summary>
        public static Installinator Installer { get; set; }

        /// <summary>
        /// Created once and reused for every Options click, so edits persist between openings and
        /// are read later by RunInstallCore.
        /// </summary>
        FormOptions _options = new FormOptions();
        /// <summary>
        /// Set once at startup when a stored install path exists; unlike Config.IsUpgrade it does
        /// not change when the user edits the path.
        /// </summary>
        bool _wasUpgrade;
        bool _upgradingFromFluffy = false;
        /// <summary>
        /// Records whether the shield was last applied, so SetButtonElevationIndicator is called
        /// only when the need for elevation flips.
        /// </summary>
        bool _installButtonHasShield = false;
        /// <summary>
        /// True only in the instance started with /continuefromelevation; it keeps the passed
        /// InstallPath and makes RunInstallCore exit after the files are written.
        /// </summary>
        bool _continuingFromElevation = false;

        /// <summary>
        /// An empty array means neither /SILENT nor /continuefromelevation applies.
        /// </summary>
        public FormMain() : this(new string[0]) { }

        public FormMain(string[] args)
        {
            // Built before InitializeComponent and before any handler below, because the title,
            // the upgrade check and the shield logic all read Installer.Config.
            Installer = new Installinator(new InstallinatorConfig()
            {
                EnableConsoleOutput = true,
                ProductName = "BrariVo",
                Publisher = "BrariVo",
                TargetExecutable = "BrariVo.exe",
                NeverDeleteShortcutsWhenUpgrading = true,
                InternalVersion = new Version("3.3.1.2205"),
                DisplayVersion = "3.3.1",
                RegistryKeyPath = "Software\\BrariVo\\BrariVo",
                RegistryInstallPathValueName = "BrariVoPath",
                DefaultInstallPathType = InstallinatorConfig.InstallPathTypes.ProgramFiles,
                DefaultInstallPath = "BrariVo",
            });

            Font = SystemFonts.MessageBoxFont;
            AutoScaleMode = AutoScaleMode.Dpi;

            InitializeComponent();

            Text = "BrariVo " + Installer.Config.DisplayVersion + " Installer";

            // Check if we're running "silently" (used for update script)
            if (Array.Exists(args, x => x.ToUpper() == "/SILENT"))
            {
                // ToUpper makes the /SILENT match case-insensitive. The install waits for Shown,
                // then the form is hidden, and after a 2000 ms pause RunInstall runs without user
                // input.
                Console.WriteLine("Running in silent mode...");
                this.WindowState = FormWindowState.Minimized;
                this.Shown += (sender, e) =>
                {
                    this.Hide();
                    Console.WriteLine("Wait 2000ms...");
                    System.Threading.Thread.Sleep(2000);
                    RunInstall();
                };
            }

            using (RegistryKey stKey = Registry.CurrentUser.OpenSubKey("Software\\BrariVo\\BrariVo"))
            {
                // If we're here, we're already installed, but we don't have a BrariVo key.
                using (RegistryKey stUpload = Registry.CurrentUser.OpenSubKey("Software\\Sample Author\\Uploadinator"))
                {

                    // This only runs when there is no BrariVo key but the older key exists. It
                    // copies the old path into the new key so the upgrade check below finds it,
                    // which means it must run before that check.
                    if (stKey == null && stUpload != null)
                    {
                        // We're upgrading from Fluffy!
                        string strInstallPath = stUpload.GetValue("FluffyAppPath") as string;
                        // The new key gets the path only when it names an existing folder, but the
                        // flag below is set either way, so an old key with a stale path still
                        // counts for TrackEvent.
                        if (strInstallPath != null && Directory.Exists(strInstallPath))
                        {
                            using (RegistryKey stCreate = Registry.CurrentUser.CreateSubKey("Software\\BrariVo\\BrariVo"))
                            {
                                // Uses the same key path and value name that the config above
                                // gives as RegistryKeyPath and RegistryInstallPathValueName.
                                stCreate.SetValue("BrariVoPath", strInstallPath);
                            }
                        }
                        _upgradingFromFluffy = true;
                    }
                }
            }

            // If path registry store exists, this is an upgrade.
            if (!string.IsNullOrEmpty(Installer.GetRegistryStoredTargetExecutablePath()))
            {
                Console.WriteLine("Existing install found, changing install type to upgrade...");
                _wasUpgrade = true;
                // Defaults the path box to the existing install folder instead of the Program
                // Files default.
                Installer.Config.AbsoluteDefaultInstallPath = Installer.GetRegistryStoredInstallPath();
                // Typing a path other than the stored one switches to a fresh install, and typing
                // it back switches to upgrade again; the comparison is exact and case-sensitive.
                _options.textBoxPath.TextChanged += (sender, e) =>
                {
                    UpdateInstallTypeIndicator(_options.textBoxPath.Text == Installer.Config.AbsoluteDefaultInstallPath);
                };
                UpdateInstallTypeIndicator(true);
            }

            else
            {
                UpdateInstallTypeIndicator(false);
            }

            _options.Font = SystemFonts.MessageBoxFont;

            // On upgrade this assignment also fires the handler above, which runs
            // UpdateInstallTypeIndicator(true) again because the text equals the stored path.
            _options.textBoxPath.Text = Installer.Config.AbsoluteDefaultInstallPath;

            _options.comboBoxInstallType.Items.Add("Current User (" + Environment.UserName + ")");
            _options.comboBoxInstallType.Items.Add("Stand-alone installation (e.g. USB)");

            // Index 0 is selected before the handler is attached, so SetPortable does not run at
            // startup; index 1 is the stand-alone choice.
            _options.comboBoxInstallType.SelectedIndex = 0;
            _options.comboBoxInstallType.SelectedIndexChanged += (sender, e) =>
            {
                SetPortable(((ComboBox)sender).SelectedIndex != 0);
            };

            // Attached after the path text is set, so the first shield state comes from the
            // explicit call below.
            _options.textBoxPath.TextChanged += (sender, e) =>
            {
                UpdateInstallButtonShield();
            };

            UpdateInstallButtonShield();

            // We are a second instance after requesting elevation
            if (args.Contains("/continuefromelevation"))
            {
                Installer.Log("New installer instance from elevation prompt, retrieving configuration...");
                // Replaces the locally built config with the one the first instance serialized
                // through ConfigToConsoleParameters.
                Installer.Config = InstallinatorConfigPasser.ConsoleParametersToConfig(args);
                Installer.Log("Restarting installation.");
                _continuingFromElevation = true;
                // Runs straight from the constructor before the form is shown; RunInstallCore ends
                // this process once the files are written.
                RunInstall();
            }
        }

        /// <summary>
        /// Example: a path that needs elevation sets the shield on the first keystroke; further
        /// keystrokes inside such paths keep the flag true and make no call until a path no longer
        /// needs elevation.
        /// </summary>
        void UpdateInstallButtonShield()
        {
            if (Installer.PathNeedsElevation(_options.textBoxPath.Text))
            {
                if (!_installButtonHasShield)
                {
                    Installer.SetButtonElevationIndicator(true, buttonInstall);
                }

                _installButtonHasShield = true;
                return;
            }

            if (_installButtonHasShield)
            {
                Installer.SetButtonElevationIndicator(false, buttonInstall);
            }

            _installButtonHasShield = false;
        }

        /// <summary>
        /// Install and Upgrade are swapped by text replacement, so the label and button must still
        /// contain one of those words; By clicking "Install" becomes By clicking "Upgrade".
        /// </summary>
        void UpdateInstallTypeIndicator(bool isUpgrade)
        {
            // Update to correct install type
            labelLicenseMessage.Text = isUpgrade ? labelLicenseMessage.Text.Replace("Install", "Upgrade") : labelLicenseMessage.Text.Replace("Upgrade", "Install");
            buttonInstall.Text = isUpgrade ? buttonInstall.Text.Replace("Install", "Upgrade") : buttonInstall.Text.Replace("Upgrade", "Install");
            // The label is AutoSize, so its width changes with the word; the terms link is moved
            // to start at the label's new right edge.
            linkLabelTerms.Location = new Point(labelLicenseMessage.Location.X + labelLicenseMessage.Width, labelLicenseMessage.Location.Y);

            // Portable installs keep their boxes unchecked and disabled, as SetPortable left them.
            if (!Installer.Config.IsPortableInstall)
            {
                // On upgrade each box reflects its shortcut file: an existing shortcut is checked
                // and locked, and a missing one is unchecked and left for the user to choose.
                if (isUpgrade)
                {
                    // Alert user shortcuts won't change
                    _options.checkBoxDesktopShortcut.Checked = File.Exists(Installer.GetDesktopShortcutPath());
                    _options.checkBoxDesktopShortcut.Enabled = !File.Exists(Installer.GetDesktopShortcutPath());
                    _options.checkBoxStartMenuShortcut.Checked = File.Exists(Installer.GetStartMenuShortcutPath());
                    _options.checkBoxStartMenuShortcut.Enabled = !File.Exists(Installer.GetStartMenuShortcutPath());
                    _options.checkBoxQuickLaunchShortcut.Checked = File.Exists(Installer.GetQuickLaunchShortcutPath());
                    _options.checkBoxQuickLaunchShortcut.Enabled = !File.Exists(Installer.GetQuickLaunchShortcutPath());
                }

                // Reached when Config.IsUpgrade, read before the ForceUpgrade call below, is true
                // but the new mode is install: all boxes unlock, Start menu returns to checked,
                // and the desktop and Quick Launch boxes keep their current check state.
                if (Installer.Config.IsUpgrade && !isUpgrade)
                {
                    _options.checkBoxDesktopShortcut.Enabled = true;
                    _options.checkBoxStartMenuShortcut.Checked = true;
                    _options.checkBoxStartMenuShortcut.Enabled = true;
                    _options.checkBoxQuickLaunchShortcut.Enabled = true;
                }
            }
            
            Installer.ForceUpgrade(isUpgrade);
        }

        /// <summary>
        /// Portable (combo index 1) clears and disables every shortcut box; switching back re-runs
        /// UpdateInstallTypeIndicator with the current mode, so upgrade mode locks again the boxes
        /// whose shortcuts exist.
        /// </summary>
        void SetPortable(bool isPortable)
        {
            _options.checkBoxDesktopShortcut.Enabled = !isPortable;
            _options.checkBoxStartMenuShortcut.Enabled = !isPortable;
            _options.checkBoxQuickLaunchShortcut.Enabled = !isPortable;
            // Set before the recompute below, which skips the boxes while the install is portable.
            Installer.Config.IsPortableInstall = isPortable;

            if (isPortable)
            {
                _options.checkBoxDesktopShortcut.Checked = false;
                _options.checkBoxStartMenuShortcut.Checked = false;
                _options.checkBoxQuickLaunchShortcut.Checked = false;
            }
            else
            {
                UpdateInstallTypeIndicator(Installer.Config.IsUpgrade);
            }
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Choosing No cancels the close and leaves the installer open.
            if (MessageBox.Show("BrariVo has not finished installing. Are you sure you want to quit the installation?", "BrariVo", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                e.Cancel = true;
                return;
            }
            
            Console.WriteLine("Installer closed by user. Exiting...");
        }

        #region "Links"

        private void linkLabelTerms_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://www.vendor.example/terms");
        }

        private void linkOptions_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Modal; the values stay on the reused _options instance and are read when installing.
            _options.ShowDialog();
        }

        #endregion
        
        /// <summary>
        /// Disables the button once work starts so Install cannot be clicked again; the shield is
        /// removed because the button now shows progress text.
        /// </summary>
        void ShowInstallingScreen()
        {
            labelLicenseMessage.Visible = false;
            linkLabelTerms.Visible = false;
            linkOptions.Visible = false;
            buttonInstall.Enabled = false;
            buttonInstall.Text = "Just a moment...";

            if (_installButtonHasShield)
            {
                Installer.SetButtonElevationIndicator(false, buttonInstall);
            }
        }

        void buttonInstall_Click(object sender, EventArgs e)
        {
            RunInstall();
        }

        /// <summary>
        /// On success, reports the outcome, launches the installed executable and exits with 0. Any
        /// exception escaping RunInstallCore is reported as a failure and rethrown. Branches that
        /// call Environment.Exit inside RunInstallCore skip both reports.
        /// </summary>
        void RunInstall()
        {
            try
            {
                RunInstallCore();
                TrackEvent.Installed(true, _wasUpgrade, _upgradingFromFluffy);
                Process.Start(Installer.GetTargetExecutablePath());
                Environment.Exit(0);
            }

            catch
            {
                TrackEvent.Installed(false, _wasUpgrade, _upgradingFromFluffy);
                throw;
            }
        }

        void RunInstallCore()
        {
            // Shortcut flags are only OR-ed into TargetExecutableShortcuts here and never cleared,
            // so they add to whatever the config already holds.
            if (_options.checkBoxDesktopShortcut.Checked)
            {
                Installer.Config.TargetExecutableShortcuts |= InstallinatorConfig.ShortcutLocations.Desktop;
            }

            if (_options.checkBoxStartMenuShortcut.Checked)
            {
                Installer.Config.TargetExecutableShortcuts |= InstallinatorConfig.ShortcutLocations.StartMenu;
            }

            if (_options.checkBoxQuickLaunchShortcut.Checked)
            {
                Installer.Config.TargetExecutableShortcuts |= InstallinatorConfig.ShortcutLocations.QuickLaunch;
            }

            // InstallPath must be set before the elevation check and the touninstall lookup. The
            // elevated instance keeps the path passed on its command line.
            if (!_continuingFromElevation)
            {
                Installer.Config.InstallPath = _options.textBoxPath.Text;
            }

            // Only logs the case where a detected upgrade was turned into a fresh install by
            // editing the path.
            if (_wasUpgrade && !Installer.Config.IsUpgrade)
            {
                Console.WriteLine("Install type changed from upgrade to install.");
            }

            // Delete any PDB files from previous installation
            Console.WriteLine("Running install...");
            // touninstall lists one path per line, files first and then folders. Folders and
            // missing files fail File.Exists and are skipped, and an entry whose extension
            // contains pdb, such as .pdb, is deleted.
            if (Directory.Exists(Installer.Config.InstallPath) && File.Exists(Path.Combine(Installer.Config.InstallPath, "touninstall")))
            {
                var strExistingInstallFiles = File.ReadAllLines(Path.Combine(Installer.Config.InstallPath, "touninstall"));
                foreach (string file in strExistingInstallFiles)
                {
                    // Errors on one entry are swallowed so the rest of the list is still
                    // processed.
                    try
                    {
                        if (File.Exists(file) && Path.GetExtension(file).Contains("pdb"))
                        {
                            File.Delete(file);
                        }
                    }
                    catch { }
                }
            }

            // The current executable is relaunched with the runas verb, which needs
            // UseShellExecute, and receives the whole config on its command line after
            // /continuefromelevation.
            if (Installer.InstallPathNeedsElevation())
            {
                // Have to elevate
                var app = new Process();
                var info = new ProcessStartInfo();
                info.FileName = Process.GetCurrentProcess().MainModule.FileName;
                info.UseShellExecute = true;
                info.Verb = "runas";
                info.Arguments = "/continuefromelevation " + InstallinatorConfigPasser.ConfigToConsoleParameters(Installer.Config);
                app.StartInfo = info;
                Installer.Log("Need to elevate, prompting for elevation...");
                bool success = true;
                // A declined elevation prompt surfaces as an exception from Start and, like a
                // false return, counts as failure.
                try
                {
                    if (app.Start())
                    {
                        ShowInstallingScreen();
                        Installer.Log("Waiting for elevated process to complete.");
                        // The elevated instance exits once the files are written, with 0 only when
                        // they were. This instance then goes on to write the registry path store,
                        // the shortcuts and the uninstall entry.
                        app.WaitForExit();
                        Installer.Log("Elevated process complete.");
                        success = app.ExitCode == 0;
                    }
                    else
                    {
                        success = false;
                    }
                }
                
                catch { success = false; }
                if (!success)
                {
                    Installer.Log("User did not accept, or the elevated install failed.");
                    // Nothing was installed: no outcome report and no app start.
                    Environment.Exit(1);
                    return;
                }
            }
            else
            {
                ShowInstallingScreen();

                try
                {
                    // An InvalidOperationException here is treated as an unusable path: the user
                    // is told and the process exits with 1.
                    Installer.CreateInstallDirectory();
                }
                
                catch (InvalidOperationException)
                {
                    MessageBox.Show("The install path provided is invalid.", "BrariVo Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(1);
                    return;
                }
                
                try
                {
                    // Only IOException, such as a file locked by a running copy, gets a message;
                    // other exceptions propagate to the failure report in RunInstall.
                    Installer.CreateFiles(Resources.Files);
                }

                catch (IOException)
                {
                    MessageBox.Show("Couldn't write files. Try closing BrariVo if it's open, then running the install again.", "BrariVo Installer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    Environment.Exit(1);
                    return;
                }

                // Create touninstall file
                if (!Installer.Config.IsPortableInstall)
                {
                    string strUninstallFile = Path.Combine(Installer.Config.InstallPath, "touninstall");
                    // Added before writing so the list also names itself for removal.
                    Installer.FilesCreated.Add(strUninstallFile);
                    using (StreamWriter sw = new StreamWriter(strUninstallFile))
                    {
                        foreach (string strFile in Installer.FilesCreated)
                        {
                            sw.WriteLine(strFile);
                        }
                        // Longest paths first, so a child folder such as C:\A\B is listed before
                        // its parent C:\A and folders can be removed child before parent.
                        Installer.FoldersCreated.Sort((x, y) => y.Length.CompareTo(x.Length));
                        foreach (string strFolder in Installer.FoldersCreated)
                        {
                            sw.WriteLine(strFolder);
                        }
                    }
                }
            }
            
            // The elevated instance stops here with 0, which the waiting first instance reads as
            // success, so this instance writes no registry entries or shortcuts.
            if (_continuingFromElevation)
            {
                // We're done here
                Environment.Exit(0);
            }

            // Register uninstall info in Add/Remove Programs
            if (!Installer.Config.IsPortableInstall)
            {
                // These per-user HKCU entries and the shortcuts are written by the non-elevated
                // instance, whether it wrote the files itself or waited for an elevated one.
                Installer.CreateRegistryPathStore();
                Installer.CreateShortcuts();

                string strRegistryFileKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + "Uploadinator";
                // Registers the install in the current user's Add/Remove Programs list under the
                // Uploadinator key.
                var regArp = Registry.CurrentUser.CreateSubKey(strRegistryFileKey);
                // The trailing ,0 selects the first icon in the executable.
                regArp.SetValue("DisplayIcon", "\"" + Installer.GetTargetExecutablePath() + "\",0");
                regArp.SetValue("DisplayName", "BrariVo for Windows");
                regArp.SetValue("DisplayVersion", Installer.Config.DisplayVersion);
                regArp.SetValue("InstallLocation", Installer.Config.InstallPath);
                // NoModify and NoRepair set to 1 hide those actions in the programs list, leaving
                // only uninstall.
                regArp.SetValue("NoModify", 1);
                regArp.SetValue("NoRepair", 1);
                regArp.SetValue("Publisher", "BrariVo");
                // Uninstalling runs the installed executable itself with /uninstall.
                regArp.SetValue("UninstallString", "\"" + Installer.GetTargetExecutablePath() + "\" /uninstall");
                regArp.SetValue("URLInfoAbout", @"http://www.vendor.example/");
                regArp.SetValue("URLUpdateInfo", @"http://www.vendor.example/download/");
                regArp.SetValue("HelpLink", @"http://www.vendor.example/help/");
                // From InternalVersion 3.3.1.2205 these are 3 and 3.
                regArp.SetValue("VersionMajor", Installer.Config.InternalVersion.Major);
                regArp.SetValue("VersionMinor", Installer.Config.InternalVersion.Minor);
                regArp.Close();
            }
            
            // Returns to RunInstall, which reports success, starts the app and exits.
            Console.WriteLine("Installation complete! Exiting and running app...");
        }
    }
}
