namespace LANNOTRA
{
    /// <summary>
    /// DioPwmForm, the window that the repeat PWM16.2.cs opens, is PwmControlForm under another name:
    /// DioPwmForm.cs, .2.cs and .3.cs repeat that window without its designer code (their event and
    /// summary lists are PwmControlForm's eventLog and SummaryCtrl), so the name is joined to it here;
    /// DeviceIO, the name those copies and PWM16.2.cs give the module, is PwmControlForm's Device.
    /// </summary>
    public class DioPwmForm : PwmControlForm
    {
        public DioPwmForm(CIO io, bool ifOffline) : base(io, ifOffline)
        {
        }

        public CIO DeviceIO { get { return Device; } }
    }
}
