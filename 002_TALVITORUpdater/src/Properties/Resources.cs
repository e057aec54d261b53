namespace TALVITOR.Updater.Properties {
    
    /// <summary>
    /// The two button images: blank placeholders (the original images are not in the repo).
    /// </summary>
    internal class Resources {
        
        internal static global::System.Drawing.Bitmap btnStart_Image {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }
        
        internal static global::System.Drawing.Bitmap btnExit_Image {
            get {
                return new global::System.Drawing.Bitmap(16, 16);
            }
        }
    }
}
