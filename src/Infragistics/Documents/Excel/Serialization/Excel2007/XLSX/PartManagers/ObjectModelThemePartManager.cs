/*
 * Loads and saves a workbook's DrawingML theme. During loading, callbacks for the colour slot
 * elements push a WorkbookThemeColorType onto the context stack, and callbacks for majorFont and
 * minorFont push the matching font collection. The srgbClr, sysClr, font and latin callbacks then
 * read those entries to fill Workbook.ThemeColors and the font collections. CreateXmlReader stores
 * a raw copy of the part bytes and their conformance on the workbook. Save later writes that copy
 * back, or the embedded default theme if there is none, and swaps the DrawingML namespace URI when
 * the conformance differs. There are two shared instances: one for the document's theme and one
 * for the theme manager's theme.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.Core;
using NamespaceDefinitions = Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;

namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Object model specific part manager for theme.
	/// </summary>
	internal sealed class ObjectModelThemePartManager : ThemePartManager
	{
		#region Constructors

		/// <summary>
		/// Each element name gets one callback. FormatSchemeDeserializer adds its own callbacks for
		/// the format scheme.
		/// </summary>
		private ObjectModelThemePartManager( bool isForThemeManager )
			: base( isForThemeManager )
		{
			// Each colour slot callback, such as this one for Accent1, pushes its slot type so
			// that a later colour value callback knows which ThemeColors entry to set.
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent1.QualifiedNameStrings, LoadAccent1Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent2.QualifiedNameStrings, LoadAccent2Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent3.QualifiedNameStrings, LoadAccent3Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent4.QualifiedNameStrings, LoadAccent4Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent5.QualifiedNameStrings, LoadAccent5Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Accent6.QualifiedNameStrings, LoadAccent6Element, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.ClrScheme.QualifiedNameStrings, LoadClrSchemeElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Dk1.QualifiedNameStrings, LoadDk1Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Dk2.QualifiedNameStrings, LoadDk2Element, true );
			
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.FolHlink.QualifiedNameStrings, LoadFolHlinkElement, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Font.QualifiedNameStrings, LoadFontElement, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.FontScheme.QualifiedNameStrings, LoadFontSchemeElement, true );
			
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Hlink.QualifiedNameStrings, LoadHlinkElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Latin.QualifiedNameStrings, LoadLatinElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Lt1.QualifiedNameStrings, LoadLt1Element, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Lt2.QualifiedNameStrings, LoadLt2Element, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.MajorFont.QualifiedNameStrings, LoadMajorFontElement, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.MinorFont.QualifiedNameStrings, LoadMinorFontElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.SrgbClr.QualifiedNameStrings, LoadSrgbClrElement, true );
			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.SysClr.QualifiedNameStrings, LoadSysClrElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.Theme.QualifiedNameStrings, LoadThemeElement, true );

			this.RegisterOnElementLoadedCallback( NamespaceDefinitions.DrawingMLMain.Names.ThemeElements.QualifiedNameStrings, LoadThemeElementsElement, true );

			// FormatSchemeDeserializer's LoadSrgbClr and LoadSysClr are also asked first inside
			// the colour callbacks below.
			FormatSchemeDeserializer.RegisterElementCallbacks(this);
		}

		#endregion Constructors

		#region Implementation

		#region Protected Methods

		#region CreateXmlReader

		protected override XmlReader CreateXmlReader()
		{
			// The raw bytes are cached only when the stream can seek. If it can't, ThemeFileCache
			// keeps its previous value, and Save falls back to the default theme when that value
			// is null.
			if ( this.PartStream.CanSeek )
			{
				// StreamToArray reads the stream, so its position is saved here and restored
				// below. This lets the XML reader from the base class start where the part begins.
				long position = this.PartStream.Position;

				System.IO.Stream ms = this.PartStream;
				byte[] buffer = Infragistics.Documents.Core.Utilities.StreamToArray( ms ); 
				
				this.PartStream.Position = position;

				// The cached bytes and conformance let Save write the original theme back
				// unchanged, or with the namespace swapped.
				this.ExcelDocumentManager.Workbook.ThemeFileCache = buffer;
				this.ExcelDocumentManager.Workbook.ThemeFileConformance = (byte)this.ExcelDocumentManager.Conformance;
			}
			return base.CreateXmlReader();
		}

		#endregion CreateXmlReader

		#endregion Protected Methods

		#region Private Methods

		#region GetDefaultTheme

		/// <summary>
		/// The default theme comes from an embedded resource. The caller disposes the stream.
		/// </summary>
		private static Stream GetDefaultTheme()
		{
			return XlsxUtilities.GetEmbeddedResourceStream( "DefaultTheme.xml" );
		} 

		#endregion GetDefaultTheme

		#region Save

		/// <summary>
		/// All writing happens here, directly to PartStream, so SaveCore is not needed.
		/// </summary>
		public override Infragistics.Documents.Core.WorkItem Save(object context)
		{
			Workbook wb = this.ExcelDocumentManager.Workbook;

			// A theme cached during load is written back with the conformance it was read with.
			if (wb.ThemeFileCache != null)
			{
				using (MemoryStream ms = new MemoryStream( wb.ThemeFileCache ))
					this.SaveTheme(ms, (ST_ConformanceClass)wb.ThemeFileConformance);
			}
			else
			{
				// The embedded default theme counts as transitional, so a strict save gets its
				// namespace rewritten.
				using (Stream ts = ObjectModelThemePartManager.GetDefaultTheme())
					this.SaveTheme( ts, ST_ConformanceClass.transitional );
			}
			
			// Returns null rather than a work item.
			return null;
		}

		/// <summary>
		/// The source stream is copied into PartStream. sourceConformance tells which DrawingML
		/// namespace URI the source text uses.
		/// </summary>
		private void SaveTheme( Stream stream, ST_ConformanceClass sourceConformance )
		{
			// If the conformances differ, the whole part is read as text and re-encoded. If they
			// match, the bytes are copied unchanged.
			if ( this.DocumentManager.Conformance != sourceConformance )
			{
				using ( StreamReader sr = new StreamReader( stream ) )
				{
					string text = sr.ReadToEnd();

					// This is a plain string Replace, so every occurrence of the source URI in the
					// text is changed, not only namespace declarations. For example, a theme
					// cached from a strict file and saved as transitional has each strict
					// DrawingML URI replaced by the transitional one.
					text = text.Replace( NamespaceDefinitions.DrawingMLMain.Instance.GetNamespaceUri( sourceConformance ),
						NamespaceDefinitions.DrawingMLMain.Instance.GetNamespaceUri( this.DocumentManager.Conformance ) );

					// The rewritten text is always written as UTF-8, whatever encoding the
					// StreamReader detected in the source.
					byte[] strictBuffer = Encoding.UTF8.GetBytes( text );

					this.PartStream.Write( strictBuffer, 0, strictBuffer.Length );
				}
			}
			else
			{
				// The bytes are copied in 1024-byte chunks until Read returns 0.
				byte[] buffer = new byte[ 1024 ];

				int lengthRead;
				while ( ( lengthRead = stream.Read( buffer, 0, 1024 ) ) != 0 )
					this.PartStream.Write( buffer, 0, lengthRead );

				this.PartStream.Flush();
			}
		} 

        /// <summary>
        /// Returns null because Save writes the part itself.
        /// </summary>
        protected override Infragistics.Documents.Core.WorkItem SaveCore(object context)
        {
            return null;
        }

		#endregion Save

		#region Reading

		#region LoadAccent1Element

		private static void LoadAccent1Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent1 );
		} 

		#endregion LoadAccent1Element

		#region LoadAccent2Element

		private static void LoadAccent2Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent2 );
		} 

		#endregion LoadAccent2Element

		#region LoadAccent3Element

		private static void LoadAccent3Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent3 );
		} 

		#endregion LoadAccent3Element

		#region LoadAccent4Element

		private static void LoadAccent4Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent4 );
		} 

		#endregion LoadAccent4Element
		
		#region LoadAccent5Element

		private static void LoadAccent5Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent5 );
		} 

		#endregion LoadAccent5Element

		#region LoadAccent6Element

		private static void LoadAccent6Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Accent6 );
		} 

		#endregion LoadAccent6Element
		
		#region LoadClrSchemeElement

		/// <summary>
		/// The colour scheme element is read, and its name output is ignored.
		/// </summary>
		private static void LoadClrSchemeElement( XmlPartManagerBase partManager )
		{
			NamespaceDefinitions.DrawingMLMain.ReadClrSchemeElement( partManager, out _ );
		} 

		#endregion LoadClrSchemeElement

		#region LoadDk1Element

		/// <summary>
		/// dk1 maps to Dark1. This value is also the ThemeColors index once it is cast to int.
		/// </summary>
		private static void LoadDk1Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Dark1 );
		} 

		#endregion LoadDk1Element

		#region LoadDk2Element

		private static void LoadDk2Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Dark2 );
		} 

		#endregion LoadDk2Element

		#region LoadFolHlinkElement

		/// <summary>
		/// folHlink maps to FollowedHyperlink, and hlink below maps to Hyperlink.
		/// </summary>
		private static void LoadFolHlinkElement( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.FollowedHyperlink );
		} 

		#endregion LoadFolHlinkElement

		#region LoadFontElement

		/// <summary>
		/// Adds a script and typeface pair to the font collection that the enclosing majorFont or
		/// minorFont pushed.
		/// </summary>
		private static void LoadFontElement( XmlPartManagerBase partManager )
		{
			WorkbookLoadManagerExcel2007.FontCollection cxt = partManager.ContextStack.Get<WorkbookLoadManagerExcel2007.FontCollection>();

			// A font element outside majorFont or minorFont finds no collection and is skipped.
			if( cxt == null )
				return;

			string script, typeface;
			NamespaceDefinitions.DrawingMLMain.ReadFontElement( partManager, out script, out typeface );

			// The pair is recorded only when both script and typeface are present.
			if( script == null || typeface == null )
				return;
			
			cxt.AddFontScript( script, typeface );
		}

		#endregion LoadFontElement

		#region LoadFontSchemeElement

		/// <summary>
		/// The font scheme element is read, and its name output is ignored.
		/// </summary>
		private static void LoadFontSchemeElement( XmlPartManagerBase partManager )
		{
			NamespaceDefinitions.DrawingMLMain.ReadFontSchemeElement( partManager, out _ );
		} 

		#endregion LoadFontSchemeElement
		
		#region LoadHlinkElement

		private static void LoadHlinkElement( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Hyperlink );
		} 

		#endregion LoadHlinkElement

		#region LoadLatinElement

		/// <summary>
		/// Sets the default font name of the enclosing major or minor font collection to the latin
		/// typeface.
		/// </summary>
		private static void LoadLatinElement( XmlPartManagerBase partManager )
		{
			WorkbookLoadManagerExcel2007.FontCollection cxt = partManager.ContextStack.Get<WorkbookLoadManagerExcel2007.FontCollection>();

			if( cxt == null )
				return;
			
			string typeface;
			ST_Panose panose;
			sbyte? pitch;
			sbyte charSet;
			// Panose, pitch and character set are read but not stored. Only the typeface is used.
			NamespaceDefinitions.DrawingMLMain.ReadLatinElement( partManager, out typeface, out panose, out pitch, out charSet );

			// typeface is assigned as read, even if it is null.
			cxt.DefaultFontName = typeface;
		}

		#endregion LoadLatinElement

		#region LoadLt1Element

		/// <summary>
		/// lt1 and lt2 map to Light1 and Light2.
		/// </summary>
		private static void LoadLt1Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Light1 );
		} 

		#endregion LoadLt1Element

		#region LoadLt2Element

		private static void LoadLt2Element( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( WorkbookThemeColorType.Light2 );
		} 

		#endregion LoadLt2Element

		#region LoadMajorFontElement

		/// <summary>
		/// Pushes the document manager's MajorFonts collection, so the latin and font callbacks
		/// nested inside fill it.
		/// </summary>
		private static void LoadMajorFontElement( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( ObjectModelThemePartManager.GetExcelDocumentManager(partManager).MajorFonts );
		} 

		#endregion LoadMajorFontElement

		#region LoadMinorFontElement

		/// <summary>
		/// Same as above, for MinorFonts.
		/// </summary>
		private static void LoadMinorFontElement( XmlPartManagerBase partManager )
		{
			partManager.ContextStack.Push( ObjectModelThemePartManager.GetExcelDocumentManager(partManager).MinorFonts );
		} 

		#endregion LoadMinorFontElement

		#region LoadSrgbClrElement

		/// <summary>
		/// Stores an sRGB colour in the theme colour slot that sits on the context stack.
		/// </summary>
		private static void LoadSrgbClrElement( XmlPartManagerBase partManager )
		{
            // If the format scheme deserializer handled this colour, it is not treated as a theme
            // colour slot.
            if (FormatSchemeDeserializer.LoadSrgbClr(partManager))
			    return;

			WorkbookThemeColorType? cxt = partManager.ContextStack.Get<WorkbookThemeColorType?>();

			// A colour with no slot on the stack is ignored.
			if( cxt == null )
				return;

		    ST_HexColorRGB value;
			NamespaceDefinitions.DrawingMLMain.ReadSrgbClrElement( partManager, out value );

			ExcelWorkbookDocumentManager docMgr = ObjectModelThemePartManager.GetExcelDocumentManager( partManager );
            // The slot enum's integer value is the index. For example, a colour read inside
            // accent1 is stored at (int)WorkbookThemeColorType.Accent1.
            docMgr.Workbook.ThemeColors[(int)cxt.Value] = value.Color.ToStorage();
		} 

		#endregion LoadSrgbClrElement

		#region LoadSysClrElement

		/// <summary>
		/// Works like LoadSrgbClrElement, but takes the colour from the system colour value.
		/// </summary>
		private static void LoadSysClrElement( XmlPartManagerBase partManager )
		{
            if (FormatSchemeDeserializer.LoadSysClr(partManager))
                return;

            WorkbookThemeColorType? cxt = partManager.ContextStack.Get<WorkbookThemeColorType?>();

			if( cxt == null )
				return;

			ST_SystemColorVal value;
            ST_HexColorRGB color;
			NamespaceDefinitions.DrawingMLMain.ReadSysClrElement( partManager, out value, out color );

			ExcelWorkbookDocumentManager docMgr = ObjectModelThemePartManager.GetExcelDocumentManager( partManager );
			// Only the system colour value is converted with XlsxUtilities.ToColor. The hex colour
			// read beside it is not used.
			docMgr.Workbook.ThemeColors[(int)cxt.Value] = XlsxUtilities.ToColor(value).ToStorage();
		} 

		#endregion LoadSysClrElement

		#region LoadThemeElement

		/// <summary>
		/// The theme name output is ignored.
		/// </summary>
		private static void LoadThemeElement( XmlPartManagerBase partManager )
		{
			string name;
			NamespaceDefinitions.DrawingMLMain.ReadThemeElement( partManager, out name );

			// The conformance is updated only when it is already strict and the element's raw
			// namespace URI is the strict DrawingML URI.
			if( partManager.DocumentManager.Conformance == ST_ConformanceClass.strict )
			{
				if( partManager.XmlReadManager.NamespaceUriRaw == NamespaceDefinitions.DrawingMLMain.Instance.GetNamespaceUri( ST_ConformanceClass.strict ) )
					partManager.DocumentManager.UpdateConformance( ST_ConformanceClass.strict );
			}
		} 

		#endregion LoadThemeElement

		#region LoadThemeElementsElement

		/// <summary>
		/// The element is registered, but it needs no handling of its own.
		/// </summary>
		private static void LoadThemeElementsElement( XmlPartManagerBase partManager )
		{
		} 

		#endregion LoadThemeElementsElement

		#endregion Reading

		#endregion Private Methods

		#endregion Implementation

		#region Public Properties

		#region ExcelDocumentManager

		public ExcelWorkbookDocumentManager ExcelDocumentManager
		{
			get
			{
				// Casts DocumentManager, as GetExcelDocumentManager does.
				return GetExcelDocumentManager( this ); 
			}
		} 

		#endregion ExcelDocumentManager

		#endregion Public Properties

		#region Static Instance

        /// <summary>
        /// Passes false to the base constructor. This instance handles the document's own theme
        /// part.
        /// </summary>
        public static readonly ObjectModelThemePartManager DocumentInstance = new ObjectModelThemePartManager( false );

        /// <summary>
        /// Passes true to the base constructor. ObjectModelThemeManagerPartManager.SaveCore creates
        /// its theme part with this instance.
        /// </summary>
        public static readonly ObjectModelThemePartManager ThemeManagerInstance = new ObjectModelThemePartManager( true );

		#endregion Static Instance

		#region Helper Methods

		#region GetExcelDocumentManager

		private static ExcelWorkbookDocumentManager GetExcelDocumentManager( PartManagerBase partManager )
		{
			// A document manager that is not an ExcelWorkbookDocumentManager makes this cast throw
			// InvalidCastException.
			return (ExcelWorkbookDocumentManager)( partManager.DocumentManager );
		}

		#endregion GetExcelDocumentManager

		#endregion Helper Methods
	}
}
