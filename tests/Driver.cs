using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UploadinatorInstaller.Tests
{
    /// <summary>
    /// Runs FormMain as Program does and clicks Install, in a child process. Its arguments:
    /// "path=P" types P as the options' path, "desktop" checks the desktop box, "portable" picks
    /// the stand-alone install, "fluffy=P" first stores P as the older product's path. Message
    /// boxes are answered OK and printed.
    /// </summary>
    public static class Driver
    {
        [STAThread]
        public static void Main(string[] args)
        {
            string fluffy = Value(args, "fluffy");
            if (fluffy != null)
            {
                Registry.CurrentUser.CreateSubKey(@"Software\Sample Author\Uploadinator").SetValue("FluffyAppPath", fluffy);
            }

            var form = new FormMain(new string[0]);
            var options = Get<FormOptions>(form, "_options");
            options.textBoxPath.Text = Value(args, "path") ?? options.textBoxPath.Text;
            options.checkBoxDesktopShortcut.Checked |= args.Contains("desktop");
            options.comboBoxInstallType.SelectedIndex = args.Contains("portable") ? 1 : 0;
            AnswerMessageBoxes(DialogResult.OK, text => Console.WriteLine("MessageBox: " + text));
            form.Show();
            Get<Button>(form, "buttonInstall").PerformClick();
        }

        static string Value(string[] args, string name)
        {
            return args.Where(x => x.StartsWith(name + "=")).Select(x => x.Substring(name.Length + 1)).FirstOrDefault();
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Answers every message box that the thread opens with the result, handing on its text.
        /// </summary>
        public static Timer AnswerMessageBoxes(DialogResult result, Action<string> seen)
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
                {
                    seen((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.DialogResult = result;
                }
            };
            timer.Start();
            return timer;
        }

        /// <summary>
        /// Runs the exe under Mono with HOME and ProgramFiles in the root folder; returns what it
        /// printed and its exit code.
        /// </summary>
        public static string Run(string root, string exe, string arguments)
        {
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + arguments) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["HOME"] = Path.Combine(root, "home");
            info.EnvironmentVariables["ProgramFiles"] = Path.Combine(root, "pf");
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(120000))
                {
                    process.Kill();
                }

                return process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd() + "exit " + process.ExitCode;
            }
        }

        /// <summary>
        /// A value that a child process stored in its HKCU, read from Mono's registry files.
        /// </summary>
        public static string RegistryValue(string root, string key, string name)
        {
            string file = Path.Combine(root, "home", ".mono", "registry", "CurrentUser", key.ToLowerInvariant().Replace('\\', '/'), "values.xml");
            return File.Exists(file) ? XDocument.Load(file).Root.Elements().Where(x => (string)x.Attribute("name") == name).Select(x => x.Value).SingleOrDefault() : null;
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }
    }
}
