/*
 * Reads color palettes from an XML file into IgPalette collections, each a named list of colors.
 * ReadPaletteFile walks the file with a forward-only XmlTextReader and hands the shared reader to
 * ReadIgPalettesTag at a non-empty IgPalettes element. That method calls ReadIgPaletteTag for each
 * non-empty IgPalette child, which calls ReadIslColorTag for each non-empty Color child. Each
 * nested reader consumes its own element's end tag, so the caller's loop resumes after it. Empty
 * elements are skipped at every level, and a read failure is shown in a message box instead of
 * being thrown.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Definitions;

using Infragistics.Win.UltraMessageBox;



namespace Infragistics.Win.AppStyling.Runtime
{
    #region IGPalette

    #region class IgPalette

    /// <summary>
    /// Colors are stored boxed in the base list; the indexer unboxes them, so it assumes every
    /// entry went in through Add.
    /// </summary>
    internal class IgPalette : CollectionBase
    {
        const string IG_PALETTES_TAG = "IgPalettes";
        const string IG_PALETTE_TAG = "IgPalette";
        const string IG_COLOR_TAG = "Color";

        String name = string.Empty;

        public IgPalette( string name )
        {
            this.name = name;
        }

        #region Properties
        public string Name
        {
            get { return this.name; }
        }
        #endregion //Properties

        #region Methods

        public int Add( System.Drawing.Color color )
        {
            return this.List.Add( color );
        }

        public System.Drawing.Color this[ int index ]
        {
            get { return (System.Drawing.Color)this.List[ index ]; }
        }

        /// <summary>
        /// Returns the palettes of the last IgPalettes element read, or null if there was none. If
        /// an exception occurs, an array from an IgPalettes element that was fully read before the
        /// failure is still returned after the error box.
        /// </summary>
        static public IgPalette[] ReadPaletteFile( string fileName )
        {
            IgPalette[] igPalletArray = null;
            System.Xml.XmlTextReader textReader = null;
            try
            {
                textReader = new XmlTextReader( fileName );
                // Clearing the resolver stops the reader from fetching external resources, such as
                // a DTD the file refers to.
                textReader.XmlResolver = null;

                while ( textReader.Read() )
                {
                    System.Xml.XmlNodeType nType = textReader.NodeType;
                    // if node type is an element 
                    if ( nType == System.Xml.XmlNodeType.Element )
                    {
                        // if the element name is "IgPalettes"
                        if ( !textReader.IsEmptyElement &&
                            string.Compare( textReader.Name, IG_PALETTES_TAG, false ) == 0 )
                        {
                            igPalletArray = ReadIgPalettesTag( textReader );
                        }
                    }
                }
            }
            catch ( System.Exception e )
            {
                // Both the manager and the info object are disposed once the box has been shown.
                using ( UltraMessageBoxManager msgBox = new UltraMessageBoxManager() )
                {
                    msgBox.StyleLibraryName = "AppStylistDesignerStyleLibrary";
                    using ( UltraMessageBoxInfo msgInfo = new UltraMessageBoxInfo() )
                    {
                        msgInfo.Text = string.Format( "Exception: {0}", e.ToString() );
                        msgInfo.Caption = string.Format( "Failed to read the file {0}", fileName );
                        msgBox.ShowMessageBox( msgInfo );
                    }
                }
            }
            finally
            {
                if ( textReader != null )
                    textReader.Close();
            }

            return igPalletArray;
        }

        // note: readers always begin in the open state
        static private IgPalette[] ReadIgPalettesTag( System.Xml.XmlTextReader reader )
        {
            if ( reader.NodeType != System.Xml.XmlNodeType.Element && reader.IsEmptyElement &&
                string.Compare( reader.Name, IG_PALETTES_TAG, false ) != 0 )
                return null;

            ArrayList palettes = new ArrayList();

            // Reads until the next end tag; end tags of IgPalette children are consumed inside
            // ReadIgPaletteTag, so they do not stop this loop.
            while ( reader.Read() && reader.NodeType != System.Xml.XmlNodeType.EndElement )
            {
                System.Xml.XmlNodeType nType = reader.NodeType;
                // if node type is an element 
                if ( nType == System.Xml.XmlNodeType.Element )
                {
                    // if the element name is "IgPalette"
                    if ( !reader.IsEmptyElement &&
                        string.Compare( reader.Name, IG_PALETTE_TAG, false ) == 0 )
                    {
                        IgPalette pallet = ReadIgPaletteTag( reader );
                        if ( null != pallet )
                        {
                            palettes.Add( pallet );
                        }
                    }
                }
            }

            // An IgPalettes element with no palettes yields an empty array, not null.
            return (IgPalette[])palettes.ToArray( typeof( IgPalette ) );
        }

        // note: readers always begin in the open state
        static private IgPalette ReadIgPaletteTag( System.Xml.XmlTextReader reader )
        {
            if ( reader.NodeType != System.Xml.XmlNodeType.Element && reader.IsEmptyElement &&
                string.Compare( reader.Name, IG_PALETTE_TAG, false ) != 0 )
                return null;

            // read the "name" attribute
            string paletteName = reader.GetAttribute( "name" );

            // The palette is returned even when it ends up holding no colors.
            IgPalette igPalette = new IgPalette( paletteName );
            

            while ( reader.Read() && reader.NodeType != System.Xml.XmlNodeType.EndElement )
            {
                System.Xml.XmlNodeType nType = reader.NodeType;
                // if node type is an element 
                if ( nType == System.Xml.XmlNodeType.Element )
                {
                    // if the element name is "Color"
                    if ( !reader.IsEmptyElement && string.Compare( reader.Name, IG_COLOR_TAG, false ) == 0 )
                    {
                        ReadIslColorTag( reader, igPalette );
                    }
                }
            }

            return igPalette;
        }

        // note: xml readers always begin in the open state
        static private void ReadIslColorTag( System.Xml.XmlTextReader reader, IgPalette igPalette )
        {
            if ( reader.NodeType != System.Xml.XmlNodeType.Element && reader.IsEmptyElement &&
                string.Compare( reader.Name, IG_COLOR_TAG, false ) != 0 )
                return;
            // Consumes the Color element up to its end tag so the caller's loop resumes after it.
            while ( reader.Read() && reader.NodeType != System.Xml.XmlNodeType.EndElement )
            {
                System.Xml.XmlNodeType nType = reader.NodeType;

                switch ( nType ) // we only care about text available to this tag
                {
                    // Text is parsed with the invariant culture, so "Red" or "255, 0, 0" read the
                    // same on every machine; text the converter rejects is dropped and reading
                    // goes on.
                    case System.Xml.XmlNodeType.Text: // xml element text
                        {
                            object obj = null;
                            try
                            {
                                TypeConverter cvtr = new ColorConverter();
                                obj = cvtr.ConvertFromString( null, System.Globalization.CultureInfo.InvariantCulture, reader.Value );
                            }
                            catch { }

                            if ( obj is System.Drawing.Color )
                                igPalette.Add( (System.Drawing.Color)obj );
                        }
                        break;
                }
            }
        }
        #endregion //Methods

    }
    #endregion //IgPalette

    #endregion //IGPalete
}
