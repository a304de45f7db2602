/*
 * Holds the manual layout of a chart element: which area is laid out, a mode for each of the four
 * position and size values, the four values themselves, and extensions. The loader fills it one
 * child at a time through SetProperty. Each of the ten handled ids maps to exactly one property, a
 * value of the wrong type stores null, and unknown ids are ignored. Each mode and its value are
 * separate properties set independently, so either can be null while the other is present.
 */
using System;
using System.Collections.Generic;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.Chart
{
	#region CT_ManualLayout

	/// <summary>
	/// Manual Layout
	/// </summary>
	internal class CT_ManualLayout : ISupportSetProperty
	{

		#region — Contructor —

		// Default constructor
		public CT_ManualLayout()
		{

		}

		#endregion

		#region — Public Properties —

		/// <summary>
		/// Layout Target Model
		/// </summary>
		public CT_LayoutTarget LayoutTarget
		{
			// CT_LayoutTarget.Read reports outer when its val attribute is absent or does not
			// parse.
			get
			{
				return this.layoutTargetField;
			}
			set
			{
				this.layoutTargetField = value;
			}
		}

		/// <summary>
		/// Left Aligned
		/// </summary>
		public CT_LayoutMode XMode
		{
			// Each mode object wraps an ST_LayoutMode; CT_LayoutMode.Read gives factor when its
			// val attribute is absent or does not parse.
			get
			{
				return this.xModeField;
			}
			set
			{
				this.xModeField = value;
			}
		}

		/// <summary>
		/// Top Aligned
		/// </summary>
		public CT_LayoutMode YMode
		{
			get
			{
				return this.yModeField;
			}
			set
			{
				this.yModeField = value;
			}
		}

		/// <summary>
		/// Width as specified by XMode
		/// </summary>
		public CT_LayoutMode WMode
		{
			get
			{
				return this.wModeField;
			}
			set
			{
				this.wModeField = value;
			}
		}

		/// <summary>
		/// Height as specified by YMode
		/// </summary>
		public CT_LayoutMode HMode
		{
			get
			{
				return this.hModeField;
			}
			set
			{
				this.hModeField = value;
			}
		}

		/// <summary>
		/// Left Most Pixel Position
		/// </summary>
		public CT_Double X
		{
			// Null when no x child was set, which is distinct from a value of 0 inside a
			// CT_Double.
			get
			{
				return this.xField;
			}
			set
			{
				this.xField = value;
			}
		}

		/// <summary>
		/// Top Most Pixel Position
		/// </summary>
		public CT_Double Y
		{
			get
			{
				return this.yField;
			}
			set
			{
				this.yField = value;
			}
		}

		/// <summary>
		/// Width in pixels
		/// </summary>
		public CT_Double W
		{
			get
			{
				return this.wField;
			}
			set
			{
				this.wField = value;
			}
		}

		/// <summary>
		/// Height in Pixels
		/// </summary>
		public CT_Double H
		{
			get
			{
				return this.hField;
			}
			set
			{
				this.hField = value;
			}
		}

		/// <summary>
		/// Extra unsupported future features
		/// </summary>
		public List<CT_Extension> ExtLst
		{
			// Replaced as a whole when SetProperty receives an extension list.
			get
			{
				return this.extLstField;
			}
			set
			{
				this.extLstField = value;
			}
		}

		#endregion	// Public Properties

		#region — ToString() —

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents the current <see cref="Object"/>.
		/// </summary>
		public override string ToString()
		{
			Type thisType = this.GetType();
			return thisType != null ? thisType.Name : base.ToString();
		}

		#endregion // ToString()

		#region — Private Properties —

		#region LayoutTarget

		private CT_LayoutTarget layoutTargetField;

		#endregion	// LayoutTarget

		#region XMode

		private CT_LayoutMode xModeField;

		#endregion	// XMode

		#region YMode

		private CT_LayoutMode yModeField;

		#endregion	// YMode

		#region WMode

		private CT_LayoutMode wModeField;

		#endregion	// WMode

		#region HMode

		private CT_LayoutMode hModeField;

		#endregion	// HMode

		#region X

		private CT_Double xField;

		#endregion	// X

		#region Y

		private CT_Double yField;

		#endregion	// Y

		#region W

		private CT_Double wField;

		#endregion	// W

		#region H

		private CT_Double hField;

		#endregion	// H

		#region ExtLst

		private List<CT_Extension> extLstField;

		#endregion	// ExtLst
		#endregion // Private Properties

		#region ISupportSetProperty

		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				// Every case assigns one property and so overwrites any earlier child with the
				// same id; for example, a second YMode replaces the first.
				case ElementPropertyIds.LayoutTarget:
					this.LayoutTarget = value as CT_LayoutTarget;
					break;

				case ElementPropertyIds.XMode:
					this.XMode = value as CT_LayoutMode;
					break;

				case ElementPropertyIds.YMode:
					this.YMode = value as CT_LayoutMode;
					break;

				case ElementPropertyIds.WMode:
					this.WMode = value as CT_LayoutMode;
					break;

				case ElementPropertyIds.HMode:
					this.HMode = value as CT_LayoutMode;
					break;

				case ElementPropertyIds.X:
					this.X = value as CT_Double;
					break;

				case ElementPropertyIds.Y:
					this.Y = value as CT_Double;
					break;

				case ElementPropertyIds.W:
					this.W = value as CT_Double;
					break;

				case ElementPropertyIds.H:
					this.H = value as CT_Double;
					break;

				case ElementPropertyIds.ExtLst:
					// Replaces, rather than appends to, any earlier extension list.
					this.ExtLst = value as CT_ExtensionList;
					break;
			}
		} 

		#endregion
	}

	#endregion	// CT_ManualLayout
}
