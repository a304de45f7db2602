/*
 * Reads the axis-related elements of a chart part into chart model objects, with one static
 * handler per element. Each handler casts the part manager to ObjectModelChartPartManager and
 * finds the object under construction: an axis of one of several allowed types, a CT_Scaling, a
 * CT_DispUnits or a CT_CatAx. It then reads the element's value from the part manager, wraps it in
 * the matching CT_ type and stores it. Axis handlers store through the ISupportSetProperty
 * implementation returned by SerializationUtils with an ElementPropertyIds key, so one handler
 * serves every axis type it lists; the others assign a property directly. Handlers for container
 * elements Push the new object, and handlers for nested elements find it again through Get, so a
 * parent element must be handled before its children.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers;
using Infragistics.Documents.Excel.Serialization.XLSX;
using Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart;
using Infragistics.Documents.OfficeOpenXml.Core;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;
using Infragistics.Documents.OfficeOpenXml.Excel;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	internal partial class ChartDeserializer
	{
		/// <summary>
		/// Creates an empty CT_ChartLines, attaches it to the current axis as its minor gridlines,
		/// and pushes it so the object is reachable while the elements nested inside minor
		/// gridlines are read.
		/// </summary>
		public static void LoadMinorGridlines( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			// The current axis may be a value, category, date or series axis; every handler down
			// to LoadCrossBetween accepts this same set.
			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			var value = new CT_ChartLines();
			iface.SetProperty( ElementPropertyIds.MinorGridlines, value );

			Push( om, value );
		}

		/// <summary>
		/// Reads the value into an ST_TickMark, wraps it in a new CT_TickMark and stores it under
		/// MajorTickMark; LoadMinorTickMark follows the same steps and differs only in the property
		/// id.
		/// </summary>
		public static void LoadMajorTickMark( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			ST_TickMark val;
			CT_TickMark.Read( om, out val );
			
			var value = new CT_TickMark() { Val = val };
			iface.SetProperty( ElementPropertyIds.MajorTickMark, value );
		}

		public static void LoadMinorTickMark( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			ST_TickMark val;
			CT_TickMark.Read( om, out val );
			
			var value = new CT_TickMark() { Val = val };
			iface.SetProperty( ElementPropertyIds.MinorTickMark, value );
		}

		/// <summary>
		/// Reads the tick label position into an ST_TickLblPos and stores it wrapped in a new
		/// CT_TickLblPos.
		/// </summary>
		public static void LoadTickLblPos( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			ST_TickLblPos val;
			CT_TickLblPos.Read( om, out val );

			var value = new CT_TickLblPos() { Val = val };
			iface.SetProperty( ElementPropertyIds.TickLblPos, value );
		}

		/// <summary>
		/// No wrapper is built here because CT_UnsignedInt.Read already returns the object that is
		/// stored under CrossAx.
		/// </summary>
		public static void LoadCrossAx( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			var value = CT_UnsignedInt.Read( om, true );
			iface.SetProperty( ElementPropertyIds.CrossAx, value );
		}

		/// <summary>
		/// Builds a CT_Crosses from the read ST_Crosses and sets it on the axis. Unlike the other
		/// single-value handlers, it also pushes the new object afterwards.
		/// </summary>
		public static void LoadCrosses( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			ST_Crosses val;
			CT_Crosses.Read( om, out val );

			var value = new CT_Crosses() { Val = val };
			iface.SetProperty( ElementPropertyIds.Crosses, value );

			Push( om, value );
		}

		/// <summary>
		/// Stores the CT_Double returned by CT_Double.Read directly, because no further wrapping is
		/// needed.
		/// </summary>
		public static void LoadCrossesAt( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			var value = CT_Double.Read( om );
			iface.SetProperty( ElementPropertyIds.CrossesAt, value );
		}

		/// <summary>
		/// Reads the ST_CrossBetween value and stores it wrapped in a new CT_CrossBetween.
		/// </summary>
		public static void LoadCrossBetween( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_CatAx), typeof(CT_DateAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );

			ST_CrossBetween val;
			CT_CrossBetween.Read( om, out val );

			var value = new CT_CrossBetween() { Val = val };
			iface.SetProperty( ElementPropertyIds.CrossBetween, value );
		}

		/// <summary>
		/// Only value and date axes carry a major unit. When the current object is neither, the
		/// handler returns before CT_AxisUnit.Read is called, so nothing is stored for the element.
		/// </summary>
		public static void LoadMajorUnit( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_DateAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );
			if ( iface == null )
				return;

			double val;
			CT_AxisUnit.Read( om, out val );

			var value = new CT_AxisUnit() { Val = val };
			iface.SetProperty( ElementPropertyIds.MajorUnit, value );
		}

		/// <summary>
		/// Follows the same steps as LoadMajorUnit, with the same value-or-date axis restriction,
		/// but stores the result under MinorUnit.
		/// </summary>
		public static void LoadMinorUnit( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_ValAx), typeof(CT_DateAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );
			if ( iface == null )
				return;

			double val;
			CT_AxisUnit.Read( om, out val );

			var value = new CT_AxisUnit() { Val = val };
			iface.SetProperty( ElementPropertyIds.MinorUnit, value );
		}

		/// <summary>
		/// Display units exist only on a value axis. The new CT_DispUnits starts with an empty
		/// extension list and is pushed, which lets LoadCustUnit, LoadBuiltInUnit and
		/// LoadDispUnitsLbl find it through Get&lt;CT_DispUnits&gt; and fill it in.
		/// </summary>
		public static void LoadDispUnits( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var valAx = Get<CT_ValAx>( om, false );
			if ( valAx == null )
				return;

			var value = new CT_DispUnits() { ExtLst = new List<CT_Extension>() };
			valAx.DispUnits = value;

			Push( om, value );
		}

		/// <summary>
		/// The scaling handlers (log base, orientation, max, min) write straight to the CT_Scaling
		/// found by Get. When none is found, they return without reading.
		/// </summary>
		public static void LoadLogBase( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var scaling = Get<CT_Scaling>( om, false );
			if ( scaling == null )
				return;

			double val;
			CT_LogBase.Read( om, out val );

			var value = new CT_LogBase() { Val = val };
			scaling.LogBase = value;
		}

		/// <summary>
		/// Reads an ST_Orientation and assigns it, wrapped in a new CT_Orientation, to the
		/// scaling's Orientation.
		/// </summary>
		public static void LoadOrientation( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var scaling = Get<CT_Scaling>( om, false );
			if ( scaling == null )
				return;

			ST_Orientation val;
			CT_Orientation.Read( om, out val );

			var value = new CT_Orientation() { Val = val };
			scaling.Orientation = value;
		}

		/// <summary>
		/// Assigns the CT_Double read from the element to the scaling's Max. LoadMin follows the
		/// same steps for Min.
		/// </summary>
		public static void LoadMax( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var value = Get<CT_Scaling>( om, false );
			if ( value == null )
				return;

			var val = CT_Double.Read( om );
			value.Max = val;
		}

		public static void LoadMin( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var value = Get<CT_Scaling>( om, false );
			if ( value == null )
				return;

			var val = CT_Double.Read( om );
			value.Min = val;
		}

		/// <summary>
		/// Sets a custom display unit on the CT_DispUnits pushed by LoadDispUnits, and does nothing
		/// when none is found.
		/// </summary>
		public static void LoadCustUnit( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var value = Get<CT_DispUnits>( om, false );
			if ( value == null )
				return;

			var val = CT_Double.Read( om );
			value.CustUnit = val;
		}

		/// <summary>
		/// Reads an ST_BuiltInUnit and stores it, wrapped in a CT_BuiltInUnit, on the current
		/// display units.
		/// </summary>
		public static void LoadBuiltInUnit( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var value = Get<CT_DispUnits>( om, false );
			if ( value == null )
				return;

			ST_BuiltInUnit val;
			CT_BuiltInUnit.Read( om, out val );

			var unit = new CT_BuiltInUnit() { Val = val };
			value.BuiltInUnit = unit;
		}

		/// <summary>
		/// Creates an empty label for the display units and pushes it, so the elements nested in
		/// the label can reach it.
		/// </summary>
		public static void LoadDispUnitsLbl( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var dispUnits = Get<CT_DispUnits>( om, false );
			if ( dispUnits == null )
				return;

			var value = new CT_DispUnitsLbl();
			dispUnits.DispUnitsLbl = value;

			Push( om, value );
		}

		/// <summary>
		/// Applies only to category and date axes, and stores the boolean read in the chart
		/// namespace context under Auto.
		/// </summary>
		public static void LoadAuto( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_CatAx), typeof(CT_DateAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );
			if ( iface == null )
				return;

			var value = CT_Boolean.Read( om, ElementNamespaceContext.Chart );
			iface.SetProperty( ElementPropertyIds.Auto, value );
		}

		/// <summary>
		/// Label alignment is accepted only on a category axis, so a date axis is skipped here even
		/// though it is accepted by LoadLblOffset.
		/// </summary>
		public static void LoadLblAlgn( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			var catAx = Get<CT_CatAx>( om, false );
			if ( catAx == null )
				return;

			ST_LblAlgn val;
			CT_LblAlgn.Read( om, out val );

			var value = new CT_LblAlgn() { Val = val };
			catAx.LblAlgn = value;
		}

		/// <summary>
		/// Accepts category and date axes, and stores the unsigned 16-bit offset wrapped in a
		/// CT_LblOffset.
		/// </summary>
		public static void LoadLblOffset( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_CatAx), typeof(CT_DateAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );
			if ( iface == null )
				return;

			ushort val;
			CT_LblOffset.Read( om, out val );

			var value = new CT_LblOffset() { Val =val };
			iface.SetProperty( ElementPropertyIds.LblOffset, value );
		}

		/// <summary>
		/// Accepts category and series axes. The skip count is read as a ushort and stored in a
		/// CT_Skip under TickLblSkip.
		/// </summary>
		public static void LoadTickLblSkip( XmlPartManagerBase partManager )
		{
			var om = partManager as ObjectModelChartPartManager;

			Type[] axTypes = new Type[] { typeof(CT_CatAx), typeof(CT_SerAx) };
			var iface = SerializationUtils.GetISupportSetPropertyImpl( om, axTypes, false );
			if ( iface == null )
				return;

			ushort val;
			CT_Skip.Read( om, out val );

			var value = new CT_Skip() { Val = val };
			iface.SetProperty( ElementPropertyIds.TickLblSkip, value );
		}
	}
}
