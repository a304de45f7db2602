using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.Peek
{
	/// <summary>
	/// What a <see cref="PeekControl"/> shows and where: the owner's caption and caption buttons, its content
	/// control and margins, the control it peeks from and the rectangle it must not cover, its appearances and
	/// when it closes.
	/// </summary>
	public interface IPeekOwner
	{
		/// <summary>The milliseconds the peek stays after the mouse leaves it.</summary>
		int AutoHideDelay { get; }
		/// <summary>The style of the caption buttons.</summary>
		UIElementButtonStyle ButtonStyle { get; }
		/// <summary>The caption (formatted text).</summary>
		string Caption { get; }
		/// <summary>The buttons left of the caption.</summary>
		PeekCaptionButtonsCollection CaptionButtonsLeft { get; }
		/// <summary>The buttons right of the caption.</summary>
		PeekCaptionButtonsCollection CaptionButtonsRight { get; }
		/// <summary>The space round the caption.</summary>
		Padding CaptionMargin { get; }
		/// <summary>The control shown in the peek.</summary>
		Control Content { get; }
		/// <summary>The space round the content.</summary>
		Padding ContentMargin { get; }
		/// <summary>The rectangle (screen coordinates) the peek is shown beside and does not cover.</summary>
		Rectangle ExclusionRect { get; }
		/// <summary>The control the peek belongs to.</summary>
		Control Owner { get; }
		/// <summary>Where the peek prefers to stand next to the exclusion rectangle.</summary>
		PeekLocation PreferredLocation { get; }
		/// <summary>Called when the peek has closed.</summary>
		void OnPeekClosed();
		/// <summary>Raised when what the peek shows has changed.</summary>
		event EventHandler UpdatePeek;
		/// <summary>Resolves the peek's appearance for the role.</summary>
		void ResolvePeekAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole);
		/// <summary>Resolves the caption's appearance for the role.</summary>
		void ResolvePeekCaptionAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIRole uiRole);
	}
}
