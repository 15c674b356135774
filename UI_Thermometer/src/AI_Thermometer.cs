/*
 * Holds sensor records, a 20-slot sensor port container, and a plugin adapter that builds a
 * UI_Thermometer form in Execute. All members after Execute, apart from the empty ExecuteClientP,
 * pass straight through to that form, so Execute must run first. A failure while creating or
 * showing the form is reported through EventCenter instead of being thrown.
 */
using System;

namespace LANNOTRA
{
    //*****************************Sensor
    public class Sensor
    {
        public bool hasSensor = false;
       
        public int SensorStat = 0;

        public int ExistStat = 0;
        

        public string SerialNo = String.Empty;
        public short SensorIndex = 0;
        public short TempIndex = -1;

        //Attribute
        public string Location = string.Empty;
    }

    //*****************************SensorPort
    public class SensorPort
    {
        public int definedSensorCnt = 0;
        public int unDefinedSensorCnt = 0;
    
        /// <summary>
        /// Both arrays have exactly 20 slots, and the constructor fills every slot, so no entry is
        /// null after construction.
        /// </summary>
        public Sensor[] undefinedSensor = new Sensor[20];
        public Sensor[] definedSensor = new Sensor[20];

        //empty item index value is 1.
        public int[] availIndex = new int[20];
        public SensorPort()
        {
            for (int i = 0; i < 20; i++)
            {
                //instanize
                definedSensor[i] = new Sensor();
                undefinedSensor[i] = new Sensor();

                // Every slot begins marked 1, meaning empty by the comment above.
                availIndex[i] = 1;
            }
        }
    }

    public class AI_Thermometer : IPlugin
    {
        private UI_Thermometer fio;

        public void Execute(CIO io, bool ifOffline, bool show)
        {
            try
            {
                fio = new UI_Thermometer(io, ifOffline);

                // With show false, no window opens and the new form is only refreshed.
                if (show == true)
                {
                    // doModel selects ShowDialog, which blocks until the form closes, over Show,
                    // which returns at once.
                    if (io.doModel)
                        fio.ShowDialog();
                    else
                        fio.Show();
                }
                else
                {
                    DoRefresh();
                }
            }
            catch (Exception e)
            {
                // The event key is the module ID joined directly to the text. If the constructor
                // threw, fio keeps whatever value it held before.
                EventCenter.Raise(io.module.ID + "Load Form Failed", e.Message);
            }
        }

        public void ExecuteClientP(ClientPort clientP, bool show)
        {
        }

        public void SaveOffline()
        {
            fio.SaveOffCmd();
        }

        public void DoRefresh()
        {
            fio.UIRefresh();
        }

        /// <summary>
        /// The form's RunMonitor result is returned unchanged to the host.
        /// </summary>
        public uint Update()
        {
            return fio.RunMonitor();
        }

        public bool CanShutDown()
        {
            return fio.canShutdown;
        }

        public void Shutdown()
        {
            fio.Dispose();
        }

        public void OnExceptionMessage(string exceptionSource, string msg)
        {
            fio.OnExceptionMessage(exceptionSource, msg);
            return;
        }

        public void OnConfigEvent(int grade, string title, string message)
        {
            fio.OnConfigEvent(grade, title, message);
            return;
        }

        public void OnUpdateMessage(string msg)
        {
            fio.OnUpdateMessage(msg);
            return;
        }

        public CIO GetIO()
        {
            return fio.gIO;
        }

        public bool CanUpdate()
        {
            return fio.updateFinished;
        }

        public void DoActivate()
        {
            fio.UI_Activated();
        }

        public bool GetFocus()
        {
            return fio.gotFocus;
        }
    }
}
