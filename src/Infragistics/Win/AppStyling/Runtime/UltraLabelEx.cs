/*
 * Label that turns AutoSize on when constructed.
 */
using Infragistics.Win.Misc;

namespace Infragistics.Win.AppStyling.Runtime
{
	internal class UltraLabelEx : UltraLabel
	{
        public UltraLabelEx() : base()
		{
			this.AutoSize = true;
		}
	}
}
