using EnvDTE;

namespace VS2005ToolboxInstaller
{
    /// <summary>
    /// Adds and removes toolbox tabs through Visual Studio 2005's automation object.
    /// </summary>
    public class VS2005ToolboxConfigure
    {
        private DTE dte;
        private bool showWindow;

        /// <summary>
        /// Whether Initialize shows Visual Studio's main window.
        /// </summary>
        public bool ShowWindow
        {
            get { return showWindow; }
            set { showWindow = value; }
        }

        /// <summary>
        /// Starts Visual Studio 2005.
        /// </summary>
        public void Initialize()
        {
            dte = (DTE)Microsoft.VisualBasic.Interaction.CreateObject("VisualStudio.DTE.8.0", "");
            if (showWindow)
            {
                dte.MainWindow.Visible = true;
            }
        }

        /// <summary>
        /// Adds the tab tabName and puts each assembly's controls into it.
        /// </summary>
        public void InstallComponents(string tabName, string[] assemblies)
        {
            ToolBoxTab tab = ToolBox.ToolBoxTabs.Add(tabName);
            tab.Activate();
            foreach (string assembly in assemblies)
            {
                tab.ToolBoxItems.Add(tabName, assembly, vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);
            }
        }

        /// <summary>
        /// Deletes the tab tabName where there is one.
        /// </summary>
        public void UninstallComponents(string tabName)
        {
            foreach (ToolBoxTab tab in ToolBox.ToolBoxTabs)
            {
                if (tab.Name == tabName)
                {
                    tab.Delete();
                    break;
                }
            }
        }

        /// <summary>
        /// Quits Visual Studio, if Initialize started it.
        /// </summary>
        public void Uninitialize()
        {
            if (dte != null)
            {
                dte.Quit();
                dte = null;
            }
        }

        private ToolBox ToolBox
        {
            get { return (ToolBox)dte.Windows.Item(Constants.vsWindowKindToolbox).Object; }
        }
    }
}
