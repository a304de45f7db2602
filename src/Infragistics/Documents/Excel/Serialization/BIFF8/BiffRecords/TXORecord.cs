/*
 * Reads and writes the text attached to a worksheet shape, which is either a cell comment or a
 * shape with text, whichever the context stack holds. Load decodes the option flags (horizontal
 * alignment in bits 1-3, vertical in bits 4-6), the rotation, the text length and a block of
 * 8-byte formatting runs. It turns the absolute run offsets into runs on a FormattedString or on
 * the paragraphs of a FormattedText, with fonts passed through ResolveFont. The raw flags and
 * rotation are kept on the shape so Save can start from them and replace only the alignment bits.
 * SaveText then writes the counts, the string and the runs, closed by a run at the text's end.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
    internal class TXORecord : Biff8RecordBase
    {
        #region Load

        public override void Load( WorkbookLoadManagerExcel2003 loadManager )
        {
            // BIFF8 TXO record. This record specifies an object containing text. It is always preceded by an OBJ record containing a cmd = Drawing Data.

            ushort optionFlags = loadManager.CurrentRecordStream.ReadUInt16();
            // GetBits takes bits 1 through 3 for horizontal and bits 4 through 6 for vertical
            // alignment; Save rewrites the same ranges with AddBits.
            int horizontalTextAlignment = Utilities.GetBits( optionFlags, 1, 3 );
            int verticalTextAlignment = Utilities.GetBits( optionFlags, 4, 6 );
            ushort rotation = loadManager.CurrentRecordStream.ReadUInt16();

            // Skips 6 reserved bytes, reads the character count and the byte size of the run
            // block, then skips 4 more bytes.
            loadManager.CurrentRecordStream.Seek( 6, System.IO.SeekOrigin.Current );
            ushort textLength = loadManager.CurrentRecordStream.ReadUInt16();
            ushort cb = loadManager.CurrentRecordStream.ReadUInt16();
            loadManager.CurrentRecordStream.Seek( 4, System.IO.SeekOrigin.Current );

            // A cell comment is checked first, so the text-shape branch runs only for shapes that
            // are not cell comments.
            WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();
            WorksheetCellComment cellComment = shape as WorksheetCellComment;
            WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;
            if (cellComment != null)
            {
                FormattedStringElement formattedStringElement;
                // A zero length means no string and no runs are read, which gives an empty
                // element.
                if (textLength == 0)
                {
                    formattedStringElement = new FormattedStringElement();
                }
                else
                {
                    StringElement stringElement = loadManager.CurrentRecordStream.ReadFormattedString( textLength );

                    // Copy the unformatted string and add formatting runs.
                    formattedStringElement = new FormattedStringElement( stringElement.UnformattedString );

                    // Read the formatting runs. These records specify the formatting of individual text segments.
                    int formattingRunCount = cb / 8;
                    // Each run takes 8 bytes (start index, font index, 4 skipped bytes), so a cb
                    // of 24 gives 3 runs.
                    for ( int i = 0; i < formattingRunCount; i++ )
                    {
                        ushort startIndex = loadManager.CurrentRecordStream.ReadUInt16();
                        ushort iFnt = loadManager.CurrentRecordStream.ReadUInt16();
                        loadManager.CurrentRecordStream.Seek( 4, System.IO.SeekOrigin.Current );

                        // Runs starting at or past the end are dropped. SaveText always ends with
                        // a run whose index equals the length, so for a 5-character text the
                        // closing run at 5 is read but not added.
                        if ( startIndex < textLength )
                        {
                            FormattedStringRun formattingRun = new FormattedStringRun( formattedStringElement, startIndex );
                            // Comment fonts resolve with isComment true, which selects the comment
                            // palette rule and default text color in ResolveFont.
                            formattingRun.GetFont( loadManager.Workbook ).SetFontFormatting( ResolveFont( loadManager, iFnt, true ) );
                            formattedStringElement.FormattingRuns.Add( formattingRun );
                        }
                    }
                }

                cellComment.Text = new FormattedString( loadManager.Workbook, formattedStringElement );
            }
            else if ( shapeWithText != null )
            {
                FormattedText text;
                if ( textLength == 0 )
                {
                    text = new FormattedText( string.Empty );
                }
                else
                {
                    StringElement stringElement = loadManager.CurrentRecordStream.ReadFormattedString( textLength );

                    // Copy the unformatted string and add formatting runs.
                    text = new FormattedText( stringElement.UnformattedString );

                    // Read the formatting runs. These records specify the formatting of individual text segments.
                    using ( IEnumerator<FormattedTextParagraph> paragraphEnumerator = text.Paragraphs.GetEnumerator() )
                    {
                        // If the enumerator yields no paragraph, Load returns here and none of the
                        // steps below run.
                        if ( paragraphEnumerator.MoveNext() == false )
                            return;

                        FormattedTextParagraph paragraph = paragraphEnumerator.Current;
                        // The current and next paragraphs are tracked together so each run's start
                        // can be compared with where the next paragraph begins.
                        FormattedTextParagraph nextParagraph = paragraphEnumerator.MoveNext() ? paragraphEnumerator.Current : null;
                        int formattingRunCount = cb / 8;
                        FormattedTextRun lastRun = null;
                        for ( int i = 0; i < formattingRunCount; i++ )
                        {
                            ushort startIndex = loadManager.CurrentRecordStream.ReadUInt16();
                            ushort iFnt = loadManager.CurrentRecordStream.ReadUInt16();
                            loadManager.CurrentRecordStream.Seek( 4, System.IO.SeekOrigin.Current );

                            // A run at or past the next paragraph's start moves the current
                            // paragraph forward until the run falls in it.
                            while ( nextParagraph != null && nextParagraph.StartIndex <= startIndex )
                            {
                                // When a run starts after, not exactly at, the next paragraph's
                                // start, that paragraph would begin with no run. A copy of the
                                // last run is therefore placed at its offset 0 to carry the
                                // earlier formatting. For example, if the next paragraph starts at
                                // 4 and the run at 6, paragraph two gets a copied run at 0 and the
                                // new run at 2.
                                if ( startIndex != nextParagraph.StartIndex && lastRun != null )
                                {
                                    FormattedTextRun missedNewLineRun = new FormattedTextRun( nextParagraph, 0 );
                                    missedNewLineRun.InitializeFrom( lastRun, loadManager.Workbook );
                                    nextParagraph.AddFormattingRun( missedNewLineRun );
                                }

                                paragraph = nextParagraph;
                                // The loop keeps advancing, so one run can pass several
                                // paragraphs, and each one passed gets its own copy of the last
                                // run.
                                nextParagraph = paragraphEnumerator.MoveNext() ? paragraphEnumerator.Current : null;
                            }

                            if ( startIndex < textLength )
                            {
                                // The absolute offset becomes relative to the paragraph by
                                // subtracting the paragraph's start index.
                                FormattedTextRun textRun = new FormattedTextRun( paragraph, startIndex - paragraph.StartIndex );
                                textRun.GetFont( loadManager.Workbook ).SetFontFormatting( ResolveFont( loadManager, iFnt, false ) );
                                paragraph.AddFormattingRun( textRun );

                                // Only runs that are actually added become lastRun, so the dropped
                                // closing run is never copied forward.
                                lastRun = textRun;
                            }
                        }
                    }
                }

                VerticalTextAlignment verticalAlignment;
                // Vertical codes 1, 2 and 3 map to Top, Center and Bottom; any other value falls
                // back to Center.
                switch ( verticalTextAlignment )
                {
                    case 1:
                        verticalAlignment = VerticalTextAlignment.Top;
                        break;
                    case 2:
                        verticalAlignment = VerticalTextAlignment.Center;
                        break;
                    case 3:
                        verticalAlignment = VerticalTextAlignment.Bottom;
                        break;
                    default:
                        verticalAlignment = VerticalTextAlignment.Center;
                        break;
                }
                text.VerticalAlignment = verticalAlignment;

                HorizontalTextAlignment horizontalAlignment;
                // Horizontal codes 1, 2, 3, 4 and 7 map to Left, Center, Right, Justified and
                // Distributed; any other value falls back to Center.
                switch ( horizontalTextAlignment )
                {
                    case 1:
                        horizontalAlignment = HorizontalTextAlignment.Left;
                        break;
                    case 2:
                        horizontalAlignment = HorizontalTextAlignment.Center;
                        break;
                    case 3:
                        horizontalAlignment = HorizontalTextAlignment.Right;
                        break;
                    case 4:
                        horizontalAlignment = HorizontalTextAlignment.Justified;
                        break;
                    case 7:
                        horizontalAlignment = HorizontalTextAlignment.Distributed;
                        break;
                    default:
                        horizontalAlignment = HorizontalTextAlignment.Center;
                        break;
                }

                // The record holds one horizontal alignment for the whole text, so every paragraph
                // receives it.
                for ( int iParagraph = 0; iParagraph < text.Paragraphs.Count; iParagraph++ )
                {
                    text.Paragraphs[iParagraph].Alignment = horizontalAlignment;
                }

                shapeWithText.Text = text;
            }

            // The raw flags and rotation are stored so Save can write back the bits this method
            // does not interpret.
            shape.TxoOptionFlags = optionFlags;
            shape.TxoRotation = rotation;
        }

        /// <summary>
        /// Finds the font by mapping the record's font index through GetFontListIndex. A system
        /// color that the palette places between 64 and 81 is replaced by the info text color on
        /// comments or the window text color on other shapes. The exceptions are index 81 for
        /// comments and 64 for other shapes, which are kept. The replacement is made on a clone, so
        /// the shared entry in the load manager's font list stays unchanged.
        /// </summary>
        private static WorkbookFontData ResolveFont( WorkbookLoadManagerExcel2003 loadManager, int fontIndex, bool isComment )
        {
            WorkbookFontData font = loadManager.Fonts[loadManager.GetFontListIndex(fontIndex)];
            if ( font.ColorInfo != null && font.ColorInfo.IsSystemColor )
            {
                int paletteColorIndex = loadManager.Workbook.Palette.FindIndex( font.ColorInfo, ColorableItem.CellFont );

                if ( isComment )
                {
                    if ( paletteColorIndex == 81 ) // foreground
                        return font;
                }
                else
                {
                    if ( paletteColorIndex == 64 ||
                         paletteColorIndex == 64 ) // foreground
                        return font;
                }

                // Other system colors in the palette range are replaced by the default text color.
                if ( 64 <= paletteColorIndex && paletteColorIndex <= 81 )
                {
                    font = font.CloneInternal( loadManager.Workbook );
                    font.ColorInfo = new WorkbookColorInfo( isComment ? SystemColorsInternal.InfoTextColor : SystemColorsInternal.WindowTextColor );
                }
            }

            return font;
        }

        #endregion //Load

        #region Save

        public override void Save( WorkbookSaveManagerExcel2003 saveManager )
        {
            WorksheetShape shape = saveManager.ContextStack.Get<WorksheetShape>();
            // With no shape on the context stack, nothing at all is written for this record.
            if ( shape == null )
                return;

            WorksheetCellComment cellComment = shape as WorksheetCellComment;
            WorksheetShapeWithText shapeWithText = shape as WorksheetShapeWithText;

            // Starting from the flags read at load time lets bits outside the alignment fields
            // survive a round trip.
            ushort optionFlags = shape.TxoOptionFlags;

            // We need to save the alignment information and then write the result
            if ( shapeWithText != null && shapeWithText.Text != null )
            {
                // Clear out the existing alignment 
                optionFlags &= 0xFF81;
                // Then re-apply it with our textbox value
                VerticalTextAlignment verticalAlignment = shapeWithText.Text.VerticalAlignment; 
                int verticalTextAlignmentPart;
                switch( verticalAlignment )
                {
                    case VerticalTextAlignment.Bottom:
                        verticalTextAlignmentPart = 3;
                        break;
                    case VerticalTextAlignment.Center:
                        verticalTextAlignmentPart = 2;
                        break;
                    case VerticalTextAlignment.Top:
                        verticalTextAlignmentPart = 1;
                        break;
                    default:
                        verticalTextAlignmentPart = 2;
                        break;
                }
                
                // The 0xFF81 mask cleared bits 1 through 6, so AddBits puts the vertical code into
                // a zeroed bits 4-6 field. Bottom, Center and Top give 3, 2 and 1; anything else
                // gives 2.
                Utilities.AddBits( ref optionFlags, verticalTextAlignmentPart, 4, 6 );

                // FYI: this only saves 1 alignment for the entire text box.
                int horizontalTextAlignmentPart = 2; // Center

                // Only the first paragraph's alignment is stored; with no paragraphs the code
                // stays 2 (Center).
                if( shapeWithText.Text.Paragraphs.Count > 0 )
                {
                    HorizontalTextAlignment alignment = shapeWithText.Text.Paragraphs[0].Alignment;
                    switch( alignment )
                    {
                        case HorizontalTextAlignment.Center:
                            horizontalTextAlignmentPart = 2;
                            break;
                        case HorizontalTextAlignment.Distributed:
                        // Both distributed variants share code 7 and both justified variants share
                        // 4, so ThaiDistributed and JustifiedLow load back as Distributed and
                        // Justified.
                        case HorizontalTextAlignment.ThaiDistributed:
                            horizontalTextAlignmentPart = 7;
                            break;
                        case HorizontalTextAlignment.Justified:
                        case HorizontalTextAlignment.JustifiedLow:
                            horizontalTextAlignmentPart = 4;
                            break;
                        case HorizontalTextAlignment.Left:
                            horizontalTextAlignmentPart = 1;
                            break;
                        case HorizontalTextAlignment.Right:
                            horizontalTextAlignmentPart = 3;
                            break;
                        default:
                            horizontalTextAlignmentPart = 2;
                            break;
                    }
                }

                // The horizontal code goes into bits 1-3, the range Load reads with GetBits.
                Utilities.AddBits( ref optionFlags, horizontalTextAlignmentPart, 1, 3 );
            }

            // The flags, the rotation and 6 zero bytes match the 10 bytes Load reads or skips
            // before the character count.
            saveManager.CurrentRecordStream.Write( optionFlags );
            saveManager.CurrentRecordStream.Write( shape.TxoRotation );

            // Reserved fields
            saveManager.CurrentRecordStream.Write( new byte[6] );

            // A shape that is neither a comment nor a shape with text stops after these bytes,
            // with no counts written.
            if ( cellComment != null )
            {
                // Comment text that is not already a FormattedStringElement is converted so its
                // runs can be listed.
                FormattedStringElement element = cellComment.Text.Element as FormattedStringElement;

                if ( element == null )
                    element = cellComment.Text.ConvertToFormattedStringElement();

                // Add an entry to the formatting runs list. This will mean that we are likely to save one extra formatting run that does not really exist
                // but that is still allowed by the format. This may actually not be a bad thing to include to prevent issues with other readers that may
                // not take this into account.
                List<FormattingRunBase> formattingRuns = new List<FormattingRunBase>( element.FormattingRuns );
                // An empty run list gets one run at index 0, so non-empty text always has at least
                // one real run before the closing one.
                if ( formattingRuns.Count == 0 )
                    formattingRuns.Add( new FormattedStringRun( element, 0 ) );

                SaveText( saveManager, element.UnformattedString, formattingRuns );
            }
            else if ( shapeWithText != null )
            {
                if ( shapeWithText.Text != null )
                {
                    List<FormattingRunBase> formattingRuns = new List<FormattingRunBase>();
                    for ( int i = 0; i < shapeWithText.Text.Paragraphs.Count; i++ )
                    {
                        FormattedTextParagraph paragraph = shapeWithText.Text.Paragraphs[i];
                        // Runs are gathered paragraph by paragraph. SaveText writes each one with
                        // FirstFormattedCharAbsolute, so the offsets come out absolute, as Load
                        // expects.
                        formattingRuns.AddRange( paragraph.GetFormattingRuns( saveManager.Workbook ) );
                    }

                    // Add an entry to the formatting runs list. This will mean that we are likely to save one extra formatting run that does not really exist
                    // but that is still allowed by the format. This may actually not be a bad thing to include to prevent issues with other readers that may
                    // not take this into account.
                    if ( formattingRuns.Count == 0 )
                    {
                        // When the text has no paragraphs, an empty one is added to the shape's
                        // text itself to hold the run.
                        FormattedTextParagraph firstParagraph = shapeWithText.Text.Paragraphs.Count > 0 ? shapeWithText.Text.Paragraphs[0] : shapeWithText.Text.Paragraphs.Add( string.Empty );
                        formattingRuns.Add( new FormattedTextRun( firstParagraph, 0 ) );
                    }

                    SaveText( saveManager, shapeWithText.Text.ToString(), formattingRuns );
                }
                else
                {
                    // Shapes with no text write the zero counts of empty text and no text or runs.
                    SaveText( saveManager, string.Empty, new List<FormattingRunBase>() );
                }
            }
        }

        /// <summary>
        /// Writes the character count, the run block size, 4 zero bytes, then the string and the
        /// runs. The block size counts one run more than the list holds, for the closing run
        /// written at the end. For example, 2 runs give 8 * 3 = 24 bytes, which Load divides back
        /// into 3 runs.
        /// </summary>
        private static void SaveText( WorkbookSaveManagerExcel2003 saveManager, string unformattedString, List<FormattingRunBase> formattingRuns )
        {
            // Save the Cch
            saveManager.CurrentRecordStream.Write( (ushort)unformattedString.Length );

            // Save the Cbrun
            int formattingRunCount = formattingRuns.Count;
            // Empty text writes a run block size of 0 and returns after the 4 zero bytes, so no
            // string or runs follow; this matches Load's zero-length path.
            if ( unformattedString.Length == 0 )
            {
                saveManager.CurrentRecordStream.Write( (ushort)0 ); // Cbrun
            }
            else
            {
                saveManager.CurrentRecordStream.Write( (ushort)( 8 * ( formattingRunCount + 1 ) ) ); // Cbrun
            }

            // Save the Cbsrun    
            saveManager.CurrentRecordStream.Write( new byte[4] ); // Not used

            if (unformattedString.Length == 0)
                return;

            // End the current block and start the text data
            saveManager.CurrentRecordStream.CapCurrentBlock();
            // CapCurrentBlock is called before and after the string, ending the current block each
            // time, so the string and the runs each begin a new block.
            saveManager.CurrentRecordStream.Write( unformattedString );

            // Flush
            saveManager.CurrentRecordStream.CapCurrentBlock();

            // Write the formatting runs
            foreach ( FormattingRunBase run in formattingRuns )
            {
                WorkbookFontProxy font = run.GetFontInternal(saveManager.Workbook);

                // GetFontIndex maps each run's font to its index in the saved font table.
                ushort fontIndex = (ushort)saveManager.GetFontIndex( font );

                saveManager.CurrentRecordStream.Write( (ushort)run.FirstFormattedCharAbsolute ); //ich
                saveManager.CurrentRecordStream.Write( fontIndex ); // ifnt
                saveManager.CurrentRecordStream.Write( new byte[4] ); // Not used
            }

            // Save the final character count with a formatting run at the end to see the text
            // through to the end.
            saveManager.CurrentRecordStream.Write( (ushort)unformattedString.Length ); //ich
            // The closing run sits at an index equal to the length, with font 0. Load reads it but
            // drops it because its start is not below the length.
            saveManager.CurrentRecordStream.Write( (ushort)0 ); // ifnt
            saveManager.CurrentRecordStream.Write( new byte[4] ); // Not used
        }

        #endregion Save

        #region Type

        public override BIFF8RecordType Type
        {
            get { return BIFF8RecordType.TXO; }
        }

        #endregion
    }
}
