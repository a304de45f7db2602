using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		private Nullable nullable;
		private DefaultableBoolean cellMultiLine;
		private DefaultableBoolean autoSizeEdit;

		#endregion // Fields

		#region CharacterCasing

		/// <summary>
		/// The case the column's cells convert entered text to.
		/// </summary>
		public CharacterCasing CharacterCasing
		{
			get { return this.characterCasing; }
			set
			{
				if ( this.characterCasing != value )
				{
					if ( !Enum.IsDefined( typeof( CharacterCasing ), value ) )
						throw new System.ComponentModel.InvalidEnumArgumentException( "CharacterCasing", (int)value, typeof( CharacterCasing ) );

					this.characterCasing = value;
					this.NotifyPropChange( PropertyIds.CharacterCasing );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if CharacterCasing should be persisted.
		/// </summary>
		protected bool ShouldSerializeCharacterCasing( )
		{
			return CharacterCasing.Normal != this.characterCasing;
		}

		#endregion // CharacterCasing

		#region ImeMode

		/// <summary>
		/// The input method editor mode of the column's cells in edit mode.
		/// </summary>
		public ImeMode ImeMode
		{
			get { return this.imeMode; }
			set { this.imeMode = value; }
		}

		/// <summary>
		/// Used by property browser to determine if ImeMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeImeMode( )
		{
			return ImeMode.NoControl != this.imeMode;
		}

		#endregion // ImeMode

		#region InitialSortDirection

		/// <summary>
		/// The direction the column is sorted in when the user first sorts by it; Default takes
		/// the override's setting.
		/// </summary>
		public SortDirection InitialSortDirection
		{
			get { return this.initialSortDirection; }
			set { this.InternalSetInitialSortDirection( value ); }
		}

		internal void InternalSetInitialSortDirection( SortDirection direction )
		{
			if ( !Enum.IsDefined( typeof( SortDirection ), direction ) )
				throw new System.ComponentModel.InvalidEnumArgumentException( "InitialSortDirection", (int)direction, typeof( SortDirection ) );

			this.initialSortDirection = direction;
		}

		/// <summary>
		/// Used by property browser to determine if InitialSortDirection should be persisted.
		/// </summary>
		protected bool ShouldSerializeInitialSortDirection( )
		{
			return SortDirection.Default != this.initialSortDirection;
		}

		#endregion // InitialSortDirection

		#region NullText

		/// <summary>
		/// The text the column's cells show for a null value.
		/// </summary>
		public string NullText
		{
			get { return this.nullText; }
			set
			{
				if ( this.nullText != value )
				{
					this.nullText = value;
					this.NotifyPropChange( PropertyIds.NullText );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if NullText should be persisted.
		/// </summary>
		protected bool ShouldSerializeNullText( )
		{
			return !string.IsNullOrEmpty( this.nullText );
		}

		/// <summary>
		/// The text a null value shows: the column's NullText, else an empty string.
		/// </summary>
		internal string NullTextResolved
		{
			get { return null != this.nullText ? this.nullText : string.Empty; }
		}

		#endregion // NullText

		#region TabStop

		/// <summary>
		/// Whether the tab key stops on the column's cells.
		/// </summary>
		public bool TabStop
		{
			get { return this.tabStop; }
			set
			{
				if ( this.tabStop != value )
				{
					this.tabStop = value;
					this.NotifyPropChange( PropertyIds.TabStop );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if TabStop should be persisted.
		/// </summary>
		protected bool ShouldSerializeTabStop( )
		{
			return !this.tabStop;
		}

		#endregion // TabStop

		#region UseEditorMaskSettings

		/// <summary>
		/// Whether the column's cells take their mask settings from the column's editor rather
		/// than from the column.
		/// </summary>
		public bool UseEditorMaskSettings
		{
			get { return this.useEditorMaskSettings; }
			set
			{
				if ( this.useEditorMaskSettings != value )
				{
					this.useEditorMaskSettings = value;
					this.NotifyPropChange( PropertyIds.UseEditorMaskSettings );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if UseEditorMaskSettings should be persisted.
		/// </summary>
		protected bool ShouldSerializeUseEditorMaskSettings( )
		{
			return this.useEditorMaskSettings;
		}

		#endregion // UseEditorMaskSettings

		#region Nullable

		/// <summary>
		/// What an emptied cell of the column writes to the data source: Automatic, Null,
		/// Nothing, EmptyString, or Disallow to refuse an empty value.
		/// </summary>
		public Nullable Nullable
		{
			get { return this.nullable; }
			set
			{
				if ( !Enum.IsDefined( typeof( Nullable ), value ) )
					throw new System.ComponentModel.InvalidEnumArgumentException( "Nullable", (int)value, typeof( Nullable ) );

				this.nullable = value;
			}
		}

		/// <summary>
		/// Used by property browser to determine if Nullable should be persisted.
		/// </summary>
		protected bool ShouldSerializeNullable( )
		{
			return Nullable.Automatic != this.nullable;
		}

		/// <summary>
		/// Whether the column's cells accept an empty value.
		/// </summary>
		internal bool IsNullable
		{
			get { return Nullable.Disallow != this.nullable; }
		}

		#endregion // Nullable

		#region CellMultiLine

		/// <summary>
		/// Whether the column's cells show and edit their text on several lines; Default takes
		/// the overrides' setting.
		/// </summary>
		public DefaultableBoolean CellMultiLine
		{
			get { return this.cellMultiLine; }
			set
			{
				if ( this.cellMultiLine != value )
				{
					this.cellMultiLine = value;
					this.NotifyPropChange( PropertyIds.CellMultiLine );
				}
			}
		}

		/// <summary>
		/// Used by property browser to determine if CellMultiLine should be persisted.
		/// </summary>
		protected bool ShouldSerializeCellMultiLine( )
		{
			return DefaultableBoolean.Default != this.cellMultiLine;
		}

		/// <summary>
		/// The column's CellMultiLine, else the band's override's, else the layout's override's;
		/// False when none sets it.
		/// </summary>
		internal DefaultableBoolean CellMultiLineResolved
		{
			get
			{
				if ( DefaultableBoolean.Default != this.cellMultiLine )
					return this.cellMultiLine;

				if ( null != this.band && this.band.HasOverride && DefaultableBoolean.Default != this.band.Override.CellMultiLine )
					return this.band.Override.CellMultiLine;

				UltraGridLayout layout = this.Layout;
				if ( null != layout && layout.HasOverride && DefaultableBoolean.Default != layout.Override.CellMultiLine )
					return layout.Override.CellMultiLine;

				return DefaultableBoolean.False;
			}
		}

		/// <summary>
		/// Whether the column's cells are multi-line.
		/// </summary>
		internal bool IsCellMultiLine
		{
			get { return DefaultableBoolean.True == this.CellMultiLineResolved; }
		}

		#endregion // CellMultiLine

		#region AutoSizeEdit

		/// <summary>
		/// Whether a cell of the column grows to fit its text while it is edited.
		/// </summary>
		public DefaultableBoolean AutoSizeEdit
		{
			get { return this.autoSizeEdit; }
			set { this.autoSizeEdit = value; }
		}

		/// <summary>
		/// Used by property browser to determine if AutoSizeEdit should be persisted.
		/// </summary>
		protected bool ShouldSerializeAutoSizeEdit( )
		{
			return DefaultableBoolean.Default != this.autoSizeEdit;
		}

		#endregion // AutoSizeEdit
	}
}
