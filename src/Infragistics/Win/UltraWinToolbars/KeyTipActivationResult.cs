namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// What came of activating a key tip's provider.
	/// </summary>
	internal enum KeyTipActivationResult
	{
		/// <summary>The provider was activated; the key tips of its container, if any, follow.</summary>
		Succeeded,

		/// <summary>The provider could not be activated; the key tips are hidden.</summary>
		Failed,

		/// <summary>The provider finishes later and raises its ActivationDelayComplete event then.</summary>
		Delay,
	}
}
