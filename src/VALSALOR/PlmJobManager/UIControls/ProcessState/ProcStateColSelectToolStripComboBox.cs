/*
 * Hosts a ProcStateColSelectComboBox in a ToolStrip and exposes it through IProcStateColSelector,
 * so a toolbar can offer the same choice of process-state collection as a form. The constructor
 * creates the inner combo box and hands it to the ToolStripControlHost base, and every property
 * then reads or writes that inner control. Selection events from the inner control are subscribed
 * when the host attaches it and re-raised with the host as sender. Loading or saving the value is
 * done by the inner control, after its Name is derived from the host's Name.
 */
using System.Windows.Forms.Design;
using Infragistics.Win;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessState;


// ReSharper disable once CheckNamespace
namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
    public class ProcStateColSelectToolStripComboBox : System.Windows.Forms.ToolStripControlHost, IProcStateColSelector
    {
        /// <summary>
        /// The created combo box becomes Control, and ComboBox and ProcStateSelector both cast it
        /// back, so Control must stay a ProcStateColSelectComboBox.
        /// </summary>
        public ProcStateColSelectToolStripComboBox() : base(new ProcStateColSelectComboBox())
        {
        }

        public ProcStateColSelectComboBox ComboBox
        {
            get { return (ProcStateColSelectComboBox) Control; }
        }

        public int DropDownWidth
        {
            get { return ComboBox.DropDownListWidth; }
            set { ComboBox.DropDownListWidth = value; }
        }

        public System.Windows.Forms.FlatStyle FlatStyle
        {
            get
            {
                System.Windows.Forms.FlatStyle returnValue;
                // Only FlatMode true maps to Flat, and the setter turns Popup or System into
                // FlatMode false, so a host set to Popup reads back as Standard.
                if (ComboBox.FlatMode == false)
                    returnValue = System.Windows.Forms.FlatStyle.Standard;
                else
                    returnValue = System.Windows.Forms.FlatStyle.Flat;

                return returnValue;
            }
            set
            {
                ComboBox.FlatMode = value == System.Windows.Forms.FlatStyle.Flat;
            }
        }

        public int MaxDropDownItems
        {
            get { return ComboBox.MaxDropDownItems; }
            set { ComboBox.MaxDropDownItems = value; }
        }

        public bool Sorted
        {
            // Only Ascending counts as sorted, so a Descending style set directly on the inner
            // control reads back as false here.
            get { return ComboBox.SortStyle == ValueListSortStyle.Ascending; }
            set { ComboBox.SortStyle = value == false ? ValueListSortStyle.None : ValueListSortStyle.Ascending; }
        }

        public IProcStateColSelector ProcStateSelector
        {
            get { return (ProcStateColSelectComboBox) Control; }
        }

        public void LoadOrSaveValue(LoadOrSave_Action loadOrSave)
        {
            // The inner control's Name is reset from the host's Name on every call before it loads
            // or saves. For example, a host named "tsColSel" gives "tsColSel_ComboBox".
            ComboBox.Name = Name + "_ComboBox";
            ComboBox.LoadOrSaveValue(loadOrSave);
        }

        public ProcStateCol SelectedProcStateCol
        {
            get { return ((IProcStateColSelector) ComboBox).SelectedProcStateCol; }
            set { ((IProcStateColSelector) ComboBox).SelectedProcStateCol = value; }
        }

        public event IProcStateColSelector.ProcStateColSelectedEventHandler ProcStateColSelected;

        private void ProcStateColSelectedHandler(object sender, ProcStateColSelectedEventArgs e)
        {
            // Re-raises the event with this host as sender and passes the inner event args
            // unchanged.
            ProcStateColSelected?.Invoke(this, e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ComboBox.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The base call made here is OnSubscribeControlEvents, so the base class's own control
        /// event subscriptions are set up by this override.
        /// </summary>
        protected override void OnSubscribeControlEvents(System.Windows.Forms.Control control)
        {
            base.OnSubscribeControlEvents(control);
            ((IProcStateColSelector) control).ProcStateColSelected += ProcStateColSelectedHandler;
        }

        protected override void OnUnsubscribeControlEvents(System.Windows.Forms.Control control)
        {
            // Removing the handler mirrors the subscription, so a detached control no longer
            // forwards its selections to this host.
            base.OnUnsubscribeControlEvents(control);
            ((IProcStateColSelector) control).ProcStateColSelected -= ProcStateColSelectedHandler;
        }
    }
}
