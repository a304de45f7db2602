namespace Infragistics.Documents.OfficeOpenXml.Core
{
	/// <summary>
	/// A hyperlink of a drawing object (ECMA-376 CT_Hyperlink, the hlinkClick and hlinkHover elements).
	/// </summary>
	internal class CT_Hyperlink
	{
		public string Action { get; set; }
		public bool? EndSnd { get; set; }
		public bool? HighlightClick { get; set; }
		public bool? History { get; set; }
		public string Id { get; set; }
		public string InvalidUrl { get; set; }
		public string TgtFrame { get; set; }
		public string Tooltip { get; set; }

		/// <summary>
		/// The extension list (a CT_OfficeArtExtensionList when one was read).
		/// </summary>
		public object ExtLst { get; set; }
		public CT_EmbeddedWAVAudioFile Snd { get; set; }
	}
}
