// Stand-in for the DevExpress printing system (a renderer, not rebuilt): creating a link's
// document raises its header event with a graphics object that records text bricks, and the
// preview control paints those bricks above the linked components. No export, page setup or
// pagination.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraPrinting
{
    /// <summary>
    /// Only None is defined here, whereas DevExpress also has Left, Top, Right, Bottom and All.
    /// </summary>
    public enum BorderSide { None }

    public class TextBrick
    {
        public string Text;
        public Color ForeColor;
        public RectangleF Rect;
        public Font Font;
        public HorzAlignment HorzAlignment { get; set; }
        public VertAlignment VertAlignment { get; set; }
    }

    public class BrickGraphics
    {
        public Font Font { get; set; }
        public List<TextBrick> Bricks { get; } = new List<TextBrick>();

        /// <summary>
        /// The sides argument is ignored in this stub, so no borders are drawn, unlike DevExpress,
        /// which draws the brick's border on those sides.
        /// </summary>
        public TextBrick DrawString(string text, Color foreColor, RectangleF rect, BorderSide sides)
        {
            TextBrick brick = new TextBrick { Text = text, ForeColor = foreColor, Rect = rect, Font = Font };
            Bricks.Add(brick);
            return brick;
        }
    }

    public class CreateAreaEventArgs : EventArgs
    {
        public CreateAreaEventArgs(BrickGraphics graph)
        {
            Graph = graph;
        }

        public BrickGraphics Graph { get; }
    }

    public delegate void CreateAreaEventHandler(object sender, CreateAreaEventArgs e);

    public class Document
    {
        public string Name { get; set; }
        public List<TextBrick> Bricks { get; internal set; } = new List<TextBrick>();
        public List<Control> Components { get; internal set; } = new List<Control>();
    }

    public class PrintPreviewOptions
    {
        public string DefaultDirectory { get; set; }
    }

    public class ExportOptions
    {
        public PrintPreviewOptions PrintPreview { get; } = new PrintPreviewOptions();
    }

    public class PrintingSystem
    {
        public List<LinkBase> Links { get; } = new List<LinkBase>();
        public Document Document { get; } = new Document();
        public ExportOptions ExportOptions { get; } = new ExportOptions();
    }

    public abstract class LinkBase
    {
        public PrintingSystem PrintingSystem { get; set; }
        public event CreateAreaEventHandler CreateMarginalHeaderArea;
        internal abstract IEnumerable<Control> Components { get; }

        /// <summary>
        /// Only the marginal header event is raised in this stub, and each call replaces the
        /// document's bricks and components. DevExpress also raises the detail, footer and other
        /// area events.
        /// </summary>
        public void CreateDocument()
        {
            BrickGraphics graph = new BrickGraphics();
            CreateMarginalHeaderArea?.Invoke(this, new CreateAreaEventArgs(graph));
            PrintingSystem.Document.Bricks = graph.Bricks;
            PrintingSystem.Document.Components = Components.ToList();
        }
    }

    public class PrintableComponentLink : LinkBase
    {
        public Control Component { get; set; }
        internal override IEnumerable<Control> Components => new[] { Component };
    }

    /// <summary>
    /// Shows its printing system's document as one page.
    /// </summary>
    public class PrintControl : Panel
    {
        private readonly PictureBox page = new PictureBox { SizeMode = PictureBoxSizeMode.AutoSize };

        public PrintControl()
        {
            AutoScroll = true;
            Controls.Add(page);
        }

        public PrintingSystem PrintingSystem
        {
            set
            {
                Document document = value.Document;
                int top = document.Bricks.Count == 0 ? 0 : (int)document.Bricks.Max(b => b.Rect.Bottom);
                int width = Math.Max(700, document.Components.Max(c => c.DisplayRectangle.Width));
                Bitmap bitmap = new Bitmap(width, top + document.Components.Sum(c => c.DisplayRectangle.Height));
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    foreach (TextBrick brick in document.Bricks)
                    {
                        using (Brush brush = new SolidBrush(brick.ForeColor))
                        {
                            StringFormat format = new StringFormat { Alignment = (StringAlignment)brick.HorzAlignment, LineAlignment = (StringAlignment)brick.VertAlignment };
                            g.DrawString(brick.Text, brick.Font, brush, brick.Rect, format);
                        }
                    }
                    foreach (Control component in document.Components)
                    {
                        Paint(g, component, 0, top);
                        top += component.DisplayRectangle.Height;
                    }
                }
                page.Image = bitmap;
            }
        }

        /// <summary>
        /// DrawToBitmap paints a control but not its children under Mono, so each child is
        /// painted in turn at its place.
        /// </summary>
        private static void Paint(Graphics g, Control control, int x, int y)
        {
            if (control.Width > 0 && control.Height > 0)
            {
                using (Bitmap bitmap = new Bitmap(control.Width, control.Height))
                {
                    control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
                    g.DrawImage(bitmap, x, y);
                }
            }
            foreach (Control child in control.Controls)
            {
                Paint(g, child, x + child.Left, y + child.Top);
            }
        }
    }
}

namespace DevExpress.XtraPrintingLinks
{
    public class CompositeLink : DevExpress.XtraPrinting.LinkBase
    {
        public List<DevExpress.XtraPrinting.LinkBase> Links { get; } = new List<DevExpress.XtraPrinting.LinkBase>();
        internal override IEnumerable<Control> Components => Links.SelectMany(link => link.Components);
    }
}
