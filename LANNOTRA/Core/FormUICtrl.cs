using System.Windows.Forms;

namespace LANNOTRA
{
	/// <summary>
	/// The counterpart of ComponentUICtrl for a plug-in window (a Form): pushes the selected font
	/// and translated captions from gIO onto the form's child controls, reads the current captions
	/// back into gIO, and gives the module's ID, firmware and channel counts. The work is
	/// ComponentUICtrl's, which walks any container's controls the same way.
	/// </summary>
	public class FormUICtrl
	{
		private ComponentUICtrl uiCtrl;

		/// <summary>
		/// Callers build it before InitializeComponent; nothing is read from the form until
		/// LoadUIText or GetUIText runs.
		/// </summary>
		public FormUICtrl(CIO io, Form frm)
		{
			this.uiCtrl = new ComponentUICtrl(io, frm);
		}

		public int Firmware
		{
			get { return this.uiCtrl.Firmware; }
		}

		public string ID
		{
			get { return this.uiCtrl.ID; }
		}

		/// <summary>
		/// Channel counts are read from gIO.module on each access and are never cached.
		/// </summary>
		public short DOCh
		{
			get { return this.uiCtrl.DOCh; }
		}

		public short DICh
		{
			get { return this.uiCtrl.DICh; }
		}

		public short AICh
		{
			get { return this.uiCtrl.AICh; }
		}

		public short AOCh
		{
			get { return this.uiCtrl.AOCh; }
		}

		public short PWMCh
		{
			get { return this.uiCtrl.PWMCh; }
		}

		/// <summary>Sets the configured font on the form's controls and translates their captions.</summary>
		public void LoadUIText()
		{
			this.uiCtrl.LoadUIText();
		}

		/// <summary>Stores each caption of the form's controls in gIO under the control's name.</summary>
		public void GetUIText()
		{
			this.uiCtrl.GetUIText();
		}
	}
}
