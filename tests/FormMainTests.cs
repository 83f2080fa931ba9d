/*
 * Tests FormMain's behaviour before any install inside the test process, building it as Program
 * does and reading its private controls and the options form through Driver.Get. The tests share
 * the HKCU key Software\BrariVo and the Start menu shortcut file, so Dispose removes both after
 * each test, and parallel runs are switched off for the assembly. An upgrade's stored path and
 * shortcut must exist before the form is built, because the assertions made right after
 * construction already see them.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using static UploadinatorInstaller.Tests.Driver;

namespace UploadinatorInstaller.Tests
{
    /// <summary>
    /// The window's jobs before an install, with FormMain built as Program builds it.
    /// </summary>
    public class FormMainTests : IDisposable
    {
        /// <summary>
        /// The path that Installinator.GetStartMenuShortcutPath gives for the product name BrariVo;
        /// HOME is not redirected in this process, so the file lands in the real user profile and
        /// Dispose deletes it.
        /// </summary>
        readonly string _startMenuShortcut = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Microsoft", "Windows", "Start Menu", "Programs", "BrariVo.lnk");
        FormMain _form;

        public void Dispose()
        {
            // The false argument keeps this from throwing when no test stored the key.
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\BrariVo", false);
            File.Delete(_startMenuShortcut);
            _form?.Dispose();
        }

        FormMain Start()
        {
            return _form = new FormMain(new string[0]);
        }

        /// <summary>
        /// Starts with the path stored and the Start menu shortcut in place.
        /// </summary>
        FormMain StartUpgradeOf(string path)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_startMenuShortcut));
            // Only the file's existence matters, so it is left empty.
            File.WriteAllText(_startMenuShortcut, "");
            // The key and value that InstallJobTests reads back after a real install.
            Registry.CurrentUser.CreateSubKey(@"Software\BrariVo\BrariVo").SetValue("BrariVoPath", path);
            return Start();
        }

        [Fact]
        public void StartShowsTitleInstallButtonAndTermsRightAfterTheLicenceLine()
        {
            Start();
            var label = Get<Label>(_form, "labelLicenseMessage");

            Assert.Equal("BrariVo 3.3.1 Installer", _form.Text);
            Assert.Equal("Install", Get<Button>(_form, "buttonInstall").Text);
            Assert.Equal("By clicking \"Install\", you agree to the", label.Text);
            // The link must start exactly where the label ends, so changing the label text means
            // moving the link too.
            Assert.Equal(label.Right, Get<LinkLabel>(_form, "linkLabelTerms").Left);
        }

        [Fact]
        public void StoredPathMakesItAnUpgradeUntilAnotherPathIsChosen()
        {
            string stored = NewFolder();
            StartUpgradeOf(stored);
            var options = Get<FormOptions>(_form, "_options");
            var button = Get<Button>(_form, "buttonInstall");

            Assert.Equal(stored, options.textBoxPath.Text);
            Assert.Equal("Upgrade", button.Text);
            Assert.False(options.checkBoxStartMenuShortcut.Enabled);
            Assert.False(options.checkBoxDesktopShortcut.Checked);
            // The upgrade state follows the path text rather than being fixed at start: another
            // path gives Install with the Start menu box freed and checked, and going back to the
            // stored path gives Upgrade again.
            options.textBoxPath.Text = NewFolder();
            Assert.Equal("Install", button.Text);
            Assert.Equal("By clicking \"Install\", you agree to the", Get<Label>(_form, "labelLicenseMessage").Text);
            Assert.True(options.checkBoxStartMenuShortcut.Enabled && options.checkBoxStartMenuShortcut.Checked);
            options.textBoxPath.Text = stored;
            Assert.Equal("Upgrade", button.Text);
        }

        [Fact]
        public void StandAloneClearsAndLocksTheBoxesAndSwitchingBackRestoresAnUpgradesShortcuts()
        {
            var options = Get<FormOptions>(StartUpgradeOf(NewFolder()), "_options");

            // Index 1 is the stand-alone type; the choice is written straight into the static
            // FormMain.Installer config.
            options.comboBoxInstallType.SelectedIndex = 1;
            Assert.True(FormMain.Installer.Config.IsPortableInstall);
            Assert.False(options.checkBoxStartMenuShortcut.Checked || options.checkBoxStartMenuShortcut.Enabled);
            Assert.False(options.checkBoxDesktopShortcut.Enabled || options.checkBoxQuickLaunchShortcut.Enabled);
            // Back on index 0, the upgrade's Start menu shortcut comes back checked and locked,
            // while the desktop box is free again.
            options.comboBoxInstallType.SelectedIndex = 0;
            Assert.False(FormMain.Installer.Config.IsPortableInstall);
            Assert.True(options.checkBoxStartMenuShortcut.Checked);
            Assert.False(options.checkBoxStartMenuShortcut.Enabled);
            Assert.True(options.checkBoxDesktopShortcut.Enabled);
        }

        [Fact]
        public void ShieldShowsForAPathTheUserCantWriteTo()
        {
            var options = Get<FormOptions>(Start(), "_options");
            var button = Get<Button>(_form, "buttonInstall");

            // Nobody, root included, can create a file in /proc.
            options.textBoxPath.Text = "/proc/BrariVo";
            // PathNeedsElevation walks up to /proc, the nearest existing folder, and fails to
            // create its temporary file there, so SetButtonElevationIndicator puts the shield
            // image on the button.
            Assert.NotNull(button.Image);
            options.textBoxPath.Text = Path.Combine(NewFolder(), "BrariVo");
            // A path in a fresh temp folder has a writable existing parent, so the image is
            // cleared.
            Assert.Null(button.Image);
        }

        [Fact]
        public void TermsLinkHandsTheAddressToTheBrowser()
        {
            // Mono looks the address up as a program on PATH before it asks a browser, and here
            // finds no browser: a script at that place on PATH stands in for it.
            string bin = NewFolder();
            string opened = Path.Combine(bin, "opened");
            string browser = Path.Combine(bin, "http:", "www.vendor.example", "terms");
            Directory.CreateDirectory(Path.GetDirectoryName(browser));
            // The script writes $0, the path it was started by, to the file, which shows the test
            // exactly what was run.
            File.WriteAllText(browser, "#!/bin/sh\necho \"$0\" > '" + opened + "'\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            // This changes PATH for the rest of the test process.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + Environment.GetEnvironmentVariable("PATH"));

            // The handler is invoked directly with a null sender and null event arguments, so it
            // must not use either.
            typeof(FormMain).GetMethod("linkLabelTerms_LinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Start(), new object[] { null, null });

            // The script runs in another process, so the file is polled for up to 100 times 100
            // ms, or 10 seconds.
            for (int i = 0; i < 100 && !File.Exists(opened); i++)
            {
                Thread.Sleep(100);
            }

            Assert.Equal(bin + "/http://www.vendor.example/terms", File.ReadAllText(opened).Trim());
        }

        [Fact]
        public void ClosingAsksAndNoKeepsTheWindow()
        {
            string question = null;
            Start().Show();

            // Close shows the question modally, and the timer answers it from inside that dialog's
            // loop; disposing the timer afterwards keeps it from answering later boxes.
            using (AnswerMessageBoxes(DialogResult.No, text => question = text))
            {
                _form.Close();
            }

            Assert.Equal("BrariVo has not finished installing. Are you sure you want to quit the installation?", question);
            // Answering No cancels the close, so the window stays shown.
            Assert.True(_form.Visible);
            using (AnswerMessageBoxes(DialogResult.Yes, text => { }))
            {
                _form.Close();
            }

            // Answering Yes lets the close go through, and closing a shown form disposes it.
            Assert.True(_form.IsDisposed);
        }
    }
}
