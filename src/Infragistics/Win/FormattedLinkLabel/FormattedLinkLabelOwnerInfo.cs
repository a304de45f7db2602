using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Misc;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The <i>EditorOwnerInfo</i> implementation for the <see cref="UltraFormattedLinkLabel"/> control.
	/// </summary>
	internal class FormattedLinkLabelOwnerInfo : FormattedTextEditorOwnerInfoBase
	{
		internal FormattedLinkLabelOwnerInfo(UltraFormattedLinkLabel linkLabelControl) : base(linkLabelControl)
		{

		}

		internal UltraFormattedLinkLabel LinkLabel
		{
			get 
			{
				return (UltraFormattedLinkLabel)this.control;
			}
		}

		/// <summary>
		/// (overridden) True if the editor button events should be raised uncondtionally.
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		public override bool AlwaysRaiseEditorButtonEvents(object ownerContext)
		{
			// Returns true so editor button events are raised even though the label never enters
			// edit mode.
			return true;
		}

		#region IsHotTrackingEnabled
		/// <summary>
		/// Called to determine if the control is hot tracking enabled.
		/// </summary>
		/// <param name="ownerContext">The owner context returned from BeginPaint.</param>
		/// <returns>True if hot tracking is enabled</returns>
		public override bool IsHotTrackingEnabled(object ownerContext)
		{
			// Hot tracking is disabled for the label regardless of the control's settings.
			return false;
		}
		#endregion //IsHotTrackingEnabled
	}
}
