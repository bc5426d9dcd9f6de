// Stand-in for the DevExpress WinForms layout, tab, editor and bar controls (commercial, served
// by no registry): each type is the plain Windows Forms control it resembles, with only the
// members that the program calls. Types that the program only declares are empty.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// Lays out what it holds in a flow, under its Text as a caption when that is set.
    /// </summary>
    public class BaseLayoutItem : FlowLayoutPanel
    {
        public BaseLayoutItem()
        {
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        protected override void OnTextChanged(EventArgs e)
        {
            Padding = new Padding(0, Text == "" ? 0 : Font.Height + 6, 0, 0);
            Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawString(Text, Font, Brushes.Black, 2, 3);
        }
    }

    public class LayoutControl : BaseLayoutItem
    {
        public LayoutControl()
        {
            AutoSize = false;
            AutoScroll = true;
        }
    }

    public class LayoutControlGroup : BaseLayoutItem
    {
        public LayoutControlGroup()
        {
            FlowDirection = FlowDirection.TopDown;
            WrapContents = false;
            BorderStyle = BorderStyle.FixedSingle;
        }
    }

    /// <summary>
    /// Holds one control; its sizes are the item's own and the control's limits.
    /// </summary>
    public class LayoutControlItem : BaseLayoutItem
    {
        public Control Control { set { Controls.Add(value); } }
        public Size MinSize { set { MinimumSize = value; } }
        public Size MaxSize { set { MaximumSize = value; } }
        public Size ControlMinSize { set { Controls[0].MinimumSize = value; } }
        public Size ControlMaxSize { set { Controls[0].MaximumSize = value; } }
    }

    public class EmptySpaceItem { }
    public class SplitterItem { }
}

namespace DevExpress.XtraTab
{
    public class XtraTabControl : TabControl { }
    public class XtraTabPage : TabPage { }
}

namespace DevExpress.XtraEditors
{
    public class LabelControl : Label
    {
        public LabelControl()
        {
            AutoSize = true;
        }
    }

    public class StyleController { }
    public class CalcEdit { }
    public class PictureEdit { }
}

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemMarqueeProgressBar { }
}

namespace DevExpress.Utils
{
    public enum HorzAlignment { Near, Center }
    public enum VertAlignment { Near, Center }

    /// <summary>
    /// A grid column's display format, kept in the column's cell style.
    /// </summary>
    public class FormatInfo
    {
        private readonly DataGridViewCellStyle style;

        public FormatInfo(DataGridViewCellStyle style)
        {
            this.style = style;
        }

        public string FormatString
        {
            get { return style.Format; }
            set { style.Format = value; }
        }
    }

    public class ToolTipController { }
}

namespace DevExpress.LookAndFeel
{
    public class DefaultLookAndFeel { }
}

namespace DevExpress.XtraBars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : EventArgs { }

    /// <summary>
    /// A bar is a menu strip, its sub items are menus and its button items raise ItemClick.
    /// </summary>
    public class Bar : MenuStrip { }
    public class BarSubItem : ToolStripMenuItem { }

    public class BarButtonItem : ToolStripMenuItem
    {
        public event ItemClickEventHandler ItemClick;

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ItemClick?.Invoke(this, new ItemClickEventArgs());
        }
    }

    public class BarManager { }
    public class BarDockControl { }
    public class BarEditItem { }
    public class BarCheckItem { }
    public class BarStaticItem { }
    public class PopupMenu { }
}
