/*
 * Holds one drawing property table as a list of typed values, each flagged as complex or as a
 * picture (blip) reference. Load reads Instance fixed six-byte entries, sorts them, and then reads
 * the payloads of the complex entries in the sorted order. Save writes every entry first and then
 * the complex payloads in list order, so a loaded table is written back sorted. The saving
 * constructor derives RecordLength from the same layout. Derived tables call base.Load first and
 * then read Properties. The constants give bit positions inside flag-set property values.
 */
using System;
using System.Collections.Generic;
using System.Text;

using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	internal abstract class PropertyTableBase : EscherRecordBase
	{
		#region Members

		#region Fields

		/// <summary>
		/// Null until Load runs or the saving constructor supplies a list. The list is shared with
		/// whoever supplied it, and Load replaces it with a new list.
		/// </summary>
		private List<PropertyTableBase_PropertyValue> properties;

		#endregion Fields

		#region Constants

		#region FillStyleProperties

			#region OPT Bit Definitions
		/// <summary>
		/// Each fUsef bit sits 16 positions above the flag it governs, for example fUsefFilled 20
		/// and fFilled 4. A flag counts only when its fUsef bit is set.
		/// </summary>
		public const int FillStyleProp_fUsefRecolorFillAsPicture = 22;
		public const int FillStyleProp_fUsefUseShapeAnchor = 21;
		public const int FillStyleProp_fUsefFilled = 20;
		public const int FillStyleProp_fUsefHitTestFill = 19;
		public const int FillStyleProp_fUsefillShape = 18;
		public const int FillStyleProp_fUsefillUseRect = 17;
		public const int FillStyleProp_fUsefNoFillHitTest = 16;
		public const int FillStyleProp_fRecolorFillAsPicture = 6;
		public const int FillStyleProp_fUseShapeAnchor = 5;
		public const int FillStyleProp_fFilled = 4;
		public const int FillStyleProp_fHitTestFill = 3;
		public const int FillStyleProp_fillShape = 2;
		public const int FillStyleProp_fillUseRect = 1;
		public const int FillStyleProp_fNoFillHitTest = 0;
			#endregion OPT Bit Definitions

		#endregion FillStyleProperties

		#region GroupShapeProperties

		#region OPT Bit Definitions
		/// <summary>
		/// Group shape flags use all 32 bits, with fUsef bits 16 to 31 governing flags 0 to 15.
		/// </summary>
		public const int GroupShapeProp_fUsefLayoutInCell = 31;
		public const int GroupShapeProp_fUsefIsBullet = 30;
		public const int GroupShapeProp_fUsefStandardHR = 29;
		public const int GroupShapeProp_fUsefNoshadeHR = 28;
		public const int GroupShapeProp_fUsefHorizRule = 27;
		public const int GroupShapeProp_fUsefUserDrawn = 26;
		public const int GroupShapeProp_fUsefAllowOverlap = 25;
		public const int GroupShapeProp_fUsefReallyHidden = 24;
		public const int GroupShapeProp_fUsefScriptAnchor = 23;
		public const int GroupShapeProp_fUsefEditedWrap = 22;
		public const int GroupShapeProp_fUsefBehindDocument = 21;
		public const int GroupShapeProp_fUsefOnDblClickNotify = 20;
		public const int GroupShapeProp_fUsefIsButton = 19;
		public const int GroupShapeProp_fUsefOneD = 18;
		public const int GroupShapeProp_fUsefHidden = 17;
		public const int GroupShapeProp_fUsefPrint = 16;
		public const int GroupShapeProp_fLayoutInCell = 15;
		public const int GroupShapeProp_fIsBullet = 14;
		public const int GroupShapeProp_fStandardHR = 13;
		public const int GroupShapeProp_fNoshadeHR = 12;
		public const int GroupShapeProp_fHorizRule = 11;
		public const int GroupShapeProp_fUserDrawn = 10;
		public const int GroupShapeProp_fAllowOverlap = 9;
		public const int GroupShapeProp_fReallyHidden = 8;
		public const int GroupShapeProp_fScriptAnchor = 7;
		public const int GroupShapeProp_fEditedWrap = 6;
		public const int GroupShapeProp_fBehindDocument = 5;
		public const int GroupShapeProp_fOnDblClickNotify = 4;
		public const int GroupShapeProp_fIsButton = 3;
		public const int GroupShapeProp_fOneD = 2;
		public const int GroupShapeProp_fHidden = 1;
		public const int GroupShapeProp_fPrint = 0;
		#endregion OPT Bit Definitions

		#endregion GroupShapeProperties

		#region LineStyleProperties

		#region OPT Bit Definitions
		/// <summary>
		/// Line style flags follow the same scheme, for example fUsefLine 19 and fLine 3, which
		/// PropertyTable1 reads for outlines.
		/// </summary>
		public const int LineStyleProp_fUsefLineOpaqueBackColor = 25;
		public const int LineStyleProp_fUsefInsetPen = 22;
		public const int LineStyleProp_fUsefInsetPenOK = 21;
		public const int LineStyleProp_fUsefArrowheadsOK = 20;
		public const int LineStyleProp_fUsefLine = 19;
		public const int LineStyleProp_fUsefHitTestLine = 18;
		public const int LineStyleProp_fUsefLineFillShape = 17;
		public const int LineStyleProp_fUsefNoLineDrawDash = 16;
		public const int LineStyleProp_fLineOpaqueBackColor = 9;
		public const int LineStyleProp_fInsetPen = 6;
		public const int LineStyleProp_fInsetPenOK = 5;
		public const int LineStyleProp_fArrowheadsOK = 4;
		public const int LineStyleProp_fLine = 3;
		public const int LineStyleProp_fHitTestLine = 2;
		public const int LineStyleProp_fLineFillShape = 1;
		public const int LineStyleProp_fNoLineDrawDash = 0;
		#endregion OPT Bit Definitions

		#endregion LineStyleProperties

		#region ProtectionProperties

		#region OPT Bit Definitions
		/// <summary>
		/// Protection flags: fUsef bits 16 to 25 govern flags 0 to 9.
		/// </summary>
		public const int ProtectionProp_fUsefLockAgainstUngrouping = 25;
		public const int ProtectionProp_fUsefLockRotation = 24;
		public const int ProtectionProp_fUsefLockAspectRatio = 23;
		public const int ProtectionProp_fUsefLockPosition = 22;
		public const int ProtectionProp_fUsefLockAgainstSelect = 21;
		public const int ProtectionProp_fUsefLockCropping = 20;
		public const int ProtectionProp_fUsefLockVertices = 19;
		public const int ProtectionProp_fUsefLockText = 18;
		public const int ProtectionProp_fUsefLockAdjustHandles = 17;
		public const int ProtectionProp_fUsefLockAgainstGrouping = 16;
		public const int ProtectionProp_fLockAgainstUngrouping = 9;
		public const int ProtectionProp_fLockRotation = 8;
		public const int ProtectionProp_fLockAspectRatio = 7;
		public const int ProtectionProp_fLockPosition = 6;
		public const int ProtectionProp_fLockAgainstSelect = 5;
		public const int ProtectionProp_fLockCropping = 4;
		public const int ProtectionProp_fLockVertices = 3;
		public const int ProtectionProp_fLockText = 2;
		public const int ProtectionProp_fLockAdjustHandles = 1;
		public const int ProtectionProp_fLockAgainstGrouping = 0;
		#endregion OPT Bit Definitions

		#endregion ProtectionProperties

		#region ShapeProperties

		#region OPT Bit Definitions
		/// <summary>
		/// Shape flags: fUsef bits 16 to 25 govern flags 0 to 9.
		/// </summary>
		public const int ShapeProp_fUsefPolicyLabel = 25;
		public const int ShapeProp_fUsefPolicyBarcode = 24;
		public const int ShapeProp_fUsefFlipHOverride = 23;
		public const int ShapeProp_fUsefFlipVOverride = 22;
		public const int ShapeProp_fUsefOleIcon = 21;
		public const int ShapeProp_fUsefPreferRelativeResize = 20;
		public const int ShapeProp_fUsefLockShapeType = 19;
		public const int ShapeProp_fUsefInitiator = 18;
		public const int ShapeProp_fUsefDeleteAttachedObject = 17;
		public const int ShapeProp_fUsefBackground = 16;
		public const int ShapeProp_fPolicyLabel = 9;
		public const int ShapeProp_fPolicyBarcode = 8;
		public const int ShapeProp_fFlipHOverride = 7;
		public const int ShapeProp_fFlipVOverride = 6;
		public const int ShapeProp_fOleIcon = 5;
		public const int ShapeProp_fPreferRelativeResize = 4;
		public const int ShapeProp_fLockShapeType = 3;
		public const int ShapeProp_fInitiator = 2;
		public const int ShapeProp_fDeleteAttachedObject = 1;
		public const int ShapeProp_fBackground = 0;
		#endregion OPT Bit Definitions

		#endregion ShapeProperties

		#region TextboxProperties

		#region OPT Bit Definitions
		/// <summary>
		/// Text box flags: fUsef bits 16 to 20 govern flags 0 to 4.
		/// </summary>
		public const int TextProp_fUsefSelectText = 20;
		public const int TextProp_fUsefAutoTextMargin = 19;
		public const int TextProp_fUsefRotateText = 18;
		public const int TextProp_fUsefFitShapeToText = 17;
		public const int TextProp_fUsefFitTextToShape = 16;
		public const int TextProp_fSelectText = 4;
		public const int TextProp_fAutoTextMargin = 3;
		public const int TextProp_fRotateText = 2;
		public const int TextProp_fFitShapeToText = 1;
		public const int TextProp_fFitTextToShape = 0;
		#endregion OPT Bit Definitions

		#endregion TextboxProperties

		#endregion Constants

		#endregion Members

		#region Ctor

		/// <summary>
		/// Constructor for loading.
		/// </summary>
		/// <param name="version">The version of the record.</param>
		/// <param name="instance">The instance of the record.</param>
		/// <param name="recordLength">The length of data in the record.</param>
		public PropertyTableBase(byte version, ushort instance, uint recordLength)
			: base(version, instance, recordLength)
		{
		}

		/// <summary>
		/// Constructor for saving.
		/// </summary>
		public PropertyTableBase(List<PropertyTableBase_PropertyValue> properties)
			: this(3, (ushort)properties.Count, 0)
		{
			// The record header is built with version 3 and Instance set to the entry count, which
			// Load later uses as its loop bound.
			this.properties = properties;
			uint recordLength = 0;

			foreach (PropertyTableBase_PropertyValue propertyTableBase_PropertyValue in this.properties)
			{
				// Each entry takes six bytes: a two-byte tuple and a four-byte value. For example,
				// two simple entries plus one complex entry with a 10-byte payload give 6 * 3 + 10
				// = 28.
				recordLength += 6;

				if (propertyTableBase_PropertyValue.IsComplex)
				{
					// Complex values must already be BinaryData here, otherwise the cast throws.
					recordLength += (uint)((BinaryData)propertyTableBase_PropertyValue.Value).Buffer.Length;
				}
			}

			this.RecordLength = recordLength;
		}

		#endregion Ctor

		#region Properties

		/// <summary>
		/// For an instance made with the loading constructor this is null until Load has run.
		/// </summary>
		protected List<PropertyTableBase_PropertyValue> Properties
		{
			get
			{
				return properties;
			}
		}

		#endregion Properties

		#region Methods

		#region Overrides

		#region Load

		/// <summary>
		/// Two passes over the record body. The first reads every fixed entry, the second reads
		/// complex payloads, which follow all the entries in the stream.
		/// </summary>
		public override void Load(WorkbookLoadManagerExcel2003 loadManager)
		{
			WorksheetShape shape = loadManager.ContextStack.Get<WorksheetShape>();

			properties = new List<PropertyTableBase_PropertyValue>();
			bool imageIsSet = false;

			// Instance holds the number of entries, not an index.
			for (int i = 0; i < this.Instance; i++)
			{
				ushort propertyTuple = loadManager.CurrentRecordStream.ReadUInt16();
				uint propertyValue = loadManager.CurrentRecordStream.ReadUInt32();

				// Low 14 bits give the type, bit 15 marks complex, and bit 14 marks a blip id only
				// on simple entries. For example, 0xC145 gives type 0x0145, complex, not blip.
				// 0x4104 gives type 0x0104, simple, blip.
				PropertyType propertyType = (PropertyType)(ushort)(propertyTuple & 0x3FFF);
				bool isComplex = (propertyTuple & 0x8000) == 0x8000;
				// Only if the value is not complex have we to assume that it's a Blip Id value.
				bool isBlipId = !isComplex && ((propertyTuple & 0x4000) == 0x4000);

				PropertyTableBase_PropertyValue propertyTableBase_PropertyValue =
					new PropertyTableBase_PropertyValue(propertyType, propertyValue, isComplex, isBlipId);

				// If the property is a Blip id then the property value specifies the index of the image in the Picture stream.
				if (isBlipId)
				{
					// A blip value is a 1-based index into the images already loaded. The image is
					// assigned only when the shape implements IWorksheetImage.
					if (shape != null)
					{
						imageIsSet = true;

						// Check if the shape support Image and if it does set it.
						IWorksheetImage worksheetImage = shape as IWorksheetImage;
						// Values of 0 or above the image count are ignored, so the index
						// conversion below can't go out of range.
						if (worksheetImage != null && propertyValue >= 1 && propertyValue <= loadManager.Images.Count)
							worksheetImage.Image = loadManager.Images[(int)propertyValue - 1].Image;
					}
				}

				properties.Add(propertyTableBase_PropertyValue);
			}
			
			// Sorting needs the value type to be comparable, otherwise List.Sort throws
			// InvalidOperationException. Because payloads are read in list order, this sort sets
			// which entry each block of payload bytes is given to.
			this.properties.Sort();

			#region Loading complex properties
			foreach (PropertyTableBase_PropertyValue propertyTableBase_PropertyValue in this.properties)
			{
				if (propertyTableBase_PropertyValue.IsComplex)
				{
					// For a complex entry the stored value is the payload length, not data.
					int bufferSize = (int)(uint)propertyTableBase_PropertyValue.Value;

					// A zero length consumes no bytes but still yields a BinaryData, so later code
					// can cast Value the same way for every complex entry.
					if (bufferSize == 0)
					{
						// In this case our constructor wants a byte array instead of an uint for the value, so replace.
						propertyTableBase_PropertyValue.Value = new BinaryData(new byte[0]);
					}
					else
					{
						if (propertyTableBase_PropertyValue.IsIMsoArray)
						{
							// A payload shorter than the six-byte array header is kept as raw
							// bytes.
							if (bufferSize < 6)
							{
								propertyTableBase_PropertyValue.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(bufferSize));
							}
							else
							{
								byte[] imsoArray = loadManager.CurrentRecordStream.ReadBytes(6);

								ushort numberOfElements = BitConverter.ToUInt16(imsoArray, 0);
								ushort numberOfAllocatedElements = BitConverter.ToUInt16(imsoArray, 2);
								ushort elementSize = BitConverter.ToUInt16(imsoArray, 4);

								ushort actualElementSize;
								// An element size of 0xFFF0 is read as four bytes. Any other value
								// is used unchanged.
								switch (elementSize)
								{
									case 0xFFF0:
										actualElementSize = 4;
										break;
									default:
										actualElementSize = elementSize;
										break;
								}

								// It seems that besides numberOfElements * elementSize is better to compare the theoretical size 
								// with the actual size of the whole array to make sure we load all the elements of the array.
								int elementsSize = numberOfElements * actualElementSize;
								// -6 is the length of our header with numberOfElements, size of the allocated for the array and the size of a single element.
								int arraySize = bufferSize - 6;

								// The larger of the two sizes is read. For example, length 26 with
								// 4 elements of size 0xFFF0 gives max(16, 20) = 20 bytes. Length
								// 16 with 5 elements of size 4 gives max(20, 10) = 20, which is
								// more than the stated length.
								int sizeToRead = Math.Max(elementsSize, arraySize);

								byte[] arrayData = loadManager.CurrentRecordStream.ReadBytes(sizeToRead);

								// The stored buffer keeps the six header bytes in front of the
								// element data, so saving writes the array back whole.
								byte[] bufferData = new byte[imsoArray.Length + arrayData.Length];

								Buffer.BlockCopy(imsoArray, 0, bufferData, 0, imsoArray.Length);
								Buffer.BlockCopy(arrayData, 0, bufferData, imsoArray.Length, arrayData.Length);

								propertyTableBase_PropertyValue.Value = new BinaryData(bufferData);
							}
						}
						else
							propertyTableBase_PropertyValue.Value = new BinaryData(loadManager.CurrentRecordStream.ReadBytes(bufferSize));
					}
				}
			}
			#endregion Loading complex properties
		}

		#endregion Load

		#region Save

		/// <summary>
		/// base.Save runs before any entry is written. The entries then follow in two runs that
		/// match the layout Load expects.
		/// </summary>
		public override void Save(WorkbookSaveManagerExcel2003 saveManager)
		{
			base.Save(saveManager);

			foreach (PropertyTableBase_PropertyValue propertyTableBase_PropertyValue in properties)
			{
				// Complex values save the length of the buffer, simple values save 
				// the value returned from the property.
				uint propertyValue = 0;

				// Clear what we got from the packet data.
				ushort propertyTuple = 0;

				// Set the property type.
				propertyTuple |= (ushort)propertyTableBase_PropertyValue.PropertyType;

				// Set whether it is complex.
				if (propertyTableBase_PropertyValue.IsComplex)
				{
					// Set property to complex.
					propertyTuple |= 0xC000;

					// Set the buffer length.
					BinaryData binaryData = propertyTableBase_PropertyValue.Value as BinaryData;
					// A complex entry whose value is not BinaryData is written with length 0, and
					// the second loop writes no payload for it.
					if (binaryData != null)
						propertyValue = (uint)binaryData.Buffer.Length;
				}
				else
				{
					// Simple entries must hold a uint, or the unboxing cast throws.
					propertyValue = (uint)propertyTableBase_PropertyValue.Value;
				}

				// Set whether it is a blip Id.
				if (propertyTableBase_PropertyValue.IsBlipId)
				{
					// For complex entries bit 14 is already set by 0xC000. Load ignores bit 14
					// when bit 15 is set, so these entries read back as complex and not as blips.
					propertyTuple |= 0x4000;
				}

				// Two bytes of tuple plus four of value, matching the six bytes per entry counted
				// in RecordLength.
				saveManager.CurrentRecordStream.Write(propertyTuple);
				saveManager.CurrentRecordStream.Write(propertyValue);
			}

			// Payloads follow every entry in the same list order, which is the order Load reads
			// them back.
			foreach (PropertyTableBase_PropertyValue propertyTableBase_PropertyValue in this.properties)
			{
				if (propertyTableBase_PropertyValue.IsComplex)
				{
					BinaryData binaryData = propertyTableBase_PropertyValue.Value as BinaryData;
					if (binaryData != null)
						saveManager.CurrentRecordStream.Write(binaryData.Buffer);
				}
			}
		}

		#endregion Save

		/// <summary>
		/// Returns a string representation of this object.
		/// </summary>
		public override string ToString()
		{
			// Debug text listing each entry's type and value.
			StringBuilder sb = new StringBuilder();

			sb.Append("------------------------------");
			sb.Append("\n");
			sb.Append(base.ToString());
			sb.Append("\n\n");

			if (this.properties != null)
			{
				for (int i = 0; i < this.properties.Count; i++)
				{
					sb.AppendFormat("Property {0}: {1}\n", i, this.properties[i].PropertyType);

					// For the name and description entries the payload is read as UTF-16 text,
					// leaving out its final two bytes.
					if (properties[i].PropertyType == PropertyType.BLIPName ||
						properties[i].PropertyType == PropertyType.GroupShapeName ||
						properties[i].PropertyType == PropertyType.GroupShapeDescription)
					{
						sb.AppendFormat("\tValue: {0}\n", Encoding.Unicode.GetString(((BinaryData)this.properties[i].Value).Buffer, 0, ((BinaryData)this.properties[i].Value).Buffer.Length - 2));
					}
					else if (this.properties[i].Value is byte[])
					{
						sb.AppendFormat("\tValue: {0}\n", BitConverter.ToString((byte[])this.properties[i].Value));
					}
					else
					{
						sb.AppendFormat("\tValue: {0}\n", this.properties[i].Value);
					}
				}
			}

			sb.Append("------------------------------");

			return sb.ToString();
		}

		#endregion Overrides

		#endregion Methods
	}
}
