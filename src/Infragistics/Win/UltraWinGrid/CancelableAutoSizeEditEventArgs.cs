using System;
using System.ComponentModel;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Event data for the BeforeAutoSizeEdit event: the start and largest size of a cell's editor
	/// that grows with its text. A handler may change the sizes or cancel the growing.
	/// </summary>
	public class CancelableAutoSizeEditEventArgs : System.ComponentModel.CancelEventArgs
	{
		private int startWidth;
		private int startHeight;
		private int maxWidth;
		private int maxHeight;
		private DefaultableBoolean addExtraLineForPadding = DefaultableBoolean.Default;
		private int multiLineTextboxHeightPadding = -1;

		/// <summary>
		/// Creates the event data.
		/// </summary>
		/// <param name="startWidth">The editor's width when editing starts.</param>
		/// <param name="startHeight">The editor's height when editing starts.</param>
		/// <param name="maxWidth">The largest width the editor grows to.</param>
		/// <param name="maxHeight">The largest height the editor grows to.</param>
		public CancelableAutoSizeEditEventArgs( int startWidth, int startHeight, int maxWidth, int maxHeight )
		{
			this.startWidth = startWidth;
			this.startHeight = startHeight;
			this.maxWidth = maxWidth;
			this.maxHeight = maxHeight;
		}

		/// <summary>
		/// The editor's width when editing starts.
		/// </summary>
		public int StartWidth
		{
			get { return this.startWidth; }
			set { this.startWidth = value; }
		}

		/// <summary>
		/// The editor's height when editing starts.
		/// </summary>
		public int StartHeight
		{
			get { return this.startHeight; }
			set { this.startHeight = value; }
		}

		/// <summary>
		/// The largest width the editor grows to.
		/// </summary>
		public int MaxWidth
		{
			get { return this.maxWidth; }
			set { this.maxWidth = value; }
		}

		/// <summary>
		/// The largest height the editor grows to.
		/// </summary>
		public int MaxHeight
		{
			get { return this.maxHeight; }
			set { this.maxHeight = value; }
		}

		/// <summary>
		/// Whether a multi-line editor keeps room for one more line than its text; only False
		/// turns it off.
		/// </summary>
		public DefaultableBoolean AddExtraLineForPadding
		{
			get { return this.addExtraLineForPadding; }
			set { this.addExtraLineForPadding = value; }
		}

		/// <summary>
		/// The padding, in pixels, added to a multi-line editor's height; -1 leaves it to the
		/// editor.
		/// </summary>
		public int MultiLineTextboxHeightPadding
		{
			get { return this.multiLineTextboxHeightPadding; }
			set { this.multiLineTextboxHeightPadding = value; }
		}
	}
}
