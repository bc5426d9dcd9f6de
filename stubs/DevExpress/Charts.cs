// Stand-in for the DevExpress chart control (commercial, served by no registry): it draws its
// series as step lines over the rows of its data table, under its first title.
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    public class ChartTitle
    {
        public string Text { get; set; }
    }

    public class Series
    {
        public string Name { get; set; }
        public string ArgumentDataMember { get; set; }
        public string ValueDataMember { get; set; }
    }

    public class ChartControl : Control
    {
        private static readonly Color[] Palette = { Color.RoyalBlue, Color.OrangeRed, Color.SeaGreen };
        private DataTable dataSource;

        public ChartControl()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
            BackColor = Color.White;
        }

        public List<ChartTitle> Titles { get; } = new List<ChartTitle>();
        public List<Series> Series { get; } = new List<Series>();

        /// <summary>
        /// In this stub the property takes only a DataTable and has no getter. In DevExpress,
        /// DataSource is an object property that can be read back.
        /// </summary>
        public DataTable DataSource
        {
            set
            {
                dataSource = value;
                value.RowChanged += (sender, e) => Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // In this stub only the first title is drawn. DevExpress charts show every title in
            // Titles.
            if (Titles.Count > 0)
            {
                g.DrawString(Titles[0].Text, Font, Brushes.Black, 4, 4);
            }
            Rectangle plot = new Rectangle(44, 24 + Font.Height, Width - 54, Height - 34 - 2 * Font.Height);
            g.DrawRectangle(Pens.Gray, plot);
            int count = dataSource == null ? 0 : dataSource.Rows.Count;
            if (count == 0 || plot.Width <= 0 || plot.Height <= 0)
            {
                return;
            }
            double max = Series.SelectMany(s => dataSource.Rows.Cast<DataRow>().Select(r => Convert.ToDouble(r[s.ValueDataMember]))).Max();
            max = max > 0 ? max : 1;
            g.DrawString(max.ToString("0.##"), Font, Brushes.Black, 2, plot.Top);
            g.DrawString("0", Font, Brushes.Black, 2, plot.Bottom - Font.Height);
            float step = (float)plot.Width / count;
            for (int i = 0; i < 4; i++)
            {
                object argument = dataSource.Rows[i * count / 4][Series[0].ArgumentDataMember];
                g.DrawString(string.Format("{0:t}", argument), Font, Brushes.Black, plot.Left + i * count / 4 * step, plot.Bottom + 2);
            }
            for (int s = 0; s < Series.Count; s++)
            {
                PointF[] line = new PointF[2 * count];
                for (int i = 0; i < count; i++)
                {
                    float y = plot.Bottom - (float)(Convert.ToDouble(dataSource.Rows[i][Series[s].ValueDataMember]) / max * plot.Height);
                    line[2 * i] = new PointF(plot.Left + i * step, y);
                    line[2 * i + 1] = new PointF(plot.Left + (i + 1) * step, y);
                }
                using (Pen pen = new Pen(Palette[s % Palette.Length], 2))
                using (Brush brush = new SolidBrush(pen.Color))
                {
                    g.DrawLines(pen, line);
                    g.DrawString(Series[s].Name, Font, brush, plot.Left + 4 + s * 120, 8 + Font.Height);
                }
            }
        }
    }
}
