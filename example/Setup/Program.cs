// Plays Windows Installer's part for the custom actions, and no more: hands the custom action data to
// the installer as its Context's Parameters and runs Install and Commit, or with /u Uninstall.
using System.Collections;
using System.Configuration.Install;

namespace Setup
{
    /// <summary>
    /// Setup.exe /INSTALL_PATH=folder/ /AjaxSupport=1 installs; Setup.exe /u uninstalls.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            Installer installer = new VS2005ToolboxInstaller.VS2005ToolboxInstaller();
            installer.Context = new InstallContext();
            bool uninstall = false;
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                if (equals < 0)
                {
                    uninstall = arg == "/u";
                }
                else
                {
                    installer.Context.Parameters[arg.Substring(1, equals - 1)] = arg.Substring(equals + 1);
                }
            }
            if (uninstall)
            {
                installer.Uninstall(null);
                return;
            }
            IDictionary state = new Hashtable();
            installer.Install(state);
            installer.Commit(state);
        }
    }
}
