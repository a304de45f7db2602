/*
 * Holds one shared template part manager that keeps all workbook part handling from its base class
 * and changes only the content type it reports. Callers use the single Instance.
 */
namespace Infragistics.Documents.Excel.Serialization.Excel2007.XLSX.PartManagers
{
	/// <summary>
	/// Object model specific part manager for template.
	/// </summary>
	internal sealed class ObjectModelTemplatePartManager : ObjectModelWorkbookPartManagerBase
	{
		#region Private Constructor

		/// <summary>
		/// Private, so Instance is the only object of this class.
		/// </summary>
		private ObjectModelTemplatePartManager()
		{
		}

		#endregion Private Constructor

		#region Public Static Instance

		public static readonly ObjectModelTemplatePartManager Instance = new ObjectModelTemplatePartManager();

		#endregion Public Static Instance

		#region Public Properties

		public override string ContentType
		{
			get
			{
				// This value is what sets a template part apart from an ordinary workbook part.
				return TemplateContentTypeValue;
			}
		}

		#endregion Public Properties
	}
}
