namespace Branevik.Service1004mc.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal Resources() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Branevik.Service1004mc.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap MarketAnalysisAppIntro {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("MarketAnalysisAppIntro")));
            }
        }
        
        internal static global::System.Drawing.Bitmap WcaBanner {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("WcaBanner")));
            }
        }
    }
}
