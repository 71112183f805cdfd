namespace QIF2IIF.Properties {
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("QIF2IIF.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Drawing.Bitmap background {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("background")));
            }
        }
        
        internal static global::System.Drawing.Bitmap menubar {
            get {
                return ((global::System.Drawing.Bitmap)(ResourceManager.GetObject("menubar")));
            }
        }
    }
}
