namespace Infragistics.Win.CalcEngine
{
	/// <summary>
	///  Occurs when an <see cref="UltraCalcValue"/> contains an <see cref="UltraCalcErrorValue"/>.
	/// </summary>
	/// <remarks>
	/// <p class="body"><b>UltraCalcErrorException</b> is thrown when an <see cref="UltraCalcValue"/> contains an <see cref="UltraCalcErrorValue"/>.</p>
	/// </remarks>
	public class UltraCalcErrorException : UltraCalcException
	{
		#region Members

		private UltraCalcErrorValue value;

		#endregion Members

		#region Constructor
		/// <summary>
		/// A null error value makes ToString throw.
		/// </summary>
		public UltraCalcErrorException(UltraCalcErrorValue errorValue) :
			base()
		{
			this.value = errorValue;
		}
		#endregion Constructor

		#region Value

		/// <summary>
		/// Returns the value of the exception.
		/// </summary>
		/// <remarks>
		/// <p class="body">The Value property returns the value of the UltraCalcErrorException.</p>
		/// </remarks>
		public UltraCalcErrorValue Value
		{
			get
			{ 
				return this.value;
			}
		}

		#endregion // Value

		#region ToString
		/// <summary>
		/// Converts the value of the exception to a string.
		/// </summary>
		/// <returns>Returns a string representing the value of the exception.</returns>
		/// <remarks>
		/// <p class="body">The ToString method converts the value of the UltraCalcErrorException to a <b>string</b>.</p>
		/// </remarks>
		public override string ToString() 
		{
			// The error value's display text is returned, not the exception message or stack
			// trace.
			return this.value.ToString();
		}
		#endregion // ToString
	}
}
