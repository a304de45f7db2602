using System;
using System.Windows.Forms;
using System.Drawing;



namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// EmbeddableEditorOwnerBase implementation used by UltraOptionSet.
	/// </summary>
	public class UltraOptionSetControlOwnerInfo : Infragistics.Win.EmbeddableEditorOwnerBase
	{
		private UltraOptionSet ultraOptionSet;

		/// <summary>
		/// Initializes a new instance of the <see cref="UltraOptionSetControlOwnerInfo"/> class
		/// </summary>
		/// <param name="optionSet">UltraOptionSet is the owner of the embeddable editor being created.</param>
		public UltraOptionSetControlOwnerInfo(UltraOptionSet optionSet)
			: base()
		{
			this.ultraOptionSet = optionSet;
		}

		/// <summary>
		/// Gets a value indicating whether the owner and its associated control is in design mode.
		/// </summary>
		public override bool DesignMode
		{
			get
			{
				// Use IsDesignMode from the option set control.
				//
				return this.UltraOptionSet.IsDesignMode;
			}
		}

		/// <summary>
		/// Returns the IValueList that contains the list of the possible values of the control.
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		/// <returns>IValueList that represents the set of valid items for the owner.</returns>
		public override IValueList GetValueList(object ownerContext)
		{
			return this.UltraOptionSet.ValueList;
		}

		/// <summary>
		/// Returns the control that the embeddable editor is being used for
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		public override Control GetControl(object ownerContext)
		{
			return this.UltraOptionSet;
		}

		/// <summary>
		/// Returns the data type of the value being edited by the Owner (Ex. string, int, etc.).
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		public override Type GetDataType(object ownerContext)
		{
			// The values are whatever DataValue objects the list items hold, so no narrower type
			// is reported and no conversion is asked for.
			return typeof(object);
		}

		/// <summary>
		/// Gets the format information of the value being edited (currently not used).
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		/// <param name="format">Format string used in formatting text in the editing field. Currently not used.</param>
		/// <param name="provider">IFormatProvider used in formatting text in the editing field. Currently not used.</param>
		public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
			// No format string or provider is given, so the editor formats values with its own
			// defaults.
			format = null;
			provider = null;
		}

		/// <summary>
		/// Gets the value being edited.
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		/// <returns>The value of the currently selected value list item.</returns>
		public override object GetValue(object ownerContext)
		{
			// Outside edit mode, and while edit mode is still being entered, the editor's Value is
			// not yet the current value, so the selection in the value list is read instead. Once
			// editing is under way the editor's own Value wins, even if it differs from the list
			// selection.
			if (!this.UltraOptionSet.OptionSetEditor.IsInEditMode || this.UltraOptionSet.OptionSetEditor.IsEnteringEditMode)
			{
				int selectedIndex = this.UltraOptionSet.ValueList.SelectedIndex;

				// A selected index of -1 means nothing is selected, which maps to a null value;
				// IsNullable returns true to allow for this.
				if (selectedIndex == -1)
					return null;

				// The item's DataValue is returned, not its display text, so callers get the bound
				// value.
				return this.UltraOptionSet.ValueList.ValueListItems[selectedIndex].DataValue;
			}

			return this.UltraOptionSet.OptionSetEditor.Value;
		}

		/// <summary>
		/// Returns if the control is enabled.
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		public override bool IsEnabled(object ownerContext)
		{
			return this.UltraOptionSet.Enabled;
		}

		/// <summary>
		/// Returns the appearance for the specified 'area' in which the editor is
		/// showing.
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		/// <param name="appearance">The AppearanceData structure whose data is set based on the resolution.</param>
		/// <param name="requestedProps">Flags used to minimize the number of appearance properties that need to be resolved.</param>
		/// <param name="area">Area in the EmbeddableEditor in which the element is being drawn.</param>
		/// <param name="hotTracking">true if the element is being hot tracked</param>
		/// <param name="customArea">Indicates the region if a custom area was passed (currently ItemAppearance)</param>
		public override bool ResolveAppearance(
			object ownerContext,
			ref AppearanceData appearance,
			ref Infragistics.Win.AppearancePropFlags requestedProps,
			Infragistics.Win.EmbeddableEditorArea area,
			bool hotTracking,
			string customArea)
		{
			// Only the custom area named "ItemAppearance" gets the per-item appearance. Every
			// other area, custom or not, gets the control's overall appearance. The string must
			// match exactly, since the comparison is case-sensitive.
			if ( area == EmbeddableEditorArea.Custom &&
				 customArea == "ItemAppearance" )
			{
				this.UltraOptionSet.ResolveItemAppearance(ref appearance, ref requestedProps);
			}
			else
			{
				this.UltraOptionSet.ResolveAppearance(ref appearance, ref requestedProps);
			}
			// True is returned in both branches, so the caller always treats the appearance as
			// resolved by this owner.
			return true;
		}

		/// <summary>
		/// Returns a boolean value indicating when the editor should be drawn focused.
		/// </summary>
		/// <param name="ownerContext"></param>
		public override bool ShouldDrawFocus(object ownerContext)
		{
			// Show the focus whenever the control has the focus.
			//
			return this.GetControl(ownerContext).Focused;
		}

		/// <summary>
		/// Returns a boolean value indicating if the value can be null.
		/// </summary>
		/// <param name="ownerContext"></param>
		public override bool IsNullable(object ownerContext)
		{
			return true;
		}

		/// <summary>
		/// Returns the UseMnemonics value.
		/// </summary>
		/// <param name="ownerContext"></param>
		public override bool ShowHotkeyPrefix(object ownerContext)
		{
			return this.UltraOptionSet.UseMnemonics;
		}

		/// <summary>
		/// Provides the specified glyph info. If the specified glyph info has not been defined for this element the base method will be used.
		/// </summary>
		/// <param name="glyphType">The type of glyph being requested.</param>
		/// <param name="ownerContext"></param>
		/// <param name="glyphInfo">The glyph information.</param>
		public override bool GetGlyphInfo(GlyphType glyphType, object ownerContext, out GlyphInfoBase glyphInfo)
		{
			if (glyphType == Infragistics.Win.GlyphType.RadioButton)
			{
				// For radio buttons the control's resolved glyph info is used. If it is null,
				// false is returned so the default glyph applies, and the base class is not
				// consulted.
				glyphInfo = this.UltraOptionSet.GlyphInfoResolved;

				if (glyphInfo == null)
					return false;

				return true;
			}

			// Any other glyph type falls back to the base owner's behaviour.
			return base.GetGlyphInfo(glyphType, ownerContext, out glyphInfo);
		}

		/// <summary>
		/// Indicates if keyboard cues should be shown.
		/// </summary>
		/// <param name="ownerContext"></param>
		public override bool ShowKeyboardCues(object ownerContext)
		{
			// The null check guards the field, since the constructor accepts any reference. The
			// other members dereference it without checking.
			if (this.UltraOptionSet != null)
				return this.UltraOptionSet.ShouldShowKeyboardCues;

			// Use the base method if we have no internal object.
			return base.ShowKeyboardCues(ownerContext);
		}

		/// <summary>
		/// Returns an instance of the UltraOptionSet.
		/// </summary>
		private UltraOptionSet UltraOptionSet { get { return this.ultraOptionSet; } }

		#region Editor and Element

		/// <summary>
		/// Returns the editor of the UltraOptionSet.
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		public override EmbeddableEditorBase GetEditor(object ownerContext)
		{
			return this.UltraOptionSet.Editor;
		}

		/// <summary>
		/// Returns the resolved image transparent color of the UltraOptionSet.
		/// </summary>
		/// <param name="ownerContext"></param>
		public override Color GetImageTransparentColor(object ownerContext)
		{
			return this.UltraOptionSet.ImageTransparentColorResolved;
		}

		/// <summary>
		/// Returns the EmbeddableUIElement for the Editor's Element if the Editor is contained in a UIElement along with other UIElements (i.e. the Editor is being drawn with other UIElements in a grid)
		/// </summary>
		/// <param name="ownerContext">The context object passed into the contructor.</param>
		public override EmbeddableUIElementBase GetEditorElement(object ownerContext)
		{
			// The editor element is found by searching below the control's main element. It is
			// null before that element exists, and also when no embeddable element has been
			// created yet.
			UIElement mainElement = ((Infragistics.Win.IUltraControlElement)this.ultraOptionSet).MainUIElement;

			if (mainElement == null)
				return null;

			return mainElement.GetDescendant(typeof(EmbeddableUIElementBase)) as EmbeddableUIElementBase;
		}
		#endregion // Editor and Element

		#region AccessibilityNotifyClients
		/// <summary>
		/// Notifies any system-defined accessibility client applications that a specific event has occurred.
		/// This can affect the behavior of accessibility client applications (like MSAA).
		/// </summary>
		/// <param name="ownerContext"></param>
		/// <param name="eventId">Specifies the event, as an <see cref="AccessibleEvents"/> value.</param>
		/// <remarks>
		/// <p class="body">This method may cause any system-defined Server applications to call the <see cref="Control.AccessibilityObject"/> property. 
		/// Active Accessibility does not use the <b>NotifyWinEvent</b> method to pass messages between a Server application and its associated accessible object, namely, instances of the Active Accessibility <see cref="Control.AccessibilityObject"/> class.</p>
		/// <p class="body">Server applications must manage their own <see cref="Control.AccessibilityObject"/> interfaces and pass information directly, 
		/// rather than using the Win32 or Active Accessibility notification architecture, for the purposes of interacting with other instances of their own accessible objects. Failure to do this will result in an accessibility client calling other accessible objects.</p>
		/// <p class="body">For instances where your system drawn control creates its own accessibility object or alters its behavior, the accessibility object may provide the AccessibleRole of the object or a string for a UI Automation element.</p>
		/// </remarks>
		/// <seealso cref="Control.CreateAccessibilityInstance"/>
		public override void AccessibilityNotifyClients(object ownerContext, System.Windows.Forms.AccessibleEvents eventId)
		{
			// Accessibility events are passed to the control so it can raise them against its own
			// accessible object.
			this.ultraOptionSet.OnEditorAccessibleEventOccurred(eventId);
		}
		#endregion //AccessibilityNotifyClients
	}
}
