/*
 * Hosts a ProcStateSelectComboBox in a tool strip and passes every selector member straight
 * through to it. The combo's ProcStateSelected events are caught through the host's subscribe and
 * unsubscribe hooks, which ToolStripControlHost calls for the hosted control. They are then
 * re-raised with the tool strip item as sender. Query-only states are shown by default.
 */
using System;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.Tools;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Win.UltraWinDataSource;


namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{

	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.All)]
	public class ProcStateSelectToolStripComboBox : System.Windows.Forms.ToolStripControlHost, IProcStateSelector
	{

		public ProcStateSelectToolStripComboBox() : base(new ProcStateSelectComboBox())
		{
			this.IncludeQueryOnlyProcStates = true;
		}


		public ProcStateSelectComboBox ComboBox
		{
			get
			{
				return (ProcStateSelectComboBox)base.Control;
			}
		}

		public IProcStateSelector ProcStateSelector
		{
			get
			{
				return (IProcStateSelector)base.Control;
			}
		}

		public IProcStateColSelector AssociatedProcStateColSelector
		{
			get
			{
				return ComboBox.AssociatedProcStateColSelector;
			}
			set
			{
				ComboBox.AssociatedProcStateColSelector = value;
			}
		}

		public ProcStateCol DisplayProcStatesForProcStateCol
		{
			get
			{
				return ComboBox.DisplayProcStatesForProcStateCol;
			}
			set
			{
				ComboBox.DisplayProcStatesForProcStateCol = value;
			}
		}

		/// <summary>
		/// The combo's name is rebuilt from the host's current Name on every call, so "StateFilter"
		/// becomes "StateFilter_ComboBox", before the combo loads or saves its value.
		/// </summary>
		public void LoadOrSaveValue(LoadOrSave_Action loadOrSave)
		{
			ComboBox.Name = this.Name + "_ComboBox";
			ComboBox.LoadOrSaveValue(loadOrSave);
		}

		#region IProcStates Members

		public bool IncludeQueryOnlyProcStates
		{
			get
			{
				return ((IProcStateSelector)this.ComboBox).IncludeQueryOnlyProcStates;
			}
			set
			{
				((IProcStateSelector)this.ComboBox).IncludeQueryOnlyProcStates = value;
			}
		}

		public ProcState SelectedItem
		{
			get
			{
				return ((IProcStateSelector)this.ComboBox).SelectedItem;
			}
		}

		public void SetSelectedItem(ProcState processState)
		{
			((IProcStateSelector)this.ComboBox).SetSelectedItem(processState);
		}

		/// <summary>
		/// This delegate holds subscribers to the host's event, kept apart from the combo's own
		/// subscribers.
		/// </summary>
		private IProcStateSelector.ProcStateSelectedEventHandler ProcStateSelectedEvent;
		/// <summary>
		/// Re-raises with this host as sender, so listeners see the tool strip item rather than the
		/// inner combo.
		/// </summary>
		private void ProcStateSelectedHandler(object sender, ProcStateSelectedEventArgs e)
		{
			this.ProcStateSelectedEvent?.Invoke(this, e);
		}

		public event IProcStateSelector.ProcStateSelectedEventHandler ProcStateSelected
		{
			add
			{
				this.ProcStateSelectedEvent = (IProcStateSelector.ProcStateSelectedEventHandler)global::System.Delegate.Combine(this.ProcStateSelectedEvent, value);
			}
			remove
			{
				this.ProcStateSelectedEvent = (IProcStateSelector.ProcStateSelectedEventHandler)global::System.Delegate.Remove(this.ProcStateSelectedEvent, value);
			}
		}
		#endregion

		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The hosted combo is disposed explicitly, and only when disposing is true.
				this.ComboBox.Dispose();
			}
			base.Dispose(disposing);
		}


		protected override void OnSubscribeControlEvents(Control control)
		{
			base.OnSubscribeControlEvents(control);
			((IProcStateSelector)control).ProcStateSelected += new IProcStateSelector.ProcStateSelectedEventHandler(this.ProcStateSelectedHandler);
		}


		protected override void OnUnsubscribeControlEvents(Control control)
		{
			base.OnUnsubscribeControlEvents(control);
			((IProcStateSelector)control).ProcStateSelected -= new IProcStateSelector.ProcStateSelectedEventHandler(this.ProcStateSelectedHandler);
		}
		#endregion

	}
}
