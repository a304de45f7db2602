namespace Infragistics.Shared
{
	/// <summary>
	/// A component the property page dialog tells when it cancels the changes of its transaction.
	/// </summary>
	public interface IUltraPropertyPageDialogComponent
	{
		/// <summary>Called before the transaction is cancelled.</summary>
		void BeforeCancelTransaction();

		/// <summary>Called after the transaction is cancelled.</summary>
		void AfterCancelTransaction();
	}
}
