namespace Valsalor.InfoSys
{
    /// <summary>
    /// The debug switch of an application: while it is on, JF_InfoSys writes its debug texts to the log
    /// and shows the text box in the debug colours. Each change of the switch is raised to the listeners.
    /// </summary>
    public class JF_Appl_DebugSetting_cls
    {
        public enum JF_LogOnOff_Enum
        {
            isOff,
            isOn
        }

        public delegate void LogOnOffChanged_EventHandler(JF_LogOnOff_Enum NewLevel);

        public event LogOnOffChanged_EventHandler LogOnOffChanged_Event;

        private JF_LogOnOff_Enum LogOnOff_lp;

        public JF_Appl_DebugSetting_cls(JF_LogOnOff_Enum LogOnOff_p)
        {
            LogOnOff_lp = LogOnOff_p;
        }

        public JF_LogOnOff_Enum LogOnOff
        {
            get
            {
                return LogOnOff_lp;
            }
            set
            {
                if (LogOnOff_lp != value)
                {
                    LogOnOff_lp = value;
                    LogOnOffChanged_Event?.Invoke(value);
                }
            }
        }
    }
}
