using System.Drawing;

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Text element for the progress fill which may want to clip 
	/// its display so it doesn't appear in the unfilled area on segmented
	/// progress bars.
	/// </summary>
	public class ProgressFillTextUIElement : TextUIElement
	{
		public ProgressFillTextUIElement(ProgressBarFillUIElement parent, string text)
			: base(parent, text)
		{
		}

		/// <summary>
		/// Overridden. Draws the text.
		/// </summary>
		/// <param name="drawParams">An UIElementDrawParams structure contains the information required to render this element.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams)
		{
			ProgressBarUIElement progressBarElement = this.GetAncestor(typeof(ProgressBarUIElement)) as ProgressBarUIElement;

			if (progressBarElement != null &&
				progressBarElement.ProgressInfo.Style != ProgressBarStyle.Continuous &&
				progressBarElement.ProgressInfo.Style != ProgressBarStyle.Office2007Continuous)
			{
				// manipulate the clipping. the parent seems to show thru if we don't clip it
				Graphics g = drawParams.Graphics;
				// The current clip is saved and later restored and disposed. The text is drawn
				// clipped to the clip bounds rectangle, not to the segmented region.
				Region oldRgn = g.Clip;
				Region newRgn = new Region(g.ClipBounds);

				if (newRgn != null)
				{
					g.Clip = newRgn;
					// The Graphics.Clip setter keeps its own copy of the region, so the temporary
					// region can be disposed right after it is assigned.
					newRgn.Dispose();
				}

				base.DrawForeground(ref drawParams);

				if (oldRgn != null)
				{
					g.Clip = oldRgn;
					oldRgn.Dispose();
				}
			}
			else
				base.DrawForeground(ref drawParams);
		}
	}
}
