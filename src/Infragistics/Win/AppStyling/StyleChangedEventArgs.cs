using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Event arguments for <see cref="Infragistics.Win.AppStyling.StyleManager.StyleChanged"/> event
	/// </summary>
	public class StyleChangedEventArgs : System.EventArgs 
	{
		#region Private data members

		/// <summary>
		/// Null means the change is not tied to a library; ComponentRole then clears its cache
		/// whatever library it uses.
		/// </summary>
		private string styleSetLibrary = null;

		#endregion Private data members

		#region Constructor

		/// <summary>
		/// Default constructor
		/// </summary>
		public StyleChangedEventArgs()
		{
		}

		/// <summary>
		/// Overloaded constructor
		/// </summary>
		/// <param name="styleSetLibrary">Name of the <see cref="StyleLibrary"/> of the <see cref="StyleSetBase"/>.</param>
		public StyleChangedEventArgs(string styleSetLibrary) : this()
		{
			this.styleSetLibrary = styleSetLibrary;
		}
		#endregion Constructor

		#region Properties

		/// <summary>
		/// Returns the name of the <see cref="StyleLibrary"/> of the <see cref="StyleSetBase"/>.
		/// </summary>
		public string StyleSetLibrary
		{
			get
			{
				return this.styleSetLibrary;
			}
		}
		#endregion //Properties
	}
}
