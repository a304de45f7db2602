using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The settings of the empty rows a layout shows below its rows to fill the grid: whether they are shown, how
	/// their first cell and row selector are drawn, and the appearances of the empty rows, their cells and the area
	/// they fill.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class EmptyRowSettings : SubObjectBase, ISerializable
	{
		private UltraGridLayout layout;
		private bool showEmptyRows;
		private EmptyRowStyle style = EmptyRowStyle.PrefixWithEmptyCell;
		private AppearanceHolder rowAppearanceHolder;
		private AppearanceHolder alternateRowAppearanceHolder;
		private AppearanceHolder cellAppearanceHolder;
		private AppearanceHolder emptyAreaAppearanceHolder;
		private UltraGridRow firstEmptyRow;
		private UltraGridRow emptyRow;
		private UltraGridRow alternateEmptyRow;

		internal EmptyRowSettings( UltraGridLayout layout )
		{
			this.layout = layout;
		}

		/// <summary>
		/// Creates the settings from their serialized form.
		/// </summary>
		protected EmptyRowSettings( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "ShowEmptyRows":
						this.showEmptyRows = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showEmptyRows );
						break;
					case "Style":
						this.style = (EmptyRowStyle)Utils.DeserializeProperty( entry, typeof( EmptyRowStyle ), this.style );
						break;
					case "RowAppearanceHolder":
						this.rowAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "AlternateRowAppearanceHolder":
						this.alternateRowAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "CellAppearanceHolder":
						this.cellAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					case "EmptyAreaAppearanceHolder":
						this.emptyAreaAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
						break;
					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the settings that differ from their defaults.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			if ( this.showEmptyRows )
				Utils.SerializeProperty( info, "ShowEmptyRows", this.showEmptyRows );

			if ( EmptyRowStyle.PrefixWithEmptyCell != this.style )
				Utils.SerializeProperty( info, "Style", this.style );

			SerializeHolder( info, "RowAppearanceHolder", this.rowAppearanceHolder );
			SerializeHolder( info, "AlternateRowAppearanceHolder", this.alternateRowAppearanceHolder );
			SerializeHolder( info, "CellAppearanceHolder", this.cellAppearanceHolder );
			SerializeHolder( info, "EmptyAreaAppearanceHolder", this.emptyAreaAppearanceHolder );
			this.SerializeTag( info );
		}

		private static void SerializeHolder( SerializationInfo info, string name, AppearanceHolder holder )
		{
			if ( null != holder && holder.ShouldSerialize( ) )
				Utils.SerializeProperty( info, name, holder );
		}

		/// <summary>
		/// Joins the settings read with a layout to the layout: their appearances take its collection.
		/// </summary>
		internal void OnDeserializationComplete( UltraGridLayout layout )
		{
			this.layout = layout;

			foreach ( AppearanceHolder holder in new AppearanceHolder[] { this.rowAppearanceHolder, this.alternateRowAppearanceHolder, this.cellAppearanceHolder, this.emptyAreaAppearanceHolder } )
			{
				if ( null != holder && null != layout )
					holder.Collection = layout.Appearances;
			}
		}

		#region Settings

		/// <summary>
		/// Whether empty rows fill the grid below the rows.
		/// </summary>
		public bool ShowEmptyRows
		{
			get { return this.showEmptyRows; }
			set
			{
				if ( value != this.showEmptyRows )
				{
					this.showEmptyRows = value;
					this.NotifyPropChange( PropertyIds.EmptyRowSettings );
				}
			}
		}

		/// <summary>
		/// How the first cell and the row selector of an empty row are drawn.
		/// </summary>
		public EmptyRowStyle Style
		{
			get { return this.style; }
			set
			{
				if ( value != this.style )
				{
					this.style = value;
					this.NotifyPropChange( PropertyIds.EmptyRowSettings );
				}
			}
		}

		/// <summary>
		/// The first of the empty rows shown (the one that draws the separator above them), made
		/// for the layout's rows when first asked for.
		/// </summary>
		internal UltraGridRow FirstEmptyRow
		{
			get
			{
				if ( null == this.firstEmptyRow && null != this.layout )
					this.firstEmptyRow = new UltraGridEmptyRow( this.layout.Rows );

				return this.firstEmptyRow;
			}
			set { this.firstEmptyRow = value; }
		}

		/// <summary>
		/// The row shown for each of the other empty rows with the row appearance.
		/// </summary>
		internal UltraGridRow EmptyRow
		{
			get
			{
				if ( null == this.emptyRow && null != this.layout )
					this.emptyRow = new UltraGridEmptyRow( this.layout.Rows, false );

				return this.emptyRow;
			}
		}

		/// <summary>
		/// The row shown for each of the other empty rows with the alternate row appearance.
		/// </summary>
		internal UltraGridRow AlternateEmptyRow
		{
			get
			{
				if ( null == this.alternateEmptyRow && null != this.layout )
					this.alternateEmptyRow = new UltraGridEmptyRow( this.layout.Rows, true );

				return this.alternateEmptyRow;
			}
		}

		#endregion // Settings

		#region Appearances

		private AppearanceBase GetAppearance( ref AppearanceHolder holder )
		{
			return GridUtils.GetAppearanceHolder( ref holder, this.SubObjectPropChangeHandler, this.layout ).Appearance;
		}

		/// <summary>The appearance of the empty rows.</summary>
		public AppearanceBase RowAppearance
		{
			get { return this.GetAppearance( ref this.rowAppearanceHolder ); }
		}

		/// <summary>The appearance of every other empty row.</summary>
		public AppearanceBase AlternateRowAppearance
		{
			get { return this.GetAppearance( ref this.alternateRowAppearanceHolder ); }
		}

		/// <summary>The appearance of the cells of the empty rows.</summary>
		public AppearanceBase CellAppearance
		{
			get { return this.GetAppearance( ref this.cellAppearanceHolder ); }
		}

		/// <summary>The appearance of the area the empty rows fill.</summary>
		public AppearanceBase EmptyAreaAppearance
		{
			get { return this.GetAppearance( ref this.emptyAreaAppearanceHolder ); }
		}

		/// <summary>Whether the empty area appearance was allocated.</summary>
		public bool HasEmptyAreaAppearance
		{
			get { return GridUtils.HasAppearance( this.emptyAreaAppearanceHolder ); }
		}

		/// <summary>
		/// Merges the appearance of an empty row (the alternate one first for an alternate row).
		/// </summary>
		internal void ResolveRowAppearance( ref AppearanceData appData, ref ResolveAppearanceContext context, bool alternate )
		{
			if ( alternate && GridUtils.HasAppearance( this.alternateRowAppearanceHolder ) )
				this.alternateRowAppearanceHolder.Appearance.MergeData( ref appData, ref context.UnresolvedProps );

			if ( GridUtils.HasAppearance( this.rowAppearanceHolder ) )
				this.rowAppearanceHolder.Appearance.MergeData( ref appData, ref context.UnresolvedProps );
		}

		/// <summary>
		/// Merges the appearance of the cells of an empty row.
		/// </summary>
		internal void ResolveCellAppearance( ref AppearanceData appData, ref ResolveAppearanceContext context )
		{
			if ( GridUtils.HasAppearance( this.cellAppearanceHolder ) )
				this.cellAppearanceHolder.Appearance.MergeData( ref appData, ref context.UnresolvedProps );
		}

		/// <summary>
		/// Merges the appearance of the area the empty rows fill.
		/// </summary>
		internal void ResolveEmptyAreaAppearance( ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			if ( GridUtils.HasAppearance( this.emptyAreaAppearanceHolder ) )
				this.emptyAreaAppearanceHolder.Appearance.MergeData( ref appData, ref flags );
		}

		#endregion // Appearances

		/// <summary>
		/// Whether any setting or appearance differs from its default.
		/// </summary>
		public override bool ShouldSerialize( )
		{
			return this.showEmptyRows || EmptyRowStyle.PrefixWithEmptyCell != this.style
				|| GridUtils.HasAppearance( this.rowAppearanceHolder ) || GridUtils.HasAppearance( this.alternateRowAppearanceHolder )
				|| GridUtils.HasAppearance( this.cellAppearanceHolder ) || GridUtils.HasAppearance( this.emptyAreaAppearanceHolder )
				|| base.ShouldSerialize( );
		}

		/// <summary>
		/// Sets the settings and appearances back to their defaults.
		/// </summary>
		public override void Reset( )
		{
			this.showEmptyRows = false;
			this.style = EmptyRowStyle.PrefixWithEmptyCell;

			foreach ( AppearanceHolder holder in new AppearanceHolder[] { this.rowAppearanceHolder, this.alternateRowAppearanceHolder, this.cellAppearanceHolder, this.emptyAreaAppearanceHolder } )
			{
				if ( null != holder )
					holder.Reset( );
			}

			this.NotifyPropChange( PropertyIds.EmptyRowSettings );
		}
	}
}
