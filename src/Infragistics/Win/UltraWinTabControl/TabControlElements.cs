using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The area of the tab control that shows the selected tab's page, drawn with the page area appearance and the
	/// border of the tab style.
	/// </summary>
	public class TabPageAreaUIElement : UIElement
	{
		private UltraTabControlBase tabControl;

		internal TabPageAreaUIElement( UIElement parent, UltraTabControlBase tabControl ) : base( parent )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Returns the border the tab manager draws around the page.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get { return this.tabControl.TabManager.TabPageBorderStyle; }
		}

		/// <summary>
		/// Resolves the page area appearance of the selected tab and the tab control.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.tabControl.ResolveClientAreaAppearance( ref appearance, ref requestedProps );
		}
	}

	/// <summary>
	/// Shows the position of the selected tab among the tabs ("Page 1 of 3") in the designer.
	/// </summary>
	public class TabPageNumberUIElement : TextUIElement
	{
		private UltraTabControlBase tabControl;

		internal TabPageNumberUIElement( UIElement parent, UltraTabControlBase tabControl ) : base( parent, string.Empty )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Returns the page number text of the selected tab.
		/// </summary>
		public override string Text
		{
			get { return this.tabControl.Page_X_of_X_Text; }
			set { }
		}
	}

	/// <summary>
	/// The back and next buttons that move the selection to the previous or next tab.
	/// </summary>
	public class WizardNavigationUIElement : UIElement
	{
		private UltraTabControlBase tabControl;

		internal WizardNavigationUIElement( UIElement parent, UltraTabControlBase tabControl ) : base( parent )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Places the back button at the left end and the next button at the right end.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElements = this.ChildElements;
			WizardNavigationButtonUIElement back = (WizardNavigationButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( WizardNavigationButtonUIElement ), true );
			WizardNavigationButtonUIElement next = (WizardNavigationButtonUIElement)UIElement.ExtractExistingElement( oldElements, typeof( WizardNavigationButtonUIElement ), true );

			this.ChildElements.Clear();

			if ( back == null || !back.IsBack )
				back = new WizardNavigationButtonUIElement( this, this.tabControl, true );
			if ( next == null || next.IsBack )
				next = new WizardNavigationButtonUIElement( this, this.tabControl, false );

			Rectangle rect = this.RectInsideBorders;
			int width = Math.Min( UltraTabControlBase.WizardButtonUIElementWidth, rect.Width / 2 );

			back.Rect = new Rectangle( rect.X, rect.Y, width, rect.Height );
			next.Rect = new Rectangle( rect.Right - width, rect.Y, width, rect.Height );

			this.ChildElements.Add( back );
			this.ChildElements.Add( next );
		}
	}

	/// <summary>
	/// A back or next button of the wizard navigation, showing its arrow.
	/// </summary>
	public class WizardNavigationButtonUIElement : ButtonUIElementBase
	{
		private UltraTabControlBase tabControl;
		private bool isBack;

		internal WizardNavigationButtonUIElement( UIElement parent, UltraTabControlBase tabControl, bool isBack ) : base( parent )
		{
			this.tabControl = tabControl;
			this.isBack = isBack;
		}

		internal bool IsBack
		{
			get { return this.isBack; }
		}

		/// <summary>
		/// Returns whether there is a tab to move to.
		/// </summary>
		public override bool Enabled
		{
			get { return this.TargetTab != null; }
		}

		private UltraTab TargetTab
		{
			get
			{
				UltraTab selected = this.tabControl.SelectedTab;
				VisibleTabsCollection tabs = this.tabControl.VisibleTabs;

				if ( selected == null )
					return this.isBack ? null : tabs.FirstSelectableTab;

				return this.isBack ? tabs.GetPreviousSelectableTab( selected ) : tabs.GetNextSelectableTab( selected );
			}
		}

		/// <summary>
		/// Selects the previous or next tab.
		/// </summary>
		protected override bool ButtonClick()
		{
			UltraTab target = this.TargetTab;
			if ( target != null )
				this.tabControl.SelectedTab = target;

			return true;
		}

		/// <summary>
		/// Places the arrow image in the button.
		/// </summary>
		protected override void PositionChildElements()
		{
			ImageUIElement arrow = (ImageUIElement)UIElement.ExtractExistingElement( this.ChildElements, typeof( ImageUIElement ), true );

			this.ChildElements.Clear();

			Image image = this.isBack ? this.tabControl.ArrowLeftImage : this.tabControl.ArrowRightImage;
			if ( image == null )
				return;

			if ( arrow == null )
				arrow = new ImageUIElement( this, image );
			else
				arrow.Image = image;

			arrow.Rect = this.RectInsideBorders;
			this.ChildElements.Add( arrow );
		}
	}

	/// <summary>
	/// The turned-down corner of a note page: a click turns to the previous (left) or next (right) page.
	/// </summary>
	public class NotePageEarMarkUIElement : ImageUIElement
	{
		private UltraTabControlBase tabControl;
		private bool isLeft;

		internal NotePageEarMarkUIElement( UIElement parent, UltraTabControlBase tabControl, bool isLeft ) : base( parent, null )
		{
			this.tabControl = tabControl;
			this.isLeft = isLeft;
		}

		/// <summary>
		/// Selects the previous or next tab.
		/// </summary>
		protected internal override void OnClick()
		{
			UltraTab selected = this.tabControl.SelectedTab;
			VisibleTabsCollection tabs = this.tabControl.VisibleTabs;
			UltraTab target;

			if ( selected == null )
				target = this.isLeft ? tabs.LastSelectableTab : tabs.FirstSelectableTab;
			else
				target = this.isLeft ? tabs.GetPreviousSelectableTab( selected ) : tabs.GetNextSelectableTab( selected );

			if ( target != null )
				this.tabControl.SelectedTab = target;
		}
	}

	/// <summary>
	/// The area of the tab control that holds its tabs, drawn with the tab header area appearance.
	/// </summary>
	public class TabHeaderAreaUIElement : TabGroupUIElement
	{
		private UltraTabControlBase tabControl;

		internal TabHeaderAreaUIElement( UIElement parent, UltraTabControlBase tabControl ) : base( parent, tabControl.TabManager )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Resolves the tab header area appearance of the tab control.
		/// </summary>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.tabControl.ResolveTabHeaderAreaAppearance( ref appearance, ref requestedProps );

			base.InitAppearance( ref appearance, ref requestedProps );
		}
	}
}
