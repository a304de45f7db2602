/*
 * Splits a set of process states between two option groups in this control: the basic states on
 * top and every state that is not query-only below. A selection in either group clears the other
 * group and is re-raised as this control's own ProcStateSelected event. The designer's property
 * setters attach the two group handlers when InitializeComponent assigns the groups.
 * SelectedProcState reads the basic group first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{

	public partial class ProcStateSelectOptionGroups : UserControl
	{

		public delegate void ProcStateSelectedEventHandler(object sender, ProcStateSelectedEventArgs e);
		private ProcStateSelectedEventHandler ProcStateSelectedEvent;

		public ProcStateSelectOptionGroups() : base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Each basic state is swapped for the same-named entry in the non-query-only list when one
		/// exists, and kept as given otherwise, so the basic group keeps its count and order. For
		/// example, with basic {A, B} and all {A (query-only), B, C}, the basic group gets the
		/// original A and the listed B, and the lower group gets {B, C}.
		/// </summary>
		public void SetProcessStateGroups(IProcStates procStates_p)
		{
			IProcStates basicProcStates = procStates_p.Basic;
			var allProcStates = new ProcStates((from x in procStates_p where !(x.ProcStateKind == ProcStateKind.QueryOnly) select x));
			var basicButSelectable = new List<ProcState>();
			foreach (var basicState in basicProcStates)
			{
				string theName = basicState.Name;
				// CompareString with false compares by binary value, so names must match exactly,
				// including case.
				var basicState_InPsGroup = allProcStates.FirstOrDefault(x => Operators.CompareString(x.Name, theName, false) == 0);
				if (basicState_InPsGroup == null)
				{
					basicButSelectable.Add(basicState);
				}
				else
				{
					basicButSelectable.Add(basicState_InPsGroup);
				}
			}

			basicProcStates = new ProcStates(basicButSelectable);
			// The lower group gets a new collection of every non-query-only state, including
			// states that also appear in the basic group.
			var userdefProcStates = new ProcStates(allProcStates.ToList());

			BasicProcStateOptions.SetProcStates(basicProcStates);
			UserdefinedProcStateOptions.SetProcStates(userdefProcStates);
		}


		private void BasicProcStateOptions_ProcStateSelected(object sender, ProcStateSelectedEventArgs e)
		{
			// A null ProcState is not relayed and does not clear the other group.
			if (e.ProcState != null)
			{
				UserdefinedProcStateOptions.ClearSelection();
				this.ProcStateSelectedEvent?.Invoke(this, e);
			}
		}

		private void UserdefinedProcStateOptions_ProcStateSelected(object sender, ProcStateSelectedEventArgs e)
		{
			if (e.ProcState != null)
			{
				BasicProcStateOptions.ClearSelection();
				this.ProcStateSelectedEvent?.Invoke(this, e);
			}
		}

		public ProcState SelectedProcState
		{
			get
			{
				// When both groups report a selection, the basic group wins.
				if (BasicProcStateOptions.SelectedProcState != null)
				{
					return BasicProcStateOptions.SelectedProcState;
				}
				else
				{
					return UserdefinedProcStateOptions.SelectedProcState;
				}
			}
		}

		public event ProcStateSelectedEventHandler ProcStateSelected
		{
			add
			{
				// The private delegate stays null until a handler is added, which is why the raise
				// sites use ?.Invoke.
				this.ProcStateSelectedEvent = (ProcStateSelectedEventHandler)global::System.Delegate.Combine(this.ProcStateSelectedEvent, value);
			}
			remove
			{
				this.ProcStateSelectedEvent = (ProcStateSelectedEventHandler)global::System.Delegate.Remove(this.ProcStateSelectedEvent, value);
			}
		}

	}

}
