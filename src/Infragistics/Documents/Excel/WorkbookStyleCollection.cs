using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel
{
	// The cell styles of a workbook - the Normal style first (made with the collection), the built-in and user-defined
	// styles by name without regard to case, and the hidden styles a file brings (kept to be saved again, not listed).
	// The names of the built-in styles are those of ECMA-376 Part 1 18.8.7 (cellStyle builtinId); RowLevel_n and
	// ColLevel_n are the row and column outline styles of level n (iLevel n-1). The preset cell styles (their formats)
	// are read once by the .xlsx load manager from its preset styles document through _InitializePresetCellStyles; without
	// that document the styles the workbook applies itself (Normal, Hyperlink, Followed Hyperlink) and Percent take
	// their preset formats from the specification's values.

	/// <summary>
	/// The cell styles of a workbook.
	/// </summary>
	public sealed class WorkbookStyleCollection : IEnumerable<WorkbookStyle>
	{
		#region Constants

		internal const WorksheetCellFormatOptions AllFormatOptions =
			WorksheetCellFormatOptions.ApplyAlignmentFormatting |
			WorksheetCellFormatOptions.ApplyBorderFormatting |
			WorksheetCellFormatOptions.ApplyFillFormatting |
			WorksheetCellFormatOptions.ApplyFontFormatting |
			WorksheetCellFormatOptions.ApplyNumberFormatting |
			WorksheetCellFormatOptions.ApplyProtectionFormatting;

		#endregion // Constants

		#region Static Variables

		/// <summary>
		/// Reads the preset cell styles (set by the .xlsx load manager).
		/// </summary>
		internal static Action<List<WorkbookBuiltInStyle>> _InitializePresetCellStyles;

		private static ReadOnlyCollection<WorkbookBuiltInStyle> _presetCellStyles;
		private static readonly object _presetLock = new object();

		private static readonly Dictionary<BuiltInStyleType, string> _builtInStyleNames = CreateBuiltInStyleNames();
		private static readonly Dictionary<string, BuiltInStyleInfo> _styleTypesByName = CreateStyleTypesByName();

		#endregion // Static Variables

		#region Member Variables

		private readonly Workbook _workbook;
		private readonly List<WorkbookStyle> _styles = new List<WorkbookStyle>();
		private readonly Dictionary<string, WorkbookStyle> _stylesByName;
		private readonly List<WorkbookStyle> _hiddenStyles = new List<WorkbookStyle>();
		private readonly WorkbookBuiltInStyle _normalStyle;

		#endregion // Member Variables

		#region Constructor

		internal WorkbookStyleCollection( Workbook workbook )
		{
			_workbook = workbook;
			_stylesByName = new Dictionary<string, WorkbookStyle>( StringComparer.Create( workbook.CultureResolved, true ) );

			// The Normal style applies every group: a cell without a format of its own shows its values.
			WorksheetCellFormatData normalFormat = new WorksheetCellFormatData( workbook, WorksheetCellFormatType.StyleFormat );
			normalFormat.FormatOptions = WorkbookStyleCollection.AllFormatOptions;
			_normalStyle = new WorkbookBuiltInStyle( workbook, normalFormat, BuiltInStyleType.Normal, 0 );
			this.Add( _normalStyle );
		}

		#endregion // Constructor

		#region Properties

		/// <summary>
		/// The number of styles (without the hidden ones).
		/// </summary>
		public int Count
		{
			get { return _styles.Count; }
		}

		public WorkbookStyle this[ int index ]
		{
			get { return _styles[ index ]; }
		}

		/// <summary>
		/// The style of the name (without regard to case); null when there is none.
		/// </summary>
		public WorkbookStyle this[ string name ]
		{
			get
			{
				WorkbookStyle style;
				return name != null && _stylesByName.TryGetValue( name, out style ) ? style : null;
			}
		}

		/// <summary>
		/// The Normal style, the style of a cell without one of its own.
		/// </summary>
		public WorkbookStyle NormalStyle
		{
			get { return _normalStyle; }
		}

		/// <summary>
		/// The built-in styles with their preset formats.
		/// </summary>
		internal static ReadOnlyCollection<WorkbookBuiltInStyle> PresetCellStyles
		{
			get
			{
				lock ( _presetLock )
				{
					if ( _presetCellStyles == null )
					{
						List<WorkbookBuiltInStyle> list = new List<WorkbookBuiltInStyle>();
						if ( _InitializePresetCellStyles != null )
							_InitializePresetCellStyles( list );

						// The preset styles document is not shipped: the styles the code applies get their preset
						// formats from the specification.
						WorkbookStyleCollection.AddSpecPresetCellStyles( list );

						_presetCellStyles = new ReadOnlyCollection<WorkbookBuiltInStyle>( list );
					}

					return _presetCellStyles;
				}
			}
		}

		/// <summary>
		/// The built-in style types and outline levels by name (without regard to case).
		/// </summary>
		internal static Dictionary<string, BuiltInStyleInfo> StyleTypesByName
		{
			get { return _styleTypesByName; }
		}

		#endregion // Properties

		#region Methods

		#region Add

		/// <summary>
		/// Adds the style (a built-in style of a type already present takes its place); returns the style added.
		/// </summary>
		internal WorkbookStyle Add( WorkbookStyle style )
		{
			if ( style == null )
				throw new ArgumentNullException( "style" );

			WorkbookStyle existing;
			if ( _stylesByName.TryGetValue( style.Name, out existing ) )
			{
				if ( existing == _normalStyle || !( style is WorkbookBuiltInStyle ) )
				{
					// The Normal style stays: a loaded Normal style gives it its format.
					if ( existing == _normalStyle && style is WorkbookBuiltInStyle )
					{
						_normalStyle.StyleFormatInternal.SetFormatting( style.StyleFormatInternal );
						_normalStyle.IsCustomized = ( (WorkbookBuiltInStyle)style ).IsCustomized;
						return _normalStyle;
					}

					throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_StyleNameAlreadyExists", style.Name ), "style" );
				}

				this.Remove( existing );
			}

			_styles.Add( style );
			_stylesByName[ style.Name ] = style;
			style.OnAddedToCollection();
			return style;
		}

		/// <summary>
		/// Adds a hidden built-in style (kept for saving, not listed).
		/// </summary>
		internal WorkbookStyle AddHiddenStyle( WorkbookBuiltInStyle style )
		{
			style.IsHidden = true;
			_hiddenStyles.Add( style );
			style.OnAddedToCollection();
			return style;
		}

		/// <summary>
		/// Adds a hidden user-defined style of the format and name (kept for saving, not listed).
		/// </summary>
		internal WorkbookStyle AddHiddenUserDefinedStyle( IWorksheetCellFormat styleFormat, string name )
		{
			WorkbookUserDefinedStyle style = new WorkbookUserDefinedStyle( _workbook, styleFormat, name );
			style.IsHidden = true;
			_hiddenStyles.Add( style );
			style.OnAddedToCollection();
			return style;
		}

		/// <summary>
		/// Adds a user-defined style of the format and name.
		/// </summary>
		public WorkbookStyle AddUserDefinedStyle( IWorksheetCellFormat styleFormat, string name )
		{
			this.ValidateNewStyleName( name, "name" );
			return this.Add( new WorkbookUserDefinedStyle( _workbook, styleFormat, name ) );
		}

		#endregion // Add

		/// <summary>
		/// The built-in style of the type (outline level 0) in the collection; null when there is none.
		/// </summary>
		internal WorkbookStyle GetBuiltInStyle( BuiltInStyleType type )
		{
			return this[ WorkbookStyleCollection.GetBuiltInStyleName( type, 0 ) ];
		}

		/// <summary>
		/// The name of a built-in style (ECMA-376 Part 1 18.8.7).
		/// </summary>
		internal static string GetBuiltInStyleName( BuiltInStyleType type, byte outlineLevel )
		{
			string name;
			if ( !_builtInStyleNames.TryGetValue( type, out name ) )
				return null;

			if ( type == BuiltInStyleType.RowLevel || type == BuiltInStyleType.ColumnLevel )
				return name + ( outlineLevel + 1 ).ToString( CultureInfo.InvariantCulture );

			return name;
		}

		/// <summary>
		/// The hidden built-in styles.
		/// </summary>
		internal IEnumerable<WorkbookBuiltInStyle> GetHiddenBuiltInStyles()
		{
			foreach ( WorkbookStyle style in _hiddenStyles )
			{
				WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
				if ( builtInStyle != null )
					yield return builtInStyle;
			}
		}

		public IEnumerator<WorkbookStyle> GetEnumerator()
		{
			return _styles.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		/// <summary>
		/// Called by a user-defined style after its name changed.
		/// </summary>
		internal void OnStyleRenamed( WorkbookStyle style, string oldName )
		{
			WorkbookStyle existing;
			if ( oldName != null && _stylesByName.TryGetValue( oldName, out existing ) && existing == style )
				_stylesByName.Remove( oldName );

			if ( _styles.Contains( style ) )
				_stylesByName[ style.Name ] = style;
		}

		/// <summary>
		/// Removes the style (the Normal style cannot be removed); true when it was in the collection.
		/// </summary>
		public bool Remove( WorkbookStyle style )
		{
			if ( style == _normalStyle )
				throw new InvalidOperationException( Utilities.GetString( "LE_InvalidOperationException_RemoveNormalStyle" ) );

			if ( !_styles.Remove( style ) )
				return false;

			_stylesByName.Remove( style.Name );
			style.OnRemovedFromCollection();
			return true;
		}

		public void RemoveAt( int index )
		{
			this.Remove( _styles[ index ] );
		}

		/// <summary>
		/// Verifies that the name can be the name of a new style: not empty, at most 255 characters, not taken.
		/// </summary>
		internal void ValidateNewStyleName( string name, string paramName )
		{
			if ( string.IsNullOrEmpty( name ) )
				throw new ArgumentNullException( paramName );

			if ( name.Length > WorkbookStyle.MaxNameLength )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_StyleNameTooLong", WorkbookStyle.MaxNameLength ), paramName );

			if ( _stylesByName.ContainsKey( name ) )
				throw new ArgumentException( Utilities.GetString( "LE_ArgumentException_StyleNameAlreadyExists", name ), paramName );
		}

		/// <summary>
		/// Adds the preset formats of the built-in styles the workbook applies itself (the Normal style, the hyperlink
		/// styles) and of the Percent style where the list has none of their type: the values of ECMA-376 Part 1's
		/// preset cell styles - Normal: Calibri 11 pt in the theme's text colour (theme index 1), every group applied;
		/// Hyperlink and Followed Hyperlink: Calibri 11 pt, single underline, the theme's hyperlink or followed hyperlink
		/// colour (theme index 10, 11), the font group only; Percent: number format 9 (0%), the number group only.
		/// </summary>
		private static void AddSpecPresetCellStyles( List<WorkbookBuiltInStyle> list )
		{
			WorksheetCellFormatData normal = WorkbookStyleCollection.CreatePresetFont( WorkbookThemeColorType.Dark1, FontUnderlineStyle.None );
			normal.FormatOptions = WorkbookStyleCollection.AllFormatOptions;
			WorkbookStyleCollection.AddSpecPresetCellStyle( list, BuiltInStyleType.Normal, normal );

			WorkbookStyleCollection.AddSpecPresetCellStyle( list, BuiltInStyleType.Hyperlink,
				WorkbookStyleCollection.CreatePresetFont( WorkbookThemeColorType.Hyperlink, FontUnderlineStyle.Single ) );
			WorkbookStyleCollection.AddSpecPresetCellStyle( list, BuiltInStyleType.FollowedHyperlink,
				WorkbookStyleCollection.CreatePresetFont( WorkbookThemeColorType.FollowedHyperlink, FontUnderlineStyle.Single ) );

			WorksheetCellFormatData percent = new WorksheetCellFormatData( null, WorksheetCellFormatType.StyleFormat );
			percent.FormatString = "0%";
			WorkbookStyleCollection.AddSpecPresetCellStyle( list, BuiltInStyleType.Percent, percent );
		}

		private static void AddSpecPresetCellStyle( List<WorkbookBuiltInStyle> list, BuiltInStyleType type, WorksheetCellFormatData format )
		{
			foreach ( WorkbookBuiltInStyle preset in list )
			{
				if ( preset.Type == type )
					return;
			}

			list.Add( new WorkbookBuiltInStyle( null, format, type, 0 ) );
		}

		// The font of the preset styles: Calibri 11 pt (220 twips) in a colour of the theme.
		private static WorksheetCellFormatData CreatePresetFont( WorkbookThemeColorType color, FontUnderlineStyle underline )
		{
			WorksheetCellFormatData format = new WorksheetCellFormatData( null, WorksheetCellFormatType.StyleFormat );
			format.SetValue( CellFormatValue.FontName, "Calibri" );
			format.SetValue( CellFormatValue.FontHeight, 220 );
			format.SetValue( CellFormatValue.FontColorInfo, new WorkbookColorInfo( color ) );
			if ( underline != FontUnderlineStyle.None )
				format.SetValue( CellFormatValue.FontUnderlineStyle, underline );

			return format;
		}

		private static Dictionary<BuiltInStyleType, string> CreateBuiltInStyleNames()
		{
			Dictionary<BuiltInStyleType, string> names = new Dictionary<BuiltInStyleType, string>();
			names.Add( BuiltInStyleType.Normal, "Normal" );
			names.Add( BuiltInStyleType.RowLevel, "RowLevel_" );
			names.Add( BuiltInStyleType.ColumnLevel, "ColLevel_" );
			names.Add( BuiltInStyleType.Comma, "Comma" );
			names.Add( BuiltInStyleType.Currency, "Currency" );
			names.Add( BuiltInStyleType.Percent, "Percent" );
			names.Add( BuiltInStyleType.Comma0, "Comma [0]" );
			names.Add( BuiltInStyleType.Currency0, "Currency [0]" );
			names.Add( BuiltInStyleType.Hyperlink, "Hyperlink" );
			names.Add( BuiltInStyleType.FollowedHyperlink, "Followed Hyperlink" );
			names.Add( BuiltInStyleType.Note, "Note" );
			names.Add( BuiltInStyleType.WarningText, "Warning Text" );
			names.Add( BuiltInStyleType.Emphasis1, "Emphasis 1" );
			names.Add( BuiltInStyleType.Emphasis2, "Emphasis 2" );
			names.Add( BuiltInStyleType.Emphasis3, "Emphasis 3" );
			names.Add( BuiltInStyleType.Title, "Title" );
			names.Add( BuiltInStyleType.Heading1, "Heading 1" );
			names.Add( BuiltInStyleType.Heading2, "Heading 2" );
			names.Add( BuiltInStyleType.Heading3, "Heading 3" );
			names.Add( BuiltInStyleType.Heading4, "Heading 4" );
			names.Add( BuiltInStyleType.Input, "Input" );
			names.Add( BuiltInStyleType.Output, "Output" );
			names.Add( BuiltInStyleType.Calculation, "Calculation" );
			names.Add( BuiltInStyleType.CheckCell, "Check Cell" );
			names.Add( BuiltInStyleType.LinkedCell, "Linked Cell" );
			names.Add( BuiltInStyleType.Total, "Total" );
			names.Add( BuiltInStyleType.Good, "Good" );
			names.Add( BuiltInStyleType.Bad, "Bad" );
			names.Add( BuiltInStyleType.Neutral, "Neutral" );

			// Accent1 (29) to 60% - Accent6 (52): each accent, then its 20%, 40% and 60% tints.
			for ( int accent = 1; accent <= 6; accent++ )
			{
				int id = (int)BuiltInStyleType.Accent1 + ( accent - 1 ) * 4;
				string accentName = "Accent" + accent.ToString( CultureInfo.InvariantCulture );
				names.Add( (BuiltInStyleType)id, accentName );
				names.Add( (BuiltInStyleType)( id + 1 ), "20% - " + accentName );
				names.Add( (BuiltInStyleType)( id + 2 ), "40% - " + accentName );
				names.Add( (BuiltInStyleType)( id + 3 ), "60% - " + accentName );
			}

			names.Add( BuiltInStyleType.ExplanatoryText, "Explanatory Text" );
			return names;
		}

		private static Dictionary<string, BuiltInStyleInfo> CreateStyleTypesByName()
		{
			Dictionary<string, BuiltInStyleInfo> types = new Dictionary<string, BuiltInStyleInfo>( StringComparer.OrdinalIgnoreCase );

			foreach ( KeyValuePair<BuiltInStyleType, string> pair in _builtInStyleNames )
			{
				if ( pair.Key == BuiltInStyleType.RowLevel || pair.Key == BuiltInStyleType.ColumnLevel )
				{
					// Outline levels 1 to 7.
					for ( byte level = 0; level < 7; level++ )
						types.Add( GetBuiltInStyleName( pair.Key, level ), new BuiltInStyleInfo( pair.Key, level ) );
				}
				else
				{
					types.Add( pair.Value, new BuiltInStyleInfo( pair.Key, 0 ) );
				}
			}

			return types;
		}

		#endregion // Methods
	}
}
