namespace Infragistics.Documents.OfficeOpenXml.Excel
{
	/// <summary>
	/// A drawing object's group of anchoring information
	/// </summary>
	internal abstract class EG_Anchor
	{
		/// <summary>
		/// Accepts a visit from the specified visitor
		/// </summary>
		/// <typeparam name="TArg">Type of the argument to pass to the visitor</typeparam>
		/// <typeparam name="TResult">Type of the value to be returned by the visitor</typeparam>
		/// <param name="visitor">Visitor to accept</param>
		/// <param name="argument">Optional argument to pass to the visitor</param>
		/// <returns>The result of the visitor's appropriate visit method</returns>
		public abstract TResult Accept<TArg, TResult>(IEG_AnchorVisitor<TArg, TResult> visitor, TArg argument = default(TArg));

		/// <summary>
		/// Shape's client properties
		/// </summary>
		public CT_AnchorClientData ClientData
		{
			// Shared by all anchor kinds and may be null when no client data was set.
			get; set;
		}
	}
}
