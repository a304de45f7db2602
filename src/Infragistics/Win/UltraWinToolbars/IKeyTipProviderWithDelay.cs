using System;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// A key tip provider whose activation may finish later (after an animation or a drop down opens): the key tips
	/// of its container are shown when it raises <see cref="ActivationDelayComplete"/>.
	/// </summary>
	internal interface IKeyTipProviderWithDelay : IKeyTipProvider
	{
		/// <summary>
		/// Activates the provider, returning <see cref="KeyTipActivationResult.Delay"/> when it finishes later.
		/// </summary>
		KeyTipActivationResult ActivateWithPotentialDelay();

		/// <summary>
		/// Raised when a delayed activation has finished.
		/// </summary>
		event EventHandler ActivationDelayComplete;
	}
}
