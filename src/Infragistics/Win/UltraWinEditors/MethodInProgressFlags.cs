namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// Which of a text editor control's methods are running, so that they do not run again from within themselves.
	/// </summary>
	internal struct MethodInProgressFlags
	{
		/// <summary>The Text property is being set.</summary>
		internal bool inTextPropertySet;
		/// <summary>OnEnter is running.</summary>
		internal bool inOnEnter;
		/// <summary>OnLeave is running.</summary>
		internal bool inOnLeave;
	}
}
