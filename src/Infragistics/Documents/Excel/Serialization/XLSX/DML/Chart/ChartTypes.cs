/*
 * Models chart elements for the chart XML markup written with the "c" prefix, in two kinds of
 * classes. The single-value classes (CT_RotX, CT_Style, CT_TextLanguageID) have static Read and
 * Write methods. Read scans the current element's attributes for "val", and Write opens an element
 * and emits "val" without closing it. The container classes implement ISupportSetProperty:
 * SetProperty receives one child value tagged with an ElementPropertyIds value and stores it.
 * Single children are replaced on each call, while repeated children are appended to lists that
 * are created on the first append. CT_DLbls and CT_DLbl pass ids they do not handle to a group
 * object created on first use, and CT_PivotFmts converts implicitly to and from its list.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;                            // ISupportSetProperty 
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;               // XmlPartManagerBase

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_RotX

	// generated from complexType "CT_RotX"
	// does it have a version? no
	internal class CT_RotX
	{
		#region Member Variables

		/// <summary>
		/// Value Read reports when the element has no "val" attribute, so an absent attribute reads
		/// as 0 rather than failing.
		/// </summary>
		internal const sbyte DefaultVal = 0;

		/// <summary>
		/// Read and Write are static and take the value as a parameter, so they never read or
		/// change this field; it is only reached through Val.
		/// </summary>
		private sbyte valField;

		#endregion Member Variables

		#region Properties
		/// <summary>
		/// Plain holder for the rotation value; it does no range checking, so any sbyte from -128
		/// to 127 is accepted here.
		/// </summary>
		public sbyte Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}
		#endregion Properties

		// attributes
		#region Read method

		internal static void Read(XmlPartManagerBase partManager, out sbyte val)
		{
			// Set before the loop so the out parameter is assigned on every path, including an
			// element with no attributes at all.
			val = CT_RotX.DefaultVal;

			// Works on whatever element the read manager is currently on, so the caller must have
			// moved the reader onto the element before calling Read.
			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo name = attrVal.AttributeName;
				// Attributes are matched on the name GetStrictQualifiedName returns for this
				// document manager, not on the raw prefix text, and any name other than "val" is
				// skipped.
				switch (name.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Parsed with the invariant culture, so "-15" yields -15 on any machine. A
						// value such as "200" is outside the sbyte range and makes sbyte.Parse
						// throw an OverflowException, and non-numeric text throws a
						// FormatException; neither is caught here.
						val = sbyte.Parse(attrVal.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion Read method

		#region Write method

		/// <summary>
		/// Emits the element with its single attribute; it is the counterpart of Read, and a value
		/// written here reads back unchanged.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager,
			string elementName, sbyte val)
		{
			// Opens the element in the "c" prefix but never closes it, so the caller must write
			// any content and end the element after this returns.
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string value = null;
			string strictQualifiedName = null;
			strictQualifiedName = "val";
			// Invariant formatting keeps the written text culture-independent, so -15 is always
			// written as "-15" and Read can parse it back.
			value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			// The attribute is written even when the value equals DefaultVal, so a 0 appears
			// explicitly as val="0".
			partManager.XmlWriteManager.WriteAttribute(strictQualifiedName, value);
		}
		#endregion Write method

		#region ToString

		/// <summary>
		/// Returns a user-consumable string of information about the current instance.
		/// </summary>
		/// <returns>A user-consumable string of information about the current instance.</returns>
		public override string ToString()
		{
			// Reports the runtime type's short name, for example "CT_RotX", which makes instances
			// easy to tell apart in a debugger.
			Type genericType = this.GetType();
			return genericType != null ? genericType.Name : base.ToString();
		}
		#endregion // ToString
	}
	#endregion CT_RotX

	#region CT_View3D Class

	// generated from complexType "CT_View3D"
	// does it have a version? no
	internal class CT_View3D : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Every child starts as null and stays null until SetProperty or a setter supplies it, so
        /// code that reads this view must treat null as an element that was not present.
        /// </summary>
        private CT_RotX rotXField;
        private CT_HPercent hPercentField;
        private CT_RotY rotYField;
        private CT_DepthPercent depthPercentField;
        /// <summary>
        /// Stored as a CT_Boolean wrapper rather than a bool, so "absent" (null) stays distinct
        /// from an explicit false.
        /// </summary>
        private CT_Boolean rAngAxField;
        private CT_Perspective perspectiveField;
		/// <summary>
		/// Holds the extension children; it is replaced as a whole by SetProperty rather than
		/// appended to.
		/// </summary>
		private List<CT_Extension> extLstField;
		#endregion Member Variables

		#region Properties
        /// <summary>
        /// Rotation around the x axis, carried as the CT_RotX object whose static methods handle
        /// the "val" attribute.
        /// </summary>
        public CT_RotX RotX
        {
            get
            {
                return this.rotXField;
            }
            set
            {
                this.rotXField = value;
            }
        }

        public CT_HPercent HPercent
        {
            get
            {
                return this.hPercentField;
            }
            set
            {
                this.hPercentField = value;
            }
        }

        public CT_RotY RotY
        {
            get
            {
                return this.rotYField;
            }
            set
            {
                this.rotYField = value;
            }
        }

        public CT_DepthPercent DepthPercent
        {
            get
            {
                return this.depthPercentField;
            }
            set
            {
                this.depthPercentField = value;
            }
        }

        /// <summary>
        /// CT_Boolean RAngAx
        /// </summary>
        public CT_Boolean RAngAx
        {
            get
            {
                return this.rAngAxField;
            }
            set
            {
                this.rAngAxField = value;
            }
        }

        public CT_Perspective Perspective
        {
            get
            {
                return this.perspectiveField;
            }
            set
            {
                this.perspectiveField = value;
            }
        }

        /// <summary>
        /// CT_ExtensionList ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Dispatches one parsed child by id. Every id here replaces the earlier value, so a second
        /// RotX child overwrites the first. An id not listed falls through the switch and is
        /// ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.RotX:
                    // The "as" cast yields null when the value is of another type, so a mismatched
                    // value clears RotX instead of throwing.
                    this.RotX = value as CT_RotX;
                    break;
                case ElementPropertyIds.HPercent:
                    this.HPercent = value as CT_HPercent;
                    break;
                case ElementPropertyIds.RotY:
                    this.RotY = value as CT_RotY;
                    break;
                case ElementPropertyIds.DepthPercent:
                    this.DepthPercent = value as CT_DepthPercent;
                    break;
                case ElementPropertyIds.RAngAx:
                    this.RAngAx = value as CT_Boolean;
                    break;
                case ElementPropertyIds.Perspective:
                    this.Perspective = value as CT_Perspective;
                    break;
                case ElementPropertyIds.ExtLst:
                    // The value is cast to CT_ExtensionList but stored in a List<CT_Extension>
                    // property, so this line relies on CT_ExtensionList being assignable to that
                    // list type; a value of any other type stores null.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Uses the runtime type, so a derived class would report its own name, not
            // "CT_View3D".
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
	#endregion CT_View3D Class

    #region CT_PivotFmt Class

    // generated from complexType "CT_PivotFmt"
    // does it have a version? no
    internal class CT_PivotFmt : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Index child of a pivot format; it stays null until an Idx id arrives.
        /// </summary>
        private CT_UnsignedInt idxField;
        /// <summary>
        /// Shape properties of the pivot format, replaced whole on each SpPr id.
        /// </summary>
        private CT_ShapeProperties_DML spPrField;
        private CT_TextBody_DML txPrField;
        /// <summary>
        /// Uses the chart-specific marker type, and SetProperty casts to that same type, so a
        /// marker of another class would be stored as null.
        /// </summary>
        private CT_Marker_Chart markerField;
        /// <summary>
        /// A single data label object here, unlike CT_DLbls, which keeps a list of them.
        /// </summary>
        private CT_DLbl dLblField;
        private List<CT_Extension> extLstField;

        #endregion Member Variables

        #region Properties
        public CT_UnsignedInt Idx
        {
            get
            {
                return this.idxField;
            }
            set
            {
                this.idxField = value;
            }
        }

        public CT_ShapeProperties_DML SpPr
        {
            get
            {
                return this.spPrField;
            }
            set
            {
                this.spPrField = value;
            }
        }

        public CT_TextBody_DML TxPr
        {
            get
            {
                return this.txPrField;
            }
            set
            {
                this.txPrField = value;
            }
        }

        /// <summary>
        /// CT_Marker Marker
        /// </summary>
        public CT_Marker_Chart Marker
        {
            get
            {
                return this.markerField;
            }
            set
            {
                this.markerField = value;
            }
        }

        public CT_DLbl DLbl
        {
            get
            {
                return this.dLblField;
            }
            set
            {
                this.dLblField = value;
            }
        }

        /// <summary>
        /// CT_ExtensionList ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Same replace-on-set pattern as CT_View3D: one child per id, a later child overwrites an
        /// earlier one, and unknown ids are dropped silently.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;
                case ElementPropertyIds.SpPr:
                    this.SpPr = value as CT_ShapeProperties_DML;
                    break;
                case ElementPropertyIds.TxPr:
                    this.TxPr = value as CT_TextBody_DML;
                    break;
                case ElementPropertyIds.Marker:
                    {
                        // The braces only scope this case; the assignment behaves like the other
                        // single-valued cases.
                        this.Marker = value as CT_Marker_Chart;
                    }
                    break;
                case ElementPropertyIds.DLbl:
                    this.DLbl = value as CT_DLbl;
                    break;
                case ElementPropertyIds.ExtLst:
                    // Stores the extension list through the CT_ExtensionList cast, in the same way
                    // as CT_View3D does.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Prints the type name only, not the index or any other content, so two pivot formats
            // look the same in a debugger.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
    #endregion CT_PivotFmt Class

    #region CT_Chart Class

    // generated from complexType "CT_Chart"
    // does it have a version? no
    internal class CT_Chart : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Top-level chart content. All fields start as null, and only PivotFmts grows by
        /// appending; every other field holds the last value set.
        /// </summary>
        private CT_Title titleField;
        private CT_Boolean autoTitleDeletedField;
        /// <summary>
        /// Collects pivot formats one by one through SetProperty; it stays null when the chart has
        /// none.
        /// </summary>
        private List<CT_PivotFmt> pivotFmtsField;
        private CT_View3D view3DField;
        /// <summary>
        /// Floor, side wall and back wall all use CT_Surface, so only the id passed to SetProperty
        /// decides which of the three a surface lands in.
        /// </summary>
        private CT_Surface floorField;
        private CT_Surface sideWallField;
        private CT_Surface backWallField;
        private CT_PlotArea plotAreaField;
        private CT_Legend legendField;
        /// <summary>
        /// Kept as a nullable wrapper so a missing element can be told apart from an explicit
        /// false.
        /// </summary>
        private CT_Boolean plotVisOnlyField;
        /// <summary>
        /// Holds the blanks display setting as its own wrapper type, replaced whole on each
        /// DispBlanksAs id.
        /// </summary>
        private CT_DispBlanksAs dispBlanksAsField;
        private CT_Boolean showDLblsOverMaxField;
        private List<CT_Extension> extLstField;

        #endregion Member Variables

        #region Properties
        public CT_Title Title
        {
            get
            {
                return this.titleField;
            }
            set
            {
                this.titleField = value;
            }
        }

        /// <summary>
        /// boolean autoTitleDeleted
        /// </summary>
        public CT_Boolean AutoTitleDeleted
        {
            get
            {
                return this.autoTitleDeletedField;
            }
            set
            {
                this.autoTitleDeletedField = value;
            }
        }

        /// <summary>
        /// CT_PivotFormats_Chart PivotFmts
        /// </summary>
        public List<CT_PivotFmt> PivotFmts
        {
            // Unlike the other properties, this list is filled through repeated appends, so its
            // order follows the order of the SetProperty calls.
            get
            {
                return this.pivotFmtsField;
            }
            set
            {
                this.pivotFmtsField = value;
            }
        }

        public CT_View3D View3D
        {
            get
            {
                return this.view3DField;
            }
            set
            {
                this.view3DField = value;
            }
        }

        public CT_Surface Floor
        {
            get
            {
                return this.floorField;
            }
            set
            {
                this.floorField = value;
            }
        }

        /// <summary>
        /// CT_Surface SideWall
        /// </summary>
        public CT_Surface SideWall
        {
            get
            {
                return this.sideWallField;
            }
            set
            {
                this.sideWallField = value;
            }
        }

        public CT_Surface BackWall
        {
            get
            {
                return this.backWallField;
            }
            set
            {
                this.backWallField = value;
            }
        }

        public CT_PlotArea PlotArea
        {
            get
            {
                return this.plotAreaField;
            }
            set
            {
                this.plotAreaField = value;
            }
        }

        public CT_Legend Legend
        {
            get
            {
                return this.legendField;
            }
            set
            {
                this.legendField = value;
            }
        }

        /// <summary>
        /// CT_Boolean PlotVisOnly
        /// </summary>
        public CT_Boolean PlotVisOnly
        {
            get
            {
                return this.plotVisOnlyField;
            }
            set
            {
                this.plotVisOnlyField = value;
            }
        }

        public CT_DispBlanksAs DispBlanksAs
        {
            get
            {
                return this.dispBlanksAsField;
            }
            set
            {
                this.dispBlanksAsField = value;
            }
        }

        /// <summary>
        /// CT_Boolean ShowDLblsOverMax
        /// </summary>
        public CT_Boolean ShowDLblsOverMax
        {
            get
            {
                return this.showDLblsOverMaxField;
            }
            set
            {
                this.showDLblsOverMaxField = value;
            }
        }

        /// <summary>
        /// CT_ExtensionList ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        #endregion Properties

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Returns the type name, so a chart prints as "CT_Chart" whatever its contents.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Routes each child to its field. PivotFmts appends, and every other case replaces. Ids
        /// that are not listed are ignored without error.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Title:
                    this.Title = value as CT_Title;
                    break;
                case ElementPropertyIds.AutoTitleDeleted:
                    this.AutoTitleDeleted = value as CT_Boolean;
                    break;
                case ElementPropertyIds.PivotFmts:
                    {
                        // The list is created lazily, so a chart that never receives a PivotFmts
                        // id keeps a null list rather than an empty one.
                        if (this.PivotFmts == null)
                            this.PivotFmts = new List<CT_PivotFmt>();

                        // Appends even when the cast fails, so a value that is not a CT_PivotFmt
                        // adds a null entry. Three calls add three items in call order.
                        this.PivotFmts.Add(value as CT_PivotFmt);
                    }
                    break;
                case ElementPropertyIds.View3D:
                    this.View3D = value as CT_View3D;
                    break;
                case ElementPropertyIds.Floor:
                    // Floor, SideWall and BackWall receive the same kind of value; mixing up the
                    // ids here would put a surface in the wrong slot with no error.
                    this.Floor = value as CT_Surface;
                    break;
                case ElementPropertyIds.SideWall:
                    this.SideWall = value as CT_Surface;
                    break;
                case ElementPropertyIds.BackWall:
                    this.BackWall = value as CT_Surface;
                    break;
                case ElementPropertyIds.PlotArea:
                    this.PlotArea = value as CT_PlotArea;
                    break;
                case ElementPropertyIds.Legend:
                    this.Legend = value as CT_Legend;
                    break;
                case ElementPropertyIds.PlotVisOnly:
                    this.PlotVisOnly = value as CT_Boolean;
                    break;
                case ElementPropertyIds.DispBlanksAs:
                    this.DispBlanksAs = value as CT_DispBlanksAs;
                    break;
                case ElementPropertyIds.ShowDLblsOverMax:
                    this.ShowDLblsOverMax = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members
    }
	#endregion CT_Chart Class

    #region CT_Protection

    // generated from complexType "CT_Protection"
    // does it have a version? no
    internal class CT_Protection : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Five protection flags, each a CT_Boolean wrapper that is null when the flag's element
        /// was not present.
        /// </summary>
        private CT_Boolean chartObjectField;
        private CT_Boolean dataField;
        private CT_Boolean formattingField;
        private CT_Boolean selectionField;
        private CT_Boolean userInterfaceField;

        #endregion Member Variables

        #region Properties

        /// <summary>
        /// CT_Boolean chartObject
        /// </summary>
        public CT_Boolean ChartObject
        {
            get
            {
                return this.chartObjectField;
            }
            set
            {
                this.chartObjectField = value;
            }
        }

        /// <summary>
        /// CT_Boolean data
        /// </summary>
        public CT_Boolean Data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <summary>
        /// CT_Boolean formatting
        /// </summary>
        public CT_Boolean Formatting
        {
            get
            {
                return this.formattingField;
            }
            set
            {
                this.formattingField = value;
            }
        }

        /// <summary>
        /// CT_Boolean selection
        /// </summary>
        public CT_Boolean Selection
        {
            get
            {
                return this.selectionField;
            }
            set
            {
                this.selectionField = value;
            }
        }

        /// <summary>
        /// CT_Boolean userInterface
        /// </summary>
        public CT_Boolean UserInterface
        {
            get
            {
                return this.userInterfaceField;
            }
            set
            {
                this.userInterfaceField = value;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Every case is a plain replacement with an "as" cast, so a value of the wrong type clears
        /// the flag, and an unknown id changes nothing.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.ChartObject:
                    this.ChartObject = value as CT_Boolean;
                    break;
                case ElementPropertyIds.Data:
                    this.Data = value as CT_Boolean;
                    break;
                case ElementPropertyIds.Formatting:
                    this.Formatting = value as CT_Boolean;
                    break;
                case ElementPropertyIds.Selection:
                    this.Selection = value as CT_Boolean;
                    break;
                case ElementPropertyIds.UserInterface:
                    this.UserInterface = value as CT_Boolean;
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Returns "CT_Protection" or a derived type's name, never the flag values.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
    #endregion CT_Protection

    #region CT_PivotSource Class

    // generated from complexType "CT_PivotSource"
    // does it have a version? no
    internal class CT_PivotSource : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Plain string name; unlike the other members it is not wrapped in a CT_ type.
        /// </summary>
        private string nameField;
        /// <summary>
        /// Format id kept as a CT_UnsignedInt wrapper, null until set.
        /// </summary>
        private CT_UnsignedInt fmtIdField;
        private List<CT_Extension> extLstField;

        #endregion Member Variables

        #region Properties
        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        public CT_UnsignedInt FmtId
        {
            get
            {
                return this.fmtIdField;
            }
            set
            {
                this.fmtIdField = value;
            }
        }

        /// <summary>
        /// CT_ExtensionList ExtLst
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get
            {
                return this.extLstField;
            }
            set
            {
                this.extLstField = value;
            }
        }
        #endregion Properties

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Reports the runtime type name only.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
        #region ISupportSetProperty Members

        /// <summary>
        /// Implemented explicitly, so SetProperty can only be called through an ISupportSetProperty
        /// reference, not directly on a CT_PivotSource variable.
        /// </summary>
        void ISupportSetProperty.SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Name:
                    // A value that is not a string, such as a boxed number, becomes null through
                    // the "as" cast rather than being converted.
                    this.Name = value as string;
                    break;

                case ElementPropertyIds.FmtId:
                    this.FmtId = value as CT_UnsignedInt;
                    break;

                case ElementPropertyIds.ExtLst:
                    // Stored through the CT_ExtensionList cast in the same way as the other
                    // classes' ExtLst cases.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
            }
        }

        #endregion
    }
	#endregion CT_PivotSource Class

	#region CT_Style

	// generated from complexType "CT_Style"
	// does it have a version? no
	internal class CT_Style
	{
		#region Member Variables

		/// <summary>
		/// Byte-sized style number; Read and Write are static and do not use this field.
		/// </summary>
		private byte valField;

		#endregion Member Variables

		#region Properties
		public byte Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}
		#endregion Properties

		// attributes
		#region Read method

		internal static void Read(XmlPartManagerBase partManager, out byte val)
		{
			// Absent "val" reads as 0, which matches the default value of the byte field.
			val = 0;

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo name = attrVal.AttributeName;
				switch (name.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// byte.Parse accepts 0 to 255 only: "48" yields 48, "300" throws an
						// OverflowException, and "-1" throws as well, since the invariant culture
						// does not let a sign pass for an unsigned byte.
						val = byte.Parse(attrVal.Value, System.Globalization.CultureInfo.InvariantCulture);
						break;
				}
			}
		}
		#endregion Read method

		#region Write method

		/// <summary>
		/// Writes the style element with its value. As with CT_RotX, the element is left open for
		/// the caller to close.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, byte val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string value = null;
			string strictQualifiedName = null;
			strictQualifiedName = "val";
			// Invariant formatting keeps the number as plain digits, so Read parses it back
			// unchanged.
			value = val.ToString(System.Globalization.CultureInfo.InvariantCulture);
			partManager.XmlWriteManager.WriteAttribute(strictQualifiedName, value);
		}
		#endregion Write method

		#region ToString

		/// <summary>
		/// Returns a user-consumable string of information about the current instance.
		/// </summary>
		/// <returns>A user-consumable string of information about the current instance.</returns>
		public override string ToString()
		{
			Type genericType = this.GetType();
			return genericType != null ? genericType.Name : base.ToString();
		}
		#endregion // ToString


	}
	#endregion CT_Style

	#region CT_TextLanguageID

	// generated from complexType "CT_TextLanguageID"
	// does it have a version? no
	internal class CT_TextLanguageID
	{
		#region Member Variables

		/// <summary>
		/// Language value kept as raw text; it is not checked against any list of language tags
		/// here.
		/// </summary>
		private string valField;

		#endregion Member Variables

		#region Properties
		public string Val
		{
			get
			{
				return this.valField;
			}
			set
			{
				this.valField = value;
			}
		}
		#endregion Properties

		// attributes
		#region Read method

		internal static void Read(XmlPartManagerBase partManager, out string val)
		{
			// Null rather than an empty string marks a missing attribute, and Write relies on the
			// same convention.
			val = null;

			foreach (AttributeValue attrVal in partManager.XmlReadManager.CurrentElementAttributes)
			{
				QualifiedNameInfo name = attrVal.AttributeName;
				switch (name.GetStrictQualifiedName(partManager.DocumentManager))
				{
					case "val":
						// Taken as-is with no parsing or trimming, so any text, including an empty
						// string, passes through.
						val = attrVal.Value;
						break;
				}
			}
		}
		#endregion Read method

		#region Write method

		/// <summary>
		/// Opens the element and writes the attribute only when there is a value; the element stays
		/// open for the caller.
		/// </summary>
		internal static void Write(XmlPartManagerBase partManager, string elementName, string val)
		{
			partManager.XmlWriteManager.WriteStartElement(elementName, "c");
			string value = null;
			string strictQualifiedName = null;
			// A null value omits the "val" attribute entirely, while an empty string is still
			// written as val="". This keeps a null read by Read a null on the way back.
			if (null != val)
			{
				strictQualifiedName = "val";
				value = val;
				partManager.XmlWriteManager.WriteAttribute(strictQualifiedName, value);
			}
		}
		#endregion Write method

		#region ToString

		/// <summary>
		/// Returns a user-consumable string of information about the current instance.
		/// </summary>
		/// <returns>A user-consumable string of information about the current instance.</returns>
		public override string ToString()
		{
			Type genericType = this.GetType();
			return genericType != null ? genericType.Name : base.ToString();
		}
		#endregion // ToString


	}
	#endregion CT_TextLanguageID

	#region CT_Lvl

	// generated from complexType "CT_Lvl"
	// does it have a version? no
	internal class CT_Lvl : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Points of one level, filled only by appends and null until the first one arrives.
        /// </summary>
        private List<CT_StrVal> ptField;
        #endregion Member Variables

        #region Properties
        public List<CT_StrVal> Pt
        {
            get
            {
                return this.ptField;
            }
            set
            {
                this.ptField = value;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Only the Pt id is handled; any other id leaves the level untouched.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Pt:
                    // Creates the list on first use, so a level with no points keeps a null list.
                    if (this.Pt == null)
                        this.Pt = new List<CT_StrVal>();

                    // Appends in call order, and a value that is not a CT_StrVal adds a null entry
                    // rather than being skipped.
                    this.Pt.Add(value as CT_StrVal);
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
	#endregion CT_Lvl

	#region CT_CustSplit Class

	// generated from complexType "CT_CustSplit"
	// does it have a version? no
	internal class CT_CustSplit : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Indexes of points assigned to the second pie; the list is null until the first index
        /// arrives.
        /// </summary>
        private List<CT_UnsignedInt> secondPiePtField;
        #endregion Member Variables

        #region Properties
        public List<CT_UnsignedInt> SecondPiePt
        {
            get
            {
                return this.secondPiePtField;
            }
            set
            {
                this.secondPiePtField = value;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Single-purpose dispatcher: each SecondPiePt id adds one index, and all other ids are
        /// ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.SecondPiePt:
                    if (this.SecondPiePt == null)
                        this.SecondPiePt = new List<CT_UnsignedInt>();

                    // Duplicates are not filtered, so the same index sent twice appears twice in
                    // the list.
                    this.SecondPiePt.Add(value as CT_UnsignedInt);
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
	#endregion CT_CustSplit Class

	#region CT_BandFmts Class

	// generated from complexType "CT_BandFmts"
	// does it have a version? no
	internal class CT_BandFmts : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Band formats in arrival order, created lazily on the first BandFmt id.
        /// </summary>
        private List<CT_BandFmt> bandFmtField;
		#endregion Member Variables

		#region Properties
        public List<CT_BandFmt> BandFmt
        {
            get
            {
                return this.bandFmtField;
            }
            set
            {
                this.bandFmtField = value;
            }
        }
		#endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Appends each band format; other ids have no effect.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.BandFmt:
                    if (this.BandFmt == null)
                        this.BandFmt = new List<CT_BandFmt>();

                    // A mismatched value is still appended, as a null entry.
                    this.BandFmt.Add(value as CT_BandFmt);
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
		#endregion // ToString
	}
	#endregion CT_BandFmts Class

    #region CT_PivotFmts Class

    // generated from complexType "CT_PivotFmts"
    // does it have a version? no
    internal class CT_PivotFmts : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// The wrapped list. The conversion operators below share this reference rather than
        /// copying it.
        /// </summary>
        private List<CT_PivotFmt> pivotFmtField;

        #endregion Member Variables

        #region Constructors/Destructors/TypeConverters

        /// <summary>
        /// Unwrapping a null CT_PivotFmts yields a null list instead of throwing, so code that
        /// converts an absent element gets null back.
        /// </summary>
        public static implicit operator List<CT_PivotFmt>(CT_PivotFmts instance)
        {
            return instance != null ? instance.PivotFmt : null;
        }

        /// <summary>
        /// Wraps the given list without copying it, so later changes to that list are visible
        /// through the wrapper. A null list gives a wrapper whose PivotFmt is null.
        /// </summary>
        public static implicit operator CT_PivotFmts(List<CT_PivotFmt> value)
        {
            CT_PivotFmts ret = new CT_PivotFmts();
            ret.pivotFmtField = value;
            return ret;
        }
        #endregion Constructors/Destructors/TypeConverters

        #region Properties

        /// <summary>
        /// Format for an additional series of data in the chart.
        /// </summary>
        public List<CT_PivotFmt> PivotFmt
        {
            get { return this.pivotFmtField; }
            set { this.pivotFmtField = value; }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Appends one pivot format per call, creating the list on the first; ids other than
        /// PivotFmt are ignored.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.PivotFmt:
                    if (this.PivotFmt == null)
                        this.PivotFmt = new List<CT_PivotFmt>();

                    // Appending here also changes any list that was obtained through the implicit
                    // conversion, since both refer to the same object.
                    this.PivotFmt.Add(value as CT_PivotFmt);
                    break;
            }
        }
        #endregion SetProperty method
       
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
    #endregion CT_PivotFmts Class

	#region CT_DLbls Class

	// generated from complexType "CT_DLbls"
	// does it have a version? no
	internal class CT_DLbls : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Backing list for DLbl, created the first time the getter is read and never replaced.
        /// </summary>
        private List<CT_DLbl> dLblField;
        /// <summary>
        /// Backing group for ids this class does not handle itself, created on first access.
        /// </summary>
        private Group_DLbls _group;
		#endregion Member Variables

		#region Properties
        /// <summary>
        /// Item1(ItemType: CT_Boolean) GroupName: Group_DLbls
        /// </summary>
        public CT_Boolean Delete
        {
            // An auto-property, so it starts as null like the other wrappers.
            get;
            set;
        }

        /// <summary>
        /// The getter never returns null and there is no setter, so labels can only be added to
        /// this one list, never swapped for another.
        /// </summary>
        public List<CT_DLbl> DLbl
        {
            get
            {
                if (dLblField == null)
                {
                    dLblField = new List<CT_DLbl>();
                }
                return this.dLblField;
            }
        }

        /// <summary>
        /// Here ExtLst is a CT_ExtensionList itself, not a List&lt;CT_Extension&gt; as in the other
        /// classes, and GetExtension takes this type.
        /// </summary>
        public CT_ExtensionList ExtLst
        {
            get;
            set;
        }
        
        /// <summary>
        /// Item1(ItemType: CT_Boolean) GroupName: Group_DLbls
        /// GROUP: Group_DLbls
        /// </summary>
        public Group_DLbls Group
        {
            // Reading Group always creates it if needed, so any read, including the HasProperty
            // check in SetProperty, leaves a non-null group behind.
            get
            {
                if (_group == null)
                {
                    _group = new Group_DLbls();
                }
                return this._group;
            }
        }
		#endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Handles labels, Delete and ExtLst directly, and offers every other id to the group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.DLbl:
                    // Goes through the getter, so the first label creates the list; a non-CT_DLbl
                    // value adds a null entry.
                    this.DLbl.Add(value as CT_DLbl);
                    break;
                case ElementPropertyIds.Delete:
                    this.Delete = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ExtLst:
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default:
                    // Forwards only ids the group reports through HasProperty, so ids it does not
                    // know are dropped rather than passed on. The check itself creates the group
                    // when it did not exist yet.
                    if (this.Group.HasProperty(propId))
                    {
                        this.Group.SetProperty(propId, value);
                    }
                    break;
            }
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Reports only the type name, not the number of labels.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
		#endregion // ToString

		#region GetExtension method

		/// <summary>
		/// Returns the data labels extension from the list, or null if there is none.
		/// </summary>
		/// <param name="extLst">Extension list</param>
		/// <returns>Return the extension found.</returns>
		internal static CT_Extension_DataLabels GetExtension(CT_ExtensionList extLst)
        {
            // Returns null when there is no list or no matching entry, so callers must check the
            // result.
            CT_Extension_DataLabels ret = null;            

            if( null != extLst )
            {
                // Returns the first CT_Extension_DataLabels in list order and stops there: for the
                // entries [other, labelsA, labelsB] the result is labelsA, and later matches are
                // not looked at.
                foreach( CT_Extension ext in extLst.List )
                {
                    ret = ext as CT_Extension_DataLabels;
                    if( null != ret )
                        break;                    
                }
            }

            return ret;
        }
		#endregion // GetExtension
	}
	#endregion CT_DLbls Class

    #region CT_DLbl Class

    // generated from complexType "CT_DLbl"
    // does it have a version? no
    internal class CT_DLbl : ISupportSetProperty
    {
        #region Member Variables

        /// <summary>
        /// Group for ids not handled directly, created on first access through Group.
        /// </summary>
        private Group_DLbl _group;

        #endregion Member Variables

        /// <summary>
        /// Starts each label with an empty extension list, so ExtLst is non-null until SetProperty
        /// or the setter replaces it.
        /// </summary>
        public CT_DLbl()
        {
            this.ExtLst = new List<CT_Extension>();
        }
        #region Properties

        /// <summary>
        /// Label index wrapper, null until an Idx id arrives.
        /// </summary>
        public CT_UnsignedInt Idx
        {
            get;
            set;
        }

        /// <summary>
        /// Item1(ItemType: CT_Boolean) GroupName: Group_DLbl
        /// </summary>
        public CT_Boolean Delete
        {
            get;
            set;
        }

        /// <summary>
        /// Item1(ItemType: CT_ExtensionList) GroupName: Group_DLbl
        /// </summary>
        public List<CT_Extension> ExtLst
        {
            get;
            set;
        }

        /// <summary>
        /// Item GroupName: Group_DLbl
        /// GROUP: Group_DLbl
        /// </summary>
        public Group_DLbl Group
        {
            // Lazy creation: the group exists once anything reads this property, for example the
            // default case of SetProperty.
            get
            {
                if (_group == null)
                {
                    _group = new Group_DLbl();
                }

                return this._group;
            }
        }
        #endregion Properties

        #region ISupportSetProperty Members

        #region SetProperty method

        /// <summary>
        /// Sets Idx, Delete and ExtLst directly; every other id goes to the group.
        /// </summary>
        public void SetProperty(ElementPropertyIds propId, object value)
        {
            switch (propId)
            {
                case ElementPropertyIds.Idx:
                    this.Idx = value as CT_UnsignedInt;
                    break;
                case ElementPropertyIds.Delete:
                    this.Delete = value as CT_Boolean;
                    break;
                case ElementPropertyIds.ExtLst:
                    // Replaces the empty list from the constructor, and becomes null if the value
                    // is not a CT_ExtensionList.
                    this.ExtLst = value as CT_ExtensionList;
                    break;
                default:
                    // Unlike CT_DLbls, this passes every other id on with no HasProperty check, so
                    // Group_DLbl.SetProperty alone decides what happens with ids it does not know.
                    this.Group.SetProperty(propId, value);
                    break;
            }            
        } 
        #endregion SetProperty method
        #endregion ISupportSetProperty Members

        #region ToString

        /// <summary>
        /// Returns a user-consumable string of information about the current instance.
        /// </summary>
        /// <returns>A user-consumable string of information about the current instance.</returns>
        public override string ToString()
        {
            // Returns "CT_DLbl" or the name of a derived type, which is enough to identify the
            // element kind in logs.
            Type genericType = this.GetType();
            return genericType != null ? genericType.Name : base.ToString();
        }
        #endregion // ToString
    }
    #endregion CT_DLbl Class
}
