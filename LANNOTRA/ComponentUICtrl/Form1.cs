using System.ComponentModel;
using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.MainMenu mainMenu1;

		/// <summary>
		/// When disposing is true, the designer's container and everything registered in it are
		/// disposed; the base call runs in both cases.
		/// </summary>
		protected override void Dispose(bool disposing) {
			// Clean up any resources being used.
			if(disposing)
				if (components != null) 
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();

			this.Menu = this.mainMenu1;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Text = "Form1";
			this.AutoScroll = true;
		}
		public Form1()
		{
			InitializeComponent();
		}
	}
}
