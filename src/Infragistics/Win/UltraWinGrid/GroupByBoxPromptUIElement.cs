using System;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The prompt of the group-by box, shown while no column is grouped by.
	/// </summary>
	public class GroupByBoxPromptUIElement : DependentTextUIElement
	{
		/// <summary>
		/// Creates the prompt element with the provider of its text.
		/// </summary>
		public GroupByBoxPromptUIElement( UIElement parent, IUIElementTextProvider provider ) : base( parent, provider )
		{
		}

		/// <summary>
		/// The accessible object of the prompt: static text whose value is the prompt.
		/// </summary>
		public class GroupByPromptAccessibleObject : UIElementAccessibleObject
		{
			/// <summary>
			/// Creates the accessible object of the prompt element.
			/// </summary>
			public GroupByPromptAccessibleObject( GroupByBoxPromptUIElement element )
				: base( element, AccessibleRole.StaticText, SR.GetString( "AccessibleName_GroupByBoxPrompt" ) )
			{
			}
		}
	}
}
