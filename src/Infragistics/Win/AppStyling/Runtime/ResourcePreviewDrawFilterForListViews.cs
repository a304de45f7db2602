using Infragistics.Win.UltraWinListView;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Implements <see cref="IUIElementDrawFilter"/> for drawing the preview of an Appearance object in a UltraListView.
	/// </summary>
	internal class ResourcePreviewDrawFilterForListViews : IUIElementDrawFilter
	{
		private AppStylistSupport appStylistSupport;

		/// <summary>
		/// Creates a new instance of class.
		/// </summary>
		/// <param name="appStylistSupport">The AppStylistSupport Instance.</param>
		internal ResourcePreviewDrawFilterForListViews(AppStylistSupport appStylistSupport)
		{
			this.appStylistSupport = appStylistSupport;
		}

		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			// Only image elements are intercepted, so the preview replaces the item's icon while
			// text and other parts draw normally.
			if (drawParams.Element is ImageUIElement)
			{
				return DrawPhase.BeforeDrawElement;
			}

			return DrawPhase.None;
		}

		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			// Elements outside a list view item, or items whose Value is not ResourceSettings,
			// fall back to default drawing by returning false.
			UltraListViewItem listViewItem = drawParams.Element.GetContext(typeof(UltraListViewItem)) as UltraListViewItem;

			if (listViewItem == null)
				return false;

            ResourceSettings resSettings = listViewItem.Value as ResourceSettings;

			if (resSettings == null)
				return false;

			// Pass the image element's Rect as the area on which the preview should be drawn.
			//
			this.appStylistSupport.DrawAppearancePreview(resSettings.Appearance, drawParams.Graphics, drawParams.Element.Rect);

			// Returning true suppresses the default image drawing so the preview is not overdrawn.
			return true;
		}
	}
}
