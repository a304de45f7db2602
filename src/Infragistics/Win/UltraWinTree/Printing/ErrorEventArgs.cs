using System;

namespace Infragistics.Win.UltraWinTree.Printing
{

	/// <summary>
	/// EventArgs for the PrintError event
	/// </summary>
	public class ErrorEventArgs : System.ComponentModel.CancelEventArgs
	{
		/// <summary>
		/// Handlers may replace the title and description, or cancel through the CancelEventArgs
		/// base.
		/// </summary>
		private string errorTitle = null;
		private string errorDescription = null;

		/// <summary>
		/// Constructor - sets the error title and descriptions.
		/// </summary>
		/// <param name="errorTitle"></param>
		/// <param name="errorDescription"></param>
		public ErrorEventArgs(string errorTitle, string errorDescription)
		{
			this.errorTitle = errorTitle;
			this.errorDescription = errorDescription;

		}

		/// <summary>
		/// Sets/gets the error title for the error dialog
		/// </summary>
		public string ErrorTitle
		{
			get { return this.errorTitle; }
			set { this.errorTitle = value; }
		}

		/// <summary>
		/// Sets/gets the error description for the error dialog
		/// </summary>
		public string ErrorDescription
		{
			get { return this.errorDescription; }
			set { this.errorDescription = value; }
		}
	}
}
