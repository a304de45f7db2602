using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The accessible object of an element: its role, name and description as given, its screen
	/// bounds, its state from the element (visible, enabled) and, as parent, the accessible object
	/// of the control that shows it.
	/// </summary>
	public class UIElementAccessibleObject : AccessibleObjectWrapper
	{
		private UIElement element;
		private AccessibleRole role = AccessibleRole.Default;
		private string defaultName;
		private string defaultDescription;

		/// <summary>Creates the accessible object of the element with the role.</summary>
		public UIElementAccessibleObject(UIElement element, AccessibleRole role) : this(element, role, null)
		{
		}

		/// <summary>Creates the accessible object of the element with the role and name.</summary>
		public UIElementAccessibleObject(UIElement element, AccessibleRole role, string defaultName) : this(element, role, defaultName, null)
		{
		}

		/// <summary>Creates the accessible object of the element with the role, name and description.</summary>
		public UIElementAccessibleObject(UIElement element, AccessibleRole role, string defaultName, string defaultDescription)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			this.element = element;
			this.role = role;
			this.defaultName = defaultName;
			this.defaultDescription = defaultDescription;
		}

		/// <summary>Creates the accessible object of the element with the name and description.</summary>
		public UIElementAccessibleObject(UIElement element, string defaultName, string defaultDescription)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			this.element = element;
			this.defaultName = defaultName;
			this.defaultDescription = defaultDescription;
		}

		/// <summary>The element.</summary>
		public UIElement UIElement
		{
			get { return this.element; }
		}

		/// <summary>The control that shows the element.</summary>
		protected override Control GetMarshallingControl()
		{
			return this.element.Control;
		}

		/// <summary>The role given, else a client area.</summary>
		public override AccessibleRole Role
		{
			get { return this.role != AccessibleRole.Default ? this.role : AccessibleRole.Client; }
		}

		/// <summary>The name given.</summary>
		public override string Name
		{
			get { return this.defaultName; }
			set { this.defaultName = value; }
		}

		/// <summary>The description given.</summary>
		public override string Description
		{
			get { return this.defaultDescription; }
		}

		/// <summary>The element's rectangle on the screen.</summary>
		public override Rectangle Bounds
		{
			get
			{
				Control control = this.element.Control;
				if (control == null || control.IsDisposed || !control.IsHandleCreated)
					return Rectangle.Empty;
				return control.RectangleToScreen(this.element.Rect);
			}
		}

		/// <summary>The accessible object of the control that shows the element.</summary>
		public override AccessibleObject Parent
		{
			get
			{
				Control control = this.element.Control;
				return control != null ? control.AccessibilityObject : null;
			}
		}

		/// <summary>Invisible when the element is disposed or has no area, unavailable when it is disabled.</summary>
		public override AccessibleStates State
		{
			get
			{
				AccessibleStates state = AccessibleStates.None;
				if (this.element.Disposed || this.element.Rect.Width <= 0 || this.element.Rect.Height <= 0)
					state |= AccessibleStates.Invisible;
				if (!this.element.Enabled)
					state |= AccessibleStates.Unavailable;
				return state;
			}
		}
	}
}
