/*
 * Runs each install end to end in a child mono process through Driver.Run, with HOME and
 * ProgramFiles pointed into a fresh root folder, so files, shortcuts and Mono's registry files all
 * land there and can be inspected afterwards. _driver runs Driver.Main, which builds the window
 * and clicks Install, while _installer runs the program itself with command-line arguments.
 * Outcomes are judged from the printed lines (the TrackEvent report, the app's "started in" line,
 * message boxes) and the trailing "exit N" that Run appends.
 */
using System;
using System.IO;
using System.Linq;
using Dorrenex.Installinator;
using Xunit;
using static UploadinatorInstaller.Tests.Driver;

namespace UploadinatorInstaller.Tests
{
    /// <summary>
    /// The install jobs, each in a child process, since an install ends its process.
    /// </summary>
    public class InstallJobTests
    {
        const string UninstallKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\Uploadinator";

        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own root folder.
        /// </summary>
        readonly string _root = NewFolder();
        // The build folder's copies: the test runner may load shadow copies without their configs.
        readonly string _driver = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadinatorInstaller.Tests.exe");
        readonly string _installer = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UploadinatorInstaller.exe");

        /// <summary>
        /// For example, Home("Desktop", "BrariVo.lnk") gives _root/home/Desktop/BrariVo.lnk.
        /// </summary>
        string Home(params string[] parts) => Path.Combine(new[] { _root, "home" }.Concat(parts).ToArray());

        [Fact]
        public void FreshInstallWritesFilesListRegistryAndShortcutThenStartsTheApp()
        {
            string output = Run(_root, _driver, "");
            // The default path: the ProgramFiles variable, here _root/pf, joined with BrariVo.
            string app = Path.Combine(_root, "pf", "BrariVo");

            Assert.Contains("TrackEvent.Installed: success=True, wasUpgrade=False, upgradingFromFluffy=False", output);
            Assert.Contains("BrariVo started in " + app, output);
            Assert.EndsWith("exit 0", output);
            // The names are sorted ordinally so that the comparison does not depend on the order
            // the file system lists them in.
            Assert.Equal(new[] { "BrariVo.exe", "BrariVo.exe.config", "BrariVo.pdb", "touninstall" }, Directory.GetFiles(app).Select(Path.GetFileName).OrderBy(x => x, StringComparer.Ordinal));
            // Files, the list itself last of them, then folders, longest first.
            string[] list = File.ReadAllLines(Path.Combine(app, "touninstall"));
            // pf is listed as well because it did not exist before: CreateFolder walks up from
            // _root/pf/BrariVo and records both missing folders until it reaches _root, which
            // exists.
            Assert.Equal(new[] { Path.Combine(app, "touninstall"), app, Path.Combine(_root, "pf") }, list.Skip(3));
            // The first three lines are the payload files, whose order is not fixed, so they are
            // only checked to exist in the app folder.
            Assert.True(list.Take(3).All(x => File.Exists(x) && Path.GetDirectoryName(x) == app));
            Assert.Equal(app, RegistryValue(_root, @"Software\BrariVo\BrariVo", "BrariVoPath"));
            // Mono puts ApplicationData under HOME/.config, and the shortcut file holds the target
            // executable's path as plain text.
            Assert.Equal(Path.Combine(app, "BrariVo.exe"), File.ReadAllText(Home(".config", "Microsoft", "Windows", "Start Menu", "Programs", "BrariVo.lnk")));
            Assert.False(File.Exists(Home("Desktop", "BrariVo.lnk")));
            Assert.Equal("BrariVo for Windows", RegistryValue(_root, UninstallKey, "DisplayName"));
            Assert.Equal("3.3.1", RegistryValue(_root, UninstallKey, "DisplayVersion"));
            Assert.Equal(app, RegistryValue(_root, UninstallKey, "InstallLocation"));
            // The executable path is quoted because an install path may contain spaces.
            Assert.Equal("\"" + Path.Combine(app, "BrariVo.exe") + "\" /uninstall", RegistryValue(_root, UninstallKey, "UninstallString"));
            Assert.Equal("3", RegistryValue(_root, UninstallKey, "VersionMajor"));
            Assert.Equal("3", RegistryValue(_root, UninstallKey, "VersionMinor"));
        }

        [Fact]
        public void InstallUsesThePathAndShortcutsChosenInOptions()
        {
            string app = Path.Combine(_root, "chosen");
            // The path argument replaces the options' path, and desktop checks the desktop box.
            Run(_root, _driver, "path=" + app + " desktop");

            Assert.True(File.Exists(Path.Combine(app, "BrariVo.exe")));
            Assert.Equal(Path.Combine(app, "BrariVo.exe"), File.ReadAllText(Home("Desktop", "BrariVo.lnk")));
            Assert.Equal(app, RegistryValue(_root, @"Software\BrariVo\BrariVo", "BrariVoPath"));
        }

        [Fact]
        public void StandAloneInstallWritesOnlyTheFilesAndStartsTheApp()
        {
            string output = Run(_root, _driver, "portable");
            string app = Path.Combine(_root, "pf", "BrariVo");

            Assert.Contains("BrariVo started in " + app, output);
            Assert.True(File.Exists(Path.Combine(app, "BrariVo.exe")));
            // A stand-alone install writes no touninstall list, no HKCU software keys and no Start
            // menu folder.
            Assert.False(File.Exists(Path.Combine(app, "touninstall")));
            Assert.False(Directory.Exists(Home(".mono", "registry", "CurrentUser", "software")));
            Assert.False(Directory.Exists(Home(".config", "Microsoft")));
        }

        [Fact]
        public void UpgradeDeletesOldPdbFilesListedInTouninstallAndInstallsOverTheOldFiles()
        {
            // The first run is a fresh install; it stores the path so that the second run counts
            // as an upgrade.
            Run(_root, _driver, "");
            string app = Path.Combine(_root, "pf", "BrariVo");
            string oldPdb = Path.Combine(app, "Old.pdb");
            string oldDll = Path.Combine(app, "Old.dll");
            File.WriteAllText(oldPdb, "");
            File.WriteAllText(oldDll, "");
            // Listing both files shows what the upgrade does with each: the listed .pdb is deleted
            // and the listed .dll is kept.
            File.AppendAllLines(Path.Combine(app, "touninstall"), new[] { oldPdb, oldDll });
            // The new BrariVo.exe must overwrite this file, and the "started" line shows the new
            // one ran.
            File.WriteAllText(Path.Combine(app, "BrariVo.exe"), "old");

            string output = Run(_root, _driver, "");

            Assert.Contains("TrackEvent.Installed: success=True, wasUpgrade=True, upgradingFromFluffy=False", output);
            Assert.False(File.Exists(oldPdb));
            Assert.True(File.Exists(oldDll));
            Assert.Contains("BrariVo started in " + app, output);
        }

        [Fact]
        public void UpgradeFromTheOlderProductInstallsIntoItsFolder()
        {
            string old = Directory.CreateDirectory(Path.Combine(_root, "Uploadinator")).FullName;

            // The driver stores this folder as the older product's path before the form is built.
            string output = Run(_root, _driver, "fluffy=" + old);

            Assert.Contains("TrackEvent.Installed: success=True, wasUpgrade=True, upgradingFromFluffy=True", output);
            Assert.True(File.Exists(Path.Combine(old, "BrariVo.exe")));
            Assert.Equal(old, RegistryValue(_root, @"Software\BrariVo\BrariVo", "BrariVoPath"));
        }

        [Fact]
        public void SilentInstallNeedsNoInput()
        {
            // No window interaction is needed: /SILENT alone completes the install.
            string output = Run(_root, _installer, "/SILENT");

            Assert.Contains("TrackEvent.Installed: success=True", output);
            Assert.True(File.Exists(Path.Combine(_root, "pf", "BrariVo", "touninstall")));
            Assert.EndsWith("exit 0", output);
        }

        [Fact]
        public void ElevatedInstanceInstallsIntoThePassedPathAndTheFirstStopsWhenItFails()
        {
            // The spaces in this path exercise the quoting in ConfigToConsoleParameters, which
            // turns each "/Name=value" pair into one command-line argument.
            string app = Path.Combine(_root, "Program Files", "Bravo Folder");
            // Building a FormMain fills the static FormMain.Installer.Config in this process; only
            // its install path is changed before it is passed on.
            new FormMain(new string[0]);
            FormMain.Installer.Config.InstallPath = app;

            string output = Run(_root, _installer, "/continuefromelevation " + InstallinatorConfigPasser.ConfigToConsoleParameters(FormMain.Installer.Config));

            Assert.EndsWith("exit 0", output);
            Assert.True(File.Exists(Path.Combine(app, "BrariVo.exe")));
            Assert.Contains(app, File.ReadAllLines(Path.Combine(app, "touninstall")));
            Assert.False(Directory.Exists(Path.Combine(_root, "pf")));
            // The elevated instance neither reports the outcome nor falls back to the default
            // folder.
            Assert.DoesNotContain("TrackEvent", output);

            // Under Mono the relaunch runs mono itself, which fails as a declined or failed
            // elevated install would: nothing is registered, reported or started.
            output = Run(_root, _driver, "path=/proc/BrariVo");

            Assert.Contains("Need to elevate", output);
            Assert.DoesNotContain("TrackEvent", output);
            Assert.Null(RegistryValue(_root, @"Software\BrariVo\BrariVo", "BrariVoPath"));
            Assert.EndsWith("exit 1", output);
        }

        [Fact]
        public void InvalidPathOrUnwritableFilesSaySoThenExitWithoutWritingOrStarting()
        {
            // An empty path fails the absolute-path check, so no file writing is ever tried.
            string output = Run(_root, _driver, "path=");

            Assert.Contains("MessageBox: The install path provided is invalid.", output);
            Assert.DoesNotContain("Couldn't write files", output);
            Assert.EndsWith("exit 1", output);

            // A folder where the app's exe goes keeps it from being written.
            string app = Directory.CreateDirectory(Path.Combine(_root, "blocked", "BrariVo.exe")).Parent.FullName;
            output = Run(_root, _driver, "path=" + app);

            Assert.Contains("MessageBox: Couldn't write files. Try closing BrariVo if it's open, then running the install again.", output);
            Assert.DoesNotContain("BrariVo started", output);
            // A failed file write leaves no stored path behind.
            Assert.Null(RegistryValue(_root, @"Software\BrariVo\BrariVo", "BrariVoPath"));
            Assert.EndsWith("exit 1", output);
        }
    }
}
