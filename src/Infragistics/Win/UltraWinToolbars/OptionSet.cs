using System;
using System.Collections.Generic;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A group of state buttons of which one at most is checked: checking one unchecks the others.
	/// A state button joins the set through its <see cref="StateButtonTool.OptionSetKey"/>.
	/// </summary>
	[Serializable]
	public class OptionSet : KeyedSubObjectBase
	{
		#region Member Variables

		private bool allowAllUp = true;
		private bool inherited;
		private readonly List<StateButtonTool> tools = new List<StateButtonTool>();

		#endregion // Member Variables

		#region Constructor

		/// <summary>
		/// Creates an option set with the key its state buttons name.
		/// </summary>
		public OptionSet(string key)
			: base(key)
		{
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// Whether every button of the set may be unchecked. When false, the checked button of the
		/// set stays checked until another button of the set is checked.
		/// </summary>
		[LocalizedDescription("LD_OptionSet_P_AllowAllUp")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(true)]
		public bool AllowAllUp
		{
			get { return this.allowAllUp; }
			set
			{
				if (this.allowAllUp != value)
				{
					this.allowAllUp = value;
					this.NotifyPropChange(PropertyIds.AllowAllUp);
				}
			}
		}

		/// <summary>
		/// The checked state button of the set, or null when none is checked.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StateButtonTool SelectedTool
		{
			get
			{
				foreach (StateButtonTool tool in this.tools)
				{
					if (tool.CheckedInternal)
						return tool;
				}

				return null;
			}
		}

		/// <summary>
		/// The root state buttons that belong to the set.
		/// </summary>
		internal List<StateButtonTool> Tools
		{
			get { return this.tools; }
		}

		/// <summary>
		/// Whether the set came from the manager an MDI child's manager was merged from.
		/// </summary>
		internal bool Inherited
		{
			get { return this.inherited; }
			set { this.inherited = value; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds the state button to the set; a button that joins checked unchecks the others.
		/// </summary>
		internal void AddTool(StateButtonTool tool)
		{
			if (this.tools.Contains(tool))
				return;

			this.tools.Add(tool);

			if (tool.CheckedInternal)
				this.OnToolChecked(tool);
		}

		/// <summary>
		/// Unchecks every button of the set but the one that was checked.
		/// </summary>
		internal void OnToolChecked(StateButtonTool checkedTool)
		{
			foreach (StateButtonTool tool in this.tools.ToArray())
			{
				if (tool.SharedProps != checkedTool.SharedProps && tool.CheckedInternal)
					tool.SetCheckedInternal(false);
			}
		}

		public override string ToString()
		{
			return this.Key;
		}

		public override void Reset()
		{
			base.Reset();
			this.AllowAllUp = true;
		}

		public override bool ShouldSerialize()
		{
			return base.ShouldSerialize() || !this.allowAllUp;
		}

		#endregion // Methods
	}
}
