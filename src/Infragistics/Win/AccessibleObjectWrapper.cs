using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// The base of the accessible objects of the library's elements, objects and editors: it names
	/// the control that shows the object (<see cref="GetMarshallingControl"/>) and finds the element
	/// that shows a child object.
	/// </summary>
	public abstract class AccessibleObjectWrapper : AccessibleObject
	{
		/// <summary>Creates the accessible object.</summary>
		protected AccessibleObjectWrapper()
		{
		}

		/// <summary>
		/// The accessible object of the library that stands for the object: the object itself when
		/// it is one, else null.
		/// </summary>
		public static AccessibleObjectWrapper FromAccessibleObject(AccessibleObject accessibleObject)
		{
			return accessibleObject as AccessibleObjectWrapper;
		}

		/// <summary>The accessible object handed to the framework: this object.</summary>
		public AccessibleObject AccessibleObject
		{
			get { return this; }
		}

		/// <summary>The control whose thread the members are read on, or null for the calling thread.</summary>
		protected virtual Control GetMarshallingControl()
		{
			return null;
		}

		/// <summary>The control whose thread the members are read on (<see cref="GetMarshallingControl"/>).</summary>
		protected internal Control MarshallingControl
		{
			get { return this.GetMarshallingControl(); }
		}

		/// <summary>True if the object has a default action to perform.</summary>
		protected virtual bool CanPerformDefaultAction
		{
			get { return !string.IsNullOrEmpty(this.DefaultAction); }
		}

		/// <summary>The element that shows a child accessible object, or null.</summary>
		protected internal virtual UIElement GetChildUIElement(AccessibleObjectWrapper child)
		{
			return null;
		}
	}
}
