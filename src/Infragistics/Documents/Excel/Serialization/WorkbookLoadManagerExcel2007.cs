/*
 * Loads an XLSX (Office Open XML) package into a Workbook object model, and supplies the static
 * hooks the workbook layer calls for XLSX loading, preset cell and table styles, custom themes and
 * format detection. The static constructor assigns those hooks. Each instance owns a document
 * manager that reads the package parts and fills the caches kept here: style lists, major and
 * minor fonts, deferred named references, shape anchors and transforms, and sheets by part path.
 * After the global settings load, the deferred named references are added, and formula tokens
 * whose workbook reference holds a numeric index are connected to the loaded workbook references.
 * Root-level shapes are placed by applying their cached anchor through a visitor, and then the
 * children of group shapes are placed from their cached transforms.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.FormulaUtilities;
using Infragistics.Documents.Excel.FormulaUtilities.Tokens;
using Infragistics.Documents.Excel.Serialization.Excel2007;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization
{
	/// <summary>
	/// Holds the per-load state for the XLSX path; its Set, Add and Get methods let the code that
	/// reads individual parts store data keyed by shape or part path and look it up again later in
	/// the same load.
	/// </summary>
	internal class WorkbookLoadManagerExcel2007 : WorkbookLoadManager
	{
		#region Members

		private readonly List<Excel2007.ColorInfo> _fontColorInfos;
		private readonly Dictionary<string, byte[]> _legacyDrawingDocuments;
		/// <summary>
		/// Legacy shapes keyed by their numeric shape id, so later lookups by id can find a shape
		/// that was already loaded.
		/// </summary>
		private readonly Dictionary<uint, UnknownShape> _loadedLegacyShapesByShapeId;
		private readonly FontCollection _majorFonts;
		private readonly FontCollection _minorFonts;
		private readonly List<NamedReferenceInfo> _namedReferenceInfos;
		/// <summary>
		/// Seeded by the constructor with the current workbook reference, so position 0 always
		/// stands for the workbook being loaded.
		/// </summary>
		private readonly List<WorkbookReferenceBase> _orderedExternalReferences;
		private readonly Dictionary<string, List<WorksheetShape>> _rootLevelShapesByDrawingPartName;
		/// <summary>
		/// Anchors recorded per shape while its drawing loads; AttachRootLevelShapeToWorksheet
		/// reads them back when the shape is placed on a sheet.
		/// </summary>
		private readonly Dictionary<WorksheetShape, EG_Anchor> _shapeAnchors;
		/// <summary>
		/// Transforms recorded per shape; SetChildShapeBoundsFromTransform reads both a child's
		/// transform and its group's transform from this map.
		/// </summary>
		public readonly Dictionary<WorksheetShape, CT_Transform2D> _shapeTransforms;
		private readonly Dictionary<int, WorkbookStyle> _stylesByCellStyleXfId;
		private readonly Dictionary<string, Sheet> _sheetsByPartName;
		/// <summary>
		/// Set from the load options, and true when no options are given.
		/// </summary>
		internal readonly bool IsDuplicateFormulaParsingOptimized;
		private WorkbookSerializationDataExcel2007 _commonData;

		#endregion // Members

		#region Methods

		/// <summary>
		/// A static constructor runs before the type is first used, so the workbook-level delegates
		/// for XLSX loading, preset styles, format detection and theme loading are only assigned
		/// after this class has been touched.
		/// </summary>
		static WorkbookLoadManagerExcel2007()
		{
			WorkbookStyleCollection._InitializePresetCellStyles = InitializePresetCellStyles;
			StandardTableStyleCollection._InitializeStandardTableStyles = InitializeStandardTableStyles;
			Utilities._GetXlsxWorkbookFormatFunc = GetXlsxWorkbookFormat;
			Workbook._LoadXLSXFunc = LoadXLSXFile;
			Workbook._LoadCustomThemeAction = LoadCustomTheme;

			// Keeps any package factory delegate already assigned and installs the default factory
			// only when the field is still null.
			WorkbookOptionsBase._CreatePackageFactoryFunc = WorkbookOptionsBase._CreatePackageFactoryFunc ?? ( () => new PackageFactory() );
		}
		
		/// <summary>
		/// The base class gets a file name derived from the stream. Conformance is passed to the
		/// document manager; the preset-style loaders pass transitional with a null stream.
		/// </summary>
		public WorkbookLoadManagerExcel2007( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions, ST_ConformanceClass? conformance = null )
			: base( workbook, Utilities.GetFileName( stream ) )
		{
			this._fontColorInfos = new List<Excel2007.ColorInfo>();
			this._legacyDrawingDocuments = new Dictionary<string, byte[]>();
			this._loadedLegacyShapesByShapeId = new Dictionary<uint, UnknownShape>();
			this._majorFonts = new FontCollection();
			this._minorFonts = new FontCollection();
			this._namedReferenceInfos = new List<NamedReferenceInfo>();
			// Putting the current workbook first makes index 0 of the ordered references refer to
			// this workbook.
			this._orderedExternalReferences = new List<WorkbookReferenceBase>() { this.Workbook.CurrentWorkbookReference };
			this._rootLevelShapesByDrawingPartName = new Dictionary<string, List<WorksheetShape>>();
			this._shapeAnchors = new Dictionary<WorksheetShape, EG_Anchor>();
			this._shapeTransforms = new Dictionary<WorksheetShape, CT_Transform2D>();
			this._stylesByCellStyleXfId = new Dictionary<int, WorkbookStyle>();
			this._sheetsByPartName = new Dictionary<string, Sheet>();
			this.IsDuplicateFormulaParsingOptimized = ( loadOptions != null ) ? loadOptions.IsDuplicateFormulaParsingOptimized : true;

			// The document manager is given this load manager, the resolved package factory, the
			// stream and the conformance; Dispose releases it.
			this._commonData = new WorkbookSerializationDataExcel2007( new ObjectModelExcelDocumentManager( this, loadOptions.PackageFactoryResolved, stream, conformance ) );
		}

		/// <summary>
		/// A second call with the same part path replaces the earlier sheet.
		/// </summary>
		public void AddSheet( Sheet sheet, string partPath )
		{
			this._sheetsByPartName[ partPath ] = sheet;
		}

		/// <summary>
		/// Order matters: the anchor sets the shape's positioning mode and top-level bounds first,
		/// then group children are placed relative to those bounds, and only then is the shape
		/// added to the sheet. SetShapeAnchor must already have run for this shape.
		/// </summary>
		public void AttachRootLevelShapeToWorksheet( Sheet sheet, WorksheetShape shape )
		{
			EG_Anchor anchor = this.GetShapeAnchor( shape );
			anchor.Accept( ShapeAnchorApplicator.Instance, Tuple.Create( sheet, shape ) );

			this.PrepareShapeToBeAttached( sheet, shape );

			sheet.ShapesInternal.Add( shape );
		}

		/// <summary>
		/// The document manager is disposed only on an explicit Dispose, not from a finalizer path.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
				( ( IDisposable )this.DocumentManager ).Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Gets the cached shape anchor.
		/// </summary>
		/// <param name="shape">The shape.</param>
		/// <returns>The anchor.</returns>
		public EG_Anchor GetShapeAnchor( WorksheetShape shape )
		{
			EG_Anchor anchor;

			// Returns null when no anchor was recorded for the shape.
			this._shapeAnchors.TryGetValue( shape, out anchor );

			return anchor;
		}

		public CT_Transform2D GetShapeTransform( WorksheetShape shape )
		{
			CT_Transform2D transform;

			// Returns null when no transform was recorded for the shape.
			this._shapeTransforms.TryGetValue( shape, out transform );

			return transform;
		}

		public Sheet GetSheet( string partPath )
		{
			Sheet sheet;

			// Returns null for a part path that AddSheet never registered.
			this._sheetsByPartName.TryGetValue( partPath, out sheet );

			return sheet;
		}

		public Worksheet GetWorksheet( string partPath )
		{
			Sheet sheet = this.GetSheet( partPath );
			// The cast requires the path to belong to a Worksheet; a different sheet type throws
			// InvalidCastException, while a null lookup passes through as null.
			return ( Worksheet )sheet;
		}

		public override WorksheetCellFormatData GetLoadedDefaultCellFormat()
		{
			// If the workbook is new and thus no default, return null.
			if ( this.CellXfs.Count == 0 )
				return null;

			// The first cell format entry is treated as the workbook default.
			return this.CellXfs[ 0 ].FormatDataObject;
		}

		protected override WorkItem LoadCore()
		{
			// Add the current workbook to the workbook references so that is can be maintained
			// while saving even if not referenced by a formula.
			this.WorkbookReferences.Add( this.Workbook.CurrentWorkbookReference );

			// The continuation runs only after the package has loaded, because the values it
			// copies are filled during that load.
			return DocumentManager.Load().Then( this.LoadCore_OnEnd_Continue );
		}

		/// <summary>
		/// Copies the extensibility caches and the default names of the major and minor fonts from
		/// the loaded document onto the workbook.
		/// </summary>
		private void LoadCore_OnEnd_Continue()
		{
			this.Workbook.Office2007ExtensibilityCache = this.DocumentManager.Office2007Extensibility;
			this.Workbook.Office2010ExtensibilityCache = this.DocumentManager.Office2010Extensibility;
			this.Workbook.MajorFontName = this.MajorFonts.DefaultFontName;
			this.Workbook.MinorFontName = this.MinorFonts.DefaultFontName;
		}

		/// <summary>
		/// Named references are held back until this point because their formulas can refer to
		/// anything in the workbook. They are added first, their formulas are then bound to this
		/// workbook, then the base settings run, and indexed workbook references are resolved last,
		/// once every workbook reference has loaded.
		/// </summary>
		public override void OnAfterLoadGlobalSettings()
		{
			foreach ( NamedReferenceInfo info in this.NamedReferenceInfos )
			{
				this.AddInternalNamedReference( info.Reference, info.Hidden );
			}

			// Now that we have finished "loading", we can reset the workbook reference
			// of any loaded named references.
			foreach ( NamedReference namedReference in this.Workbook.NamedReferences )
			{
				if ( namedReference.FormulaInternal != null )
					namedReference.FormulaInternal.InitializeLoadedFormula( this.Workbook );
			}

			base.OnAfterLoadGlobalSettings();

			// Indexed workbook references cannot be resolved to a workbook instance until all
			// workbook references have been loaded. Iterate through all formulas and update
			// cell references connected to indexed workbook references appropriately.
			this.Workbook.IterateFormulas( this.OnAfterLoadGlobalSettings_VisitFormulaForIndexedWorkbookReferences, this.Workbook.NamedReferences, this.Workbook.Sheets, true );
		}

		/// <summary>
		/// Performs post-processing of the indexed formula <see cref="CellReferenceToken"/> tokens so they match
		/// closer to the expected Excel formula grammar.
		/// </summary>
		private void OnAfterLoadGlobalSettings_VisitFormulaForIndexedWorkbookReferences( Sheet ws, Formula f )
		{
			// Reuses the thread's cached visitor, which is re-pointed at this formula and this
			// load manager before it walks the formula's tokens.
			FormulaContext context = new FormulaContext( this.Workbook, f );
			UpdateIndexedWorkbookReferencesVisitor visitor = UpdateIndexedWorkbookReferencesVisitor.Initialize( context, this );
			visitor.VisitAll();
		}

		/// <summary>
		/// Walks group shapes depth first. Each child is placed from its transform before its own
		/// children are visited, so a nested group's children are computed against that group's
		/// freshly set bounds. OnLoadComplete runs on a group only after all of its children are
		/// done, and shapes that are not groups are left untouched.
		/// </summary>
		private void PrepareShapeToBeAttached( Sheet sheet, WorksheetShape shape )
		{
			WorksheetShapeGroupBase group = shape as WorksheetShapeGroupBase;

			if ( group == null )
				return;

			foreach ( WorksheetShape child in group.Shapes )
			{
				SetChildShapeBoundsFromTransform( sheet, child, group );
				this.PrepareShapeToBeAttached( sheet, child );
			}

			group.OnLoadComplete();
		}

		public static void PreprocessLoadedFormula( ref string value )
		{
			// Adds a leading equals sign when one is missing: "SUM(A1)" becomes "=SUM(A1)", "=A1"
			// stays as it is, and null or empty values are not changed.
			if ( !String.IsNullOrEmpty( value ) && !value.StartsWith( "=" ) )
				value = value.Insert( 0, "=" );
		}

		/// <summary>
		/// Combines the child's transform, its rotation, the owning group's group transform and the
		/// group's current bounds into absolute bounds in twips. The cast requires the group's
		/// recorded transform to be a CT_GroupTransform2D.
		/// </summary>
		private void SetChildShapeBoundsFromTransform( Sheet sheet, WorksheetShape shape, WorksheetShapeGroupBase owningGroup )
		{
			CT_Transform2D transform = this.GetShapeTransform( shape );
			var parentTransform = ( CT_GroupTransform2D )this.GetShapeTransform( owningGroup );

			Rectangle absoluteBounds = GetAbsoluteShapeBoundsInTwips( transform, shape.Rotation, parentTransform, owningGroup.GetBoundsInTwips() );

			// This has to go through WorksheetShape because the absolute transforms need to be converted into relative Location/Anchors
			shape.SetBoundsInTwips( sheet, absoluteBounds );
		}

		public void SetShapeAnchor( WorksheetShape shape, EG_Anchor anchor )
		{
			// Recording a second anchor for the same shape replaces the first.
			this._shapeAnchors[ shape ] = anchor;
		}

		public void SetShapeTransform( WorksheetShape shape, CT_Transform2D transform )
		{
			// Recording a second transform for the same shape replaces the first.
			this._shapeTransforms[ shape ] = transform;
		}

		/// <summary>
		/// Resolves a dxfId attribute to a loaded differential format. For example, dxfId="3" with
		/// only two loaded dxfs returns false; a missing, non-numeric or negative id also returns
		/// false, and in each such case dxf stays null.
		/// </summary>
		public static bool TryGetDxf( UnknownElementCache formatElement, ObjectModelExcelDocumentManager manager, out WorksheetCellFormatData dxf )
		{
			dxf = null;

			AttributeValue? attr = formatElement.GetAttribute( "dxfId", manager );
			if ( !attr.HasValue )
				return false;

			int dxfId;
			if ( !Int32.TryParse( attr.Value.Value, out dxfId ) )
				return false;

			if ( dxfId < 0 || manager.LoadManager.Dxfs.Count <= dxfId )
				return false;

			dxf = manager.LoadManager.Dxfs[ dxfId ];
			return true;
		}

		#endregion // Methods

		#region Properties

		/// <summary>
		/// Gets the first array of <see cref="BorderInfo"/> defined as a child of the borders element, indexed by #.
		/// </summary>
		public List<BorderInfo> Borders
		{
			// These style lists live in the shared serialization data instead of on this class, so
			// the document manager can reach the same lists.
			get { return this._commonData.Borders; }
		}

		/// <summary>
		/// Gets the first array of cell styles defined as a child of the cell styles element, indexed by #.
		/// </summary>
		public List<StyleInfo> CellStyles
		{
			get { return this._commonData.CellStyles; }
		}

		/// <summary>
		/// Gets the first array of cell style formats defined as a child of the formats element, indexed by #.
		/// </summary>
		public List<FormatInfo> CellStyleXfs
		{
			get { return this._commonData.CellStyleXfs; }
		}

		/// <summary>
		/// Gets the second array of cell formats defined as a child of the formats element, indexed by style's index value.
		/// </summary>
		public List<FormatInfo> CellXfs
		{
			get { return this._commonData.CellXfs; }
		}

		public ObjectModelExcelDocumentManager DocumentManager
		{
			get { return this._commonData.DocumentManager; }
		}

		/// <summary>
		/// Gets the first array of <see cref="FillInfo"/> defined as a child of the fills element, indexed by #.
		/// </summary>
		public List<FillInfo> Fills
		{
			get { return this._commonData.Fills; }
		}

		/// <summary>
		/// Gets the first array of <see cref="ColorInfo"/> defined as a child of the fonts element, indexed by the current font element index for the font after which the color element is defined as a child of.
		/// </summary>
		/// <remarks>
		/// When generating new fonts it is usefl to cache color references since this is not something currently
		/// kept as part of the <see cref="WorksheetFontData"/> class.
		/// </remarks>
		public List<Excel2007.ColorInfo> FontColorInfos
		{
			get { return this._fontColorInfos; }
		}


		/// <summary>
		/// Gets whether preset table styles are being loaded.
		/// </summary>
		public bool IsLoadingPresetTableStyles { get; set; }

		internal Dictionary<string, byte[]> LegacyDrawingDocuments
		{
			get { return this._legacyDrawingDocuments; }
		}

		public Dictionary<uint, UnknownShape> LoadedLegacyShapesByShapeId
		{
			get { return this._loadedLegacyShapesByShapeId; }
		}

		public FontCollection MajorFonts
		{
			get { return this._majorFonts; }
		}

		public FontCollection MinorFonts
		{
			get { return this._minorFonts; }
		}

		/// <summary>
		/// Gets the collection of named references that have loaded, but not yet been added to the workbook (since they contain formulas).
		/// </summary>
		public List<NamedReferenceInfo> NamedReferenceInfos
		{
			get { return this._namedReferenceInfos; }
		}

		/// <summary>
		/// Index 0 is the current workbook, added by the constructor.
		/// </summary>
		public List<WorkbookReferenceBase> OrderedExternalReferences
		{
			get { return this._orderedExternalReferences; }
		}

		public Dictionary<string, List<WorksheetShape>> RootLevelShapesByDrawingPartName
		{
			get { return this._rootLevelShapesByDrawingPartName; }
		}

		public Dictionary<int, WorkbookStyle> StylesByCellStyleXfId
		{
			get { return this._stylesByCellStyleXfId; }
		}

		#endregion // Properties

		#region FontCollection //

		/// <summary>
		/// Stores script-to-typeface pairs for one font set, such as the major or minor fonts,
		/// together with the order in which the scripts were added so they can be read back by
		/// position.
		/// </summary>
		public class FontCollection
		{
			#region Members

			private readonly Dictionary<string, string> _fontScripts;
			private readonly Dictionary<int, string> _indexes;

			#endregion // Members

			#region Methods

			public FontCollection()
			{
				// Script keys are compared without regard to case using the current culture, so
				// "Jpan" and "jpan" refer to the same entry.
				this._fontScripts = new Dictionary<string, string>( StringComparer.CurrentCultureIgnoreCase );
				this._indexes = new Dictionary<int, string>();
			}

			/// <summary>
			/// Adds a script with its associated typeface.
			/// </summary>
			public void AddFontScript( string script, string typeface )
			{
				// A repeated script replaces its stored typeface but still receives a new index,
				// so indexes count calls rather than distinct scripts; adding "Jpan" and then
				// "Hang" gives index 0 for "Jpan" and index 1 for "Hang".
				this._fontScripts[ script ] = typeface;
				this._indexes.Add( this._indexes.Count, script );
			}

			/// <summary>
			/// Under a Japanese current culture, returns the "jpan" typeface when one is stored; in
			/// every other case, returns DefaultFontName.
			/// </summary>
			public string GetCurrentFont()
			{
				string currentCulture = null;

				if ( Utilities.IsCurrentCultureJapanese )
					this._fontScripts.TryGetValue( "jpan", out currentCulture );

				if ( currentCulture != null )
					return currentCulture;

				return this.DefaultFontName;
			}

			/// <summary>
			/// Returns false for an unknown index, or when the stored typeface is null or empty;
			/// script is still set whenever the index exists.
			/// </summary>
			public bool TryGetFont( int index, out string script, out string typeface )
			{
				script = null;
				typeface = null;

				if ( this._indexes.TryGetValue( index, out script ) )
					typeface = this._fontScripts[ script ];

				return !String.IsNullOrEmpty( typeface );
			}

			#endregion // Methods

			#region Properties

			public string DefaultFontName { get; set; }

			#endregion // Properties
		}

		#endregion // FontCollection

		#region ShapeAnchorApplicator //

		/// <summary>
		/// Dispatches on the anchor kind. Each visit sets the shape's positioning mode first, then
		/// its bounds or anchors, and returns false after placing a one-twip placeholder at the
		/// origin when the anchor lacks data or the sheet has no cell grid.
		/// </summary>
		private class ShapeAnchorApplicator : IEG_AnchorVisitor<Tuple<Sheet, WorksheetShape>, bool>
		{
			public static readonly ShapeAnchorApplicator Instance = new ShapeAnchorApplicator();

			public bool VisitCT_AbsoluteAnchor( CT_AbsoluteAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				// http://support.microsoft.com/kb/253074
				shape.PositioningMode = ShapePositioningMode.DontMoveOrSizeWithCells;

				if ( value.Pos == null || value.Ext == null )
				{
					shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				// Position and extent are converted to twips and rounded to whole twips before the
				// bounds rectangle is built.
				int x = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Pos.X.GetTwips() );
				int y = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Pos.Y.GetTwips() );

				int width = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CX.GetTwips() );
				int height = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CY.GetTwips() );

				Rectangle bounds = Utilities.CreateRectangle( x, y, width, height );

				shape.SetBoundsInTwips( sheet, bounds );

				return true;
			}

			public bool VisitCT_OneCellAnchor( CT_OneCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				// http://support.microsoft.com/kb/253074
				shape.PositioningMode = ShapePositioningMode.MoveWithCells;

				if ( value.From == null || value.Ext == null )
				{
					shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				// Cell-based anchors need a Worksheet's rows and columns to turn cell positions
				// into twips.
				if ( sheet.Type != SheetType.Worksheet )
				{
					shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				Tuple<WorksheetCellAddress, PointF> from = XlsxUtilities.ToWorksheetCellAndPosition( value.From, ( Worksheet )sheet );

				// The same cell and offset are passed as both corners, so only the Left and Top of
				// the result are used, as the shape's origin.
				Rectangle topLeftCellBounds = WorksheetShape.GetBoundsInTwips( sheet, from.Item1, from.Item2, from.Item1, from.Item2 );

				int x = ( int )MathUtilities.MidpointRoundingAwayFromZero( topLeftCellBounds.Left );
				int y = ( int )MathUtilities.MidpointRoundingAwayFromZero( topLeftCellBounds.Top );

				int width = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CX.GetTwips() );
				int height = ( int )MathUtilities.MidpointRoundingAwayFromZero( value.Ext.CY.GetTwips() );

				Rectangle bounds = Utilities.CreateRectangle( x, y, width, height );

				shape.SetBoundsInTwips( sheet, bounds );

				return true;
			}

			public bool VisitCT_TwoCellAnchor( CT_TwoCellAnchor value, Tuple<Sheet, WorksheetShape> argument )
			{
				Sheet sheet = argument.Item1;
				WorksheetShape shape = argument.Item2;

				// http://support.microsoft.com/kb/253074
				shape.PositioningMode = XlsxUtilities.ToShapePositioningMode( value.EditAs );

				if ( value.From == null || value.To == null )
				{
					shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				if ( sheet.Type != SheetType.Worksheet )
				{
					shape.SetBoundsInTwips( sheet, Utilities.CreateRectangle( 0, 0, 1, 1 ) );
					return false;
				}

				var ws = ( Worksheet )sheet;

				Tuple<WorksheetCellAddress, PointF> from = XlsxUtilities.ToWorksheetCellAndPosition( value.From, ws );
				Tuple<WorksheetCellAddress, PointF> to = XlsxUtilities.ToWorksheetCellAndPosition( value.To, ws );

				// Both corners are set as cell anchors, so the shape's size follows the cells it
				// spans rather than a fixed extent.
				shape.SetAnchors( ws, from.Item1, from.Item2, to.Item1, to.Item2, false );

				return true;
			}
		}

		#endregion // ShapeAnchorApplicator

		#region UpdateIndexedWorkbookReferencesVisitor //

		internal class UpdateIndexedWorkbookReferencesVisitor : FormulaTokenVisitor
		{
			#region Static

			/// <summary>
			/// One instance is cached per thread and reused. Each Initialize call replaces its load
			/// manager and context, so one visit must finish before the next Initialize on the same
			/// thread.
			/// </summary>
			[ThreadStatic]
			private static UpdateIndexedWorkbookReferencesVisitor _instance;

			#endregion // Static

			#region Members

			private WorkbookLoadManager _loadManager;

			#endregion // Members

			#region Constructor

			private UpdateIndexedWorkbookReferencesVisitor()
			{ }

			#endregion Constructor

			#region Methods

			/// <summary>
			/// Clearing the load manager stops the cached per-thread instance from holding a
			/// reference to it after a visit.
			/// </summary>
			public override void Reset()
			{
				this._loadManager = null;
				base.Reset();
			}

			/// <summary>
			/// Performs post-processing of the <see cref="CellRangeRelativeToken"/> token, connecting it to an <see cref="IndexedWorkbookReference"/>
			/// instance if necessary.
			/// </summary>
			public override void VisitCellReferenceToken( CellReferenceToken token )
			{
				WorksheetReference worksheet = token.WorksheetReference;

				// If the given worksheet was not updated, return.
				if ( !this.UpdateIndexedWorkbookReference( ref worksheet ) )
					return;

				// The token is updated only when the worksheet reference was actually connected.
				token.WorksheetReference = worksheet;
			}

			#region Static

			public static UpdateIndexedWorkbookReferencesVisitor Initialize( FormulaContext context, WorkbookLoadManager loadManager )
			{
				if ( _instance == null )
					_instance = new UpdateIndexedWorkbookReferencesVisitor();

				_instance._loadManager = loadManager;
				_instance.Context = context;
				return _instance;
			}

			#endregion // Static

			#region Private Methods

			/// <summary>
			/// An unconnected workbook reference whose file name is a number is read as an index
			/// into the load manager's workbook references. For example, with three loaded
			/// references, a file name of "2" connects to entry 2, while "5", "-1", a non-numeric
			/// name or an already connected reference leaves the reference unchanged and returns
			/// false.
			/// </summary>
			private bool UpdateIndexedWorkbookReference( ref WorksheetReference worksheet )
			{
				if ( worksheet == null || worksheet.IsConnected || worksheet.WorkbookReference == null || String.IsNullOrEmpty( worksheet.WorkbookReference.FileName ) )
					return false;

				int referenceIndex;
				if ( !Int32.TryParse( worksheet.WorkbookReference.FileName, out referenceIndex ) )
					return false;

				if ( referenceIndex < 0 || this._loadManager.WorkbookReferences.Count <= referenceIndex )
					return false;

				WorkbookReferenceBase reference = this._loadManager.WorkbookReferences[ referenceIndex ];
				// The value returned by Connect replaces the caller's reference, and the caller
				// then writes it back onto the token.
				worksheet = worksheet.Connect( reference );
				return true;
			}

			#endregion // Private Methods

			#endregion // Methods
		}

		#endregion // UpdateIndexedWorkbookReferencesVisitor

		#region NamedReferenceInfo

		/// <summary>
		/// Pairs a loaded named reference with its hidden flag until OnAfterLoadGlobalSettings adds
		/// it to the workbook.
		/// </summary>
		public struct NamedReferenceInfo
		{
			public bool Hidden;
			public NamedReference Reference;
		}

		#endregion // NamedReferenceInfo

		#region PresetTableStylesPartManager

		/// <summary>
		/// Reads the preset table styles document: each unknown element directly under the root
		/// becomes a new table style, which is pushed onto the context stack so that its children
		/// load into it.
		/// </summary>
		private class PresetTableStylesPartManager : ObjectModelStylesPartManager
		{
			#region Members

			private readonly List<WorksheetTableStyle> _standardTableStyles;

			#endregion // Members

			#region Constructor

			public PresetTableStylesPartManager( List<WorksheetTableStyle> standardTableStyles )
			{
				this._standardTableStyles = standardTableStyles;
			}

			#endregion // Constructor

			#region Methods

			#region Overrides

			public override UnknownElementAction GetUnknownElementAction( string strictElementName )
			{
				// The root wrapper element itself only has its children loaded.
				if ( strictElementName == "http://purl.oclc.org/ooxml/spreadsheetml/main/presetTableStyles" )
					return UnknownElementAction.LoadChildrenNormally;

				// Elements found inside a table style already being built are handled by the base
				// styles logic.
				if ( this.ContextStack.Get<WorksheetTableStyle>() != null )
					return base.GetUnknownElementAction( strictElementName );

				ObjectModelExcelDocumentManager manager = this.ExcelDocumentManager;

				// The dxfs do not apply to preset stard table styles much like they do not
				// to styles themselves.
				manager.LoadManager.Dxfs.Clear();
				manager.LoadManager.Fills.Clear();
				manager.LoadManager.Fonts.Clear();
				manager.LoadManager.FontColorInfos.Clear();

				// The style name is the text after the last '/' of the element name; for example,
				// ".../main/X" gives "X". Only names starting with "Table" are added to the
				// caller's list, but every new style is still pushed onto the context stack.
				var newTableStyle = new WorksheetTableStyle( System.IO.Path.GetFileName( strictElementName ), false );
				newTableStyle.IsLoading = true;

				// Must be a table preset table style.
				if ( newTableStyle.Name.StartsWith( "Table" ) )
					this._standardTableStyles.Add( newTableStyle );

				this.ContextStack.Push( newTableStyle );

				return UnknownElementAction.LoadChildrenNormally;
			}

			/// <summary>
			/// After the base load completes, every collected style leaves its loading state, and
			/// the base result is passed through unchanged.
			/// </summary>
			protected override WorkItem<object> LoadCore()
			{
				WorkItem<object> result = base.LoadCore();

				return result.Then( delegate
				{
					foreach ( WorksheetTableStyle style in this._standardTableStyles )
					{
						style.IsLoading = false;
					}

					return result.GetResult();
				} );
			}

			#endregion // Overrides

			#endregion // Methods
		}

		#endregion // PresetTableStylesPartManager

		#region Shared Methods

		#region GetPresetCellStyles

		private static Stream GetPresetCellStyles()
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "presetCellStyles.xml.gz" );
		}

		#endregion // GetPresetCellStyles

		#region LoadGzippedDocumentAndInitializeManager

		/// <summary>
		/// Decompresses the embedded gzipped XML in 4096-byte chunks into memory. It returns null
		/// when the resource is missing. A decompression error is swallowed, so parsing uses
		/// whatever bytes were written before the error.
		/// </summary>
		private static XmlPartManagerBase LoadPresetCellStylesDocument( ObjectModelExcelDocumentManager manager )
		{
			var memoryStream = new MemoryStream();

			using ( Stream stream = GetPresetCellStyles() )
			{
				if ( stream == null )
					return null;

				try
				{
					using ( var gZipStream = new System.IO.Compression.GZipStream( stream, System.IO.Compression.CompressionMode.Decompress ) )
					{
						byte[] writeData = new byte[ 4096 ];
						while ( true )
						{
							int size = gZipStream.Read( writeData, 0, writeData.Length );
							if ( size == 0 )
								break;
							memoryStream.Write( writeData, 0, size );
						}
					}
				}
				catch ( Exception )
				{
					// ignore exceptions related to decompression failures
				}
			}

			// Writing leaves the position at the end, so it is rewound before the part manager
			// reads the stream.
			memoryStream.Position = 0;
			return ( XmlPartManagerBase )ObjectModelStylesPartManager.Instance.CloneForSerialization( manager, memoryStream );
		}

		#endregion // LoadGzippedDocumentAndInitializeManager

		#region PresetTableStyles

		private static Stream GetPresetTableStyles()
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "presetTableStyles.xml.gz" );
		}

		/// <summary>
		/// Decompresses the embedded table-style XML in the same way as the cell styles, but parses
		/// it with the preset table styles manager, which adds the styles it finds to
		/// standardTableStyles.
		/// </summary>
		private static XmlPartManagerBase LoadPresetTableStylesDocument( ObjectModelExcelDocumentManager manager, List<WorksheetTableStyle> standardTableStyles )
		{
			var memoryStream = new MemoryStream();

			using ( Stream stream = GetPresetTableStyles() )
			{
				if ( stream == null )
					return null;

				try
				{
					using ( var gZipStream = new System.IO.Compression.GZipStream( stream, System.IO.Compression.CompressionMode.Decompress ) )
					{
						byte[] writeData = new byte[ 4096 ];
						while ( true )
						{
							int size = gZipStream.Read( writeData, 0, writeData.Length );
							if ( size == 0 )
								break;
							memoryStream.Write( writeData, 0, size );
						}
					}
				}
				catch ( Exception )
				{
					// ignore exceptions related to decompression failures
				}
			}

			memoryStream.Position = 0;
			return ( XmlPartManagerBase )new PresetTableStylesPartManager( standardTableStyles ).CloneForSerialization( manager, memoryStream );
		}

		#endregion // PresetTableStyles
		
		#region LoadXLSXFile

		internal static WorkItem LoadXLSXFile( Workbook workbook, Stream stream, WorkbookLoadOptions loadOptions )
		{
			// The load manager's lifetime is scoped by Async.Using around its Load work item.
			return Async.Using( new WorkbookLoadManagerExcel2007( workbook, stream, loadOptions ), ( loadManager ) => loadManager.Load() );
		}

		#endregion // LoadXLSXFile

		#region InitializePresetCellStyles
		
		/// <summary>
		/// Loads the preset cell styles into a throwaway workbook, with no input stream, and copies
		/// only its built-in styles into the list. Initialization runs synchronously before the
		/// styles part is parsed; if the embedded resource is missing, the list is left unchanged.
		/// </summary>
		internal static void InitializePresetCellStyles( List<WorkbookBuiltInStyle> list )
		{
			// Using the staticWorkbook causes a crash. Otherwise, it does not.
			var workbook = new Workbook( WorkbookFormat.Excel2007 );

			using ( var loadManager = new WorkbookLoadManagerExcel2007( workbook, null, new WorkbookLoadOptions(), ST_ConformanceClass.transitional ) )
			{
				loadManager.DocumentManager.Initialize();

				WorkItemScheduler.Synchronous().Execute( loadManager.DocumentManager.InitializationWorkItem );

				XmlPartManagerBase manager = LoadPresetCellStylesDocument( loadManager.DocumentManager );

				if ( manager != null )
				{
					WorkItemScheduler.Synchronous().Execute( manager.Load() );

					foreach ( WorkbookStyle style in workbook.Styles )
					{
						var builtInStyle = style as WorkbookBuiltInStyle;

						if ( builtInStyle != null )
							list.Add( builtInStyle );
					}
				}
			}
		}

		#endregion // InitializePresetCellStyles

		#region InitializeStandardTableStyles

		/// <summary>
		/// Works like InitializePresetCellStyles, except that the table-style parse is returned as
		/// a work item instead of being run synchronously, and it returns null when the embedded
		/// resource is missing. The part manager adds the styles to the list directly.
		/// </summary>
		internal static WorkItem InitializeStandardTableStyles( List<WorksheetTableStyle> list )
		{
			// Using the staticWorkbook causes a crash. Otherwise, it does not.
			var workbook = new Workbook( WorkbookFormat.Excel2007 );

			return Async.Using( new WorkbookLoadManagerExcel2007( workbook, null, new WorkbookLoadOptions(), ST_ConformanceClass.transitional ),
				loadManager =>
				{
					// Set before initialization, so that code checking this flag during the load
					// sees preset table styles being read.
					loadManager.IsLoadingPresetTableStyles = true;
					loadManager.DocumentManager.Initialize();

					WorkItemScheduler.Synchronous().Execute( loadManager.DocumentManager.InitializationWorkItem );

					XmlPartManagerBase manager = LoadPresetTableStylesDocument( loadManager.DocumentManager, list );

					if ( manager != null )
						return manager.Load();

					return null;
				} );
		} 

		#endregion // InitializeStandardTableStyles

		#region LoadCustomTheme

		/// <summary>
		/// Falls back to a default package factory and gives the theme manager its own fresh major
		/// and minor font sets.
		/// </summary>
		private static WorkItem LoadCustomTheme( Workbook workbook, Stream stream, IPackageFactory packageFactory )
		{
			if ( packageFactory == null )
				packageFactory = new PackageFactory();

			var themeManager = new ExcelThemeDocumentManager( workbook, new FontCollection(), new FontCollection(), packageFactory, stream, true, ST_ConformanceClass.transitional );

			return Async.Using( themeManager, delegate( ExcelThemeDocumentManager tm ) { return tm.Load(); } );
		} 

		#endregion // LoadCustomTheme
		
		#region GetXlsxWorkbookFormat
		
		/// <summary>
		/// Scans the package relationships for an office-document relationship in either the
		/// transitional or the strict namespace, and maps the target part's content type to a
		/// workbook format. An unrecognised content type moves on to the next relationship, and
		/// null is returned when nothing matches.
		/// </summary>
		internal static WorkbookFormat? GetXlsxWorkbookFormat( IPackage package )
		{
			// 11.1.2.1 package-level relationships
			// http://openiso.org/Ecma/376/Part2#_Toc181374268
			foreach ( IPackageRelationship relationship in package.GetRelationships() )
			{
				// If the package relationship type is that of the office document itself...
				if ( relationship.RelationshipType != "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument" &&
					 relationship.RelationshipType != "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument" )
				{
					continue;
				}

				// Access the part using its target URI...
				Uri partUri = PackageUtilities.GetTargetPartPath( relationship );
				IPackagePart part = package.GetPart( partUri );

				// and determine the file format based on its content type.
				string contentType = part.ContentType;
				switch ( contentType )
				{
					case "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml":
						// Only the standard workbook content type distinguishes strict from
						// transitional, based on which relationship namespace led to the part; the
						// macro-enabled and template types always map to their transitional
						// formats.
						return relationship.RelationshipType == "http://purl.oclc.org/ooxml/officeDocument/relationships/officeDocument"
								? WorkbookFormat.StrictOpenXml
								: WorkbookFormat.Excel2007;

					case "application/vnd.ms-excel.sheet.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabled;

					case "application/vnd.ms-excel.template.macroEnabled.main+xml":
						return WorkbookFormat.Excel2007MacroEnabledTemplate;

					case "application/vnd.openxmlformats-officedocument.spreadsheetml.template.main+xml":
						return WorkbookFormat.Excel2007Template;
				}
			}

			return null;
		}
		
		#endregion // GetXlsxWorkbookFormat

		#endregion // Shared Methods
	}
}
