using System;

namespace Infragistics.Documents.Excel.Serialization.Excel2007
{
	/// <summary>
	/// A named cell style of the styles part (CT_CellStyle, ECMA-376 Part 1, 18.8.7): its name, the index of its
	/// format in cellStyleXfs, the built-in style it is (builtinId, with iLevel the outline level of the RowLevel and
	/// ColLevel styles), whether it is hidden from the user and whether a built-in style was changed.
	/// </summary>
	internal class StyleInfo
	{
		#region Member Variables

		private int cellStyleXfId;
		private string name;
		private uint? builtinId;
		private uint? outlineStyle;
		private bool hidden;
		private bool customBuiltin;

		#endregion // Member Variables

		#region Constructors

		public StyleInfo()
		{
		}

		/// <summary>
		/// The cell style of a style of the workbook; its format must have been added to cellStyleXfs before.
		/// </summary>
		public StyleInfo(WorkbookSaveManagerExcel2007 saveManager, WorkbookStyle style)
		{
			this.cellStyleXfId = saveManager.GetStyleFormatIndex(style);
			this.name = style.Name;
			this.hidden = style.IsHidden;

			WorkbookBuiltInStyle builtInStyle = style as WorkbookBuiltInStyle;
			if (builtInStyle != null)
			{
				this.builtinId = (uint)builtInStyle.Type;
				this.customBuiltin = builtInStyle.IsCustomized;

				// iLevel only belongs to the outline styles RowLevel_n and ColLevel_n.
				if (builtInStyle.Type == BuiltInStyleType.RowLevel || builtInStyle.Type == BuiltInStyleType.ColumnLevel)
					this.outlineStyle = builtInStyle.OutlineLevel;
			}
		}

		#endregion // Constructors

		#region Properties

		public uint? BuiltinId
		{
			get { return this.builtinId; }
			set { this.builtinId = value; }
		}

		public int CellStyleXfId
		{
			get { return this.cellStyleXfId; }
			set { this.cellStyleXfId = value; }
		}

		public bool CustomBuiltin
		{
			get { return this.customBuiltin; }
			set { this.customBuiltin = value; }
		}

		public bool Hidden
		{
			get { return this.hidden; }
			set { this.hidden = value; }
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}

		/// <summary>
		/// The outline level (iLevel, 0 to 6) of a RowLevel or ColLevel style.
		/// </summary>
		public uint? OutlineStyle
		{
			get { return this.outlineStyle; }
			set { this.outlineStyle = value; }
		}

		#endregion // Properties
	}
}
