using System.Drawing;
using System.Resources;

namespace NSFtoEMLConverter.Properties
{
    /// <summary>The images of Resources.resx.</summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("NSFtoEMLConverter.Properties.Resources", typeof(Resources).Assembly);

        internal static Bitmap OpenImage => (Bitmap)resourceManager.GetObject("OpenImage");
        internal static Bitmap ScanImage => (Bitmap)resourceManager.GetObject("ScanImage");
        internal static Bitmap ExitImage => (Bitmap)resourceManager.GetObject("ExitImage");
        internal static Bitmap RibbonImage => (Bitmap)resourceManager.GetObject("RibbonImage");
        internal static Bitmap Butt_Folder => (Bitmap)resourceManager.GetObject("Butt_Folder");
        internal static Bitmap Butt_Cancel => (Bitmap)resourceManager.GetObject("Butt_Cancel");
        internal static Bitmap Butt_Start => (Bitmap)resourceManager.GetObject("Butt_Start");
    }
}
