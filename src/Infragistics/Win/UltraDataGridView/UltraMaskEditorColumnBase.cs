using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinMaskedEdit;

namespace Infragistics.Win.UltraDataGridView
{
	/// <summary>
	/// Base class of the columns whose cells a masked editor edits.
	/// </summary>
	public abstract class UltraMaskEditorColumnBase : UltraEditorButtonColumnBase
	{
		private string inputMask;
		private char promptChar = '_';

		/// <summary>
		/// Initializes a new masked editor column.
		/// </summary>
		protected UltraMaskEditorColumnBase()
		{
		}

		/// <summary>
		/// Initializes a new masked editor column in the container.
		/// </summary>
		protected UltraMaskEditorColumnBase(IContainer container) : base(container)
		{
		}

		/// <summary>
		/// Gets or sets the mask of the cells; without one the editor takes the mask of the column's value type.
		/// </summary>
		[LocalizedDescription("LD_UltraMaskEditorColumnBase_P_InputMask")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(null)]
		public string InputMask
		{
			get { return this.inputMask; }
			set
			{
				if (value != this.inputMask)
				{
					this.inputMask = value;
					this.SafeDirtyChildElements();
				}
			}
		}

		/// <summary>
		/// Gets or sets the character shown in the places of the mask not filled yet.
		/// </summary>
		[LocalizedDescription("LD_UltraMaskEditorColumnBase_P_PromptChar")]
		[LocalizedCategory("LC_Appearance")]
		[TypeConverter(typeof(CharTypeConverter))]
		[DefaultValue('_')]
		public char PromptChar
		{
			get { return this.promptChar; }
			set
			{
				if (value != this.promptChar)
				{
					this.promptChar = value;
					this.SafeDirtyChildElements();
				}
			}
		}

		/// <summary>
		/// Copies the mask and prompt character of another masked editor column.
		/// </summary>
		protected override void InitializeFrom(UltraColumnBase source)
		{
			base.InitializeFrom(source);

			UltraMaskEditorColumnBase maskColumn = source as UltraMaskEditorColumnBase;

			if (maskColumn == null)
				return;

			this.inputMask = maskColumn.inputMask;
			this.promptChar = maskColumn.promptChar;
		}

		/// <summary>
		/// The owner of a masked editor column's editor: it gives the column's mask.
		/// </summary>
		protected new class ColumnOwner : UltraEditorButtonColumnBase.ColumnOwner
		{
			/// <summary>
			/// Initializes the owner of the column's editor.
			/// </summary>
			public ColumnOwner(UltraMaskEditorColumnBase column) : base(column)
			{
			}

			/// <summary>
			/// Returns the column's mask, shown with its literals and kept without them.
			/// </summary>
			public override bool GetMaskInfo(object ownerContext, out string mask, out MaskMode dataMode, out MaskMode displayMode, out MaskMode clipMode)
			{
				mask = ((UltraMaskEditorColumnBase)this.Column).InputMask;
				dataMode = MaskMode.Raw;
				displayMode = MaskMode.IncludeLiterals;
				clipMode = MaskMode.Raw;
				return mask != null;
			}
		}
	}
}
