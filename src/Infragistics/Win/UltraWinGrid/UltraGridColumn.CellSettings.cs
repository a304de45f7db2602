using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		private ButtonDisplayStyle buttonDisplayStyle = ButtonDisplayStyle.OnMouseEnter;
		private AutoCompleteMode autoCompleteMode;
		private short colSpan = 1;
		private ColumnStyle style;

		#endregion // Fields

		#region ButtonDisplayStyle

		/// <summary>
		/// When the cells of the column show their buttons.
		/// </summary>
		public ButtonDisplayStyle ButtonDisplayStyle
		{
			get { return this.buttonDisplayStyle; }
			set
			{
				if ( this.buttonDisplayStyle != value )
				{
					if ( !Enum.IsDefined( typeof( ButtonDisplayStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "ButtonDisplayStyle", (int)value, typeof( ButtonDisplayStyle ) );

					this.buttonDisplayStyle = value;
					this.NotifyPropChange( PropertyIds.ButtonDisplayStyle );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if ButtonDisplayStyle should be persisted.
		/// </summary>
		protected bool ShouldSerializeButtonDisplayStyle( )
		{
			return ButtonDisplayStyle.OnMouseEnter != this.buttonDisplayStyle;
		}

		#endregion // ButtonDisplayStyle

		#region AutoCompleteMode

		/// <summary>
		/// How the column's cells complete the text typed into them from their value list.
		/// </summary>
		public AutoCompleteMode AutoCompleteMode
		{
			get { return this.autoCompleteMode; }
			set
			{
				if ( !Enum.IsDefined( typeof( AutoCompleteMode ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "AutoCompleteMode", (int)value, typeof( AutoCompleteMode ) );

				this.autoCompleteMode = value;
			}
		}

		/// <summary>
		/// Used by property browser to determine if AutoCompleteMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeAutoCompleteMode( )
		{
			return AutoCompleteMode.Default != this.autoCompleteMode;
		}

		#endregion // AutoCompleteMode

		#region ColSpan

		/// <summary>
		/// The number of level positions the column spans in a band with several levels.
		/// </summary>
		public short ColSpan
		{
			get { return this.colSpan; }
			set
			{
				if ( value < 1 )
					throw new ArgumentOutOfRangeException( "ColSpan", value, null );

				if ( this.colSpan != value )
				{
					this.colSpan = value;
					this.NotifyPropChange( PropertyIds.ColSpan );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if ColSpan should be persisted.
		/// </summary>
		protected bool ShouldSerializeColSpan( )
		{
			return 1 != this.colSpan;
		}

		#endregion // ColSpan

		#region Style

		/// <summary>
		/// The style of the column's cells (check box, drop down, button, ...); Default takes the
		/// style that suits the column's data type and value list.
		/// </summary>
		public ColumnStyle Style
		{
			get { return this.style; }
			set
			{
				if ( this.style != value )
				{
					if ( !Enum.IsDefined( typeof( ColumnStyle ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "Style", (int)value, typeof( ColumnStyle ) );

					this.style = value;
					this.NotifyPropChange( PropertyIds.Style );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if Style should be persisted.
		/// </summary>
		protected bool ShouldSerializeStyle( )
		{
			return ColumnStyle.Default != this.style;
		}

		#endregion // Style

		#region CellClickAction

		/// <summary>
		/// What a click on a cell of the column does; Default takes the override's setting.
		/// </summary>
		public CellClickAction CellClickAction
		{
			get { return this.cellClickAction; }
			set
			{
				if ( this.cellClickAction != value )
				{
					if ( !Enum.IsDefined( typeof( CellClickAction ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "CellClickAction", (int)value, typeof( CellClickAction ) );

					this.cellClickAction = value;
					this.NotifyPropChange( PropertyIds.CellClickAction );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if CellClickAction should be persisted.
		/// </summary>
		protected bool ShouldSerializeCellClickAction( )
		{
			return CellClickAction.Default != this.cellClickAction;
		}

		#endregion // CellClickAction
	}
}
