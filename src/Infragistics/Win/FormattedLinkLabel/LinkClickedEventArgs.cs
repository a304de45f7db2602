#region Using Directives

using System;
using System.Windows.Forms;
using System.Drawing.Design;

#endregion //Using Directives

namespace Infragistics.Win.FormattedLinkLabel
{
	#region LinkClickedEventArgs Class

	/// <summary>
	/// Event arguments for the <see cref="UltraFormattedLinkLabel.LinkClicked"/> event of the <b>UltraFormattedLinkLabel</b>.
	/// </summary>
	public class LinkClickedEventArgs : EventArgs
	{
		private string				linkRef;
		private string				linkText;
		private bool				addToVisitedLinks = true;
		private bool				openLink = true;
		private object				context;
		private MouseButtons		button;

		#region Constructor(s)

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkClickedEventArgs"/> class.
		/// </summary>
		/// <param name="linkRef">The value of the LinkRef attribute</param>
		/// <param name="linkText">THe value of the contents of the anchor tag, in other words, the "visible" or hot-track text</param>
		/// <param name="context">The context in which the event happens</param>
		/// <param name="button">The button that triggered the event.</param>
		public LinkClickedEventArgs( string linkRef, string linkText, object context, MouseButtons button ) : this( linkRef, linkText, context )
		{
			this.button = button;

			// Any button other than the left one turns off both opening the link and recording it
			// as visited. Handlers can turn these back on.
			if (this.button != MouseButtons.Left )
			{
				this.openLink = false;
				this.addToVisitedLinks = false;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LinkClickedEventArgs"/> class.
		/// </summary>
		/// <param name="linkRef">The value of the LinkRef attribute</param>
		/// <param name="linkText">THe value of the contents of the anchor tag, in other words, the "visible" or hot-track text</param>
		/// <param name="context">The context in which the event happens</param>
		public LinkClickedEventArgs( string linkRef, string linkText, object context )
		{
			this.linkRef = linkRef;
			this.linkText = linkText;
			this.context = context;
		}

		#endregion Constructor(s)

		#region Properties

		#region Public

		/// <summary>
		/// Returns the value of the LinkRef attribute
		/// </summary>
		/// <seealso cref="AddToVisitedLinks"/>
		/// <seealso cref="OpenLink"/>
		/// <seealso cref="LinkText"/>
		/// <seealso cref="Context"/>
		/// <seealso cref="Button"/>
		public string LinkRef { get { return this.linkRef; } }

		/// <summary>
		/// Returns the value of the contents of the anchor tag, in other words, the "visible" or hot-track text
		/// </summary>
		/// <seealso cref="AddToVisitedLinks"/>
		/// <seealso cref="OpenLink"/>
		/// <seealso cref="LinkRef"/>
		/// <seealso cref="Context"/>
		/// <seealso cref="Button"/>
		public string LinkText { get { return this.linkText; } }

		/// <summary>
		/// Returns the context of in which the event happens.
		/// </summary>
		/// <remarks>
		/// For the default XHTML action provider, only two possible values are returned.
		/// <ul>
		/// <li><b>LinkClickedContext.LinkSection</b>This value is returned if the
		/// event is clicked in an anchor tag.</li>
		/// <li><b>LinkClickedContext.TextSection</b>This value is returned if the
		/// event is clicked outside of an anchor tag.</li>
		/// </ul>
		/// </remarks>
		/// <seealso cref="AddToVisitedLinks"/>
		/// <seealso cref="OpenLink"/>
		/// <seealso cref="LinkText"/>
		/// <seealso cref="LinkRef"/>
		/// <seealso cref="Button"/>
		public object Context { get { return this.context; } }

		/// <summary>
		/// Returns or sets whether the LinkRef value will be added to the <see cref="UltraFormattedLinkLabel.VisitedLinks"/>.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, if the user right-clicks a link (MouseButton != MouseButtons.Left),
		/// the <b>Button</b> property will be set to MouseButtons.Right, the <b>AddToVisitedLinks</b> property
		/// will be false and the <b>OpenLink</b> property will be false. These values can
		/// be overidden in the <see cref="UltraFormattedLinkLabel.LinkClicked"/> event handler.</para>
		/// </remarks>
		/// <seealso cref="LinkRef"/>
		/// <seealso cref="LinkText"/>
		/// <seealso cref="OpenLink"/>
		/// <seealso cref="Context"/>
		/// <seealso cref="Button"/>
		public bool AddToVisitedLinks
		{
			get { return this.addToVisitedLinks; }
			set { this.addToVisitedLinks = value; }
		}

		/// <summary>
		/// Returns or sets whether the link will be opened if the <see cref="UltraFormattedLinkLabel.LinkClicked"/> event handler does not cancel the event.
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, if the user right-clicks a link (MouseButton != MouseButtons.Left),
		/// the <b>Button</b> property will be set to MouseButtons.Right, the <b>AddToVisitedLinks</b> property
		/// will be false and the <b>OpenLink</b> property will be false. These values can
		/// be overidden in the <see cref="UltraFormattedLinkLabel.LinkClicked"/> event handler.</para>
		/// </remarks>
		/// <seealso cref="LinkRef"/>
		/// <seealso cref="LinkText"/>
		/// <seealso cref="AddToVisitedLinks"/>
		/// <seealso cref="Context"/>
		/// <seealso cref="Button"/>
		public bool OpenLink
		{
			get { return this.openLink; }
			set { this.openLink = value; }
		}

		/// <summary>
		/// Returns which mouse button was used to click on the link which triggered the event
		/// </summary>
		/// <remarks>
		/// <para class="body">By default, if the user right-clicks a link (MouseButton != MouseButtons.Left),
		/// the <b>Button</b> property will be set to MouseButtons.Right, the <b>AddToVisitedLinks</b> property
		/// will be false and the <b>OpenLink</b> property will be false. These values can
		/// be overidden in the <see cref="UltraFormattedLinkLabel.LinkClicked"/> event handler.</para>
		/// </remarks>
		/// <seealso cref="LinkRef"/>
		/// <seealso cref="LinkText"/>
		/// <seealso cref="AddToVisitedLinks"/>
		/// <seealso cref="Context"/>
		/// <seealso cref="OpenLink"/>
		public MouseButtons Button { get { return this.button; } }

		#endregion //Public

		#endregion Properties
	}

	#endregion LinkClickedEventArgs Class
}
