using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core.PartManagers;

namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A path of a custom geometry (ECMA-376 20.1.9.15 CT_Path2D, the path element): its size, fill and stroke, and
	/// its drawing commands in order.
	/// </summary>
	internal class CT_Path2D
	{
		private readonly List<IPath2DCommand> commands = new List<IPath2DCommand>();

		/// <summary>
		/// The w attribute: the width of the path's coordinate space.
		/// </summary>
		public long? W { get; set; }

		/// <summary>
		/// The h attribute: the height of the path's coordinate space.
		/// </summary>
		public long? H { get; set; }

		public ST_PathFillMode? Fill { get; set; }
		public bool? Stroke { get; set; }
		public bool? ExtrusionOk { get; set; }

		/// <summary>
		/// The moveTo, lnTo, arcTo, quadBezTo, cubicBezTo and close commands of the path.
		/// </summary>
		public List<IPath2DCommand> Commands
		{
			get { return this.commands; }
		}
	}

	/// <summary>
	/// A drawing command of a path.
	/// </summary>
	internal interface IPath2DCommand
	{
	}

	/// <summary>
	/// ECMA-376 20.1.10.37 ST_PathFillMode. The member names are the XLSX tokens.
	/// </summary>
	internal enum ST_PathFillMode
	{
		none,
		norm,
		lighten,
		lightenLess,
		darken,
		darkenLess,
	}

	/// <summary>
	/// A path command whose content is points (pt elements): moveTo, lnTo, quadBezTo, cubicBezTo.
	/// </summary>
	internal abstract class CT_Path2DPointsCommand : IPath2DCommand, ISaveToXLSX, ISupportSetProperty
	{
		private const string PtElementName = "http://purl.oclc.org/ooxml/drawingml/main/pt";

		private readonly List<CT_AdjPoint2D> points = new List<CT_AdjPoint2D>();

		public List<CT_AdjPoint2D> Points
		{
			get { return this.points; }
		}

		public abstract string ElementName { get; }

		public void Save( XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager )
		{
			writer.WriteStartElement( elementName, "a" );

			foreach ( CT_AdjPoint2D point in this.points )
				point.Save( partManager, PtElementName );

			writer.WriteEndElement();
		}

		public void SetProperty( ElementPropertyIds propId, object value )
		{
			CT_AdjPoint2D point = value as CT_AdjPoint2D;
			if ( propId == ElementPropertyIds.Pt && point != null )
				this.points.Add( point );
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DMoveTo (moveTo): starts a new sub-path at its point.
	/// </summary>
	internal class CT_Path2DMoveTo : CT_Path2DPointsCommand
	{
		public override string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/moveTo"; }
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DLineTo (lnTo): a line to its point.
	/// </summary>
	internal class CT_Path2DLineTo : CT_Path2DPointsCommand
	{
		public override string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/lnTo"; }
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DQuadBezierTo (quadBezTo): a quadratic Bezier curve through its control point to its end point.
	/// </summary>
	internal class CT_Path2DQuadBezierTo : CT_Path2DPointsCommand
	{
		public override string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/quadBezTo"; }
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DCubicBezierTo (cubicBezTo): a cubic Bezier curve through its two control points to its end point.
	/// </summary>
	internal class CT_Path2DCubicBezierTo : CT_Path2DPointsCommand
	{
		public override string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/cubicBezTo"; }
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DClose (close): closes the sub-path.
	/// </summary>
	internal class CT_Path2DClose : IPath2DCommand, ISaveToXLSX
	{
		public string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/close"; }
		}

		public void Save( XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager )
		{
			writer.WriteStartElement( elementName, "a" );
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// ECMA-376 CT_Path2DArcTo (arcTo): an arc of the ellipse of the width and height radii, from the start angle
	/// through the swing angle.
	/// </summary>
	internal class CT_Path2DArcTo : IPath2DCommand, ISaveToXLSX
	{
		public ST_AdjCoordinate WR { get; set; }
		public ST_AdjCoordinate HR { get; set; }
		public ST_AdjAngle StAng { get; set; }
		public ST_AdjAngle SwAng { get; set; }

		public string ElementName
		{
			get { return "http://purl.oclc.org/ooxml/drawingml/main/arcTo"; }
		}

		public void Save( XmlPartManagerBase partManager, XmlWriteManager writer, string elementName, object saveManager )
		{
			writer.WriteStartElement( elementName, "a" );
			writer.WriteAttribute( "wR", ST_AdjCoordinate.ToString( this.WR ) );
			writer.WriteAttribute( "hR", ST_AdjCoordinate.ToString( this.HR ) );
			writer.WriteAttribute( "stAng", ST_AdjAngle.ToString( this.StAng ) );
			writer.WriteAttribute( "swAng", ST_AdjAngle.ToString( this.SwAng ) );
			writer.WriteEndElement();
		}
	}
}
