using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The text and appearance of the group-by box's prompt: the box's Prompt in its prompt
	/// appearance.
	/// </summary>
	internal class GroupByBoxPromptProvider : TextProviderBase
	{
		private GroupByBoxUIElement element;

		/// <summary>
		/// Creates the provider of the box element's prompt.
		/// </summary>
		internal GroupByBoxPromptProvider( GroupByBoxUIElement element )
		{
			this.element = element;
		}

		/// <summary>
		/// Resolves the prompt's appearance from the box, then the base fills the rest.
		/// </summary>
		public override void InitElementAppearance( UIElement elem, ref AppearanceData appData, ref AppearancePropFlags flags )
		{
			GroupByBox groupByBox = this.element.GroupByBox;

			if ( null != groupByBox )
				groupByBox.InternalResolvePromptAppearance( ref appData, ref flags );

			base.InitElementAppearance( elem, ref appData, ref flags );
		}

		/// <summary>
		/// The box's prompt.
		/// </summary>
		public override string GetText( DependentTextUIElement element )
		{
			GroupByBox groupByBox = this.element.GroupByBox;
			return null == groupByBox ? string.Empty : groupByBox.Prompt;
		}
	}
}
