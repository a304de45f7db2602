namespace Infragistics.Win.UltraActivityIndicator
{
	/// <summary>
	/// An activity indicator as the animation timer of <see cref="ActivityIndicatorManager"/> drives it.
	/// </summary>
	public interface IActivityIndicatorInfo
	{
		/// <summary>The milliseconds between two steps of the animation.</summary>
		int AnimationSpeedResolved { get; }
		/// <summary>True while the indicator animates.</summary>
		bool EnabledResolved { get; }
		/// <summary>Moves the animation one step on.</summary>
		void Animate();
	}
}
