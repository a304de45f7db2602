using System;

namespace Infragistics.Win.UltraWinEditors.UltraWinCalc
{
    #region UltraCalculatorDropDownUIElement
    /// <summary>
    /// UIElement for the UltraCalculatorDropDown control.
    /// </summary>
	public class UltraCalculatorDropDownUIElement : Infragistics.Win.UltraWinEditors.EditorWithTextDropDownControlUIElementBase
    {
		#region Constructor
		/// <summary>
		/// Initializes an instance of the <see cref="UltraCalculatorDropDownUIElement"/> class.
		/// </summary>
		/// <param name="control">The control instance represented by the ui element.</param>
		public UltraCalculatorDropDownUIElement( UltraCalculatorDropDown control ) : base( control )
        {
		}
		#endregion
	}
    #endregion

    #region EmbeddableDropDownEditorOwner

    /// <summary>
    /// The owner of the UltraCalculatorDropDown drop down to UltraCalculator.
    /// </summary>
	public class UltraCalculatorDropDownOwnerInfo : Infragistics.Win.UltraWinEditors.EditorWithTextDropDownControlOwnerBase
	{
		#region Member Variables

		private UltraCalculatorDropDown owner = null;

		#endregion // Member Variables

		#region Constructor

        /// <summary>
        /// Initializes an instance of the <see cref="UltraCalculatorDropDownOwnerInfo"/> class.
        /// </summary>
        /// <param name="owner">The owner instance represented by the instance.</param>
		public UltraCalculatorDropDownOwnerInfo( UltraCalculatorDropDown owner ) : base( owner )
		{
			this.owner = owner;
		}

		#endregion // Constructor

		#region Methods

		#region GetFormatInfo
		/// <summary>
		/// Gets the format string and format provider to use for formatting and parsing
		/// the edit portion of the control.
		/// </summary>
		/// <param name="ownerContext">The owner Context.</param>
		/// <param name="format">The format string to use.</param>
		/// <param name="provider">The format provider to use.</param>
		public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			format   = null;
			provider = null;

			// When both symbols are auto-detected, a null provider is returned so the culture in
			// effect at formatting time applies.
			if ( this.owner.AutoDetectDecimalSymbol && this.owner.AutoDetectGroupSymbol )
				provider = null;
			else if ( this.owner.DecimalSymbol == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator &&
					  this.owner.GroupSymbol == System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator )
				provider = System.Globalization.CultureInfo.CurrentCulture;
			else
			{
				// A new CultureInfo is built from the current culture's name so the separators can
				// be changed below without touching CultureInfo.CurrentCulture itself.
				IFormatProvider ip = new System.Globalization.CultureInfo( System.Globalization.CultureInfo.CurrentCulture.Name );

				// Only the symbols that are not auto-detected are overridden; the other keeps the
				// value of the current culture.
				if ( !this.owner.AutoDetectDecimalSymbol || !this.owner.AutoDetectGroupSymbol )
				{
					// The 'as' cast means a non-NumberFormatInfo result leaves both separators as
					// the culture's own.
					System.Globalization.NumberFormatInfo nfip = ip.GetFormat( typeof(System.Globalization.NumberFormatInfo) ) as System.Globalization.NumberFormatInfo;

					if ( nfip != null && !this.owner.AutoDetectDecimalSymbol )
						nfip.NumberDecimalSeparator = this.owner.DecimalSymbol;

					if ( nfip != null && !this.owner.AutoDetectGroupSymbol )
						nfip.NumberGroupSeparator = this.owner.GroupSymbol;
				}

				// Any mix of one fixed and one auto-detected symbol also ends here, with a copy of
				// the current culture.
				provider = ip;
			}
		}

		#endregion GetFormatInfo

		#endregion // Methods
	}

	#endregion // EmbeddableDropDownEditorOwner
}
