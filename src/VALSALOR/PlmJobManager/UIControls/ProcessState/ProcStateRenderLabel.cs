/*
 * A Label that shows a ProcState's display text in that state's foreground and background colors,
 * and cuts long text off with an ellipsis.
 */
using System.Windows.Forms;
using VALSALOR.PlmJobManager.JobServer.ProcessState;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public class ProcStateRenderLabel : Label
    {
        private ProcState procState_lp;

        public ProcStateRenderLabel()
        {
            AutoEllipsis = true;
        }

        public ProcState ProcState
        {
            get
            {
                // The getter never returns null: when no state was set it returns a new empty
                // ProcState, which is not stored.
                ProcState returnValue = default;
                if (procState_lp != null)
                    returnValue = procState_lp;
                else
                    returnValue = new ProcState();

                return returnValue;
            }
            set
            {
                // The setter reads members of value, so value must not be null.
                procState_lp = value;
                Text = value.DisplayText;
                ForeColor = value.Colors.Foreground;
                BackColor = value.Colors.Background;
            }
        }
    }
}
