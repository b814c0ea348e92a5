/*
 * Declares the application settings class for the My namespace and exposes one shared instance of
 * it through Default.
 */
namespace rateClickService.My {
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "9.0.0.0")]
    internal sealed partial class MySettings : global::System.Configuration.ApplicationSettingsBase {
        /// <summary>
        /// Created once at type initialization. Synchronized wraps it so that setting reads and
        /// writes from several threads are serialized.
        /// </summary>
        private static MySettings defaultInstance = ((MySettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new MySettings())));
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public MySettings() {
        }
        
        /// <summary>
        /// Every caller gets the same wrapped instance, so a change made through Default is seen
        /// throughout the process.
        /// </summary>
        public static MySettings Default {
            get {
                return defaultInstance;
            }
        }
    }
}
