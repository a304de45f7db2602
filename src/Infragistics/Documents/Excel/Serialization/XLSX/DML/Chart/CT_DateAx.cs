/*
 * Models a chart date axis: the date-specific child elements live in fields of this class, while
 * the elements shared by all axes sit in an EG_AxShared group created on first use. SetProperty
 * receives a child value with its id, stores the ones it knows and hands any other id to that
 * group. The IAxis members expose the stored values to chart code, giving null for settings this
 * class keeps no field for. Save writes the shared group and then each date-axis child that is
 * present, inside one dateAx element.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Infragistics.Documents.Excel;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.Excel.Charts;
using Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
    /// <summary>
	/// Date Axis
	/// </summary>
	/// <remarks>
	/// <para class="body">This element specifies the existence of a date axis.</para>
	/// <para class="body">[Example: Consider the following date axis specified by the serialization of the element <dateAx>.
  //<c:dateAx>
  //   <c:axId val="96803840"/>
  //   <c:scaling>
  //     <c:orientation val="minMax"/>
  //   </c:scaling>
  //   <c:axPos val="b"/>
  //   <c:numFmt formatCode="mm/dd/yyyy" sourceLinked="1"/>
  //   <c:majorTickMark val="none"/>
  //   <c:tickLblPos val="nextTo"/>
  //   <c:crossAx val="96805376"/>
  //   <c:crosses val="autoZero"/>
  //   <c:auto val="1"/>
  //   <c:lblOffset val="100"/>
  //   <c:baseTimeUnit val="days"/>
  // </c:dateAx>
  //</para>
	/// <para class="body">end example]</para>
	/// <para class="body">[Note: These attributes are parameters associated with axes in a chart. Implications of such parameters can be found in § 21.2.3.2 (Chart        Axes) of ISO/IEC29500:2008. end note]</para>
	/// </remarks>
	internal partial class CT_DateAx : ISupportSetProperty, IAxis
	{
	    #region Member Variables

		private  object  itemField;
		
		/// <summary>
		/// Null means no auto element was seen; BaseUnit then reports auto as true.
		/// </summary>
		private  CT_Boolean  autoField;
		
		/// <summary>
		/// Kept as the element object rather than a number, so an absent element (null) stays
		/// distinguishable from an explicit offset.
		/// </summary>
		private  CT_LblOffset  lblOffsetField;
		
		private  CT_TimeUnit  baseTimeUnitField;
		
		/// <summary>
		/// The numeric step pair (majorUnit, minorUnit) is kept apart from the time-unit pair;
		/// TryGetMajorMinorUnit reads the numeric fields and TryGetMajorMinorTimeUnit the time
		/// fields.
		/// </summary>
		private  CT_AxisUnit  majorUnitField;
		
		private  CT_TimeUnit  majorTimeUnitField;
		
		private  CT_AxisUnit  minorUnitField;
		
		private  CT_TimeUnit  minorTimeUnitField;
		
		private  List<CT_Extension>  extLstField;
		/// <summary>
		/// Created on first access through Group and then reused, so SetProperty, the IAxis members
		/// and Save all work on one instance.
		/// </summary>
		private EG_AxShared _group;
		
		#endregion // Member Variables

		#region Base Overrides

		#region ToString

		[DebuggerHidden]
		public override string ToString()
		{
			Type thisType = this.GetType();

			if (thisType != null)
				return thisType.Name;

			return base.ToString();
		}

		#endregion //ToString

		#endregion //Base Overrides	

		#region Public Properties

		public object Item
		{
			get
			{ 
				return this.itemField;	
			}
			set
			{ 
				this.itemField = value;
			}
		}

		public CT_Boolean Auto
		{
			get
			{ 
				return this.autoField;	
			}
			set
			{ 
				this.autoField = value;
			}
		}

		public CT_LblOffset LblOffset
		{
			get
			{ 
				return this.lblOffsetField;	
			}
			set
			{ 
				this.lblOffsetField = value;
			}
		}

		public CT_TimeUnit BaseTimeUnit
		{
			get
			{ 
				return this.baseTimeUnitField;	
			}
			set
			{ 
				this.baseTimeUnitField = value;
			}
		}

		public CT_AxisUnit MajorUnit
		{
			get
			{ 
				return this.majorUnitField;	
			}
			set
			{ 
				this.majorUnitField = value;
			}
		}

		public CT_TimeUnit MajorTimeUnit
		{
			get
			{ 
				return this.majorTimeUnitField;	
			}
			set
			{ 
				this.majorTimeUnitField = value;
			}
		}

		public CT_AxisUnit MinorUnit
		{
			get
			{ 
				return this.minorUnitField;	
			}
			set
			{ 
				this.minorUnitField = value;
			}
		}

		public CT_TimeUnit MinorTimeUnit
		{
			get
			{ 
				return this.minorTimeUnitField;	
			}
			set
			{ 
				this.minorTimeUnitField = value;
			}
		}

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

		

		#endregion //Public Properties

		#region Internal Properties     
    
        #region Group
		/// <summary>
		/// Reading this property creates the group when it does not exist yet, so it never returns
		/// null and even a read-only caller such as IAxis.Id brings an empty group into being.
		/// </summary>
		public EG_AxShared Group
		{
			get
			{
				if (this._group == null)
					this._group = new EG_AxShared();
				return this._group;
			}
		}
	    #endregion Group

		#endregion //Internal Properties	
	    
		#region Methods    
    
		#region SetProperty 

		#region ISupportSetProperty Members

		/// <summary>
		/// Sets the specified property value
		/// </summary>
		/// <param name="propId">The id of the property to set. For element properties, this is the id of the <b>element</b> to which the property value corresponds (e.g., for CT_RowFonts.b, the propId should be RowFonts with the instance being the value of the 'b' property)</param>
		/// <param name="value">The value to set</param>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			// Each case casts with as, so a value of the wrong type stores null and clears that
			// child instead of throwing.
			switch (propId)
			{    
	            case ElementPropertyIds.Auto:
			        Auto = value as CT_Boolean;
			        break;
	            case ElementPropertyIds.LblOffset:
			        LblOffset = value as CT_LblOffset;
			        break;
	            case ElementPropertyIds.BaseTimeUnit:
			        BaseTimeUnit = value as CT_TimeUnit;
			        break;
	            case ElementPropertyIds.MajorUnit:
			        MajorUnit = value as CT_AxisUnit;
			        break;
	            case ElementPropertyIds.MajorTimeUnit:
			        MajorTimeUnit = value as CT_TimeUnit;
			        break;
	            case ElementPropertyIds.MinorUnit:
			        MinorUnit = value as CT_AxisUnit;
			        break;
	            case ElementPropertyIds.MinorTimeUnit:
			        MinorTimeUnit = value as CT_TimeUnit;
			        break;
	            case ElementPropertyIds.ExtLst:
			        ExtLst = value as CT_ExtensionList;
			        break;
	
			    // An id not handled above goes to the shared group only if the group reports it
			    // has that property; an id neither side knows is dropped without error. Reaching
			    // this branch creates the group even if it then ignores the id.
			    default:
				    // push down to child groups/elements that are members of the current element
				    if ( this.Group.HasProperty(propId) )
				    {
				        this.Group.SetProperty(propId,value);
				        break;
				    }

                    break;
			}
		}

		#endregion

		#endregion //SetProperty

        #region IAxis Members

        /// <summary>
        /// Reported as Category; the date-based nature of the axis shows in CategoryType, which
        /// returns TimeScale.
        /// </summary>
        AxisType IAxis.AxisType
        {
            get { return AxisType.Category; }
        }

        /// <summary>
        /// The id comes from the shared group's AxId element, not from a field of this class.
        /// </summary>
        uint IAxis.Id
        {
            get { return this.Group.AxId.Val; }
        }

        uint IAxis.CrossAxId
        {
            get { return this.Group.CrossAx; }
        }

        EG_AxShared IAxis.SharedProps
        {
            get { return this.Group; }
        }

        /// <summary>
        /// Fixed at false; this class keeps no field that could change it.
        /// </summary>
        bool IAxis.AxisCrossesBetween
        {
            get { return false; }
        }

        /// <summary>
        /// Pairs the base time unit, null when no baseTimeUnit element is stored, with the auto
        /// flag, which is true when no Auto element is stored. E.g. baseTimeUnit months and no auto
        /// gives (months, true); an Auto whose ValResolved is false and no baseTimeUnit gives
        /// (null, false).
        /// </summary>
        Tuple<ST_TimeUnit?, bool> IAxis.BaseUnit
        {
            get
            {
                ST_TimeUnit? unit = null;

                if (this.BaseTimeUnit != null)
                    unit = this.BaseTimeUnit.Val;

                bool auto = this.Auto != null ? this.Auto.ValResolved : true;

                return Tuple.Create(unit, auto);
            }
        }

        /// <summary>
        /// No display units are kept on this axis, so null is returned.
        /// </summary>
        CT_DispUnits IAxis.DispUnits
        {
            get { return null; }
        }

        /// <summary>
        /// Label alignment, multi-level labels, label skip and tick mark skip have no backing field
        /// here, so these four members answer null.
        /// </summary>
        ST_LblAlgn? IAxis.TickLabelAlignment
        {
            get { return null; }
        }

        bool? IAxis.TickLabelMultiLevel
        {
            get { return null; }
        }

        int? IAxis.TickLabelSkip
        {
            get { return null; }
        }

        int? IAxis.TickMarkSkipValue
        {
            get { return null; }
        }

        /// <summary>
        /// The stored ushort widens to int?, e.g. 100 gives 100; with no lblOffset element the
        /// result is null, not CT_LblOffset.DefaultVal.
        /// </summary>
        int? IAxis.TickLabelOffset
        {
            get { return this.LblOffset != null ? this.LblOffset.Val : null; }
        }

        CategoryType? IAxis.CategoryType
        {
            get { return  CategoryType.TimeScale; }
        }

        /// <summary>
        /// Writes dateAx with the shared group's children first and then each date-specific child
        /// that is non-null, in the order auto, lblOffset, baseTimeUnit, majorUnit, majorTimeUnit,
        /// minorUnit, minorTimeUnit; a null child writes nothing, and WriteEndElement closes dateAx
        /// after the last one.
        /// </summary>
        void IAxis.Save(XmlPartManagerBase partManager, WorkbookSaveManagerExcel2007 saveManager, XmlWriteManager writer)
        {
            writer.WriteStartElement("http://purl.oclc.org/ooxml/drawingml/chart/dateAx", null);
            {
                // Because the Group getter creates the group on demand, this test passes and the
                // group's Save runs for every axis.
                if (this.Group != null)
                    this.Group.Save(partManager, saveManager, writer, null);

                #region Auto

                if (this.Auto != null)
                {
                    // Auto is saved with an explicit c prefix argument, the only child in this
                    // method given one.
                    this.Auto.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/auto"
                        , "c");
                }
                #endregion // Auto

                #region LblOffset

                if (this.LblOffset != null)
                {
                    this.LblOffset.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/lblOffset");
                }
                #endregion // LblOffset

                #region BaseTimeUnit

                if (this.BaseTimeUnit != null)
                {
                    this.BaseTimeUnit.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/baseTimeUnit");
                }
                #endregion // BaseTimeUnit

                #region MajorUnit

                if (this.MajorUnit != null)
                {
                    this.MajorUnit.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/majorUnit");
                }
                #endregion // MajorUnit

                #region MajorTimeUnit

                if (this.MajorTimeUnit != null)
                {
                    this.MajorTimeUnit.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/majorTimeUnit");
                }
                #endregion // MajorTimeUnit

                #region MinorUnit

                if (this.MinorUnit != null)
                {
                    this.MinorUnit.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/minorUnit");
                }
                #endregion // MinorUnit

                #region MinorTimeUnit

                if (this.MinorTimeUnit != null)
                {
                    this.MinorTimeUnit.Save(partManager
                        , saveManager
                        , writer
                        , "http://purl.oclc.org/ooxml/drawingml/chart/minorTimeUnit");
                }
                #endregion // MinorTimeUnit
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns true in every case; each out is null when its element is missing, e.g.
        /// MajorUnit.Val 7 with no minorUnit gives major 7 and minor null.
        /// </summary>
        bool IAxis.TryGetMajorMinorUnit(out double? major, out double? minor)
        {
            major = null;
            minor = null;
            if (this.MajorUnit != null)
                major = this.MajorUnit.Val;
            if (this.MinorUnit != null)
                minor = this.MinorUnit.Val;

            return true;
        }

        /// <summary>
        /// Same shape for the time-unit pair: true every time, with null for an absent
        /// majorTimeUnit or minorTimeUnit.
        /// </summary>
        bool IAxis.TryGetMajorMinorTimeUnit(out ST_TimeUnit? major, out ST_TimeUnit? minor)
        {            
            major = null;
            minor = null;
            if (this.MajorTimeUnit != null)
                major = this.MajorTimeUnit.Val;
            if (this.MinorTimeUnit != null)
                minor = this.MinorTimeUnit.Val;

            return true;
        }

        #endregion // IAxis Members

        #endregion // Methods
    }	
}
