// Stand-in for the DevExpress WinForms ribbon (RibbonForm, RibbonControl, pages, groups and bar
// buttons), which is not served. Only the members that LicenseViewer calls, built on WinForms: the
// ribbon is a TabControl with one tab a page, a group box a group, and a button an item that
// raises ItemClick.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs
    {
    }

    public class ItemImageOptions
    {
        public int ImageIndex { get; set; } = -1;

        public int LargeImageIndex { get; set; } = -1;
    }

    public class BarItem
    {
        public string Caption { get; set; }

        public int Id { get; set; }

        public string Name { get; set; }

        public ItemImageOptions ImageOptions { get; } = new ItemImageOptions();

        public event ItemClickEventHandler ItemClick;

        internal void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs());
    }

    public class BarButtonItem : BarItem
    {
    }
}

namespace DevExpress.XtraBars.Ribbon
{
    public enum RibbonControlStyle { Office2010 }

    public enum ShowPageHeadersMode { Show }

    public enum RibbonPageGroupState { Expanded }

    public class RibbonForm : Form
    {
        public RibbonControl Ribbon { get; set; }
    }

    public class RibbonPage
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
    }

    public class RibbonPageGroup
    {
        public string Name { get; set; }

        public string Text { get; set; }

        public bool AllowTextClipping { get; set; }

        public RibbonPageGroupState State { get; set; }

        public List<BarItem> ItemLinks { get; } = new List<BarItem>();
    }

    /// <summary>Shows its pages as tabs once initialised (EndInit).</summary>
    public class RibbonControl : Control, ISupportInitialize
    {
        readonly TabControl tabs = new TabControl { Dock = DockStyle.Fill };

        public RibbonControl()
        {
            Dock = DockStyle.Top;
            Controls.Add(tabs);
        }

        public string ApplicationButtonText { get; set; }

        public BarItem ExpandCollapseItem { get; } = new BarButtonItem();

        public BarItem SearchEditItem { get; } = new BarButtonItem();

        public ImageList Images { get; set; }

        public ImageList LargeImages { get; set; }

        public List<BarItem> Items { get; } = new List<BarItem>();

        public int MaxItemId { get; set; }

        public List<RibbonPage> Pages { get; } = new List<RibbonPage>();

        public RibbonControlStyle RibbonStyle { get; set; }

        public ShowPageHeadersMode ShowPageHeadersMode { get; set; }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Builds the tabs from Pages as they are at this call. Pages, groups or items added later
        /// stay hidden until EndInit runs again, unlike the library's ribbon, which shows them as
        /// they are added.
        /// </summary>
        public void EndInit()
        {
            tabs.TabPages.Clear();
            foreach (RibbonPage page in Pages)
            {
                FlowLayoutPanel groups = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
                foreach (RibbonPageGroup group in page.Groups)
                {
                    FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoSize = true, WrapContents = false };
                    foreach (BarItem item in group.ItemLinks)
                    {
                        Button button = new Button { Text = item.Caption, Image = GetImage(item.ImageOptions), TextImageRelation = TextImageRelation.ImageAboveText, AutoSize = true };
                        button.Click += (sender, e) => item.PerformClick();
                        buttons.Controls.Add(button);
                    }
                    GroupBox box = new GroupBox { Text = group.Text, AutoSize = true, AutoSizeMode = AutoSizeMode.GrowAndShrink };
                    box.Controls.Add(buttons);
                    groups.Controls.Add(box);
                }
                TabPage tab = new TabPage(page.Text);
                tab.Controls.Add(groups);
                tabs.TabPages.Add(tab);
            }
        }

        System.Drawing.Image GetImage(ItemImageOptions options)
        {
            if (LargeImages != null && options.LargeImageIndex >= 0 && options.LargeImageIndex < LargeImages.Images.Count)
                return LargeImages.Images[options.LargeImageIndex];
            if (Images != null && options.ImageIndex >= 0 && options.ImageIndex < Images.Images.Count)
                return Images.Images[options.ImageIndex];
            return null;
        }
    }
}
