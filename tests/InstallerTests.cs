/*
 * Runs the installer end to end by calling Setup's Main with the arguments Windows Installer would
 * pass, then checks StandIn.ToolboxFile line by line. Each test gets a fresh random install folder
 * with a NET2 subfolder, and a toolbox file holding only "Other", so any line added or removed
 * comes from the run.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using VisualStudio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the custom actions through Setup, as Windows Installer does, against the stand-in's toolbox.
    /// </summary>
    public class InstallerTests : IDisposable
    {
        /// <summary>
        /// The trailing slash lets paths be built by plain concatenation, as with "NET2/" below.
        /// </summary>
        private string installPath = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";

        public InstallerTests()
        {
            Directory.CreateDirectory(installPath + "NET2");
            File.WriteAllLines(StandIn.ToolboxFile, new string[] { "Other" });
        }

        public void Dispose()
        {
            Directory.Delete(installPath, true);
        }

        [Theory]
        [InlineData("1", "ASPNetFlashVideo.NET2.AJAX.dll")]
        [InlineData("0", "ASPNetFlashVideo.NET2.dll")]
        public void InstallAddsTabWithTheChosenAssembly(string ajaxSupport, string assembly)
        {
            File.WriteAllText(installPath + "NET2/" + assembly, "");
            Run(DialogResult.OK, "/INSTALL_PATH=" + installPath, "/AjaxSupport=" + ajaxSupport);
            // The expected entry is the tab name, a tab character and the assembly's path, with a
            // backslash before the file name.
            Assert.Equal(new string[] { "Other", "ASPNetFlashVideo\t" + installPath + "NET2\\" + assembly },
                File.ReadAllLines(StandIn.ToolboxFile));
        }

        [Fact]
        public void UninstallRemovesOnlyTheTab()
        {
            // This gives uninstall a tab line to remove beside "Other".
            File.AppendAllText(StandIn.ToolboxFile, "ASPNetFlashVideo\t/a.dll\n");
            Run(DialogResult.OK, "/u");
            Assert.Equal(new string[] { "Other" }, File.ReadAllLines(StandIn.ToolboxFile));
        }

        [Fact]
        public void CancelWhileDevenvRunsLeavesToolboxUntouched()
        {
            File.WriteAllText(installPath + "NET2/ASPNetFlashVideo.NET2.AJAX.dll", "");
            // The copy runs sleep for 30 seconds under the name devenv, so ProcessRunning reports
            // true.
            File.Copy("/bin/sleep", installPath + "devenv");
            Process devenv = Process.Start(installPath + "devenv", "30");
            Assert.True(VS2005ToolboxInstaller.VS2005ToolboxInstaller.ProcessRunning);
            Run(DialogResult.Cancel, "/INSTALL_PATH=" + installPath, "/AjaxSupport=1");
            // This gives the cancelled uninstall a tab line it must leave alone.
            File.AppendAllText(StandIn.ToolboxFile, "ASPNetFlashVideo\n");
            Run(DialogResult.Cancel, "/u");
            devenv.Kill();
            Assert.Equal(new string[] { "Other", "ASPNetFlashVideo" }, File.ReadAllLines(StandIn.ToolboxFile));
        }

        [Fact]
        public void ToolboxErrorGoesToConsoleAndCommitDoesNotThrow()
        {
            TextWriter output = Console.Out;
            StringWriter console = new StringWriter();
            Console.SetOut(console);
            // No assembly file is written here, so the error must reach the console instead of
            // being thrown.
            Run(DialogResult.OK, "/INSTALL_PATH=" + installPath, "/AjaxSupport=1");
            Console.SetOut(output);
            Assert.Contains("FileNotFoundException", console.ToString());
        }

        /// <summary>
        /// Runs Setup with args, giving each message box that opens the answer.
        /// </summary>
        private static void Run(DialogResult answer, params string[] args)
        {
            // A Windows Forms timer ticks through the message loop that a modal box runs, so it
            // can answer while Main waits.
            Timer timer = new Timer();
            timer.Tick += delegate
            {
                // Answering can close a box and change OpenForms, so the loop walks a copy.
                foreach (Form box in new ArrayList(Application.OpenForms))
                {
                    box.DialogResult = answer;
                }
            };
            timer.Start();
            Setup.Program.Main(args);
            timer.Dispose();
        }
    }
}
