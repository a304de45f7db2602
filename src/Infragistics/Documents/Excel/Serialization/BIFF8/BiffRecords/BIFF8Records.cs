#region Using directives

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Infragistics.Documents.Core;
using Infragistics.Documents.OfficeOpenXml.Excel;

#endregion Using directives



namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region SSTRecord

	/// <summary>
	/// Shared string table record. Loading and saving run only through the async paths, and the
	/// synchronous Load and Save do nothing.
	/// </summary>
	internal class SSTRecord : Biff8RecordBase
	{
		#region Overrides

		#region IsAsyncLoadingSupported

		public override bool IsAsyncLoadingSupported
		{
			get { return true; }
		}

		#endregion IsAsyncLoadingSupported

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
		}

		#endregion Load

		#region LoadAsync

		public override WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
		{
			// If any records are waiting upon associated ext
			// xml records being parsed, then we need to defer
			// our parsing until those records are ready.
			//
			// Make sure we keep track of our SST record position
			// in the stream so we can resume sst parsing later.
			if (loadManager.AreRecordsWaitingForAssociatedExtRecords)
			{
				Debug.Assert(null == loadManager.DeferredSstRecordPosition, "Our SST record position should be null?");

				// The record's start is kept so the whole SST record can be parsed again from its
				// header once the EXT records are ready. Only one deferral is expected at a time.
				loadManager.DeferredSstRecordPosition = loadManager.CurrentRecordStream.GetStartOfRecord();

				// Don't continue on until the EXT sst records have been loaded.
				return null;
			}

			// make sure the formats are loaded before reading the strings
			return loadManager
						.VerifyFormatsLoaded()
						.Then(delegate()
						{
							// get the total # of strings used in this doc
							loadManager.CurrentRecordStream.ReadUInt32();

							// get the # of add'l unique strings to load
							uint count = loadManager.CurrentRecordStream.ReadUInt32();

							// Only the unique count drives reading. The total count read above is
							// skipped.
							return loadManager.CurrentRecordStream.ReadFormattedStringBlock(count, loadManager.SharedStringTable);
						});
		}

		#endregion LoadAsync

		#region SaveAsync

		public override WorkItem SaveAsync(WorkbookSaveManagerExcel2003 saveManager)
		{
			// first write out the total # string
			saveManager.CurrentRecordStream.Write(saveManager.TotalStringsUsedInDocument);

			// next write out the total # of unique strings
			saveManager.CurrentRecordStream.Write((UInt32)saveManager.TotalSharedStringCount);

			// get a flag indicating whether carriage returns need to be
			// converted to spaces
			bool removeCarriageReturns = saveManager.Workbook.ShouldRemoveCarriageReturnsOnSave;

			// Start every batch off at zero
			int stringIndex = 0;
			// stringCount restarts with every slice, while stringIndex must not restart. The test
			// below ends a slice after its 1001st string.
			int stringCount = 0;

			return Async.ForEachSlice(
						saveManager.GetSharedStrings(),
						delegate(StringElement element)
						{
							SaveStringElement(saveManager, element, removeCarriageReturns, ref stringIndex);

							// only process a limited number of strings per slice
							if (1000 < ++stringCount)
							{
								// start our batch of strings over again
								stringCount = 0;
								return false; // end this slice
							}

							return true;
						});
		}

		#endregion SaveAsync

		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
		}

		#endregion Save

		#region SaveStringElement
		private static void SaveStringElement(WorkbookSaveManagerExcel2003 saveManager, StringElement element, bool removeCarriageReturns, ref int stringIndex)
		{
			// if this is the 8th string we need to record an ExtSST item
			if (stringIndex % 8 == 0)
			{
				WorkbookSaveManagerExcel2003.ExtSstItem extSst = new WorkbookSaveManagerExcel2003.ExtSstItem();

				// The position is taken before the string is written, so each bookmark points at
				// the start of strings 0, 8, 16 and so on. stringIndex runs across the whole
				// table, so the spacing holds across slices.
				extSst.AbsolutePosition = saveManager.CurrentRecordStream.Position;
				extSst.OffsetInRecordBlock = saveManager.CurrentRecordStream.PositionInCurrentBlock;

				saveManager.ExtSstData.Add(extSst);
			}

			if (removeCarriageReturns)
				element = element.RemoveCarriageReturns(saveManager.Workbook);

			// write out the string data
			saveManager.CurrentRecordStream.Write(element, LengthType.SixteenBit);

			++stringIndex;
		}
		#endregion //SaveStringElement
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.SST; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion SSTRecord

	#region StandardWidthRecord

	internal class STANDARDWIDTHRecord : Biff8RecordBase
	{
		#region Overrides
		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

			// If our context worksheet is null, skip this record. This can
			// happen if we load a chart sheet, for instance.
			if (worksheet == null)
				return;

			// read the default width we can use for columns that
			// don't have a column block (info record)
			UInt16 width = loadManager.CurrentRecordStream.ReadUInt16();

			// a zero value means that the defalt value should be used
			if (width != 0)
				worksheet.DefaultColumnWidth = width;

			// Once this record is loaded, default column widths will
			// always be stored in 256ths of characters rather than excel's
			// traditional 1/8ths of a character.
			worksheet.ShouldSaveDefaultColumnWidths256th = true;
		}

		#endregion Load
		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			Worksheet worksheet = saveManager.ContextStack.Get<Worksheet>();

			// If our context worksheet is null, skip this record. This can
			// happen if we load a chart sheet, for instance.
			if (worksheet == null)
				return;

			UInt16 width = (UInt16)worksheet.DefaultColumnWidth;

			// if all the columns are hidden, save 0 for the value of
			// the default column
			if (worksheet.ColumnBlocks.All(b => b.Hidden))
				width = 0;

			// write that default width out
			saveManager.CurrentRecordStream.Write(width);
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.STANDARDWIDTH; } }

		#endregion Type
		#endregion Overrides
	}

	#endregion StandardWidthRecord

	#region StringRecord

	/// <summary>
	/// Holds the string result of a formula. Load passes the string on through the context stack.
	/// </summary>
	internal class STRINGRecord : Biff8RecordBase
	{
		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// read out the string value
			string value = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;

			// push it on the contextStack
			loadManager.ContextStack.Push(value);
		}

		#endregion Load

		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// get the string value from the stack
			string value = saveManager.ContextStack.Current as String;

			// If the current context item is not a string, nothing is written.
			if (value == null)
				return;

			// write it out
			saveManager.CurrentRecordStream.Write(value, LengthType.SixteenBit);
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.STRING; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion StringRecord

	#region StyleExtRecord

	/// <summary>
	/// Load only parses this record and queues it. LoadHelper applies it later, once the styles it
	/// refers to exist.
	/// </summary>
	internal class STYLEEXTRecord : Biff8RecordBase
	{
		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// create an info record to hold the data
			STYLEEXTRecordInfo info = new STYLEEXTRecordInfo();

			// skip the FRT header
			loadManager.CurrentRecordStream.ReadFrtHeader();

			// read the 1-byte temp field
			info.temp8 = loadManager.CurrentRecordStream.ReadByte();

			// read the 1-byte category field
			info.iCategory = loadManager.CurrentRecordStream.ReadByte();

			// read the 2-byte builtInData field
			info.builtInData = loadManager.CurrentRecordStream.ReadUInt16();

			// read the unicode string
			info.stName = loadManager.CurrentRecordStream.ReadLPWideString();

			// read the xfprops
			info.props = loadManager.CurrentRecordStream.ReadXFProps();

			// the record is processed later by LoadHelper
			loadManager.DeferredSTYLEEXTRecords.Add(info);
		}

		#endregion Load
		#region LoadHelper

		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, STYLEEXTRecordInfo info)
		{
			WorkbookStyleCollection styles = loadManager.Workbook.Styles;
			List<WorkbookStyle> loadedStyles = loadManager.LoadedStyles;

			// parse the data out of the info record
			bool fBuiltIn = Utilities.TestBit(info.temp8, 0);
			bool fDelete = Utilities.TestBit(info.temp8, 1);
			bool fCustom = Utilities.TestBit(info.temp8, 2);

			// Save packs OutlineLevel into the high byte and the built-in Type into the low byte.
			// So "builtInType" here holds the outline level and "level" holds the style type, and
			// they are used in those roles below. For example, type 3 with outline level 1 is
			// stored as 0x0103.
			byte builtInType = (byte)(info.builtInData >> 8);
			byte level = (byte)(info.builtInData & 0x00ff);

			WorkbookStyle matchStyle = null;

			if (fBuiltIn)
				matchStyle = styles.GetBuiltInStyle((BuiltInStyleType)level);

			// if there was no builtin data or no built-in style
			// was found, try to look it up by name
			if (matchStyle == null)
				matchStyle = styles[info.stName];

			// If no style matches by type or name, the record is ignored and its XF props are
			// never applied.
			if (matchStyle == null)
				return;

			// the style was marked as deleted
			if (fDelete)
				styles.Remove(matchStyle);

			WorkbookBuiltInStyle builtInStyle = matchStyle as WorkbookBuiltInStyle;

			// The style is replaced only when the type is a defined BuiltInStyleType and the
			// matched style is not already built in.
			if (fBuiltIn && Enum.IsDefined(typeof(BuiltInStyleType), (BuiltInStyleType)level) && builtInStyle == null)
			{
				// The position is taken so the replacement sits where the old style was in
				// LoadedStyles. If the style is not in that list, the index is -1 and the list is
				// left alone.
				int index = loadedStyles.IndexOf(matchStyle);

				// create the built-in style since the matched style isn't one
				builtInStyle = new WorkbookBuiltInStyle(loadManager.Workbook, matchStyle.StyleFormatInternal, (BuiltInStyleType)level, builtInType);

				// remove the the one we had created in the collection
				styles.Remove(matchStyle);
				styles.Add(builtInStyle);

				// replace it in the list of loaded styles
				matchStyle = builtInStyle;

				if (index >= 0)
					loadedStyles[index] = matchStyle;
			}

			// apply the xf props to the style's format
			Biff8RecordStream.ApplyXFProps(loadManager.Workbook, matchStyle.StyleFormatInternal, false, info.props);

			// if the style is a built in style we need to 
			// set particular options on that style
			if (builtInStyle != null)
			{
				builtInStyle.IsCustomized = fCustom;
			}
		}

		#endregion LoadHelper
		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// get the style from the stack
			WorkbookStyle style = saveManager.ContextStack.Get<WorkbookStyle>();

			if (style == null)
				return;

			WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
			bool fCustom = null != builtInStyle ? builtInStyle.IsCustomized : false;

			// write an FRT header with a record type of STYLEEXT
			saveManager.CurrentRecordStream.WriteFrtHeader();

			byte temp8 = 0;

			Utilities.SetBit(ref temp8, style.IsBuiltIn, 0);	// fBuiltIn
			// fDelete is always written as false.
			Utilities.SetBit(ref temp8, false, 1);				// fDelete
			Utilities.SetBit(ref temp8, fCustom, 2);			// fCustom

			saveManager.CurrentRecordStream.Write(temp8);

			byte iCategory = (byte)style.Category;

			// write the next byte, which is the iCategory
			saveManager.CurrentRecordStream.Write(iCategory);

			// write the 2-byte field which if built-in will 
			// Contain the outline level and the built-in type
			UInt16 stDataCategory = 0xffff;

			if (builtInStyle != null)
			{
				// A style that is not built in keeps 0xffff in both bytes.
				stDataCategory = (UInt16)(builtInStyle.OutlineLevel << 8);
				stDataCategory |= (byte)builtInStyle.Type;
			}

			saveManager.CurrentRecordStream.Write(stDataCategory);

			// write the style name
			saveManager.CurrentRecordStream.WriteLPWideString(style.Name);

			// write the xf props
			saveManager.CurrentRecordStream.WriteXFProps(style.StyleFormatInternal);
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.STYLEEXT; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion StyleExtRecord

	#region STYLEEXTRecordInfo

	// Holds the data parsed from a STYLEEXT record until it is
	// processed by STYLEEXTRecord.LoadHelper
	internal class STYLEEXTRecordInfo
	{
		public byte temp8;
		public byte iCategory;
		public UInt16 builtInData;
		public string stName;
		public XFProp[] props;
	}
	#endregion STYLEEXTRecordInfo

	#region StyleRecord

	/// <summary>
	/// Like STYLEEXT, this record is parsed in Load and applied later in LoadHelper.
	/// </summary>
	internal class STYLERecord : Biff8RecordBase
	{
		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// create an info record to hold the data
			STYLERecordInfo info = new STYLERecordInfo();

			UInt16 temp16 = loadManager.CurrentRecordStream.ReadUInt16();

			// The low 12 bits hold the style's XF index and bit 15 marks a built-in style, the
			// same layout Save writes. For example, 0x8010 is a built-in style at XF index 16.
			info.styleXFIndex = temp16 & 0x0fff;

			info.isBuiltIn = (temp16 & 0x8000) == 0x8000;

			if (info.isBuiltIn)
			{
				info.type = (BuiltInStyleType)loadManager.CurrentRecordStream.ReadByte();

				// read the outline level
				info.outlineLevel = loadManager.CurrentRecordStream.ReadByte();
			}
			else
			{
				// read out the stName using a 16-bit length
				string stName = loadManager.CurrentRecordStream.ReadFormattedString(LengthType.SixteenBit).UnformattedString;

				info.name = stName;
			}

			loadManager.DeferredSTYLERecords.Add(info);
		}

		#endregion Load
		#region LoadHelper

		public static void LoadHelper(WorkbookLoadManagerExcel2003 loadManager, STYLERecordInfo info)
		{
			WorksheetCellFormatData format = loadManager.Formats[info.styleXFIndex];

			// make sure the format used by the style is a style format
			if (format.Type != WorksheetCellFormatType.StyleFormat)
			{
				// The shared entry in Formats is cloned rather than changed, so cells that use
				// that format keep their own type.
				format = format.CloneInternal();
				format.Type = WorksheetCellFormatType.StyleFormat;
			}

			// A non-built-in record whose name is in StyleTypesByName still becomes a built-in
			// style. This restores built-in styles that Save had to write by name.
			WorkbookStyle currentStyle;
			BuiltInStyleInfo builtInInfo;

			// create the style we'll be applying the format to
			if (info.isBuiltIn)
				currentStyle = new WorkbookBuiltInStyle(loadManager.Workbook, format, info.type, info.outlineLevel);
			else if (WorkbookStyleCollection.StyleTypesByName.TryGetValue(info.name, out builtInInfo))
			{
				// Since its a built-in style, I'll add the built-in type
				currentStyle = new WorkbookBuiltInStyle(loadManager.Workbook, format, builtInInfo.Type, builtInInfo.OutlineLevel);
			}
			else
				// create a named style so that we know its a 
				// user-defined style
				currentStyle = new WorkbookUserDefinedStyle(loadManager.Workbook, format, info.name);

			// add the style into the collection
			currentStyle = loadManager.Workbook.Styles.Add(currentStyle);
			// Add's return value is recorded and linked to the children, so everything uses the
			// instance the collection actually holds.
			loadManager.LoadedStyles.Add(currentStyle);

			// if the style has child formats then we need to
			// hook them up with the style
			List<WorksheetCellFormatData> children;

			if (loadManager.ChildrenXfsByStyleId.TryGetValue(info.styleXFIndex, out children))
			{
				WorksheetCellFormatData cfStyle = currentStyle.StyleFormatInternal;

				// hook up the children with the style
				for (int i = 0; i < children.Count; i++)
				{
					WorksheetCellFormatData child = children[i];

					child.Style = currentStyle;

					// now we need to calculate the formatoptions and reset them
					WorksheetCellFormatOptions formatOptions = child.FormatOptions;

					// if alignment values do not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyAlignmentFormatting))
					{
						if (child.AlignmentResolved != cfStyle.AlignmentResolved ||
							child.IndentResolved != cfStyle.IndentResolved ||
							child.RotationResolved != cfStyle.RotationResolved ||
							child.ShrinkToFitResolved != cfStyle.ShrinkToFitResolved ||
							child.VerticalAlignmentResolved != cfStyle.VerticalAlignmentResolved ||
							child.WrapTextResolved != cfStyle.WrapTextResolved)
						{
							formatOptions |= WorksheetCellFormatOptions.ApplyAlignmentFormatting;
						}
					}

					// if border values do not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyBorderFormatting))
					{
						if (child.BottomBorderColorInfoResolved != cfStyle.BottomBorderColorInfoResolved ||
							child.BottomBorderStyleResolved != cfStyle.BottomBorderStyleResolved ||
							child.DiagonalBorderColorInfoResolved != cfStyle.DiagonalBorderColorInfoResolved ||
							child.DiagonalBordersResolved != cfStyle.DiagonalBordersResolved ||
							child.DiagonalBorderStyleResolved != cfStyle.DiagonalBorderStyleResolved ||
							child.LeftBorderColorInfoResolved != cfStyle.LeftBorderColorInfoResolved ||
							child.LeftBorderStyleResolved != cfStyle.LeftBorderStyleResolved ||
							child.RightBorderColorInfoResolved != cfStyle.RightBorderColorInfoResolved ||
							child.RightBorderStyleResolved != cfStyle.RightBorderStyleResolved ||
							child.TopBorderColorInfoResolved != cfStyle.TopBorderColorInfoResolved ||
							child.TopBorderStyleResolved != cfStyle.TopBorderStyleResolved)
						{
							formatOptions |= WorksheetCellFormatOptions.ApplyBorderFormatting;
						}
					}

					// if the fill values do not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyFillFormatting))
					{
						// object.Equals also handles fills that are null.
						if (!object.Equals(child.FillResolved, cfStyle.FillResolved))
							formatOptions |= WorksheetCellFormatOptions.ApplyFillFormatting;
					}

					// if the font values do not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyFontFormatting))
					{
						if (child.FontBoldResolved != cfStyle.FontBoldResolved ||
							child.FontColorInfoResolved != cfStyle.FontColorInfoResolved ||
							child.FontHeightResolved != cfStyle.FontHeightResolved ||
							child.FontItalicResolved != cfStyle.FontItalicResolved ||
							child.FontNameResolved != cfStyle.FontNameResolved ||
							child.FontStrikeoutResolved != cfStyle.FontStrikeoutResolved ||
							child.FontSuperscriptSubscriptStyleResolved != cfStyle.FontSuperscriptSubscriptStyleResolved ||
							child.FontUnderlineStyleResolved != cfStyle.FontUnderlineStyleResolved)
						{
							formatOptions |= WorksheetCellFormatOptions.ApplyFontFormatting;
						}
					}

					// if the number formatting does not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyNumberFormatting) && 
						(child.FormatStringResolved != cfStyle.FormatStringResolved))
					{
						formatOptions |= WorksheetCellFormatOptions.ApplyNumberFormatting;
					}

					// if the protection does not match the style's and the apply flag
					// wasn't already set, then set it
					if (!formatOptions.HasFlag(WorksheetCellFormatOptions.ApplyProtectionFormatting))
					{
						if (child.LockedResolved != cfStyle.LockedResolved)
							formatOptions |= WorksheetCellFormatOptions.ApplyProtectionFormatting;
					}

					// Each category whose apply flag is still clear is reset below, so its value
					// comes from the style. For example, if only the font differs, alignment,
					// border, fill, number and protection are all reset.
					child.FormatOptions = formatOptions;

					// cache the updated resolved values
					child.CacheResolvedFormatOptionsValues(formatOptions, cfStyle);

					// now reset the format options so any format that is the same
					// as the style's is applied from the style vs. from the child
					child.ResetFormatOptions((WorksheetCellFormatOptions.ApplyAlignmentFormatting |
						WorksheetCellFormatOptions.ApplyBorderFormatting |
						WorksheetCellFormatOptions.ApplyFillFormatting |
						WorksheetCellFormatOptions.ApplyFontFormatting |
						WorksheetCellFormatOptions.ApplyNumberFormatting |
						WorksheetCellFormatOptions.ApplyProtectionFormatting) & ~formatOptions);

				}
			}
		}

		#endregion LoadHelper
		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorkbookStyle currentStyle = saveManager.ContextStack.Get<WorkbookStyle>();

			if (currentStyle == null)
				return;

			// get the style id
			int formatIndex = saveManager.GetStyleFormatIndex(currentStyle);
			// A style with no format index is written against XF index 0.
			if (formatIndex < 0)
				formatIndex = 0;

			WorkbookBuiltInStyle builtInStyle = currentStyle as WorkbookBuiltInStyle;
			// Only styles built in under the older format use the type and level form. Every other
			// style is written by name, and Load maps known names back to built-in styles through
			// StyleTypesByName.
			bool fBuiltIn = null != builtInStyle ? builtInStyle.IsBuiltInStyleIn2003 : false;

			// now form the 16bit field
			UInt16 uint16data = 0;

			uint16data |= (UInt16)formatIndex;		// xfIndex
			Utilities.SetBit(ref uint16data, fBuiltIn, 15);		// fBuiltIn

			// write out the data
			saveManager.CurrentRecordStream.Write(uint16data);

			if (fBuiltIn)
			{
				// write out the type
				saveManager.CurrentRecordStream.Write((byte)builtInStyle.Type);

				// write out the outline level
				saveManager.CurrentRecordStream.Write(builtInStyle.OutlineLevel);
			}
			else
			{
				// write the style name
				saveManager.CurrentRecordStream.Write(currentStyle.Name, LengthType.SixteenBit);
			}
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.STYLE; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion StyleRecord

	#region STYLERecordInfo

	// Holds the data parsed from a STYLE record until it is
	// processed by STYLERecord.LoadHelper
	internal class STYLERecordInfo
	{
		#region Member Variables

		public int styleXFIndex;
		public bool isBuiltIn;
		public BuiltInStyleType type;
		public byte outlineLevel;
		public string name;

		#endregion Member Variables
	}

	#endregion STYLERecordInfo
}
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{

	#region TABIDRecord

	/// <summary>
	/// Entry i is the sheet id of the sheet at position i.
	/// </summary>
	internal class TABIDRecord : Biff8RecordBase
	{
		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			// the number of entries in this array is equal to the length of the
			// record data shifted right once since each entry is 2 bytes
			int count = (int)loadManager.CurrentRecordStream.Length / 2;

			for (int i = 0; i < count; i++)
			{
				// read the tabIndex
				UInt16 tabIndex = loadManager.CurrentRecordStream.ReadUInt16();

				// record it in the WorksheetIdsByIndex collection
				loadManager.WorksheetIdsByIndex.Add(i, tabIndex);
			}
		}

		#endregion Load
		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			// now write out the tabId for each sheet
			for (int i = 0; i < saveManager.Sheets.Count; i++)
				saveManager.CurrentRecordStream.Write(saveManager.Sheets[i].SheetId);
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.TABID; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion TABIDRecord

	#region TABLERecord

	/// <summary>
	/// What-if data table record. It holds the table's range and its one or two input cells.
	/// </summary>
	internal class TABLERecord : Biff8RecordBase
	{
		#region Overrides

		#region Load

		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			Worksheet worksheet = loadManager.ContextStack.Get<Worksheet>();

			// If our context worksheet is null, skip this record. This can
			// happen if we load a chart sheet, for instance.
			if (worksheet == null)
				return;

			// the first row and column are stored one past the start of the table
			UInt16 rwFirst = loadManager.CurrentRecordStream.ReadUInt16();
			UInt16 rwLast = loadManager.CurrentRecordStream.ReadUInt16();
			byte colFirst = loadManager.CurrentRecordStream.ReadByte();
			byte colLast = loadManager.CurrentRecordStream.ReadByte();
			UInt16 temp16 = loadManager.CurrentRecordStream.ReadUInt16();
			// Flag 0x4 means a single row input cell and 0x8 means two inputs. With neither flag
			// set, the first pair holds the column input cell. Save sets the same bits.
			bool fRw = (temp16 & 0x4) == 0x4;
			bool f2d = (temp16 & 0x8) == 0x8;
			UInt16 rwInp = loadManager.CurrentRecordStream.ReadUInt16();
			UInt16 colInp = loadManager.CurrentRecordStream.ReadUInt16();
			UInt16 rwInp2 = loadManager.CurrentRecordStream.ReadUInt16();
			UInt16 colInp2 = loadManager.CurrentRecordStream.ReadUInt16();
			WorksheetCell rowInputCell = null, colInputCell = null;

			if (f2d)
			{
				// In a two-input table the first pair is the row input cell and the second pair is
				// the column input cell. Save writes them in this order.
				rowInputCell = worksheet.Rows[rwInp].Cells[colInp];
				colInputCell = worksheet.Rows[rwInp2].Cells[colInp2];
			}
			else if (fRw)
				rowInputCell = worksheet.Rows[rwInp].Cells[colInp];
			else
				colInputCell = worksheet.Rows[rwInp].Cells[colInp];

			// The stored first row and column are one past the table's start, so both are moved
			// back by one to take in the input row and column. For example, rwFirst 5, colFirst 3,
			// rwLast 10 and colLast 6 give rows 4 to 10 and columns 2 to 6.
			worksheet.DataTables.Add(worksheet.GetCachedRegion(rwFirst - 1, colFirst - 1, rwLast, colLast), colInputCell, rowInputCell);
		}

		#endregion Load
		#region Save

		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			CellContext cellContext = saveManager.CurrentCellContext;

			DataTableInteriorFormula formula = cellContext.Value as DataTableInteriorFormula;
			if (formula == null)
				return;

			WorksheetDataTable dataTable = formula.DataTable;
			WorksheetRegion region = dataTable.CellsInTable;

			// write static data table properties.
			saveManager.CurrentRecordStream.Write((UInt16)(region.FirstRow + 1));
			// Only the first row and column get the +1 that Load undoes. The last row and column
			// are written as they are.
			saveManager.CurrentRecordStream.Write((UInt16)(region.LastRow    ));
			saveManager.CurrentRecordStream.Write((byte)(region.FirstColumn + 1));
			saveManager.CurrentRecordStream.Write((byte)(region.LastColumn  ));

			// "bit" flags, and storage for input cell index values.
			UInt16 flags = 0;
			UInt16 row1  = 0;
			UInt16 col1  = 0;
			UInt16 row2  = 0;
			UInt16 col2  = 0;

			WorksheetCell rowInputCell = dataTable.RowInputCell;
			WorksheetCell colInputCell = dataTable.ColumnInputCell;

			if (colInputCell != null && rowInputCell != null)
			{
				flags |= 0x8;
				row1 = (UInt16)rowInputCell.RowIndex;
				col1 = (UInt16)rowInputCell.ColumnIndex;
				row2 = (UInt16)colInputCell.RowIndex;
				col2 = (UInt16)colInputCell.ColumnIndex;
			}
			else if (rowInputCell != null)
			{
				flags |= 0x4;
				row1 = (UInt16)rowInputCell.RowIndex;
				col1 = (UInt16)rowInputCell.ColumnIndex;
			}
			else
			{
				// With neither flag set, the first pair carries the column input cell, matching
				// the final else in Load.
				row1 = (UInt16)colInputCell.RowIndex;
				col1 = (UInt16)colInputCell.ColumnIndex;
			}

			saveManager.CurrentRecordStream.Write(flags);
			saveManager.CurrentRecordStream.Write(row1);
			saveManager.CurrentRecordStream.Write(col1);
			saveManager.CurrentRecordStream.Write(row2);
			saveManager.CurrentRecordStream.Write(col2);
		}

		#endregion Save
		#region Type

		public override BIFF8RecordType Type { get { return BIFF8RecordType.TABLE; } }

		#endregion Type

		#endregion Overrides
	}

	#endregion TABLERecord

	#region TABLESTYLEELEMENTRecord

	internal class TABLESTYLEELEMENTRecord : Biff8RecordBase
	{
		#region Overrides
		#region IsAsyncLoadingSupported
		public override bool IsAsyncLoadingSupported
		{
			get
			{
				return true;
			}
		}
		#endregion // IsAsyncLoadingSupported

		#region Load
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
		}
		#endregion // Load

		#region LoadAsync
		public override WorkItem LoadAsync(WorkbookLoadManagerExcel2003 loadManager)
		{
			// make sure the formats are loaded before reading the element
			return loadManager.VerifyFormatsLoaded()
				              .Then(delegate()
				                    {
					                    loadManager.CurrentRecordStream.ReadFrtHeader();

					                    // Four bytes are read but only the low byte is used as the
					                    // area type. Every field is read before any early return.
					                    ST_TableStyleType type = (ST_TableStyleType)(byte)loadManager.CurrentRecordStream.ReadUInt32();
					                    uint size = loadManager.CurrentRecordStream.ReadUInt32();
					                    uint dxfId = loadManager.CurrentRecordStream.ReadUInt32();

					                    if (loadManager.CurrentTableStyle == null)
						                    return;

					                    // sanity check
					                    if (loadManager.Dxfs.Count <= dxfId)
						                    return;

					                    WorksheetTableStyleArea area = (WorksheetTableStyleArea)type;
					                    if (!Enum.IsDefined(typeof(WorksheetTableStyleArea), area))
						                    return;

					                    WorksheetTableStyle tableStyle = loadManager.CurrentTableStyle;

					                    WorksheetCellFormatData format = loadManager.Dxfs[(int)dxfId];
					                    // An empty format leaves the area's formatting alone, but
					                    // the stripe size below is still applied.
					                    if (false == format.IsEmpty)
					                    {
						                    // diagonal borders are not used by table styles
						                    if (format.DiagonalBorderColorInfo != null || format.DiagonalBorderStyle != CellBorderLineStyle.Default)
						                    {
							                    format = format.CloneInternal();
							                    format.DiagonalBorderColorInfo = null;
							                    format.DiagonalBorderStyle = CellBorderLineStyle.Default;
						                    }

						                    tableStyle.AreaFormats[area].SetFormatting(format);
					                    }

					                    // The size only has meaning for the four stripe areas and
					                    // is ignored for all others.
					                    switch (area)
					                    {
					                        case WorksheetTableStyleArea.RowStripe:
						                        tableStyle.RowStripeHeight = (int)size;
						                        break;
					                        case WorksheetTableStyleArea.RowStripeSecond:
						                        tableStyle.AlternateRowStripeHeight = (int)size;
						                        break;
					                        case WorksheetTableStyleArea.ColumnStripe:
						                        tableStyle.ColumnStripeWidth = (int)size;
						                        break;
					                        case WorksheetTableStyleArea.ColumnStripeSecond:
						                        tableStyle.AlternateColumnStripeWidth = (int)size;
						                        break;
					                    }
				                    });
		}
		#endregion // LoadAsync

		#region Save
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetTableStyle tableStyle = saveManager.ContextStack.Get<WorksheetTableStyle>();

			if (tableStyle == null)
				return;

			WorksheetTableStyleArea area = saveManager.ContextStack.Get<WorksheetTableStyleArea>();
			uint id = saveManager.ContextStack.Get<uint>();
			uint? size = tableStyle.GetAreaSize(area);

			// An area with no size is written as 0.
			if (size == null)
				size = 0;

			saveManager.CurrentRecordStream.WriteFrtHeader();
			saveManager.CurrentRecordStream.Write((uint)area);
			saveManager.CurrentRecordStream.Write(size.Value);
			saveManager.CurrentRecordStream.Write(id);
		}
		#endregion // Save
		#region Type
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.TABLESTYLEELEMENT;
			}
		}
		#endregion // Type

		#endregion // Overrides
	}

	#endregion // TABLESTYLEELEMENTRecord
}
namespace Infragistics.Documents.Excel.Serialization.BIFF8.BiffRecords
{
	#region TABLESTYLERecord
	/// <summary>
	/// Custom table style record. It sets CurrentTableStyle for the TABLESTYLEELEMENT records that
	/// follow it.
	/// </summary>
	internal class TABLESTYLERecord : Biff8RecordBase
	{
		#region Overrides
		#region Load
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			loadManager.CurrentRecordStream.ReadFrtHeader();

			UInt16 flags = loadManager.CurrentRecordStream.ReadUInt16();

			bool hasTableStylesTable = Utilities.TestBit(flags, 0);
			bool hasPivotStylesTable = Utilities.TestBit(flags, 1);
			bool userDefined = Utilities.TestBit(flags, 2);

			int builtInId = Utilities.GetBits(flags, 3, 15);

			UInt32 dxfCount = loadManager.CurrentRecordStream.ReadUInt32();
			UInt16 nameLength = loadManager.CurrentRecordStream.ReadUInt16();
			string name = loadManager.CurrentRecordStream.ReadUnicodeString(nameLength);

			// Only named user-defined styles are kept. Otherwise CurrentTableStyle is null, and
			// the TABLESTYLEELEMENT records that follow return without applying anything.
			if (userDefined && name.Length > 0)
			{
				loadManager.CurrentTableStyle = new WorksheetTableStyle(name);
				loadManager.Workbook.CustomTableStyles.Add(loadManager.CurrentTableStyle);
			}
			else
				loadManager.CurrentTableStyle = null;
		}
		#endregion // Load

		#region Save
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			WorksheetTableStyle tableStyle = saveManager.ContextStack.Get<WorksheetTableStyle>();

			if (tableStyle == null)
				return;

			saveManager.CurrentRecordStream.WriteFrtHeader();

			UInt16 flags = 0;
			// Only the userDefined bit is set. The table and pivot flags and the built-in id are
			// written as 0.
			Utilities.SetBit(ref flags, true, 2); // userDefined
			saveManager.CurrentRecordStream.Write(flags);
			// The dxf count is the number of this style's dxf ids.
			saveManager.CurrentRecordStream.Write((UInt32)saveManager.GetTableStyleDxfIds(tableStyle).Count);
			// The length is a count of characters, and Load passes it to ReadUnicodeString in the
			// same way.
			saveManager.CurrentRecordStream.Write((UInt16)tableStyle.Name.Length);
			saveManager.CurrentRecordStream.WriteUnicodeString(tableStyle.Name);
		}
		#endregion // Save
		#region Type
		public override BIFF8RecordType Type
		{
			get
			{
				return BIFF8RecordType.TABLESTYLE;
			}
		}
		#endregion // Type
		#endregion // Overrides
	}
	#endregion // TABLESTYLERecord
}
