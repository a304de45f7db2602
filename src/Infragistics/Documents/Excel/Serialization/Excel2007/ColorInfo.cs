using System;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A colour as a SpreadsheetML color element holds it (CT_Color, ECMA-376 Part 1, 18.8.9): automatic, an index in
	/// the palette, an ARGB value or a theme colour, with a tint from -1 to 1 (0 is none). The attributes are kept as
	/// read, so that the colour is resolved once the palette and theme of the file are loaded.
	/// </summary>
	internal class ColorInfo
	{
		#region Member Variables

		private bool? auto;
		private uint? indexed;
		private ST_UnsignedIntHex? rgb;
		private uint? theme;
		private double tint;

		private WorkbookFontData fontDataObject;

		#endregion // Member Variables

		#region Properties

		public bool? Auto
		{
			get { return this.auto; }
			set { this.auto = value; }
		}

		/// <summary>
		/// The font the colour belongs to while the styles part is read; the font gets the colour once it is resolved.
		/// </summary>
		public WorkbookFontData FontDataObject
		{
			get { return this.fontDataObject; }
			set { this.fontDataObject = value; }
		}

		public uint? Indexed
		{
			get { return this.indexed; }
			set { this.indexed = value; }
		}

		/// <summary>
		/// Whether no attribute is set, so that no color element is written.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return
					this.auto == null &&
					this.indexed == null &&
					this.rgb == null &&
					this.theme == null &&
					this.tint == 0;
			}
		}

		public ST_UnsignedIntHex? RGB
		{
			get { return this.rgb; }
			set { this.rgb = value; }
		}

		public uint? Theme
		{
			get { return this.theme; }
			set { this.theme = value; }
		}

		public double Tint
		{
			get { return this.tint; }
			set { this.tint = value; }
		}

		#endregion // Properties

		#region Object Overrides

		public override bool Equals(object obj)
		{
			if (this == obj)
				return true;

			ColorInfo other = obj as ColorInfo;
			if (other == null)
				return false;

			return
				this.auto == other.auto &&
				this.indexed == other.indexed &&
				Object.Equals(this.rgb, other.rgb) &&
				this.theme == other.theme &&
				this.tint == other.tint;
		}

		public override int GetHashCode()
		{
			int hash = this.tint.GetHashCode();

			if (this.auto != null)
				hash ^= this.auto.Value ? 1 : 2;

			if (this.indexed != null)
				hash ^= (int)this.indexed.Value << 2;

			if (this.rgb != null)
				hash ^= this.rgb.Value.GetHashCode();

			if (this.theme != null)
				hash ^= (int)this.theme.Value << 8;

			return hash;
		}

		#endregion // Object Overrides

		#region Methods

		#region CreateColorInfo

		/// <summary>
		/// The attributes of a colour of the object model: automatic, an ARGB value (a system colour, which has no
		/// fixed value, as its index in the palette for the item it colours) or a theme colour, and its tint.
		/// </summary>
		public static ColorInfo CreateColorInfo(WorkbookSaveManager saveManager, WorkbookColorInfo colorInfo, ColorableItem item)
		{
			ColorInfo result = new ColorInfo();

			if (colorInfo == null)
				return result;

			if (colorInfo.IsAutomatic)
			{
				result.Auto = true;
			}
			else if (colorInfo.Color != null)
			{
				var color = colorInfo.Color.Value;
				if (Utilities.ColorIsSystem(color))
					result.Indexed = (uint)colorInfo.GetIndex(saveManager.Workbook, item);
				else
					result.RGB = new ST_UnsignedIntHex((uint)Utilities.ColorToArgb(color));
			}
			else if (colorInfo.ThemeColorType != null)
			{
				result.Theme = (uint)colorInfo.ThemeColorType.Value;
			}

			if (colorInfo.Tint != null)
				result.Tint = colorInfo.Tint.Value;

			return result;
		}

		#endregion // CreateColorInfo

		#region InitializeFrom

		/// <summary>
		/// Takes the attributes of a colour read for this one (a color element inside the structure that owns this
		/// colour); the workbook the colour belongs to is the same, so nothing is resolved yet.
		/// </summary>
		public void InitializeFrom(ColorInfo other, Workbook workbook)
		{
			if (other == null)
				return;

			this.auto = other.auto;
			this.indexed = other.indexed;
			this.rgb = other.rgb;
			this.theme = other.theme;
			this.tint = other.tint;
		}

		#endregion // InitializeFrom

		#region ResolveColorInfo

		/// <summary>
		/// The colour of the object model the attributes stand for. Automatic comes first, then the ARGB value, the
		/// theme colour and the palette index; with none of them the colour is automatic. A tint of 0 is no tint.
		/// </summary>
		public WorkbookColorInfo ResolveColorInfo(WorkbookLoadManager loadManager)
		{
			if (this.auto == true)
				return WorkbookColorInfo.Automatic;

			double? tintValue = this.tint != 0 ? this.tint : null;

			if (this.rgb != null)
				return new WorkbookColorInfo(Utilities.ColorFromArgb((int)(uint)this.rgb.Value), null, tintValue, true, false);

			if (this.theme != null)
				return new WorkbookColorInfo(null, (WorkbookThemeColorType)this.theme.Value, tintValue, true, false);

			if (this.indexed != null)
				return new WorkbookColorInfo(loadManager.Workbook, (int)this.indexed.Value);

			return WorkbookColorInfo.Automatic;
		}

		#endregion // ResolveColorInfo

		#endregion // Methods
	}
}
