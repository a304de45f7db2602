using System;

namespace Infragistics.Documents.Excel.Serialization.XLSX.SML
{

	using ElementPropertyIds = Infragistics.Documents.OfficeOpenXml.Core.ElementPropertyIds;
	using ISupportSetProperty = Infragistics.Documents.OfficeOpenXml.Core.ISupportSetProperty;
	using ColorInfo = Infragistics.Documents.Excel.Serialization.Excel2007.ColorInfo;

	/// <summary>
	/// CT_Font SpreadsheetML
	/// </summary>
	internal class CT_Font : ISupportSetProperty
	{
		/// <summary>
		/// The font model is filled one child element at a time through SetProperty. Any child that
		/// never appears stays null, and a null child means the element was absent, not that its
		/// value is false or zero.
		/// </summary>
		public CT_Font()
		{
		}
		
		/// <summary>
		/// Gets or sets the Name.
		/// </summary>
		/// <value>a <see cref="CT_FontName" /> instance</value>
		public CT_FontName Name { get; set; }
		/// <summary>
		/// Gets or sets the Charset.
		/// </summary>
		/// <value>a <see cref="CT_IntProperty" /> instance</value>
		public CT_IntProperty Charset { get; set; }
		/// <summary>
		/// Gets or sets the Family.
		/// </summary>
		/// <value>a <see cref="CT_IntProperty" /> instance</value>
		public CT_IntProperty Family { get; set; }
		/// <summary>
		/// Gets or sets the B.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty B { get; set; }
		/// <summary>
		/// Gets or sets the I.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty I { get; set; }
		/// <summary>
		/// Gets or sets the Strike.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty Strike { get; set; }
		/// <summary>
		/// Gets or sets the Outline.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty Outline { get; set; }
		/// <summary>
		/// Gets or sets the Shadow.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty Shadow { get; set; }
		/// <summary>
		/// Gets or sets the Condense.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty Condense { get; set; }
		/// <summary>
		/// Gets or sets the Extend.
		/// </summary>
		/// <value>a <see cref="CT_BooleanProperty" /> instance</value>
		public CT_BooleanProperty Extend { get; set; }
		/// <summary>
		/// Gets or sets the Color.
		/// </summary>
		/// <value>a <see cref="ColorInfo" /> instance</value>
		public ColorInfo Color { get; set; }
		/// <summary>
		/// Gets or sets the Sz.
		/// </summary>
		/// <value>a <see cref="CT_FontSize" /> instance</value>
		public CT_FontSize Sz { get; set; }
		/// <summary>
		/// Gets or sets the U.
		/// </summary>
		/// <value>a <see cref="CT_UnderlineProperty" /> instance</value>
		public CT_UnderlineProperty U { get; set; }
		/// <summary>
		/// Gets or sets the VertAlign.
		/// </summary>
		/// <value>a <see cref="CT_VerticalAlignFontProperty" /> instance</value>
		public CT_VerticalAlignFontProperty VertAlign { get; set; }
		/// <summary>
		/// Gets or sets the Scheme.
		/// </summary>
		/// <value>a <see cref="CT_FontScheme_SML" /> instance</value>
		public CT_FontScheme_SML Scheme { get; set; }

		#region ISupportSetProperty Members

		/// <summary>
		/// Each id replaces the previous value, so a repeated child element keeps only its last
		/// occurrence. The as casts store null when the value has an unexpected type and do not
		/// throw.
		/// </summary>
		public void SetProperty(ElementPropertyIds propId, object value)
		{
			switch (propId)
			{
				case ElementPropertyIds.Name:
					this.Name = value as CT_FontName;
					break;
				case ElementPropertyIds.Charset:
					this.Charset = value as CT_IntProperty;
					break;
				case ElementPropertyIds.Family:
					this.Family = value as CT_IntProperty;
					break;
				// b, i, strike, outline, shadow, condense and extend share CT_BooleanProperty, so
				// an element written without val resolves to true through ValResolved.
				case ElementPropertyIds.B:
					this.B = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.I:
					this.I = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.Strike:
					this.Strike = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.Outline:
					this.Outline = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.Shadow:
					this.Shadow = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.Condense:
					this.Condense = value as CT_BooleanProperty;
					break;
				case ElementPropertyIds.Extend:
					this.Extend = value as CT_BooleanProperty;
					break;
				// Color is kept as ColorInfo, as in CT_DataBar, and not as a CT_ type, so it goes
				// through the shared color handling.
				case ElementPropertyIds.Color:
					this.Color = value as ColorInfo;
					break;
				case ElementPropertyIds.Sz:
					this.Sz = value as CT_FontSize;
					break;
				case ElementPropertyIds.U:
					this.U = value as CT_UnderlineProperty;
					break;
				case ElementPropertyIds.VertAlign:
					this.VertAlign = value as CT_VerticalAlignFontProperty;
					break;
				case ElementPropertyIds.Scheme:
					this.Scheme = value as CT_FontScheme_SML;
					break;
			}
		}

		#endregion

		#region ToString Method

		/// <summary>
		/// Returns a string that represents the current object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			Type currentType = this.GetType();
			return currentType != null ? currentType.Name : base.ToString();
		}

		#endregion //ToString Method
	}
}
