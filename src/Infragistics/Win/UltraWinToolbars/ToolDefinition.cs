/*
 * Holds an immutable description of a tool that an IToolProvider can supply: its Guid id,
 * customizer display name, base for instance names, custom flag and provider. Every value is set
 * once in the constructor and read through getters. ToString returns the display name, so anything
 * that shows the object as a string shows that name.
 */
using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A container class which describes a tool which is defined
	/// internally (or by an IToolProvider implementation.
	/// </summary>
	internal class ToolDefinition
	{
		#region Private Variables

		private Guid						toolID;
		private string						customizerDisplayName = string.Empty;
		private string						instanceNameBase = string.Empty;
		private bool						isCustom;
		private IToolProvider				toolProvider;

		#endregion Private Variables

		#region Constructor

		/// <summary>
		/// No argument is checked; a null string passed here replaces the string.Empty default.
		/// </summary>
		internal ToolDefinition( IToolProvider toolProvider, Guid toolID, string customizerDisplayName, string instanceNameBase, bool isCustom )
		{
			this.toolProvider				= toolProvider;
			this.toolID						= toolID;
			this.customizerDisplayName		= customizerDisplayName;
			this.instanceNameBase			= instanceNameBase;
			this.isCustom					= isCustom;
		}

		#endregion Constructor

		#region Base Class Overrides

		public override string ToString()
		{
			return this.customizerDisplayName;
		}

		#endregion Base Class Overrides

		#region Properties

		internal string InstanceNameBase
		{
			get { return this.instanceNameBase; }
		}

		internal bool IsCustom
		{
			get { return this.isCustom; }
		}

		internal Guid ToolID
		{
			get { return this.toolID; }
		}

		internal IToolProvider ToolProvider
		{
			get { return this.toolProvider; }
		}

		#endregion Properties
	}
}
