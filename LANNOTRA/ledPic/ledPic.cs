/*
 * A WinForms user control that shows one channel indicator: a label beside a PictureBox on which
 * SetColor paints a filled ellipse. The constructor sizes the box from the given width and height
 * and sizes the control to fit label and box. It then sets the label text from a type code and
 * channel number, and lays the two out in the order chosen by side.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace LANNOTRA
{
	public class ledPic : UserControl
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.PictureBox pBox;
		private System.Windows.Forms.Label lbCH;

		private int _width = 20;
		private int _height = 20;

		public ledPic(int type, int ch,int w, int h,int side)
		{

			_width = w;
			_height = h;

			InitializeComponent();

			pBox.Width  = _width;
			pBox.Height = _height;

			// The label width comes from InitializeComponent (44), so a 20x20 box gives a control
			// 64 wide, as high as the label, which is 2 taller than the box.
			this.Width = pBox.Width + lbCH.Width;
			lbCH.Height = _height+2;
			this.Height = lbCH.Height;
			

			// 類型 0:Din 1:Ain 2:Dout 3:Aout 64:Low 65:High
			switch (type)
			{
				// "D2" pads to two digits: type 0, channel 5 shows "DI:05".
				case 0: lbCH.Text = "DI:" + ch.ToString("D2"); break;
				case 1: lbCH.Text = "AI:" + ch.ToString("D2"); break;
				case 2: lbCH.Text = "DO:" + ch.ToString("D2"); break;
				case 3: lbCH.Text = "AO:" + ch.ToString("D2"); break;
				case 64: lbCH.Text = "Low"; break;
				case 65: lbCH.Text = "High"; break;
				default: lbCH.Text = "CH:" + ch.ToString("D2"); break;
			}

			// 選擇Label 的位置
			// Label, pBox    = 0
			// pBox , Label   = 1
			if (side == 0)
			{
				lbCH.Location = new Point(0, 0);
				// With h=20 the label is 22 high, so the box is centred vertically at y=1.
				pBox.Location = new Point(lbCH.Left + lbCH.Width+1, (lbCH.Height - pBox.Height) / 2);
			}
			else
			{
				pBox.Location = new Point(0, 0);
				lbCH.Location = new Point(pBox.Left + pBox.Width+1, (lbCH.Height - pBox.Height) / 2);
			}
		}

		//================================================================================
		//   設定顏色
		//================================================================================
		public void SetColor(System.Drawing.Color color)
		{
			SolidBrush brush = new SolidBrush(color);
			Graphics g = pBox.CreateGraphics();

			// The ellipse fills the whole requested width and height of the box.
			g.FillEllipse(brush, new Rectangle(0, 0, _width, _height));
			g.Dispose();
			brush.Dispose();
		}


		/// <summary> 
		/// 清除任何使用中的資源。
		/// </summary>
		/// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region 元件設計工具產生的程式碼

		/// <summary> 
		/// 此為設計工具支援所必須的方法 - 請勿使用程式碼編輯器
		/// 修改這個方法的內容。
		/// </summary>
		private void InitializeComponent()
		{
			this.pBox = new System.Windows.Forms.PictureBox();
			this.lbCH = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// pBox
			// 
			this.pBox.Location = new System.Drawing.Point(47, 1);
			this.pBox.Name = "pBox";
			this.pBox.Size = new System.Drawing.Size(22, 16);
			// 
			// lbCH
			// 
			this.lbCH.Location = new System.Drawing.Point(0, 0);
			this.lbCH.Name = "lbCH";
			this.lbCH.Size = new System.Drawing.Size(44, 20);
			this.lbCH.Text = "lbCH";
			// 
			// ledPic
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.lbCH);
			this.Controls.Add(this.pBox);
			this.Name = "ledPic";
			this.Size = new System.Drawing.Size(70, 20);
			this.ResumeLayout(false);
		}

		#endregion

	}
}
