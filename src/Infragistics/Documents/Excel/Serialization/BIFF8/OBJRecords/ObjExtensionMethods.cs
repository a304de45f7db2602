/*
 * Reads and writes the BIFF8 OBJ record body, which is a chain of subrecords that each begin with
 * a 16-bit ft identifier. LoadObj reads the common ftCmo subrecord first. Its object type then
 * decides which fixed subrecords follow, whether an optional macro formula is present, which data
 * and formula subrecords come next, and whether a 4-byte tail ends the record. Save walks the same
 * order, so the two must be changed together. Every subrecord has a Load/Save pair on the
 * manager's CurrentRecordStream. Formula-bearing subrecords share ObjFmla, which writes a length
 * placeholder and back-patches it once the body size is known.
 */
using System;
using System.IO;

using Infragistics.Documents.Excel.Serialization.BIFF8;
using Infragistics.Documents.Excel.FormulaUtilities;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.OBJRecords
{
	/// <summary>
	/// Load methods return null when the expected ft identifier is not found. Save methods write
	/// the ft identifier and then the body, in the same byte order the matching loader reads.
	/// </summary>
	internal static class ObjExtensionMethods
	{
		#region Obj Load/Save

		/// <summary>
		/// Fills obj from the current record stream in subrecord order. cmo is assigned first
		/// because the object type drives both switches, and TryLoadObjLinkFmla and LoadFtLbsData
		/// read owner.Cmo.Ot.
		/// </summary>
		public static void LoadObj(this Obj obj, WorkbookLoadManagerExcel2003 loadManager)
		{
			// cmo
			obj.cmo = LoadFtCmo(loadManager);

			ObjectType objType = obj.cmo.Ot;

			switch (objType)
			{
				// Object types not listed in this switch (for example EditBox and GroupBox) have
				// no fixed subrecord between ftCmo and the optional macro.
				case ObjectType.Group:
					obj.gmo = LoadFtGmo(loadManager);
					break;
				case ObjectType.Picture:
					// can be empty by office
					obj.pictFormat = LoadFtCf(loadManager);
					// A default FtCf is put in place when the subrecord is absent, so later steps
					// and Save find a value instead of null. Save stops writing a picture object
					// when pictFormat is null.
					if (obj.pictFormat == null)
						obj.pictFormat = new FtCf();

					// can be empty by office
					obj.pictFlags = LoadFtPioGrbit(loadManager);
					// The default flags object is built with false, while LoadFtPioGrbit builds
					// with true when the subrecord is really read. This keeps a value in place for
					// TryLoadFtPictFmla, which reads owner.PictFlags below.
					if (obj.pictFlags == null)
						obj.pictFlags = new FtPioGrbit(false);

					break;
				// Both button kinds carry ftCbls; only option buttons add ftRbo directly after it.
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					obj.cbls = LoadFtCbls(loadManager);
					if (objType == ObjectType.OptionButton)
						obj.rbo = LoadFtRbo(loadManager);
					break;
				// Spinners, scroll bars, list boxes and combo boxes all share the same FtSbs
				// layout.
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					obj.sbs = LoadFtSbs(loadManager);
					break;
				case ObjectType.Comment:
					obj.nts = LoadFtNts(loadManager);
					break;
			}

			// macro
			obj.macro = TryLoadFtMacro(loadManager);

			// other subrecords
			switch (objType)
			{
				// The picture formula comes after the macro. Whether it carries control-stream
				// fields and a key depends on the pictFlags loaded above.
				case ObjectType.Picture:
					obj.pictFmla = TryLoadFtPictFmla(loadManager, obj);
					break;

				// The optional link formula (ftLbl) must be read before the checkbox data, because
				// that is where it sits in the stream.
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					obj.linkFmla = TryLoadObjLinkFmla(loadManager, obj);
					obj.checkBox = LoadFtCblsData(loadManager, obj);
					if (objType == ObjectType.OptionButton)
						obj.radioButton = LoadFtRboData(loadManager);
					break;
				case ObjectType.EditBox:
					obj.edit = LoadFtEdoData(loadManager);
					break;
				// The link formula (ftSbl) comes first for all four types; only list and combo
				// boxes then carry ftLbsData.
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
					obj.linkFmla = TryLoadObjLinkFmla(loadManager, obj);
					if (objType == ObjectType.ListBox ||
						objType == ObjectType.ComboBox)
					{
						obj.list = LoadFtLbsData(loadManager, obj);
					}
					break;
				case ObjectType.GroupBox:
					obj.gbo = LoadFtGboData(loadManager);
					break;
			}


			// Every object type except list and combo boxes ends with 4 trailing bytes. Those
			// bytes are read here only to move the stream past them.
			switch (objType)
			{
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					break;
				default:
					// unused4
					uint unused4 = loadManager.CurrentRecordStream.ReadUInt32();
					break;
			}

		}

		/// <summary>
		/// Mirrors LoadObj: ftCmo, the type-specific fixed subrecords, the macro if present, the
		/// type-specific data, then the 4-byte tail.
		/// </summary>
		public static void Save(this Obj obj, WorkbookSaveManagerExcel2003 saveManager)
		{
			// Without ftCmo the type is unknown, so nothing at all is written.
			if (obj.cmo == null)
				return;

			Save(obj.cmo, saveManager);

			ObjectType objType = obj.cmo.Ot;

			// If a subrecord this type needs is null, the method returns at that point and writes
			// none of the later subrecords or the tail.
			switch (objType)
			{
				case ObjectType.Group:
					if (obj.gmo == null)
						return;

					Save(obj.gmo, saveManager);
					break;
				case ObjectType.Picture:
					if (obj.pictFormat == null)
						return;

					if (obj.pictFlags == null)
						return;

					Save(obj.pictFormat, saveManager);
					Save(obj.pictFlags, saveManager);

					break;
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					if (obj.cbls == null)
						return;
					
					Save(obj.cbls, saveManager);

					if (objType == ObjectType.OptionButton)
					{
						if (obj.rbo == null)
							return;

						Save(obj.rbo, saveManager);
					}
					break;
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					if (obj.sbs == null)
						return;

					Save(obj.sbs, saveManager);

					break;
				case ObjectType.Comment:
					if (obj.nts == null)
						return;

					Save(obj.nts, saveManager);

					break;
			}

			// macro
			if (obj.macro != null)
				Save(obj.macro, saveManager);

			// other subrecords
			switch (objType)
			{
				// The picture formula is optional; FtPictFmla.Save may also write nothing when its
				// own formula or key is missing.
				case ObjectType.Picture:
					if (obj.pictFmla != null)
					{
						Save(obj.pictFmla, saveManager, obj);
					}
					break;

				case ObjectType.CheckBox:
				case ObjectType.OptionButton:

					if (obj.linkFmla != null)
						Save(obj.linkFmla, saveManager, obj);

					// A checkbox or option button without its data subrecord stops here, after any
					// link formula has already been written.
					if (obj.checkBox == null)
						return;

					Save(obj.checkBox, saveManager, obj);

					if (objType == ObjectType.OptionButton)
					{
						if (obj.radioButton == null)
							return;

						Save(obj.radioButton, saveManager);
					}
					break;
				case ObjectType.EditBox:
					if (obj.edit == null)
						return;
					Save(obj.edit, saveManager);
					break;
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
					if (obj.linkFmla != null)
						Save(obj.linkFmla, saveManager, obj);

					if (objType == ObjectType.ListBox ||
						objType == ObjectType.ComboBox)
					{
						if (obj.list == null)
							return;
						Save(obj.list, saveManager, obj);
					}
					break;
				case ObjectType.GroupBox:
					if (obj.gbo == null)
						return;
					Save(obj.gbo, saveManager);
					break;
			}


			// Written as zero whatever was read, because the load side keeps no copy of these
			// bytes.
			switch (objType)
			{
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
					break;
				default:
					// unused4 (보통은 0)
					saveManager.CurrentRecordStream.Write((uint)0);
					break;
			}
		}

		#endregion // Obj Load/Save

		#region FtCbls Load/Save

		/// <summary>
		/// The cb length from the stream is read but not checked; the body is always taken as three
		/// 32-bit values.
		/// </summary>
		public static FtCbls LoadFtCbls(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftCbls))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtCbls ftcbls = new FtCbls();

			ushort cb = recordStream.ReadUInt16();
			ftcbls.unused1 = recordStream.ReadUInt32();
			ftcbls.unused2 = recordStream.ReadUInt32();
			ftcbls.unused3 = recordStream.ReadUInt32();

			return ftcbls;
		}

		/// <summary>
		/// 12 is the fixed body size: three 32-bit fields of 4 bytes each.
		/// </summary>
		public static void Save(this FtCbls ftcbls, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftCbls);
			recordStream.Write((ushort)12);

			recordStream.Write(ftcbls.unused1);
			recordStream.Write(ftcbls.unused2);
			recordStream.Write(ftcbls.unused3);
		}

		#endregion // FtCbls Load/Save

		#region FtCblsData Load/Save

		/// <summary>
		/// Reads the 8-byte body as four 16-bit words: checked state, accelerator, a reserved word,
		/// and a flags word.
		/// </summary>
		public static FtCblsData LoadFtCblsData(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftCblsData))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtCblsData ftcblsdata = new FtCblsData();

			ushort cb = recordStream.ReadUInt16();
			ftcblsdata.fChecked = recordStream.ReadUInt16();
			ftcblsdata.accel = recordStream.ReadUInt16();

			ushort unused1 = recordStream.ReadUInt16();
			ushort flags = recordStream.ReadUInt16();
			// Only bit 0 of the flags word is kept; every other bit is dropped, so it cannot
			// survive a round trip.
			ftcblsdata.fNo3d = (flags & 0x0001) == 0x0001; 

			return ftcblsdata;
		}

		/// <summary>
		/// 8 is the fixed body size: four 16-bit words.
		/// </summary>
		public static void Save(this FtCblsData ftcblsdata, WorkbookSaveManagerExcel2003 saveManager, Obj obj)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			ushort flags = 0;

			if (ftcblsdata.fNo3d)
				flags |= 0x0001;

			recordStream.Write((ushort)OBJRecordType.ftCblsData);
			recordStream.Write((ushort)8);

			recordStream.Write(ftcblsdata.fChecked);
			recordStream.Write(ftcblsdata.accel);
			// The reserved word is written as zero. The flags word holds only the fNo3d bit, so
			// for fNo3d true it is 0x0001.
			recordStream.Write((ushort)0);
			recordStream.Write(flags);
		}

		#endregion // FtCblsData Load/Save

		#region FtCf Load/Save

		/// <summary>
		/// The body is a single 16-bit value, cast to PictureClipboardFormat with no range check.
		/// </summary>
		public static FtCf LoadFtCf(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftCf))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtCf ftcfmt = new FtCf();

			ushort cb = recordStream.ReadUInt16();
			ftcfmt.format = (PictureClipboardFormat)recordStream.ReadUInt16();

			return ftcfmt;
		}

		/// <summary>
		/// 2 is the body size of the single 16-bit format value.
		/// </summary>
		public static void Save(this FtCf ftcf, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftCf);
			recordStream.Write((ushort)2);

			recordStream.Write((ushort)ftcf.format);
		}

		#endregion // FtCf Load/Save

		#region FtCmo Load/Save

		/// <summary>
		/// Reads the common object header. Its ot field selects every type-dependent branch in
		/// LoadObj and Save, and its id is what FtRboData.Save copies to link option buttons.
		/// </summary>
		public static FtCmo LoadFtCmo(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftCmo))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtCmo ftcmo = new FtCmo();

			ushort cb = recordStream.ReadUInt16();
			ftcmo.ot = (ObjectType)recordStream.ReadUInt16();
			ftcmo.id = recordStream.ReadUInt16();
			ftcmo.optionFlags = recordStream.ReadUInt16();
			ftcmo.unused1 = recordStream.ReadUInt32();
			ftcmo.unused2 = recordStream.ReadUInt32();
			ftcmo.unused3 = recordStream.ReadUInt32();

			return ftcmo;
		}

		/// <summary>
		/// 18 bytes: three 16-bit fields (6) plus three 32-bit fields (12).
		/// </summary>
		public static void Save(this FtCmo ftcmo, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftCmo);
			recordStream.Write((ushort)18);

			recordStream.Write((ushort)ftcmo.ot);
			recordStream.Write(ftcmo.id);
			recordStream.Write(ftcmo.optionFlags);
			recordStream.Write(ftcmo.unused1);
			recordStream.Write(ftcmo.unused2);
			recordStream.Write(ftcmo.unused3);
		}

		#endregion // FtCmo Load/Save

		#region FtEdoData Load/Save

		/// <summary>
		/// Any nonzero word for multi-line or vertical scroll is loaded as true.
		/// </summary>
		public static FtEdoData LoadFtEdoData(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftEdoData))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtEdoData ftedodata = new FtEdoData();

			ushort cb = recordStream.ReadUInt16();
			ftedodata.ivEdit = recordStream.ReadUInt16();

			ushort fMultiLine = recordStream.ReadUInt16();
			ftedodata.fMultiLine = (fMultiLine != 0);

			ushort fVScroll = recordStream.ReadUInt16();
			ftedodata.fVScroll = (fVScroll != 0);

			ftedodata.id = recordStream.ReadUInt16();

			return ftedodata;
		}

		/// <summary>
		/// 8 bytes: four 16-bit words. The booleans are written back as 0 or 1, so a nonzero value
		/// other than 1 that was loaded comes back as 1.
		/// </summary>
		public static void Save(this FtEdoData data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftEdoData);
			recordStream.Write((ushort)8);

			recordStream.Write(data.ivEdit);
			recordStream.Write((ushort)(data.fMultiLine == false ? 0 : 1));
			recordStream.Write((ushort)(data.fVScroll == false ? 0 : 1));
			recordStream.Write(data.id);
		}

		#endregion // FtEdoData Load/Save

		#region FtGboData Load/Save

		/// <summary>
		/// Same tail as FtCblsData: accelerator, a reserved word, then a flags word whose bit 0
		/// alone becomes fNo3d.
		/// </summary>
		public static FtGboData LoadFtGboData(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftGboData))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtGboData ftgbodata = new FtGboData();

			ushort cb = recordStream.ReadUInt16();
			ftgbodata.accel = recordStream.ReadUInt16();

			ushort unused1 = recordStream.ReadUInt16();
			ushort flags = recordStream.ReadUInt16();
			ftgbodata.fNo3d = (flags & 0x0001) == 0x0001;

			return ftgbodata;
		}

		/// <summary>
		/// 6 bytes: three 16-bit words. Writing fNo3d as 0 or 1 sets exactly bit 0 of the flags
		/// word.
		/// </summary>
		public static void Save(this FtGboData data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftGboData);
			recordStream.Write((ushort)6);

			recordStream.Write(data.accel);
			recordStream.Write((ushort)0);
			recordStream.Write((ushort)(data.fNo3d == false ? 0 : 1));
		}

		#endregion // FtGboData Load/Save

		#region FtGmo Load/Save

		/// <summary>
		/// The body is one 16-bit word, kept as is so Save can write it back.
		/// </summary>
		public static FtGmo LoadFtGmo(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftGmo))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtGmo ftgmo = new FtGmo();

			ushort cb = recordStream.ReadUInt16();
			ftgmo.unused = recordStream.ReadUInt16();

			return ftgmo;
		}

		/// <summary>
		/// 2 is the body size of the single 16-bit word.
		/// </summary>
		public static void Save(this FtGmo gmo, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftGmo);
			recordStream.Write((ushort)2);

			recordStream.Write(gmo.unused);
		}

		#endregion // FtGmo Load/Save

		#region FtLbsData Load/Save

		/// <summary>
		/// The layout depends on the owner's type and on bits in the flags word. For this reason
		/// the owner's ftCmo must already be loaded.
		/// </summary>
		public static FtLbsData LoadFtLbsData(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftLbsData))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtLbsData ftlbsdata = new FtLbsData();

			// No separate cb word is read here. The first word after the ft identifier is
			// cbFContinued, and it is kept so Save can write back the same value.
			ftlbsdata.cbFContinued = recordStream.ReadUInt16();

			// A zero cbFContinued means the subrecord has no further content, and only this field
			// is filled.
			if (ftlbsdata.cbFContinued == 0)
				return ftlbsdata;

			ftlbsdata.fmla = LoadObjFmla(loadManager);

			ftlbsdata.cLines = recordStream.ReadUInt16();
			ftlbsdata.iSel = recordStream.ReadUInt16();
			ftlbsdata.flags = recordStream.ReadUInt16();
			// Bit 0x0002 controls whether item strings follow, and bits 4 to 5 give a selection
			// type. For flags 0x0012, bit 1 is set, so strings are read, and (0x0012 & 0x30) >> 4
			// = 1, so per-item selection bytes are read too.
			bool fSelected = (ftlbsdata.flags & 0x0002) == 0x0002;
			byte iSelType = (byte)((ftlbsdata.flags & 0x0030) >> 4);
			ftlbsdata.idEdit = recordStream.ReadUInt16();

			// Only combo boxes carry drop-down data, and it sits between idEdit and the item list.
			if (owner.Cmo.Ot == ObjectType.ComboBox)
				ftlbsdata.dropData = LoadLbsDropData(loadManager);


			// String in the list box
			if (fSelected)
			{
				// One string is read per line, so the array length equals cLines; when cLines is
				// zero the array is empty.
				ftlbsdata.rgLines = new string[ftlbsdata.cLines];

				for (int i = 0; i < ftlbsdata.cLines; i++)
				{
					ftlbsdata.rgLines[i] = recordStream.ReadXLUnicodeString();
				}
			}
			// Selected flag in the list box
			if (iSelType != 0x00)
			{
				// Each selection byte becomes true when it is nonzero.
				ftlbsdata.bsels = new bool[ftlbsdata.cLines];
				for (int i = 0; i < ftlbsdata.cLines; i++)
				{
					byte bsel = recordStream.ReadByte();
					ftlbsdata.bsels[i] = bsel != 0;
				}
			}
			return ftlbsdata;
		}

		/// <summary>
		/// Writes fields in load order, using the stored flags and cbFContinued unchanged.
		/// Consistency between those values and the arrays is left to whoever filled the object.
		/// </summary>
		public static void Save(this FtLbsData data, WorkbookSaveManagerExcel2003 saveManager, Obj owner)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftLbsData);

			recordStream.Write(data.cbFContinued);

			// Matches the load side: a zero cbFContinued ends the subrecord right after itself.
			if (data.cbFContinued == 0)
				return;

			Save(data.fmla, saveManager);

			recordStream.Write(data.cLines);
			recordStream.Write(data.iSel);
			recordStream.Write(data.flags);
			recordStream.Write(data.idEdit);

			// Drop data is written only for combo boxes that have it; when it is null nothing
			// takes its place.
			if (owner.Cmo.Ot == ObjectType.ComboBox && data.dropData != null)
				Save(data.dropData, recordStream);

			// String in the list box
			if (data.rgLines != null)
			{
				// cLines is the loop bound, so rgLines must hold at least cLines entries whenever
				// it is non-null. The same holds for bsels below.
				for (int i = 0; i < data.cLines; i++)
				{
					recordStream.WriteXLUnicodeString(data.rgLines[i]);
				}
			}
			// Selected flag in the list box
			if (data.bsels != null)
			{
				for (int i = 0; i < data.cLines; i++)
				{
					recordStream.Write((byte)(data.bsels[i] == false ? 0 : 1));
				}
			}
		}

		#endregion // FtLbsData Load/Save

		#region FtMacro Load/Save

		/// <summary>
		/// With no formula, even the ftMacro identifier is skipped, so on reload TryLoadFtMacro
		/// finds no macro.
		/// </summary>
		public static void Save(this FtMacro macro, WorkbookSaveManagerExcel2003 saveManager)
		{
			if (macro.Fmla == null)
				return;

			saveManager.CurrentRecordStream.Write((ushort)OBJRecordType.ftMacro);

			Save(macro.Fmla, saveManager);
		}
		/// <summary>
		/// The macro is optional: a null return means no ftMacro subrecord was found at this point.
		/// </summary>
		public static FtMacro TryLoadFtMacro(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftMacro, false))
				return null;

			FtMacro ftmacro = new FtMacro();

			ftmacro.fmla = LoadObjFmla(loadManager);

			return ftmacro;
		}

		#endregion // FtMacro Load/Save

		#region FtNts Load/Save

		/// <summary>
		/// 22-byte body: a 16-byte GUID, a 16-bit shared-note word, and a 32-bit unused value.
		/// </summary>
		public static FtNts LoadFtNts(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftNts))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtNts ftnts = new FtNts();

			ushort cb = recordStream.ReadUInt16();
			// The GUID is built from its 16 raw bytes, and Save writes them back with ToByteArray,
			// which gives the same byte order.
			ftnts.guid = new Guid(recordStream.ReadBytes(16));
			ftnts.fSharedNote = recordStream.ReadUInt16();
			ftnts.unused = recordStream.ReadUInt32();

			return ftnts;
		}

		/// <summary>
		/// 22 = 16 GUID bytes + 2 + 4.
		/// </summary>
		public static void Save(this FtNts ftnts, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftNts);
			recordStream.Write((ushort)22);

			recordStream.Write(ftnts.guid.ToByteArray());
			recordStream.Write(ftnts.fSharedNote);
			recordStream.Write(ftnts.unused);
		}

		#endregion // FtNts Load/Save

		#region FtPictFmla Load/Save

		/// <summary>
		/// Writes a picture formula subrecord whose cbFmla is unknown until the body is written, so
		/// a zero placeholder is written first and patched at the end.
		/// </summary>
		public static void Save(this FtPictFmla pictfmla, WorkbookSaveManagerExcel2003 saveManager, Obj owner)
		{
			if (pictfmla.fmla == null)
				return;
			// A control picture (FCtl set) needs its key. Without the key, the whole subrecord is
			// left out rather than written without it.
			if (owner.PictFlags.FCtl && pictfmla.Key == null)
				return;

			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftPictFmla);

			// prepare for cbFmla
			recordStream.Write((ushort)0);

			// positionPre marks the start of the body, just after the 2-byte cbFmla placeholder.
			long positionPre = recordStream.Position;

			// save cbFmla data
			Save(pictfmla.Fmla, saveManager);


			// Uses the same TblToken test as the loader, so the control-stream fields are written
			// exactly when TryLoadFtPictFmla would read them.
			Formula formula = pictfmla.GetFormula();
			if (formula != null && formula.PostfixTokenList.Length >= 1 && formula.PostfixTokenList[0] is Infragistics.Documents.Excel.FormulaUtilities.Tokens.TblToken)
			{
				// array formula에 대한 OBJ-PictFmla에서 확인했으나... 매뉴얼대로 할 경우 제대로 동작하지 않음
				// excel에서도 FCtl flag를 세팅해 주는 dropdown objects의 경우에만 추가 정보가 삽입될 수 있음
				recordStream.Write(pictfmla.lPosInCtlStm);
				if (owner.PictFlags.FPrstm)
					recordStream.Write(pictfmla.cbBufInCtlStm);
			}

			// save PictFmlaKey
			if (owner.PictFlags.FCtl)
				Save(pictfmla.key, saveManager);

			// save cbFmla
			long positionPost = recordStream.Position;
			// The body length is everything written after the placeholder. With positionPre 100
			// and positionPost 130, 30 is written at position 98, and the stream then returns to
			// 130.
			ushort length = (ushort)(positionPost - positionPre);
			recordStream.Position = positionPre - 2;
			recordStream.Write(length);
			recordStream.Position = positionPost;
		}
		/// <summary>
		/// Reads the optional picture formula. The fields after the formula depend on its first
		/// token and on the owner's picture flags, which LoadObj sets first.
		/// </summary>
		public static FtPictFmla TryLoadFtPictFmla(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftPictFmla, false))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtPictFmla ftpictfmt = new FtPictFmla();

			// cbFmla (2 bytes)
			ushort cbFmla = recordStream.ReadUInt16();

			long startPos = recordStream.Position;

			// fmla (cbFmla bytes)
			ftpictfmt.fmla = LoadObjFmla(loadManager);

			// checking if lPosInCtlStm & cbBufInCtlStm exist
			// FCtl = 1이고, FPrstm = 0인 경우에도 추가 정보가 존재하게 됨
			Formula formula = ftpictfmt.GetFormula();
			// A leading TblToken means the 32-bit lPosInCtlStm follows. The 32-bit cbBufInCtlStm
			// also follows when FPrstm is set.
			if (formula != null && formula.PostfixTokenList.Length >= 1 && formula.PostfixTokenList[0] is Infragistics.Documents.Excel.FormulaUtilities.Tokens.TblToken)
			{
				// lPosInCtlStm (4 bytes)
				// cbBufInCtlStm (4 bytes)
				ftpictfmt.lPosInCtlStm = recordStream.ReadUInt32();
				if (owner.PictFlags.FPrstm)
					ftpictfmt.cbBufInCtlStm = recordStream.ReadUInt32();
			}

			// A key structure follows only for control pictures (FCtl set).
			if (owner.PictFlags.FCtl)
			{
				ftpictfmt.key = LoadPictFmlaKey(loadManager);
			}

			return ftpictfmt;
		}

		#endregion // FtPictFmla Load/Save

		#region FtPioGrbit Load/Save

		/// <summary>
		/// The flags come from one 16-bit word. The object is built with true here, unlike the
		/// false default LoadObj uses when this subrecord is missing.
		/// </summary>
		public static FtPioGrbit LoadFtPioGrbit(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftPioGrbit))
				return null;
			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;
			FtPioGrbit ftpiobit = new FtPioGrbit(true);
			ushort cb = recordStream.ReadUInt16();
			ftpiobit.data = recordStream.ReadUInt16();
			return ftpiobit;
		}

		/// <summary>
		/// 2 bytes: the single flags word.
		/// </summary>
		public static void Save(this FtPioGrbit data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftPioGrbit);
			recordStream.Write((ushort)2);
			recordStream.Write(data.data);
		}

		#endregion // FtPioGrbit Load/Save

		#region FtRbo Load/Save

		/// <summary>
		/// 6-byte body: a 32-bit value then a 16-bit value, both kept only so Save can write them
		/// back.
		/// </summary>
		public static FtRbo LoadFtRbo(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftRbo))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtRbo ftrbo = new FtRbo();

			ushort cb = recordStream.ReadUInt16();

			ftrbo.unused1 = recordStream.ReadUInt32();
			ftrbo.unused2 = recordStream.ReadUInt16();

			return ftrbo;
		}

		/// <summary>
		/// 6 = 4 + 2.
		/// </summary>
		public static void Save(this FtRbo data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftRbo);
			recordStream.Write((ushort)6);

			recordStream.Write(data.unused1);
			recordStream.Write(data.unused2);
		}

		#endregion // FtRbo Load/Save

		#region FtRboData Load/Save

		/// <summary>
		/// idRadNext is the id of the next option button in the group, read as a raw 16-bit value.
		/// Any nonzero fFirstBtn word is loaded as true.
		/// </summary>
		public static FtRboData LoadFtRboData(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftRboData))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtRboData ftrbodata = new FtRboData();

			ushort cb = recordStream.ReadUInt16();
			ftrbodata.idRadNext = recordStream.ReadUInt16();

			ushort fFirstBtn = recordStream.ReadUInt16();
			ftrbodata.fFirstBtn = fFirstBtn != 0;

			return ftrbodata;
		}

		/// <summary>
		/// idRadNext is recomputed from the linked shape before writing, and the object field is
		/// overwritten in the process.
		/// </summary>
		public static void Save(this FtRboData data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			// The next button's current ftCmo id is used only when the shape is still on a
			// worksheet. Otherwise 0 is written, so a detached or missing link does not leave a
			// stale id behind.
			if (data.idRadNextShape != null && data.idRadNextShape.Worksheet != null)
			{
				data.idRadNext = data.idRadNextShape.Obj.Cmo.Id;
			}
			else
			{
				data.idRadNext = 0;
			}

			recordStream.Write((ushort)OBJRecordType.ftRboData);
			recordStream.Write((ushort)4);

			recordStream.Write(data.idRadNext);
			recordStream.Write((ushort)(data.fFirstBtn == false ? 0 : 1));

		}

		#endregion // FtRboData Load/Save

		#region FtSbs Load/Save

		/// <summary>
		/// 20-byte body: one 32-bit value, then eight 16-bit words for value, range, increments,
		/// orientation, width and flags.
		/// </summary>
		public static FtSbs LoadFtSbs(WorkbookLoadManagerExcel2003 loadManager)
		{
			if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftSbs))
				return null;

			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			FtSbs ftsbs = new FtSbs();

			ushort cb = recordStream.ReadUInt16();
			ftsbs.unused1 = recordStream.ReadUInt32();
			ftsbs.iVal = recordStream.ReadUInt16();
			ftsbs.iMin = recordStream.ReadUInt16();
			ftsbs.iMax = recordStream.ReadUInt16();
			ftsbs.dInc = recordStream.ReadUInt16();
			ftsbs.dPage = recordStream.ReadUInt16();
			ftsbs.fHoriz = recordStream.ReadUInt16();
			ftsbs.dxScroll = recordStream.ReadUInt16();
			ftsbs.flags = recordStream.ReadUInt16();

			return ftsbs;
		}

		/// <summary>
		/// 20 = 4 + 8 × 2.
		/// </summary>
		public static void Save(this FtSbs data, WorkbookSaveManagerExcel2003 saveManager)
		{
			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			recordStream.Write((ushort)OBJRecordType.ftSbs);
			recordStream.Write((ushort)20);

			recordStream.Write(data.unused1);
			recordStream.Write(data.iVal);
			recordStream.Write(data.iMin);
			recordStream.Write(data.iMax);
			recordStream.Write(data.dInc);
			recordStream.Write(data.dPage);
			recordStream.Write(data.fHoriz);
			recordStream.Write(data.dxScroll);
			recordStream.Write(data.flags);
		}

		#endregion // FtSbs Load/Save

		#region Load/Save

		/// <summary>
		/// Reads the parsed formula inside an ObjFmla: a 16-bit word holding the token length, 4
		/// bytes kept as unused, then that many token bytes.
		/// </summary>
		public static ObjectParsedFormula LoadObjectParsedFormula(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			ObjectParsedFormula fmla = new ObjectParsedFormula();

			ushort cce = recordStream.ReadUInt16();

			// The token byte count is taken from cce after masking off its high bits.
			ushort cbFmla = (ushort)(cce & 0xEFFF);
			byte fShrFmla = (byte)(cce & 0x8000); // fShrFmla flag; If the flag 0x8000 is set, the formula is shared and MUST NOT<8>

			// These 4 bytes come between cce and the tokens, which is why the save side patches
			// the length 6 bytes before the tokens.
			fmla.unused = recordStream.ReadUInt32();
			fmla.rgce = LoadRgce(loadManager, cbFmla);

			return fmla;
		}

		/// <summary>
		/// When rgce is null nothing is written. The enclosing ObjFmla then gets a cb that covers
		/// only its padding.
		/// </summary>
		public static void Save(this ObjectParsedFormula fmla, WorkbookSaveManagerExcel2003 saveManager)
		{
			if (fmla.rgce == null)
				return;

			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			// Placeholder for cce, patched once the token length is known.
			recordStream.Write((ushort)0);
			recordStream.Write(fmla.unused);

			// Save length of rgce
			long positionPre = recordStream.Position;
			Save(fmla.rgce, saveManager);

			//update length of rgce
			long positionPost = recordStream.Position;
			ushort length = (ushort)(positionPost - positionPre);
			// The placeholder sits 2 + 4 = 6 bytes before the tokens. If rgce writes 7 bytes
			// starting at P, then 7 is written at P - 6 and the stream returns to P + 7.
			recordStream.Position = positionPre - 6;
			recordStream.Write(length);
			recordStream.Position = positionPost;
		}

		/// <summary>
		/// Reads a length-prefixed formula block and always finishes exactly cb bytes after the
		/// prefix, whatever the parsed content used.
		/// </summary>
		public static ObjFmla LoadObjFmla(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			ObjFmla objFmla = new ObjFmla();

			// The number of bytes of the fmla structure; MUST be zero, or greater than 0.
			ushort cb = recordStream.ReadUInt16(); //2bytes

			long readStart = recordStream.Position;

			Formula formula;
			// A zero cb means an empty block: no formula is parsed, and the object keeps a null
			// fmla.
			if (cb > 0)
			{
				objFmla.fmla = LoadObjectParsedFormula(loadManager);

				// checking if embedInfo exists
				formula = objFmla.GetFormula();
				// A leading TblToken means an embedded-object info block follows the formula
				// inside the same cb bytes.
				if (formula != null && formula.PostfixTokenList.Length >= 1 && formula.PostfixTokenList[0] is Infragistics.Documents.Excel.FormulaUtilities.Tokens.TblToken)
				{
					objFmla.embedInfo = LoadPictFmlaEmbedInfo(loadManager);
				}
			}

			// Skips the padding after the parsed content. For cb 12 with 11 bytes consumed, 1 byte
			// is skipped.
			int nextBytes = cb - (int)(recordStream.Position - readStart);
			recordStream.ReadBytes(nextBytes);

			return objFmla;
		}

		/// <summary>
		/// Writes a cb placeholder, the parsed formula, any embed info, and zero padding to a
		/// multiple of 4, then patches cb with the padded length.
		/// </summary>
		public static void Save(this ObjFmla fmla, WorkbookSaveManagerExcel2003 saveManager)
		{
			Formula formula = fmla.GetFormula();
			bool presenceOfEmbedInfo = formula != null && formula.PostfixTokenList.Length >= 1 && formula.PostfixTokenList[0] is Infragistics.Documents.Excel.FormulaUtilities.Tokens.TblToken;

			// When the formula needs embed info that is missing, nothing is written, not even cb.
			if ( presenceOfEmbedInfo && fmla.embedInfo == null)
				return;

			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			// write empty cb
			recordStream.Write((ushort)0);

			// A null inner formula leaves only cb = 0, which LoadObjFmla reads as an empty block.
			if (fmla.fmla == null)
				return;

			// save fmla value
			long positionFmla = recordStream.Position;
			Save(fmla.fmla, saveManager);

			// write additional data if it is needed
			if (presenceOfEmbedInfo)
			{
				Save(fmla.embedInfo, recordStream);
			}

			long positionNext = recordStream.Position;
			long byteLength = positionNext - positionFmla;

			// write padding bytes to make byteLength
			if (byteLength % 4 != 0)
			{
				// Rounds the body up to a multiple of 4. For byteLength 11, 4 - 11 % 4 = 1 zero
				// byte is added, making 12.
				int paddingBytes = (int)(4 - byteLength % 4);
				recordStream.Write(new byte[paddingBytes]);
				byteLength += paddingBytes;
			}

			// After the 2-byte cb is rewritten, the stream sits at positionFmla. Seeking
			// byteLength forward returns it to the end of the padded body.
			recordStream.Position = positionFmla - 2;
			recordStream.Write((ushort)byteLength);
			recordStream.Seek(byteLength, SeekOrigin.Current);
		}

		/// <summary>
		/// The ft identifier depends on the owner type: ftLbl for checkbox and option button, ftSbl
		/// for list, combo, spinner and scroll bar. Other types write nothing.
		/// </summary>
		public static void Save(this ObjLinkFmla link, WorkbookSaveManagerExcel2003 saveManager, Obj owner)
		{
			if (link.fmla == null)
				return;

			ObjectType type = owner.Cmo.Ot;
			ushort ft;

			// Must match TryLoadObjLinkFmla. A type that writes a link here but is not read there
			// would leave the loader out of step.
			switch (type)
			{
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					ft = (ushort)OBJRecordType.ftLbl;
					break;

				case ObjectType.EditBox:
				case ObjectType.GroupBox:
					return;

				case ObjectType.ListBox:
				case ObjectType.ComboBox:
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
					ft = (ushort)OBJRecordType.ftSbl;
					break;

				default:
					return;
			}

			saveManager.CurrentRecordStream.Write(ft);

			Save(link.fmla, saveManager);
		}
		/// <summary>
		/// Returns null without checking the stream for types that have no link formula. For other
		/// types it returns null when the expected ft identifier is not next.
		/// </summary>
		public static ObjLinkFmla TryLoadObjLinkFmla(WorkbookLoadManagerExcel2003 loadManager, Obj owner)
		{
			ObjectType type = owner.Cmo.Ot;
			switch (type)
			{
				case ObjectType.CheckBox:
				case ObjectType.OptionButton:
					if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftLbl, false))
						return null;
					break;
				case ObjectType.EditBox:
				case ObjectType.GroupBox:
					return null;
				case ObjectType.ListBox:
				case ObjectType.ComboBox:
				case ObjectType.Spinner:
				case ObjectType.Scrollbar:
					if (false == ObjUtilities.ReadAndVerifyFt(loadManager, OBJRecordType.ftSbl, false))
						return null;
					break;
				default:
					return null;
			}

			ObjLinkFmla ftlbl = new ObjLinkFmla();

			ftlbl.fmla = LoadObjFmla(loadManager);

			return ftlbl;
		}
		/// <summary>
		/// Reads a 32-bit key length, that many key bytes, then the linked-cell and list-fill-range
		/// formula blocks, in that order.
		/// </summary>
		public static PictFmlaKey LoadPictFmlaKey(WorkbookLoadManagerExcel2003 loadManager)
		{
			PictFmlaKey key = new PictFmlaKey();

			// cbKey(4bytes), KeyBuf(variable)
			uint cbKey = loadManager.CurrentRecordStream.ReadUInt32();
			long remaining = loadManager.CurrentRecordStream.Length - loadManager.CurrentRecordStream.Position;
			// Guards against a key length larger than the bytes left in the record, which would
			// otherwise run past its end.
			if (cbKey > remaining)
				throw new InvalidDataException("The PictFmlaKey key buffer length exceeds the remaining record data.");
			key.keyBuf = loadManager.CurrentRecordStream.ReadBytes((int)cbKey);

			// fmlaLinkedCell(variable)
			key.fmlaLinkedCell = LoadObjFmla(loadManager);

			// fmlaListFillRange(variable)
			key.fmlaListFillRange = LoadObjFmla(loadManager);

			return key;
		}

		/// <summary>
		/// If either formula is missing, the key is left out entirely, so the stream holds no
		/// partial key.
		/// </summary>
		public static void Save(this PictFmlaKey key, WorkbookSaveManagerExcel2003 saveManager)
		{
			if (key.fmlaLinkedCell == null)
				return;
			if (key.fmlaListFillRange == null)
				return;

			Biff8RecordStream recordStream = saveManager.CurrentRecordStream;

			// cbKey(4bytes), KeyBuf(variable)
			recordStream.Write((uint)key.keyBuf.Length);
			recordStream.Write(key.keyBuf);

			// fmlaLinkedCell(variable)
			Save(key.fmlaLinkedCell, saveManager);

			// fmlaListFillRange(variable)
			Save(key.fmlaListFillRange, saveManager);
		}

		/// <summary>
		/// The formula parser receives the raw token bytes as a defined-name formula, and the
		/// parsed Formula is stored in rgce.
		/// </summary>
		public static Rgce LoadRgce(WorkbookLoadManagerExcel2003 loadManager, ushort length)
		{
			Rgce rgce = new Rgce();

			int localVar = 0;
			byte[] fmla = loadManager.CurrentRecordStream.ReadBytes(length);
			rgce.formula = loadManager.LoadFormula(FormulaType.DefinedName, length, ref fmla, ref localVar);

			return rgce;
		}

		/// <summary>
		/// With no parsed formula nothing is written, so the enclosing ObjectParsedFormula
		/// back-patches a length of 0.
		/// </summary>
		public static void Save(this Rgce rgce, WorkbookSaveManagerExcel2003 saveManager)
		{
			if (rgce.formula == null)
				return;

			saveManager.SaveFormula(rgce.formula, false, false, true);
		}

		/// <summary>
		/// Reads combo drop-down data: a flags word whose low 2 bits give wStyle, a line count, a
		/// minimum width, and a string padded to an even byte count.
		/// </summary>
		public static LbsDropData LoadLbsDropData(WorkbookLoadManagerExcel2003 loadManager)
		{
			Biff8RecordStream recordStream = loadManager.CurrentRecordStream;

			LbsDropData drop = new LbsDropData();
			ushort flags = recordStream.ReadUInt16();

			drop.wStyle = (byte)(flags & 0x3);
			drop.cLine = recordStream.ReadUInt16();
			drop.dxMin = recordStream.ReadUInt16();

			long strPosition = recordStream.Position;
			drop.str = recordStream.ReadXLUnicodeString();
			long posStr = recordStream.Position - strPosition;
			// When the string took an odd number of bytes, one padding byte follows. A 7-byte
			// string is followed by 1 byte, reaching 8.
			if (posStr % 2 == 1)
				recordStream.ReadByte();	// rgb

			return drop;
		}

		/// <summary>
		/// The flags word holds only wStyle, so any other bits read at load time are written as
		/// zero.
		/// </summary>
		public static void Save(this LbsDropData data, Biff8RecordStream stream)
		{
			ushort flags = 0;
			flags = (ushort)(flags | data.wStyle);
			stream.Write(flags);
			stream.Write(data.cLine);
			stream.Write(data.dxMin);
			long strPosition = stream.Position;
			stream.WriteXLUnicodeString(data.str);
			long posStr = stream.Position - strPosition;
			// Same even-length rule as the loader: a zero byte follows an odd-length string.
			if (posStr % 2 == 1)
				stream.WriteByte(0);	// rgb: as a padding
		}

		/// <summary>
		/// Three single bytes lead the block: a marker, the class-name length in characters, and an
		/// unused byte. The class name then follows with no count of its own.
		/// </summary>
		public static PictFmlaEmbedInfo LoadPictFmlaEmbedInfo(WorkbookLoadManagerExcel2003 loadManager)
		{
			PictFmlaEmbedInfo info = new PictFmlaEmbedInfo();

			byte ftNts = loadManager.CurrentRecordStream.ReadByte();		// (set as 3 as a fixed value ?)!
			byte cb = loadManager.CurrentRecordStream.ReadByte();		// length of strName
			byte unused = loadManager.CurrentRecordStream.ReadByte();
			if (cb != 0)
			{
				info.strClass = loadManager.CurrentRecordStream.ReadXLUnicodeStringNoCch(cb);
			}

			return info;
		}

		/// <summary>
		/// Writes the same 3-byte header as the loader reads, with the marker fixed at 3, then the
		/// class name without a count.
		/// </summary>
		public static void Save(this PictFmlaEmbedInfo info, Biff8RecordStream stream)
		{
			byte cb = 0; // length of strName
			if (info.strClass != null)
			{
				// The length is cast to byte, so only names of up to 255 characters keep a length
				// that matches the text written after it.
				cb = (byte)info.strClass.Length;
			}
			stream.WriteByte(3);
			stream.WriteByte(cb);
			stream.WriteByte(0);	// unused
			stream.WriteXLUnicodeStringNoCch(info.strClass);
		}

		#endregion // Load/Save
	}
}
