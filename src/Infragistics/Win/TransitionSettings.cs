using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The kind and length of the transition an element makes when its look changes.
	/// </summary>
	public class TransitionSettings
	{
		private TransitionType transitionType;
		private int duration;

		/// <summary>Creates the settings of a transition lasting the duration (milliseconds).</summary>
		public TransitionSettings(TransitionType transitionType, int duration)
		{
			if (duration < 0)
				throw new ArgumentOutOfRangeException("duration");
			this.transitionType = transitionType;
			this.duration = duration;
		}

		/// <summary>The kind of transition.</summary>
		public TransitionType TransitionType
		{
			get { return this.transitionType; }
		}

		/// <summary>The length of the transition in milliseconds.</summary>
		public int Duration
		{
			get { return this.duration; }
		}
	}
}
