#region Using directives

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Infragistics.Win.Misc.Design
{
	/// <summary>
	/// Provides filtering of the ILayoutControl values
	/// </summary>
	public class LayoutControlContainerTypeConverter : ReferenceConverter
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public LayoutControlContainerTypeConverter()
			: base( typeof( Control ) )
		{
			
		}

		/// <summary>
		/// Indicates whether a standard set of values can be retrieved from this instance.
		/// </summary>
		/// <param name="context">A container used to retrieve formatting information.</param>
		/// <returns>True if a standard set of valid values can be retrieved; otherwise, false.</returns>
		public override bool GetStandardValuesSupported( ITypeDescriptorContext context )
		{
			// Returning true means the designer shows a standard-values list for this property.
			return true;
		}

		/// <summary>
		/// Filters out the ilayoutcontrol values
		/// </summary>
		protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
		{
			// Only layout managers support filtering. For any other instance no value is offered,
			// although null is accepted when the instance is a layout manager.
			ControlLayoutManagerBase layoutManager = context.Instance as ControlLayoutManagerBase;

			if (layoutManager == null)
				return false;

			if ( value == null )
				return true;

			Control valueAsControl = value as Control;

			if (valueAsControl == null)
				return false;

			// The second argument is passed as false. Whether the control qualifies as a container
			// is left to the layout manager.
			return layoutManager.IsValidControlContainer( valueAsControl, false );
		}
	}
}
