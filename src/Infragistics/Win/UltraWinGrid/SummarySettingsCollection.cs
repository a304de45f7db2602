using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The summaries of a band. A summary shown under a column is a fixed summary; one shown at the left, centre or
	/// right of the footer is a free-form summary.
	/// </summary>
	[Serializable]
	public class SummarySettingsCollection : KeyedSubObjectsCollectionBase, ISerializable
	{
		private UltraGridBand band;
		private int summariesVersion;

		internal SummarySettingsCollection( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// Creates the summaries from their serialized form.
		/// </summary>
		protected SummarySettingsCollection( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				if ( typeof( SummarySettings ).IsAssignableFrom( entry.ObjectType ) )
				{
					SummarySettings summary = (SummarySettings)Utils.DeserializeProperty( entry, typeof( SummarySettings ), null );
					if ( null != summary )
						this.InternalAdd( summary );
				}
				else if ( entry.Name == TagSerializationName )
					this.DeserializeTag( entry );
			}
		}

		/// <summary>
		/// Writes each summary.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, "Summary" + i.ToString( ), this[i] );

			this.SerializeTag( info );
		}

		/// <summary>
		/// Joins the summaries read with a layout to the band they belong to.
		/// </summary>
		internal void OnDeserializationComplete( UltraGridBand band )
		{
			this.band = band;

			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].InitParentCollection( this );
				this[i].SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			}

			this.BumpSummariesVersion( );
		}

		#region Properties

		/// <summary>
		/// The band the summaries belong to.
		/// </summary>
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>
		/// The summary at the index.
		/// </summary>
		public SummarySettings this[int index]
		{
			get { return (SummarySettings)this.GetItem( index ); }
		}

		/// <summary>
		/// The summary of the key.
		/// </summary>
		public SummarySettings this[string key]
		{
			get { return (SummarySettings)this.GetItem( key ); }
		}

		/// <summary>
		/// Summaries are added through the Add methods.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// The capacity the list starts with.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 4; }
		}

		/// <summary>
		/// Bumped each time a summary is added or removed, so the summary values follow.
		/// </summary>
		internal int SummariesVersion
		{
			get { return this.summariesVersion; }
		}

		internal void BumpSummariesVersion( )
		{
			this.summariesVersion++;
		}

		#endregion // Properties

		#region Add, Remove, Clear

		/// <summary>
		/// Adds a summary of the source column, shown under the column.
		/// </summary>
		public SummarySettings Add( SummaryType summaryType, UltraGridColumn sourceColumn )
		{
			return this.Add( summaryType, null, sourceColumn, SummaryPosition.UseSummaryPositionColumn, sourceColumn );
		}

		/// <summary>
		/// Adds a summary of the source column with a key made from the column and the calculation.
		/// </summary>
		public SummarySettings Add( SummaryType summaryType, ICustomSummaryCalculator customSummaryCalculator,
			UltraGridColumn sourceColumn, SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn )
		{
			return this.Add( this.GetUniqueKey( sourceColumn, summaryType ), summaryType, customSummaryCalculator,
				sourceColumn, summaryPosition, summaryPositionColumn );
		}

		/// <summary>
		/// Adds a summary of the key.
		/// </summary>
		public SummarySettings Add( string key, SummaryType summaryType, ICustomSummaryCalculator customSummaryCalculator,
			UltraGridColumn sourceColumn, SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn )
		{
			SummarySettings summary = new SummarySettings( this, key, summaryType, customSummaryCalculator,
				sourceColumn, summaryPosition, summaryPositionColumn );

			this.InternalAdd( summary );
			summary.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.BumpSummariesVersion( );
			this.NotifyPropChange( PropertyIds.Summaries );
			return summary;
		}

		private string GetUniqueKey( UltraGridColumn sourceColumn, SummaryType summaryType )
		{
			string baseKey = ( null != sourceColumn ? sourceColumn.Key : string.Empty ) + summaryType.ToString( );
			string key = baseKey;

			for ( int i = 1; this.Exists( key ); i++ )
				key = baseKey + i.ToString( );

			return key;
		}

		/// <summary>
		/// Removes the summary.
		/// </summary>
		public void Remove( SummarySettings summary )
		{
			summary.SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
			this.InternalRemove( summary );

			this.BumpSummariesVersion( );
			this.NotifyPropChange( PropertyIds.Summaries );
		}

		/// <summary>
		/// Removes all summaries.
		/// </summary>
		public void Clear( )
		{
			for ( int i = 0; i < this.Count; i++ )
				this[i].SubObjectPropChanged -= new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			this.InternalClear( );

			this.BumpSummariesVersion( );
			this.NotifyPropChange( PropertyIds.Summaries );
		}

		/// <summary>
		/// Takes copies of the summaries of another band, with the columns of the same keys.
		/// </summary>
		internal void InitializeFrom( SummarySettingsCollection source, PropertyCategories propertyCategories )
		{
			if ( 0 == ( propertyCategories & PropertyCategories.Summaries ) )
				return;

			this.Clear( );

			for ( int i = 0; i < source.Count; i++ )
			{
				SummarySettings sourceSummary = source[i];
				UltraGridColumn sourceColumn = this.GetColumn( sourceSummary.SourceColumn );
				UltraGridColumn positionColumn = this.GetColumn( sourceSummary.SummaryPositionColumn );

				SummarySettings summary = this.Add( sourceSummary.Key, sourceSummary.SummaryType, sourceSummary.CustomSummaryCalculator,
					sourceColumn, sourceSummary.SummaryPosition, positionColumn );

				summary.SummaryDisplayArea = sourceSummary.SummaryDisplayArea;
				summary.IgnoreNulls = sourceSummary.IgnoreNulls;
				summary.DisplayFormat = sourceSummary.DisplayFormat;
				summary.Lines = sourceSummary.Lines;
			}
		}

		private UltraGridColumn GetColumn( UltraGridColumn sourceColumn )
		{
			if ( null == sourceColumn || null == this.band || !this.band.Columns.Exists( sourceColumn.Key ) )
				return null;

			return this.band.Columns[sourceColumn.Key];
		}

		#endregion // Add, Remove, Clear

		#region Lookup

		/// <summary>
		/// The summary of the column and calculation; with positionedUnderColumn, only one shown under the column.
		/// </summary>
		internal SummarySettings FindSummary( UltraGridColumn sourceColumn, SummaryType summaryType, bool positionedUnderColumn )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				if ( sourceColumn != summary.SourceColumn || summaryType != summary.SummaryType )
					continue;

				if ( !positionedUnderColumn || sourceColumn == summary.SummaryPositionColumnResolved )
					return summary;
			}

			return null;
		}

		private static bool IsFixed( SummarySettings summary )
		{
			return SummaryPosition.UseSummaryPositionColumn == summary.SummaryPosition;
		}

		internal bool HasFixedSummaries( SummaryDisplayAreaContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( IsFixed( this[i] ) && context.DoesSummaryMatch( this[i] ) )
					return true;
			}

			return false;
		}

		internal bool HasFreeFormSummaries( SummaryDisplayAreaContext context )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( !IsFixed( this[i] ) && context.DoesSummaryMatch( this[i] ) )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Whether any summary is shown in the area.
		/// </summary>
		internal bool HasSummaryVisibleInFooter( SummaryDisplayAreaContext context )
		{
			return this.HasFixedSummaries( context ) || this.HasFreeFormSummaries( context );
		}

		/// <summary>
		/// Adds the fixed summaries of the area that are on the level (the line of the footer): the level-th summary
		/// under each column.
		/// </summary>
		internal void GetFixedSummariesForLevel( SummaryDisplayAreaContext context, int level, List<SummarySettings> resultList )
		{
			Dictionary<UltraGridColumn, int> levelOfColumn = new Dictionary<UltraGridColumn, int>( );

			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				UltraGridColumn column = summary.SummaryPositionColumnResolved;
				if ( !IsFixed( summary ) || null == column || !context.DoesSummaryMatch( summary ) )
					continue;

				int columnLevel;
				levelOfColumn.TryGetValue( column, out columnLevel );
				levelOfColumn[column] = columnLevel + 1;

				if ( columnLevel == level )
					resultList.Add( summary );
			}
		}

		/// <summary>
		/// How far from the band's row selector origin the left-most summary of the area starts:
		/// the left of the cells of the left-most column a fixed summary is shown under, 0 when a
		/// free-form summary (which starts at the left of the footer) is shown or none is.
		/// </summary>
		internal int GetLeftOfLeftMostSummary( SummaryDisplayAreaContext context )
		{
			int left = int.MaxValue;

			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				if ( !context.DoesSummaryMatch( summary ) )
					continue;

				if ( !IsFixed( summary ) )
					return 0;

				UltraGridColumn column = summary.SummaryPositionColumnResolved;
				if ( null == column || column.HiddenResolved )
					continue;

				int columnLeft;
				if ( this.band.UseRowLayoutResolved )
					columnLeft = column.RowLayoutColumnInfo.CachedItemRectCell.Left;
				else
				{
					HeaderBase header = column.Header;
					columnLeft = header.Origin + ( header.FirstItem ? this.band.RowSelectorExtent : 0 );
				}

				left = Math.Min( left, columnLeft );
			}

			return int.MaxValue == left ? 0 : left;
		}

		/// <summary>
		/// Makes the summaries over the band's columns calculate again on their next read; true
		/// when there was any.
		/// </summary>
		internal bool DirtySummarySettings( UltraGridBand band )
		{
			bool dirtied = false;

			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				if ( null != summary.SourceColumn && band == summary.SourceColumn.Band )
				{
					summary.DirtySummaryCalculations( );
					dirtied = true;
				}
			}

			return dirtied;
		}

		/// <summary>
		/// Adds the free-form summaries of the area that are on the level: one level for each summary.
		/// </summary>
		internal void GetFreeFormSummariesForLevel( SummaryDisplayAreaContext context, int level, List<SummarySettings> resultList )
		{
			int freeFormLevel = 0;

			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				if ( IsFixed( summary ) || !context.DoesSummaryMatch( summary ) )
					continue;

				if ( freeFormLevel == level )
					resultList.Add( summary );

				freeFormLevel++;
			}
		}

		/// <summary>
		/// The fixed summaries of the area shown under the column.
		/// </summary>
		internal SummarySettings[] GetFixedSummariesForDisplayColumn( SummaryDisplayAreaContext context, UltraGridColumn column )
		{
			List<SummarySettings> list = new List<SummarySettings>( );

			for ( int i = 0; i < this.Count; i++ )
			{
				SummarySettings summary = this[i];
				if ( IsFixed( summary ) && column == summary.SummaryPositionColumnResolved && context.DoesSummaryMatch( summary ) )
					list.Add( summary );
			}

			return list.ToArray( );
		}

		/// <summary>
		/// Adds to the list the summary rows of the rows collection's footer areas above (top) or below the rows that
		/// show a summary, taking a row of the same area from the rows to recycle.
		/// </summary>
		internal void GetSummaryRows( List<UltraGridRow> list, bool top, RowsCollection rows, UltraGridRow[] rowsToRecycle )
		{
			SummaryDisplayAreas[] areas = top
				? new SummaryDisplayAreas[] { SummaryDisplayAreas.TopFixed, SummaryDisplayAreas.Top }
				: new SummaryDisplayAreas[] { SummaryDisplayAreas.Bottom, SummaryDisplayAreas.BottomFixed };

			foreach ( SummaryDisplayAreas area in areas )
			{
				SummaryDisplayAreaContext context = new SummaryDisplayAreaContext( area );
				if ( !this.HasSummaryVisibleInFooter( context ) )
					continue;

				UltraGridSummaryRow summaryRow = null;
				if ( null != rowsToRecycle )
				{
					for ( int i = 0; i < rowsToRecycle.Length && null == summaryRow; i++ )
					{
						UltraGridSummaryRow candidate = rowsToRecycle[i] as UltraGridSummaryRow;
						if ( null != candidate && rows == candidate.ParentCollection && context.Equals( candidate.SummaryDisplayAreaContext ) )
						{
							summaryRow = candidate;
							rowsToRecycle[i] = null;
						}
					}
				}

				list.Add( null != summaryRow ? summaryRow : new UltraGridSummaryRow( rows, context ) );
			}
		}

		#endregion // Lookup
	}
}
