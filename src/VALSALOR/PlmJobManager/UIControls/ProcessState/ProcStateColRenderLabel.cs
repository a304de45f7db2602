/*
 * A label that keeps a ProcStateCol and shows its Description as text, with AutoEllipsis
 * shortening text that does not fit.
 */
using System.Windows.Forms;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public class ProcStateColRenderLabel : Label
    {
        private ProcStateCol procStateCol_lp;

        public ProcStateColRenderLabel()
        {
            base.AutoEllipsis = true;
        }

        public ProcStateCol ProcStateCol
        {
            get
            {
                if (procStateCol_lp is object)
                {
                    return procStateCol_lp;
                }
                else
                {
                    // With nothing assigned, each read returns a new default ProcStateCol that is
                    // not stored.
                    return new ProcStateCol();
                }
            }
            set
            {
                procStateCol_lp = value;
                // The value must be non-null, because Description is read from it.
                Text = value.Description;
            }
        }
    }
}
