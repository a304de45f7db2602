using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A summary of a band: the calculation (count, sum, average, minimum, maximum or a custom calculator) over the
	/// values of its source column, and where its value is shown. Its values are the band's rows collections'
	/// <see cref="SummaryValue"/> objects.
	/// </summary>
	[Serializable]
	public class SummarySettings : KeyedSubObjectBase, ISerializable
	{
		#region Member variables

		private SummarySettingsCollection parentCollection;
		private SummaryType summaryType = SummaryType.Sum;
		private ICustomSummaryCalculator customSummaryCalculator;
		private UltraGridColumn sourceColumn;
		private SummaryPosition summaryPosition = SummaryPosition.UseSummaryPositionColumn;
		private UltraGridColumn summaryPositionColumn;
		private SummaryDisplayAreas summaryDisplayArea = SummaryDisplayAreas.Bottom;
		private bool ignoreNulls = true;
		private string displayFormat;
		private IFormatProvider displayFormatProvider;
		private string toolTipText;
		private int lines = 1;
		private int summaryCalculationsVersion;
		private AppearanceHolder appearanceHolder;
		private AppearanceHolder groupBySummaryValueAppearanceHolder;

		// The keys of the columns a deserialized summary was saved with, until it joins a band.
		private string sourceColumnKey;
		private string summaryPositionColumnKey;

		#endregion // Member variables

		#region Constructors

		internal SummarySettings( SummarySettingsCollection parentCollection, string key, SummaryType summaryType,
			ICustomSummaryCalculator customSummaryCalculator, UltraGridColumn sourceColumn,
			SummaryPosition summaryPosition, UltraGridColumn summaryPositionColumn )
			: base( key )
		{
			this.parentCollection = parentCollection;
			this.summaryType = summaryType;
			this.customSummaryCalculator = customSummaryCalculator;
			this.sourceColumn = sourceColumn;
			this.summaryPosition = summaryPosition;
			this.summaryPositionColumn = summaryPositionColumn;
		}

		/// <summary>
		/// Creates the summary from its serialized form; its columns are found by key when it joins a band.
		/// </summary>
		protected SummarySettings( SerializationInfo info, StreamingContext context )
		{
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "Key":
						this.Key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "SummaryType":
						this.summaryType = (SummaryType)Utils.DeserializeProperty( entry, typeof( SummaryType ), this.summaryType );
						break;
					case "SourceColumn":
						this.sourceColumnKey = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "SummaryPosition":
						this.summaryPosition = (SummaryPosition)Utils.DeserializeProperty( entry, typeof( SummaryPosition ), this.summaryPosition );
						break;
					case "SummaryPositionColumn":
						this.summaryPositionColumnKey = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "SummaryDisplayArea":
						this.summaryDisplayArea = (SummaryDisplayAreas)Utils.DeserializeProperty( entry, typeof( SummaryDisplayAreas ), this.summaryDisplayArea );
						break;
					case "IgnoreNulls":
						this.ignoreNulls = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.ignoreNulls );
						break;
					case "DisplayFormat":
						this.displayFormat = (string)Utils.DeserializeProperty( entry, typeof( string ), null );
						break;
					case "Lines":
						this.lines = (int)Utils.DeserializeProperty( entry, typeof( int ), this.lines );
						break;
					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the summary's settings, naming its columns by key.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "Key", this.Key );
			Utils.SerializeProperty( info, "SummaryType", this.summaryType );

			if ( null != this.sourceColumn )
				Utils.SerializeProperty( info, "SourceColumn", this.sourceColumn.Key );

			Utils.SerializeProperty( info, "SummaryPosition", this.summaryPosition );

			if ( null != this.summaryPositionColumn )
				Utils.SerializeProperty( info, "SummaryPositionColumn", this.summaryPositionColumn.Key );

			Utils.SerializeProperty( info, "SummaryDisplayArea", this.summaryDisplayArea );
			Utils.SerializeProperty( info, "IgnoreNulls", this.ignoreNulls );

			if ( null != this.displayFormat )
				Utils.SerializeProperty( info, "DisplayFormat", this.displayFormat );

			Utils.SerializeProperty( info, "Lines", this.lines );
			this.SerializeTag( info );
		}

		/// <summary>
		/// Joins the collection of a band: the columns a deserialized summary was saved with are found by key.
		/// </summary>
		internal void InitParentCollection( SummarySettingsCollection parentCollection )
		{
			this.parentCollection = parentCollection;

			UltraGridBand band = this.Band;
			if ( null == band )
				return;

			if ( null == this.sourceColumn && null != this.sourceColumnKey && band.Columns.Exists( this.sourceColumnKey ) )
				this.sourceColumn = band.Columns[this.sourceColumnKey];

			if ( null == this.summaryPositionColumn && null != this.summaryPositionColumnKey && band.Columns.Exists( this.summaryPositionColumnKey ) )
				this.summaryPositionColumn = band.Columns[this.summaryPositionColumnKey];
		}

		#endregion // Constructors

		#region Properties

		/// <summary>
		/// The collection the summary belongs to.
		/// </summary>
		[Browsable( false )]
		public SummarySettingsCollection ParentCollection
		{
			get { return this.parentCollection; }
		}

		/// <summary>
		/// The band the summary belongs to.
		/// </summary>
		[Browsable( false )]
		public UltraGridBand Band
		{
			get { return null != this.parentCollection ? this.parentCollection.Band : null; }
		}

		internal UltraGridLayout Layout
		{
			get { return null != this.Band ? this.Band.Layout : null; }
		}

		/// <summary>
		/// The calculation of the summary.
		/// </summary>
		public SummaryType SummaryType
		{
			get { return this.summaryType; }
			set
			{
				if ( value != this.summaryType )
				{
					this.summaryType = value;
					this.OnCalculationChanged( PropertyIds.SummaryType );
				}
			}
		}

		/// <summary>
		/// The calculator of a custom summary.
		/// </summary>
		[Browsable( false )]
		public ICustomSummaryCalculator CustomSummaryCalculator
		{
			get { return this.customSummaryCalculator; }
			set
			{
				if ( value != this.customSummaryCalculator )
				{
					this.customSummaryCalculator = value;
					this.OnCalculationChanged( PropertyIds.CustomSummaryCalculator );
				}
			}
		}

		/// <summary>
		/// The column whose values are summarized.
		/// </summary>
		public UltraGridColumn SourceColumn
		{
			get { return this.sourceColumn; }
			set
			{
				if ( value != this.sourceColumn )
				{
					this.sourceColumn = value;
					this.OnCalculationChanged( PropertyIds.SourceColumn );
				}
			}
		}

		/// <summary>
		/// Where the summary's value is shown in the footer.
		/// </summary>
		public SummaryPosition SummaryPosition
		{
			get { return this.summaryPosition; }
			set
			{
				if ( value != this.summaryPosition )
				{
					this.summaryPosition = value;
					this.NotifyPropChange( PropertyIds.SummaryPosition );
				}
			}
		}

		/// <summary>
		/// The column under which the value is shown when the position is UseSummaryPositionColumn.
		/// </summary>
		public UltraGridColumn SummaryPositionColumn
		{
			get { return this.summaryPositionColumn; }
			set
			{
				if ( value != this.summaryPositionColumn )
				{
					this.summaryPositionColumn = value;
					this.NotifyPropChange( PropertyIds.SummaryPositionColumn );
				}
			}
		}

		/// <summary>
		/// The column under which the value is shown: the summary position column, else the source column.
		/// </summary>
		internal UltraGridColumn SummaryPositionColumnResolved
		{
			get
			{
				if ( SummaryPosition.UseSummaryPositionColumn != this.summaryPosition )
					return null;

				return null != this.summaryPositionColumn ? this.summaryPositionColumn : this.sourceColumn;
			}
		}

		/// <summary>
		/// The areas (the footer, the top, the fixed areas) where the value is shown.
		/// </summary>
		public SummaryDisplayAreas SummaryDisplayArea
		{
			get { return this.summaryDisplayArea; }
			set
			{
				if ( value != this.summaryDisplayArea )
				{
					this.summaryDisplayArea = value;
					this.NotifyPropChange( PropertyIds.SummaryDisplayArea );
				}
			}
		}

		/// <summary>
		/// Whether empty cells are left out of an average.
		/// </summary>
		public bool IgnoreNulls
		{
			get { return this.ignoreNulls; }
			set
			{
				if ( value != this.ignoreNulls )
				{
					this.ignoreNulls = value;
					this.OnCalculationChanged( PropertyIds.IgnoreNulls );
				}
			}
		}

		/// <summary>
		/// The format the value is shown with, in which {0} stands for the value.
		/// </summary>
		public string DisplayFormat
		{
			get { return this.displayFormat; }
			set
			{
				if ( value != this.displayFormat )
				{
					this.displayFormat = value;
					this.NotifyPropChange( PropertyIds.DisplayFormat );
				}
			}
		}

		/// <summary>
		/// The format provider the value is formatted with.
		/// </summary>
		[Browsable( false )]
		public IFormatProvider DisplayFormatProvider
		{
			get { return this.displayFormatProvider; }
			set { this.displayFormatProvider = value; }
		}

		internal string DisplayFormatResolved
		{
			get { return null != this.displayFormat && this.displayFormat.Length > 0 ? this.displayFormat : "{0}"; }
		}

		internal IFormatProvider DisplayFormatProviderResolved
		{
			get
			{
				if ( null != this.displayFormatProvider )
					return this.displayFormatProvider;

				return null != this.sourceColumn ? this.sourceColumn.FormatInfo : null;
			}
		}

		/// <summary>
		/// The tool tip of the summary's value.
		/// </summary>
		public string ToolTipText
		{
			get { return this.toolTipText; }
			set { this.toolTipText = value; }
		}

		/// <summary>
		/// The number of lines of text the value is shown on.
		/// </summary>
		public int Lines
		{
			get { return this.lines; }
			set
			{
				if ( value != this.lines )
				{
					this.lines = value;
					this.NotifyPropChange( PropertyIds.Lines );
				}
			}
		}

		/// <summary>
		/// Whether the summary's value comes from outside the grid (it is not calculated over the rows).
		/// </summary>
		internal bool IsExternal
		{
			get { return SummaryType.External == this.summaryType; }
		}

		/// <summary>
		/// Whether the summary's value is calculated by a formula.
		/// </summary>
		internal bool HasActiveFormula
		{
			get { return SummaryType.Formula == this.summaryType; }
		}

		/// <summary>
		/// Bumped each time a setting the calculation rests on changes, so the summary values calculate again.
		/// </summary>
		internal int SummaryCalculationsVersion
		{
			get { return this.summaryCalculationsVersion; }
		}

		/// <summary>
		/// Whether the summary still belongs to its band's summaries.
		/// </summary>
		internal bool IsStillValid
		{
			get { return null != this.parentCollection && this.parentCollection.Contains( this ); }
		}

		#endregion // Properties

		#region Formula

		private FormulaHolder formulaHolder;

		/// <summary>
		/// The formula a summary of the Formula type calculates its values with.
		/// </summary>
		[DefaultValue(null)]
		public string Formula
		{
			get { return null != this.formulaHolder ? this.formulaHolder.Formula : null; }
			set { this.FormulaHolder.Formula = value; }
		}

		internal FormulaHolder FormulaHolder
		{
			get
			{
				if ( null == this.formulaHolder )
					this.formulaHolder = new FormulaHolder( this );

				return this.formulaHolder;
			}
		}

		internal bool HasFormulaHolder
		{
			get { return null != this.formulaHolder; }
		}

		/// <summary>
		/// The summary's reference in the calc network.
		/// </summary>
		internal SummarySettingsReference CalcReference
		{
			get { return (SummarySettingsReference)this.FormulaHolder.CalcReference; }
		}

		#endregion // Formula

		#region Appearances

		/// <summary>
		/// The appearance of the summary's value.
		/// </summary>
		public AppearanceBase Appearance => GridUtils.GetAppearanceHolder( ref this.appearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the appearance was allocated.
		/// </summary>
		public bool HasAppearance => GridUtils.HasAppearance( this.appearanceHolder );

		/// <summary>
		/// The appearance of the summary's value in group-by rows.
		/// </summary>
		public AppearanceBase GroupBySummaryValueAppearance => GridUtils.GetAppearanceHolder( ref this.groupBySummaryValueAppearanceHolder, this.SubObjectPropChangeHandler, this.Layout ).Appearance;

		/// <summary>
		/// Whether the group-by value appearance was allocated.
		/// </summary>
		public bool HasGroupBySummaryValueAppearance => GridUtils.HasAppearance( this.groupBySummaryValueAppearanceHolder );

		#endregion // Appearances

		/// <summary>
		/// The data the summary rests on changed: its values calculate again on their next read.
		/// </summary>
		internal void DirtySummaryCalculations( )
		{
			this.summaryCalculationsVersion++;
		}

		private void OnCalculationChanged( PropertyIds propId )
		{
			this.summaryCalculationsVersion++;
			this.NotifyPropChange( propId );
		}
	}
}
