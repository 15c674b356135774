/*
 * Builds a small indicator control that pairs a channel label with a picture box used as an LED
 * lamp. The constructor sizes both children from the given lamp size, chooses the label text from
 * a type code, and places the label left or right of the lamp. SetColor then paints the lamp as a
 * filled ellipse.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
    public partial class ledPic : UserControl
    {
        /// <summary>
        /// Lamp size in pixels; SetColor reuses it as the ellipse bounds.
        /// </summary>
        private int _width = 20;
        private int _height = 20;

        public ledPic(int type, int ch, int w, int h, int side)
        {
            _width = w;
            _height = h;
            InitializeComponent();
            this.pBox.Width = _width;
            this.pBox.Height = _height;
            this.Width = this.pBox.Width + this.lbCH.Width;

            this.lbCH.Height = _height + 2;
            this.Height = this.lbCH.Height;
            switch (type)
            {
                case 0:
                    // "D2" pads to two digits, so channel 3 shows "DI:03".
                    this.lbCH.Text = "DI:" + ch.ToString("D2");
                    break;
                case 1:
                    this.lbCH.Text = "AI:" + ch.ToString("D2");
                    break;
                case 2:
                    this.lbCH.Text = "DO:" + ch.ToString("D2");
                    break;
                case 3:
                    this.lbCH.Text = "AO:" + ch.ToString("D2");
                    break;
                case 64:
                    // Codes 64 and 65 ignore ch entirely.
                    this.lbCH.Text = "Low";
                    break;
                case 65:
                    this.lbCH.Text = "High";
                    break;
                default:
                    this.lbCH.Text = "CH:" + ch.ToString("D2");
                    break;
            }
            if (side == 0)
            {
                lbCH.Location = new Point(0, 0);
                // The label is two pixels taller than the lamp, so the vertical offset works out
                // to one pixel.
                pBox.Location = new Point(lbCH.Left + lbCH.Width+1, (lbCH.Height - pBox.Height) / 2);
            }
            else
            {
                pBox.Location = new Point(0, 0);
                lbCH.Location = new Point(pBox.Left + pBox.Width + 1, (lbCH.Height - pBox.Height) / 2);
            }
        }
        public void SetColor(Color color)
        {
            // The brush and Graphics are disposed after the single fill.
            using (SolidBrush brush = new SolidBrush(color))
            using (Graphics Device = this.pBox.CreateGraphics())
            {
                Device.FillEllipse(brush, new Rectangle(0, 0, this._width, this._height));
            }
        }
    }
}
