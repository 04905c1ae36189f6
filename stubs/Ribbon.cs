// Stand-in for the WinForms ribbon control library, which cannot be had here. The program builds
// its ribbon tabs but places no ribbon control on a form, so these are plain components that hold
// what is set on them.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms
{
    public class RibbonTab : Component
    {
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public string Text { get; set; }
    }

    public class RibbonPanel : Component
    {
        public bool ButtonMoreEnabled { get; set; }
        public bool ButtonMoreVisible { get; set; }
        public Image Image { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
        public string Text { get; set; }
    }

    public abstract class RibbonItem : Component
    {
    }

    public class RibbonButton : RibbonItem
    {
        public Image Image { get; set; }
        public Image SmallImage { get; set; }
        public string Text { get; set; }
        public event EventHandler Click;
    }

    public class RibbonSeparator : RibbonItem
    {
    }
}
