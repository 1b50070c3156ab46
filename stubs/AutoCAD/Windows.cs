// Stand-in for AutoCAD's ribbon (Autodesk.Windows): holds what the plug-in sets and draws nothing.
// Image, LargeImage and Orientation are WPF values held as object, so that this assembly loads
// where WPF does not (Mono).
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        /// <summary>
        /// Always set in this stub, created with the class; in AutoCAD this property stays null
        /// until the ribbon has been created.
        /// </summary>
        public static RibbonControl Ribbon { get; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public List<RibbonTab> Tabs { get; } = new List<RibbonTab>();
    }

    public class RibbonTab
    {
        public string Title { get; set; }
        public string Id { get; set; }
        public List<RibbonPanel> Panels { get; } = new List<RibbonPanel>();
        public bool IsActive { get; set; }
    }

    public class RibbonPanel
    {
        public RibbonPanelSource Source { get; set; }
    }

    public class RibbonPanelSource
    {
        public string Title { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public enum RibbonItemSize
    {
        Standard,
        Large
    }

    public class RibbonItem
    {
        public string Text { get; set; }
        public bool ShowText { get; set; }
    }

    public class RibbonButton : RibbonItem
    {
        public bool ShowImage { get; set; }
        public object Image { get; set; }
        public object LargeImage { get; set; }
        public RibbonItemSize Size { get; set; }
        public object Orientation { get; set; }
        public ICommand CommandHandler { get; set; }
    }

    public class RibbonSplitButton : RibbonButton
    {
        public bool IsSplit { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonPropertyChangedEventArgs : EventArgs
    {
    }

    public class RibbonCombo : RibbonItem
    {
        private RibbonItem current;

        public double Width { get; set; }
        public double MinWidth { get; set; }
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();

        public event EventHandler<RibbonPropertyChangedEventArgs> CurrentChanged;

        public RibbonItem Current
        {
            get { return current; }
            set
            {
                if (current == value)
                    return;
                current = value;
                CurrentChanged?.Invoke(this, new RibbonPropertyChangedEventArgs());
            }
        }
    }

    public class RibbonRowPanel : RibbonItem
    {
        public List<RibbonItem> Items { get; } = new List<RibbonItem>();
    }

    public class RibbonRowBreak : RibbonItem
    {
    }

    public class RibbonSeparator : RibbonItem
    {
    }
}
