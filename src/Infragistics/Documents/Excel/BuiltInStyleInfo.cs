using System;

namespace Infragistics.Documents.Excel
{
	// Used to apply some logic when applying built-in styles.
	//
	internal struct BuiltInStyleInfo
	{
		/// <summary>
		/// Immutable pairing of a built-in style type with its outline level.
		/// </summary>
		public readonly BuiltInStyleType Type;
		public readonly byte OutlineLevel;

		public BuiltInStyleInfo(BuiltInStyleType type, byte outlineLevel)
		{
			this.Type = type;
			this.OutlineLevel = outlineLevel;
		}
	}
}
