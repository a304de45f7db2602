/*
 * Grid cell editor for process states. It draws cells with a ProcStateRenderLabel and edits them
 * with a ProcStateSelectComboBox. Values passing in and out of the editor are process state names.
 * For display, a name is turned into a ProcState by ProcStateTools.GetProcState. That method first
 * searches the process group tied to the relevant column, then all configured groups, and
 * otherwise builds a bare state from the name.
 */
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
	public class ProcStateSelectUltraEditorComboBox : Infragistics.Win.ControlContainerEditor
	{
		private IProcStateSelector ProcStateSelector
		{
			get
			{
				return this.comboBox;
			}
		}
		private ProcStateSelectComboBox comboBox;
		private ProcStateRenderLabel label;
		public ProcStateRenderLabel GetLabel() { return label; }

		public ProcStateSelectUltraEditorComboBox() : base()
		{
			this.comboBox = new ProcStateSelectComboBox();
			this.label = new ProcStateRenderLabel();
			this.RenderingControl = this.label;
			this.EditingControl = this.comboBox;
		}

		public ProcStateSelectUltraEditorComboBox(ProcStateCol forProcStateCol) : this()
		{
			this.DisplayProcStatesForProcStateCol = forProcStateCol;
		}

		public ProcStateSelectUltraEditorComboBox(string forProcStateCol) : this(new ProcStateCol(forProcStateCol))
		{ }

		/// <summary>
		/// Local copy of the column given through DisplayProcStatesForProcStateCol, used by
		/// GetProcState when no column selector is associated.
		/// </summary>
		private ProcStateCol displayProcStatesForProcStateCol_lp;

		protected internal override object RendererValue
		{
			get
			{
				return this.label.ProcState.Name;
			}
			set
			{
				// A null value shows an empty ProcState, and any other value is converted to a
				// string and resolved by name.
				this.label.ProcState = (value==null? new ProcState() : this.GetProcState(value.ToString()));
			}
		}

		public ProcState GetProcState(string procStateName) 
		{
			// A live column selector takes priority over the fixed column, so the name is looked
			// up in whichever column is selected now.
			ProcStateCol psForCol = null;
			if (this.AssociatedProcStateColSelector != null)
			{
				psForCol = this.AssociatedProcStateColSelector.SelectedProcStateCol;
			}
			else
			{
				psForCol = this.displayProcStatesForProcStateCol_lp;
			}
			return ProcStateTools.GetProcState(psForCol, procStateName);
		}
		
		protected internal override object EditorValue
		{
			get
			{
				// The editor hands back only the name of the combo's selected state, matching what
				// RendererValue accepts.
				return this.ProcStateSelector.SelectedItem.Name;
			}
			set
			{
				// Only a name-only ProcState is passed in, and the combo is left to match it
				// against its own list.
				var procState = value != null ? new ProcState(value.ToString()) : new ProcState();
				this.ProcStateSelector.SetSelectedItem(procState);
			}
		}

		#region ProcStateSelector Properties

		public IProcStateColSelector AssociatedProcStateColSelector
		{
			get
			{
				return this.comboBox.AssociatedProcStateColSelector;
			}
			set
			{
				this.comboBox.AssociatedProcStateColSelector = value;
			}
		}

		public ProcStateCol DisplayProcStatesForProcStateCol
		{
			get
			{
				return this.comboBox.DisplayProcStatesForProcStateCol;
			}
			set
			{
				this.comboBox.DisplayProcStatesForProcStateCol = value;
				// Both the combo and the local field are written here, so the field stays in step
				// only when the column is changed through this property.
				this.displayProcStatesForProcStateCol_lp = value;
			}
		}
		#endregion

	}



	public class ProcStateTools
	{
		/// <summary>
		/// Resolves a name in this order: a null or empty name gives new ProcState(); otherwise the
		/// name is looked up in the column's process group with common states included, then in
		/// each configured group in turn, first match winning. If nothing matches, a new ProcState
		/// is built with that name, so an unknown name still yields a non-null state.
		/// </summary>
		public static ProcState GetProcState(ProcStateCol procStateCol, string procStateName)
		{
			ProcState procState = null;
			if (!string.IsNullOrEmpty(procStateName))
			{
				VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig.ProcessGroup procGroup = null;
				IProcStates procStates = null;
				if (procStateCol != null)
				{
					procGroup = GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroup_FindByProcStateCol(procStateCol);
				}
				if (procGroup != null && procGroup.ProcStates != null)
				{
					procStates = procGroup.ProcStates.IncludingCommon;
				}
				if (procStates != null)
				{
					procStates.TryGet(procStateName, ref procState);
				}
				if (procState == null)
				{
					// This fallback also runs when the column is null or maps to no group.
					foreach (VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig.ProcessGroup procGroupToTry in GlobalInststances.MyAppl_ProcessGroupSettings.ProcessGroups)
					{
						if (procGroupToTry.ProcStates != null && procGroupToTry.ProcStates.IncludingCommon.TryGet(procStateName, ref procState))
						{
							break;
						}
					}
					if ((procState == null))
					{
						procState = new ProcState(procStateName);
					}
				}
			}
			else
			{
				procState = new ProcState();
			}
			return procState;
		}
	}
}
