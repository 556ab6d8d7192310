/*
 * Installer custom action that puts a control assembly on a Visual Studio toolbox tab when the
 * install commits, and removes that tab's controls on uninstall. Both paths read the tab name from
 * the application settings. Each then blocks with Retry/Cancel prompts while any devenv process is
 * running. Next it calls Initialize, the install or uninstall call, and Uninitialize on
 * VS2005ToolboxConfigure, in that order. Exceptions from those calls are written to the console
 * and are not rethrown, so the setup itself still succeeds.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.Collections;
using System.Diagnostics;
using VS2005ToolboxInstaller.Properties;
using System.Windows.Forms;
using Microsoft.Win32;

namespace VS2005ToolboxInstaller
{
    [RunInstaller(true)]
    public class VS2005ToolboxInstaller : Installer
    {
        private System.ComponentModel.IContainer components = null;
        
        public VS2005ToolboxInstaller()
            : base()
        {
           
            //This call is required by the designer.
            InitializeComponent();
        }

        public override void Commit(IDictionary savedState)
        {
            base.Commit(savedState);
           
            string installPath         = Context.Parameters["INSTALL_PATH"];
            string supportAjax         = Context.Parameters["AjaxSupport"];
         
            Settings settings = Settings.Default;
            String tabName             = settings.TabName;
            String assemblyPath        = "";
            // Any value other than "1" selects the non-AJAX assembly, including null when the
            // AjaxSupport parameter was not passed.
            if (supportAjax != "1")
           
            {
                // This is plain concatenation, so INSTALL_PATH must end with a separator:
                // "C:\App\" gives "C:\App\NET2\ASPNetFlashVideo.NET2.dll".
                assemblyPath    = installPath + settings.RelativeAssemblyPath;
            }
            else
            {
                assemblyPath = installPath + settings.RelativeAssemblyPathAjax;
            }
            
            string initmsg = "About to install \"" + assemblyPath
                    + "\" to the Visual Studio 8.0 Toolbox.  "
                    + Environment.NewLine + "Please close any running Visual Studio .NET applications."; 

            
            MessageBox.Show(initmsg, "Visual Studio .NET Toolbox Installation", MessageBoxButtons.OK);
            
            String[] assemblies = new String[] { assemblyPath };

            // The loop re-checks after every Retry and only ends once no devenv process is left or
            // the user cancels.
            while (ProcessRunning)
            {
                string msg = "Please close all Visual Studio .NET applications "+
                    "so that " + tabName +
                    " controls can be added to the Visual Studio .NET Toolbox.";
                DialogResult result =
                    MessageBox.Show(msg, "Please close Microsoft Visual Studio", MessageBoxButtons.RetryCancel);
                if (result == DialogResult.Cancel)
                {
                    // Cancelling skips the toolbox step but does not fail the commit, because
                    // nothing is thrown.
                    return;
                }
            }
            VS2005ToolboxConfigure configure = new VS2005ToolboxConfigure();
            // Only the install path sets ShowWindow; Uninstall leaves it at its default.
            configure.ShowWindow = true;
            try
            {
                configure.Initialize();
                configure.InstallComponents(tabName, assemblies);
            }
            catch (Exception e)
            {
                // Errors are swallowed here, so a failed toolbox registration never rolls back the
                // installation.
                Console.WriteLine(e.ToString());
            }
            finally
            {
                // Runs even when Initialize threw, so Uninitialize must tolerate a partly
                // initialized object.
                configure.Uninitialize();
            }
        }

        public override void Uninstall(IDictionary savedState)
        {
            // The base uninstall runs before the prompt, so it has already happened even if the
            // user then cancels.
            base.Uninstall(savedState);
            Settings settings = Settings.Default;
            String tabName = settings.TabName;
            while (ProcessRunning)
            {
                string msg = "Please close all Visual Studio .NET applications "+
                    "so that " + tabName +
                    " controls can be removed from the Visual Studio .NET Toolbox.";
                DialogResult result =
                    MessageBox.Show(msg, "Please close Microsoft Visual Studio", MessageBoxButtons.RetryCancel);
                if (result == DialogResult.Cancel)
                {
                    return;
                }
            }
            VS2005ToolboxConfigure configure = new VS2005ToolboxConfigure();
            try
            {
                configure.Initialize();
                configure.UninstallComponents(tabName);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
            finally
            {
                configure.Uninitialize();
            }
        }

        public static bool ProcessRunning
        {
            get
            {
                
                // Matches devenv processes by name on the local machine.
                return Process.GetProcessesByName("devenv").Length > 0;
                
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
        }
    }
}
