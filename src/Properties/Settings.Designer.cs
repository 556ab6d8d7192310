namespace VS2005ToolboxInstaller.Properties {
    
    
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "8.0.0" +
        ".0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("ASPNetFlashVideo")]
        public string TabName {
            get {
                return ((string)(this["TabName"]));
            }
        }
        
        [global::System.Configuration.DefaultSettingValueAttribute("NET2\\ASPNetFlashVideo.NET2.dll")]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        public string RelativeAssemblyPath {
            get {
                return ((string)(this["RelativeAssemblyPath"]));
            }
        }
        
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("NET2\\ASPNetFlashVideo.NET2.AJAX.dll")]
        public string RelativeAssemblyPathAjax {
            get {
                return ((string)(this["RelativeAssemblyPathAjax"]));
            }
        }
    }
}
