namespace ReportViewer.Properties {
    using System;

    /// <summary>
    /// Strongly typed access to Resources.resx (the splash images of frmDummy).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("ReportViewer.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Bitmap cup {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("cup")));
            }
        }

        internal static System.Drawing.Bitmap Waiting {
            get {
                return ((System.Drawing.Bitmap)(ResourceManager.GetObject("Waiting")));
            }
        }
    }
}
