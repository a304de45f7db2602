using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;


namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Implements a type converter for the UltraToolbarsManager.DockWithinContainer property.
	/// </summary>
	public class DockWithinContainerConverter : ReferenceConverter
	{
		/// <summary>
		/// Initializes a new instance of the DockWithinContainerConverter class.
		/// </summary>
		/// <param name="type">Type of control to which this converter applies</param>
		public DockWithinContainerConverter( Type type ) : base( type )
		{
		}

		/// <summary>
		/// Method to test the value.
		/// </summary>
		/// <param name="context">Optional context information</param>
		/// <param name="value">The value to test</param>
		/// <returns>True if the specified value is allowed</returns>
		protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
		{
			// The second argument is passed as true here; the manager alone decides which controls
			// may be offered in the designer's list for this property.
			return UltraToolbarsManager.CanControlBeDockWithinContainer( value, true );
		}
	}
}
