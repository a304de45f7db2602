using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;
using System.ComponentModel.Design;
using Infragistics.Win.Design;

namespace Infragistics.Win.UltraWinProgressBar
{
	#region ProgressBarValueTypeEditor class
	/// <summary>
	/// Type editor that edits the progress bar value with a track bar limited to the progress bar's range.
	/// </summary>
	[ComVisible(false)]
	public class ProgressBarValueTypeEditor : Design.TrackBarEditor
	{
		#region ProgressBarValueTypeEditor()
		/// <summary>
		/// Creates a new instance of a ProgressBarValueTypeEditor class.
		/// </summary>
		public ProgressBarValueTypeEditor()
		{
		}
		#endregion // ProgressBarValueTypeEditor()

		#region PaintPreviewSupported
		/// <summary>
		/// Returns True only if this editor supports the paint preview within the properties window
		/// </summary>
		protected override bool PaintPreviewSupported
		{
			get{ return false; }
		}
		#endregion //PaintPreviewSupported
		
		#region InitializeTrackBar
		/// <summary>
		/// Allows intervention when the track bar is initialized
		/// </summary>
		/// <param name="trackBar">The track bar that will display the value</param>
		protected override void InitializeTrackBar(TrackBar trackBar)
		{
			// The range is set after the base initialization so it is not replaced by the base
			// setup.
			base.InitializeTrackBar(trackBar);

			if(this.Context == null)
				return;

			// The range is limited only when the edited instance is an IProgressBarInfo; otherwise
			// the base range stays.
			IProgressBarInfo progressBarInfo = this.Context.Instance as IProgressBarInfo;
			if(progressBarInfo == null)
				return;

			// set the min/max
			trackBar.SetRange(progressBarInfo.Minimum, progressBarInfo.Maximum );
		} 
		#endregion //InitializeTrackBar
	} 
	#endregion // ProgressBarValueTypeEditor class
}
