using System;
using System.Drawing;

namespace Infragistics.Win
{
	/// <summary>
	/// What an owner answers, through GetExtendedInfo, about sizing an editor's element to its
	/// content while editing: whether to, the size to start from and the largest size, and the
	/// padding of a multi-line text box (-1 for the default).
	/// </summary>
	public class AutoSizeEditInfoParameters
	{
		internal bool autoSize;
		internal Size startSize = Size.Empty;
		internal Size maxSize = Size.Empty;
		internal bool addExtraLineForPadding = true;
		internal int multiLineTextboxHeightPadding = -1;

		/// <summary>Creates the parameters with nothing sized.</summary>
		public AutoSizeEditInfoParameters()
		{
		}

		/// <summary>True if the element sizes itself while editing.</summary>
		public bool AutoSize { get { return this.autoSize; } }
		/// <summary>The size the element starts from.</summary>
		public Size StartSize { get { return this.startSize; } }
		/// <summary>The largest size the element grows to.</summary>
		public Size MaxSize { get { return this.maxSize; } }
	}
}
