using System;
using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// Converts a content alignment to and from its name (the values of <see cref="ContentAlignment"/>).
	/// </summary>
	public class ContentAlignmentConverter : EnumConverter
	{
		/// <summary>Creates the converter.</summary>
		public ContentAlignmentConverter() : base(typeof(ContentAlignment))
		{
		}
	}
}
