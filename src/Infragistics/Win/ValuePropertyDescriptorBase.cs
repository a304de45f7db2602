using System;
using System.ComponentModel;

namespace Infragistics.Win
{
	/// <summary>
	/// The property descriptor of a list whose items are plain values: the one "property" of an item is
	/// the item itself, of the given type. Subclasses say whether and how the value can be set.
	/// </summary>
	public abstract class ValuePropertyDescriptorBase : PropertyDescriptor
	{
		private Type type;

		protected ValuePropertyDescriptorBase( Type type, string name ) : base( name, null )
		{
			this.type = type != null ? type : typeof( object );
		}

		public override Type ComponentType
		{
			get { return this.type; }
		}

		public override Type PropertyType
		{
			get { return this.type; }
		}

		/// <summary>
		/// The item itself.
		/// </summary>
		public override object GetValue( object component )
		{
			return component;
		}

		public override bool CanResetValue( object component )
		{
			return false;
		}

		public override void ResetValue( object component )
		{
		}

		public override bool ShouldSerializeValue( object component )
		{
			return false;
		}
	}
}
