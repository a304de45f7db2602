using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridBand
	{
		#region ShouldSerialize of the band's settings

		// Each setting is written only when it differs from the value a new band starts with: no text, one
		// header line, headers shown and rows expandable, the band's header hidden, one level, an indentation
		// of -1 (the default indentation is used), three preview lines and no preview indentation.

		/// <summary>True when the add button's tool tip text is set.</summary>
		protected bool ShouldSerializeAddButtonToolTipText()
		{
			return !string.IsNullOrEmpty( this.addButtonToolTipText );
		}

		/// <summary>True when the field the auto preview shows is set.</summary>
		protected bool ShouldSerializeAutoPreviewField()
		{
			return !string.IsNullOrEmpty( this.autoPreviewField );
		}

		/// <summary>True when the auto preview is enabled.</summary>
		protected bool ShouldSerializeAutoPreviewEnabled()
		{
			return this.autoPreviewEnabled;
		}

		/// <summary>True when the auto preview shows other than three lines.</summary>
		protected bool ShouldSerializeAutoPreviewMaxLines()
		{
			return 3 != this.autoPreviewMaxLines;
		}

		/// <summary>True when the auto preview is indented.</summary>
		protected bool ShouldSerializeAutoPreviewIndentation()
		{
			return 0 != this.autoPreviewIndentation;
		}

		/// <summary>True when the column headers take other than one line.</summary>
		protected bool ShouldSerializeColHeaderLines()
		{
			return 1 != this.colHeaderLines;
		}

		/// <summary>True when the column headers are hidden.</summary>
		protected bool ShouldSerializeColHeadersVisible()
		{
			return !this.colHeadersVisible;
		}

		/// <summary>True when the band's rows may not be expanded.</summary>
		protected bool ShouldSerializeExpandable()
		{
			return !this.expandable;
		}

		/// <summary>True when the band's rows have an indentation of their own.</summary>
		protected bool ShouldSerializeIndentation()
		{
			return -1 != this.indentation;
		}

		/// <summary>True when the group headers take other than one line.</summary>
		protected bool ShouldSerializeGroupHeaderLines()
		{
			return 1 != this.groupHeaderLines;
		}

		/// <summary>True when the group headers are hidden.</summary>
		protected bool ShouldSerializeGroupHeadersVisible()
		{
			return !this.groupHeadersVisible;
		}

		/// <summary>True when the band's header is shown.</summary>
		protected bool ShouldSerializeHeaderVisible()
		{
			return this.headerVisible;
		}

		/// <summary>True when the columns are laid out on more than one level.</summary>
		protected bool ShouldSerializeLevelCount()
		{
			return 1 != this.levelCount;
		}

		/// <summary>True when the field the scroll tip shows is set.</summary>
		protected bool ShouldSerializeScrollTipField()
		{
			return !string.IsNullOrEmpty( this.scrollTipField );
		}

		/// <summary>True when the band is hidden.</summary>
		protected bool ShouldSerializeHidden()
		{
			return this.hidden;
		}

		/// <summary>True when the band holds row layouts.</summary>
		protected bool ShouldSerializeRowLayouts()
		{
			return null != this.rowLayouts && this.rowLayouts.Count > 0;
		}

		#endregion // ShouldSerialize of the band's settings
	}
}
