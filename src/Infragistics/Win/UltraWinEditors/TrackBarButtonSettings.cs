using System;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Win;
using System.Drawing.Design;
using Infragistics.Shared.Serialization;
using PropChangeEventHandler = Infragistics.Shared.SubObjectPropChangeEventHandler;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// A class that holds the button settings for the TrackBar.
	/// </summary>
	[TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class TrackBarButtonSettings : SubObjectBase
	{
		#region Private Vars

		private DefaultableBoolean showIncrementButtons;
		private DefaultableBoolean showMinMaxButtons;
		private TrackBarButtonLocation buttonLocation;

		private TrackBarEditor trackBarEditor;

		/// <summary>
		/// Size.Empty means "not set": ButtonSizeResolved then substitutes the view-style default,
		/// and the size is not persisted.
		/// </summary>
		private Size buttonSize = Size.Empty;
		/// <summary>
		/// The initial spacing of 1 is the default that ShouldSerializeButtonSpacing and
		/// ResetButtonSpacing compare against and restore.
		/// </summary>
		private int buttonSpacing = 1;

		// appearance
		private AppearanceHolder decrementAppearanceHolder = null;
		private AppearanceHolder decrementHotTrackAppearanceHolder = null;
		private AppearanceHolder decrementPressedAppearanceHolder = null;

		private AppearanceHolder incrementAppearanceHolder = null;
		private AppearanceHolder incrementHotTrackAppearanceHolder = null;
		private AppearanceHolder incrementPressedAppearanceHolder = null;

		private AppearanceHolder maxAppearanceHolder = null;
		private AppearanceHolder maxHotTrackAppearanceHolder = null;
		private AppearanceHolder maxPressedAppearanceHolder = null;

		private AppearanceHolder minAppearanceHolder = null;
		private AppearanceHolder minHotTrackAppearanceHolder = null;
		private AppearanceHolder minPressedAppearanceHolder = null;

		/// <summary>
		/// This size is internal so other code can share the Standard default. The three sizes
		/// below stay private to the view-style resolution.
		/// </summary>
		internal static Size DefaultStandardButtonSize = new Size(20, 20);
		private static Size DefaultOffice2007ButtonSize = new Size(16, 16);
		private static Size DefaultOffice2007BlueButtonSize = new Size(18, 18);
		private static Size DefaultVistaButtonSize = new Size(20, 20);

		#endregion // Private Vars

		#region Constructor

		/// <summary>
		/// The editor passed in must be non-null. The resolved properties read its view style, and
		/// ButtonSize and ButtonSizeResolved use its style property cache and edited element.
		/// </summary>
		internal TrackBarButtonSettings(TrackBarEditor trackBarEditor)
		{
			this.trackBarEditor = trackBarEditor;
		}

		#endregion //Constructor

		#region Properties

		#region ButtonLocation

		/// <summary>
		/// Gets/sets the location of the navigation buttons. 
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_ButtonLocation")]
		public TrackBarButtonLocation ButtonLocation
		{
			get
			{
				return this.buttonLocation;
			}
			set
			{
				// The equality check runs before validation, so assigning the current value never
				// throws and raises no change notification.
				if (this.buttonLocation == value)
					return;

				// Only named members of the enum are accepted. A cast integer outside them throws
				// InvalidEnumArgumentException and leaves the old value in place.
				if (!Enum.IsDefined(typeof(TrackBarButtonLocation), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(TrackBarButtonLocation));

				this.buttonLocation = value;

				this.NotifyPropChange(TrackBarPropertyIds.ButtonLocation);
			}
		}
		#endregion // ButtonLocation
		
		#region ButtonLocationResolved

		/// <summary>
		/// Returns the resolved <see cref="TrackBarButtonLocation"/>.
        /// </summary>
		/// <value>Returns <see cref="TrackBarButtonLocation.Split"/> if <see cref="ButtonLocation"/> property is set to <see cref="TrackBarButtonLocation.Default"/>; otherwise, this value is equal to the <see cref="ButtonLocation"/> property</value>
		/// <remarks>
		/// <para class="body">This property represents the resolved state of the <see cref="ButtonLocation"/> property. If the <see cref="ButtonLocation"/> property is set directly then this property would return the same value as the <see cref="ButtonLocation"/> property. However, if the <see cref="ButtonLocation"/> property is set to <see cref="TrackBarButtonLocation.Default"/> (the default value for that property) then this property will return <see cref="TrackBarButtonLocation.Split"/> for every <see cref="TrackBarViewStyle"/>.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonLocation"/>
		[Browsable(false)]
		public TrackBarButtonLocation ButtonLocationResolved
		{
			get
			{
				if (this.buttonLocation != TrackBarButtonLocation.Default)
					return this.buttonLocation;

				// otherwise return the default resolve order
				TrackBarViewStyle viewStyle = this.trackBarEditor.ViewStyleResolved;

				// Every view style, including unlisted ones, resolves a Default location to Split.
				switch (viewStyle)
				{
					case TrackBarViewStyle.Standard:
					case TrackBarViewStyle.Office2007:
					case TrackBarViewStyle.VistaFlat:
						return TrackBarButtonLocation.Split;
					default:
						return TrackBarButtonLocation.Split;
				}
					
			}
		}

		#endregion // ButtonLocationResolved

		#region ShouldSerializeButtonLocation

		/// <summary>
		/// Returns true if the <see cref="ButtonLocation"/> property is not the default value.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeButtonLocation()
		{
			return this.buttonLocation != TrackBarButtonLocation.Default;
		}

		#endregion // ShouldSerializeButtonLocation

		#region ResetButtonLocation

		/// <summary>
		/// Resets the <see cref="ButtonLocation"/> property to its default value
		/// </summary>
		public void ResetButtonLocation()
		{
			// This goes through the setter, so a change notification is raised only if the
			// location was not already Default.
			this.ButtonLocation = TrackBarButtonLocation.Default;
		}

		#endregion // ResetButtonLocation

		#region ButtonSize

		/// <summary>
		/// Gets/sets the size of the navigation buttons. 
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_ButtonSize")]
		public Size ButtonSize
		{
			get
			{
				return this.buttonSize;
			}
			set
			{
				if (value == this.buttonSize)
					return;

				this.buttonSize = value;

				// Resolved sizes may already sit in the style property cache. Clearing it makes
				// the next ButtonSizeResolved read pick up the new value instead of a stale one.
				this.trackBarEditor.StylePropertyCache.ClearCachedPropertyValues();

				this.NotifyPropChange(TrackBarPropertyIds.ButtonSize);
			}
		}
		#endregion // ButtonSize

		#region ButtonSizeResolved

		/// <summary>
		/// Returns the resolved <see cref="Size"/>.
        /// </summary>
		/// <value>Returns a default size based on the resolved view style if <see cref="ButtonSize"/> property is set to (0,0); otherwise, this value is equal to the <see cref="ButtonSize"/> property</value>
		/// <remarks>
		/// <para class="body">This property represents the resolved state of the <see cref="ButtonSize"/> property. If the <see cref="ButtonSize"/> property is set directly then this property would return the same value as the <see cref="ButtonSize"/> property. However, if the <see cref="ButtonSize"/> property is set to (0,0) (the default value for that property) then this property will return a resolved, non-default value. It takes the <see cref="TrackBarViewStyle"/> into account when resolving the value. If the resolved <b>ViewStyle</b> is <see cref="TrackBarViewStyle.Office2007"/> then a smaller size depending on the color scheme would be returned; if it is <see cref="TrackBarViewStyle.VistaFlat"/> the Vista default size would be returned. Otherwise <see cref="TrackBarButtonSettings.DefaultStandardButtonSize"/> would be returned. While an element is being edited, the value is resolved through the editor's style property cache.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonSize"/>
		[Browsable(false)]
		public Size ButtonSizeResolved
		{
			get
			{
                

				// The default size is always computed from the view style, even when a size is
				// set, because the cache path below needs it as its fallback.
				TrackBarViewStyle viewStyle = this.trackBarEditor.ViewStyleResolved;
				Size defaultSize;

				switch (viewStyle)
				{
					case TrackBarViewStyle.Standard:
						defaultSize = DefaultStandardButtonSize;
						break;
					case TrackBarViewStyle.Office2007:
						// Office2007 uses 18x18 for the Blue color scheme and 16x16 for any other
						// scheme, so the result depends on a global color scheme as well as on
						// this editor.
						defaultSize = Office2007ColorTable.ColorSchemeResolved == Office2007ColorScheme.Blue ? DefaultOffice2007BlueButtonSize : DefaultOffice2007ButtonSize;
						break;
					case TrackBarViewStyle.VistaFlat:
						defaultSize = DefaultVistaButtonSize;
						break;
					// Any unlisted view style gets the Standard size, 20x20.
					default:
						defaultSize = DefaultStandardButtonSize;
						break;
				}

                // Outside an edit session, the stored size wins unless it is Size.Empty, the "not
                // set" marker. Empty falls back to the view-style default.
                if (this.trackBarEditor.ElementBeingEdited == null)
                {
                    if (this.buttonSize != Size.Empty)
                        return this.buttonSize;
                    else
                        return defaultSize;
                }

                object resolvedValue;
                // During editing, the value is resolved through the editor's style property cache,
                // keyed by the edited element's owner and owner context. The 0 is the slot this
                // size uses in that cache.
                bool cached = this.trackBarEditor.StylePropertyCache.GetCachedProperty(trackBarEditor.ElementBeingEdited.Owner, trackBarEditor.ElementBeingEdited.OwnerContext, 0, out resolvedValue);
                if (!cached)
                    resolvedValue = trackBarEditor.StylePropertyCache.CachePropertyValue(trackBarEditor.ElementBeingEdited.Owner, trackBarEditor.ElementBeingEdited.OwnerContext, 0, this.buttonSize, Size.Empty, defaultSize);

                // The cache hands back an object, so it is unboxed here. Whatever was cached under
                // slot 0 must be a Size.
                return (Size)resolvedValue; 

			}
		}
		 
		#endregion // ButtonSizeResolved

		#region ShouldSerializeButtonSize

		/// <summary>
		/// Returns true if the <see cref="ButtonSize"/> property is not the default value.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeButtonSize()
		{
			// Size.Empty (0,0) is the unset marker, so only an explicitly set size is persisted.
			return this.buttonSize != Size.Empty;
		}

		#endregion // ShouldSerializeButtonSize

		#region ResetButtonSize

		/// <summary>
		/// Resets the <see cref="ButtonSize"/> property to its default value
		/// </summary>
		public void ResetButtonSize()
		{
			// This goes through the setter, so the style cache is cleared and listeners are
			// notified if the size was set.
			this.ButtonSize = Size.Empty;
		}

		#endregion // ResetButtonSize

		#region ButtonSpacing

		/// <summary>
		/// Gets/sets the spacing between the slider handle and the buttons.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_ButtonSpacing")]
		public int ButtonSpacing
		{
			get
			{
				return this.buttonSpacing;
			}
			set
			{
				// Re-assigning the current spacing returns before validation, so no notification
				// is raised.
				if (value == this.buttonSpacing)
					return;

				// Zero is allowed, meaning no gap. Only negative values are rejected, and the
				// stored spacing stays as it was when they are.
				if (value < 0)
					throw new ArgumentOutOfRangeException("value", SR.GetString("LE_ArgumentOutOfRangeException_111"));

				this.buttonSpacing = value;

				this.NotifyPropChange(TrackBarPropertyIds.ButtonSpacing);
			}
		}
		#endregion // ButtonSpacing

		#region ShouldSerializeButtonSpacing

		/// <summary>
		/// Returns true if the <see cref="ButtonSpacing"/> property is not the default value.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeButtonSpacing()
		{
			// The value 1 must stay in step with the field initializer and with
			// ResetButtonSpacing; otherwise the default would be persisted or a reset would not
			// clear it.
			return this.buttonSpacing != 1;
		}

		#endregion // ShouldSerializeButtonSpacing

		#region ResetButtonSpacing

		/// <summary>
		/// Resets the <see cref="ButtonSpacing"/> property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetButtonSpacing()
		{
			// Resetting goes through the property setter so that listeners get notified when the
			// value actually changes.
			this.ButtonSpacing = 1;
		}

		#endregion // ResetButtonSpacing

		#region DecrementButtonAppearance

		/// <summary>
		/// Returns or sets the appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_DecrementButtonAppearance")]
		public AppearanceBase DecrementButtonAppearance
		{
			get
			{
				// The holder is created lazily on first read and hooked to
				// SubObjectPropChangeHandler, so edits made through the returned appearance reach
				// OnSubObjectPropChanged.
				if (this.decrementAppearanceHolder == null)
				{
					this.decrementAppearanceHolder = new AppearanceHolder();
					this.decrementAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.decrementAppearanceHolder.Appearance;
			}
			set
			{
				// The setter proceeds when no holder exists, when the holder has no appearance
				// yet, or when a different object is assigned. Assigning the same appearance that
				// is already held is a no-op.
				if (this.decrementAppearanceHolder == null ||
					!this.decrementAppearanceHolder.HasAppearance ||
					value != this.decrementAppearanceHolder.Appearance)
				{
					// The holder is created and hooked here too, because the setter can run before
					// any getter.
					if (this.decrementAppearanceHolder == null)
					{
						this.decrementAppearanceHolder = new AppearanceHolder();
						this.decrementAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.decrementAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="DecrementButtonAppearance"/>
		[Browsable(false)]
		public bool HasDecrementButtonAppearance
		{
			// This reports false when no holder exists, so checking it never creates a holder. The
			// getter, by contrast, always creates one.
			get { return this.decrementAppearanceHolder == null ? false : this.decrementAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="DecrementButtonAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeDecrementButtonAppearance()
		{
			// An appearance is persisted only when one exists and the holder itself reports
			// something worth saving.
			return this.HasDecrementButtonAppearance && this.decrementAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDecrementButtonAppearance()
		{
			// This does nothing when no appearance exists, so a reset never allocates a holder.
			if (this.HasDecrementButtonAppearance)
				this.decrementAppearanceHolder.Reset();
		}

		#endregion // DecrementButtonAppearance

		#region DecrementButtonHotTrackAppearance

		/// <summary>
		/// Returns or sets the hot tracked appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_DecrementButtonHotTrackAppearance")]
		public AppearanceBase DecrementButtonHotTrackAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.decrementHotTrackAppearanceHolder == null)
				{
					this.decrementHotTrackAppearanceHolder = new AppearanceHolder();
					this.decrementHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.decrementHotTrackAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.decrementHotTrackAppearanceHolder == null ||
					!this.decrementHotTrackAppearanceHolder.HasAppearance ||
					value != this.decrementHotTrackAppearanceHolder.Appearance)
				{
					if (this.decrementHotTrackAppearanceHolder == null)
					{
						this.decrementHotTrackAppearanceHolder = new AppearanceHolder();
						this.decrementHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.decrementHotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonHotTrackAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="DecrementButtonHotTrackAppearance"/>
		[Browsable(false)]
		public bool HasDecrementButtonHotTrackAppearance
		{
			get { return this.decrementHotTrackAppearanceHolder == null ? false : this.decrementHotTrackAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="DecrementButtonHotTrackAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeDecrementButtonHotTrackAppearance()
		{
			return this.HasDecrementButtonHotTrackAppearance && this.decrementHotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the hot tracked appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDecrementButtonHotTrackAppearance()
		{
			if (this.HasDecrementButtonHotTrackAppearance)
				this.decrementHotTrackAppearanceHolder.Reset();
		}

		#endregion // DecrementButtonHotTrackAppearance
		
		#region DecrementButtonPressedAppearance

		/// <summary>
		/// Returns or sets the pressed appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_DecrementButtonPressedAppearance")]
		public AppearanceBase DecrementButtonPressedAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.decrementPressedAppearanceHolder == null)
				{
					this.decrementPressedAppearanceHolder = new AppearanceHolder();
					this.decrementPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.decrementPressedAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.decrementPressedAppearanceHolder == null ||
					!this.decrementPressedAppearanceHolder.HasAppearance ||
					value != this.decrementPressedAppearanceHolder.Appearance)
				{
					if (this.decrementPressedAppearanceHolder == null)
					{
						this.decrementPressedAppearanceHolder = new AppearanceHolder();
						this.decrementPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.decrementPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonPressedAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="DecrementButtonPressedAppearance"/>
		[Browsable(false)]
		public bool HasDecrementButtonPressedAppearance
		{
			get { return this.decrementPressedAppearanceHolder == null ? false : this.decrementPressedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="DecrementButtonPressedAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeDecrementButtonPressedAppearance()
		{
			return this.HasDecrementButtonPressedAppearance && this.decrementPressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the pressed appearance for the decrement button. This controls the look of the button that will decrement the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDecrementButtonPressedAppearance()
		{
			if (this.HasDecrementButtonPressedAppearance)
				this.decrementPressedAppearanceHolder.Reset();
		}

		#endregion // DecrementButtonPressedAppearance

		#region IncrementButtonAppearance

		/// <summary>
		/// Returns or sets the appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_IncrementButtonAppearance")]
		public AppearanceBase IncrementButtonAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.incrementAppearanceHolder == null)
				{
					this.incrementAppearanceHolder = new AppearanceHolder();
					this.incrementAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.incrementAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.incrementAppearanceHolder == null ||
					!this.incrementAppearanceHolder.HasAppearance ||
					value != this.incrementAppearanceHolder.Appearance)
				{
					if (this.incrementAppearanceHolder == null)
					{
						this.incrementAppearanceHolder = new AppearanceHolder();
						this.incrementAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.incrementAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="IncrementButtonAppearance"/>
		[Browsable(false)]
		public bool HasIncrementButtonAppearance
		{
			get { return this.incrementAppearanceHolder == null ? false : this.incrementAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="IncrementButtonAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeIncrementButtonAppearance()
		{
			return this.HasIncrementButtonAppearance && this.incrementAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetIncrementButtonAppearance()
		{
			if (this.HasIncrementButtonAppearance)
				this.incrementAppearanceHolder.Reset();
		}

		#endregion // IncrementButtonAppearance

		#region IncrementButtonHotTrackAppearance

		/// <summary>
		/// Returns or sets the hot tracked appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_IncrementButtonHotTrackAppearance")]
		public AppearanceBase IncrementButtonHotTrackAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.incrementHotTrackAppearanceHolder == null)
				{
					this.incrementHotTrackAppearanceHolder = new AppearanceHolder();
					this.incrementHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.incrementHotTrackAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.incrementHotTrackAppearanceHolder == null ||
					!this.incrementHotTrackAppearanceHolder.HasAppearance ||
					value != this.incrementHotTrackAppearanceHolder.Appearance)
				{
					if (this.incrementHotTrackAppearanceHolder == null)
					{
						this.incrementHotTrackAppearanceHolder = new AppearanceHolder();
						this.incrementHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.incrementHotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonHotTrackAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="IncrementButtonHotTrackAppearance"/>
		[Browsable(false)]
		public bool HasIncrementButtonHotTrackAppearance
		{
			get { return this.incrementHotTrackAppearanceHolder == null ? false : this.incrementHotTrackAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="IncrementButtonHotTrackAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeIncrementButtonHotTrackAppearance()
		{
			return this.HasIncrementButtonHotTrackAppearance && this.incrementHotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the hot tracked appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetIncrementButtonHotTrackAppearance()
		{
			if (this.HasIncrementButtonHotTrackAppearance)
				this.incrementHotTrackAppearanceHolder.Reset();
		}

		#endregion // IncrementButtonHotTrackAppearance
		
		#region IncrementButtonPressedAppearance

		/// <summary>
		/// Returns or sets the pressed appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_IncrementButtonPressedAppearance")]
		public AppearanceBase IncrementButtonPressedAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.incrementPressedAppearanceHolder == null)
				{
					this.incrementPressedAppearanceHolder = new AppearanceHolder();
					this.incrementPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.incrementPressedAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.incrementPressedAppearanceHolder == null ||
					!this.incrementPressedAppearanceHolder.HasAppearance ||
					value != this.incrementPressedAppearanceHolder.Appearance)
				{
					if (this.incrementPressedAppearanceHolder == null)
					{
						this.incrementPressedAppearanceHolder = new AppearanceHolder();
						this.incrementPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.incrementPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonPressedAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="IncrementButtonPressedAppearance"/>
		[Browsable(false)]
		public bool HasIncrementButtonPressedAppearance
		{
			get { return this.incrementPressedAppearanceHolder == null ? false : this.incrementPressedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="IncrementButtonPressedAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeIncrementButtonPressedAppearance()
		{
			return this.HasIncrementButtonPressedAppearance && this.incrementPressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the pressed appearance for the increment button. This controls the look of the button that will increment the value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetIncrementButtonPressedAppearance()
		{
			if (this.HasIncrementButtonPressedAppearance)
				this.incrementPressedAppearanceHolder.Reset();
		}

		#endregion // IncrementButtonPressedAppearance
		
		#region MaxButtonAppearance

		/// <summary>
		/// Returns or sets the appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MaxButtonAppearance")]
		public AppearanceBase MaxButtonAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.maxAppearanceHolder == null)
				{
					this.maxAppearanceHolder = new AppearanceHolder();
					this.maxAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.maxAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.maxAppearanceHolder == null ||
					!this.maxAppearanceHolder.HasAppearance ||
					value != this.maxAppearanceHolder.Appearance)
				{
					if (this.maxAppearanceHolder == null)
					{
						this.maxAppearanceHolder = new AppearanceHolder();
						this.maxAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.maxAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MaxButtonAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MaxButtonAppearance"/>
		[Browsable(false)]
		public bool HasMaxButtonAppearance
		{
			get { return this.maxAppearanceHolder == null ? false : this.maxAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MaxButtonAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMaxButtonAppearance()
		{
			return this.HasMaxButtonAppearance && this.maxAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxButtonAppearance()
		{
			if (this.HasMaxButtonAppearance)
				this.maxAppearanceHolder.Reset();
		}

		#endregion // MaxButtonAppearance

		#region MaxButtonHotTrackAppearance

		/// <summary>
		/// Returns or sets the hot tracked appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MaxButtonHotTrackAppearance")]
		public AppearanceBase MaxButtonHotTrackAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.maxHotTrackAppearanceHolder == null)
				{
					this.maxHotTrackAppearanceHolder = new AppearanceHolder();
					this.maxHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.maxHotTrackAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.maxHotTrackAppearanceHolder == null ||
					!this.maxHotTrackAppearanceHolder.HasAppearance ||
					value != this.maxHotTrackAppearanceHolder.Appearance)
				{
					if (this.maxHotTrackAppearanceHolder == null)
					{
						this.maxHotTrackAppearanceHolder = new AppearanceHolder();
						this.maxHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.maxHotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MaxButtonHotTrackAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MaxButtonHotTrackAppearance"/>
		[Browsable(false)]
		public bool HasMaxButtonHotTrackAppearance
		{
			get { return this.maxHotTrackAppearanceHolder == null ? false : this.maxHotTrackAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MaxButtonHotTrackAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMaxButtonHotTrackAppearance()
		{
			return this.HasMaxButtonHotTrackAppearance && this.maxHotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the hot tracked appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxButtonHotTrackAppearance()
		{
			if (this.HasMaxButtonHotTrackAppearance)
				this.maxHotTrackAppearanceHolder.Reset();
		}

		#endregion // MaxButtonHotTrackAppearance
		
		#region MaxButtonPressedAppearance

		/// <summary>
		/// Returns or sets the pressed appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MaxButtonPressedAppearance")]
		public AppearanceBase MaxButtonPressedAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.maxPressedAppearanceHolder == null)
				{
					this.maxPressedAppearanceHolder = new AppearanceHolder();
					this.maxPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.maxPressedAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.maxPressedAppearanceHolder == null ||
					!this.maxPressedAppearanceHolder.HasAppearance ||
					value != this.maxPressedAppearanceHolder.Appearance)
				{
					if (this.maxPressedAppearanceHolder == null)
					{
						this.maxPressedAppearanceHolder = new AppearanceHolder();
						this.maxPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.maxPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MaxButtonPressedAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MaxButtonPressedAppearance"/>
		[Browsable(false)]
		public bool HasMaxButtonPressedAppearance
		{
			get { return this.maxPressedAppearanceHolder == null ? false : this.maxPressedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MaxButtonPressedAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMaxButtonPressedAppearance()
		{
			return this.HasMaxButtonPressedAppearance && this.maxPressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the pressed appearance for the max button. This controls the look of the button that will set the value to the maximum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMaxButtonPressedAppearance()
		{
			if (this.HasMaxButtonPressedAppearance)
				this.maxPressedAppearanceHolder.Reset();
		}

		#endregion // MaxButtonPressedAppearance

		#region MinButtonAppearance

		/// <summary>
		/// Returns or sets the appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MinButtonAppearance")]
		public AppearanceBase MinButtonAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.minAppearanceHolder == null)
				{
					this.minAppearanceHolder = new AppearanceHolder();
					this.minAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.minAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.minAppearanceHolder == null ||
					!this.minAppearanceHolder.HasAppearance ||
					value != this.minAppearanceHolder.Appearance)
				{
					if (this.minAppearanceHolder == null)
					{
						this.minAppearanceHolder = new AppearanceHolder();
						this.minAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.minAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MinButtonAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MinButtonAppearance"/>
		[Browsable(false)]
		public bool HasMinButtonAppearance
		{
			get { return this.minAppearanceHolder == null ? false : this.minAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MinButtonAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMinButtonAppearance()
		{
			return this.HasMinButtonAppearance && this.minAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinButtonAppearance()
		{
			if (this.HasMinButtonAppearance)
				this.minAppearanceHolder.Reset();
		}

		#endregion // MinButtonAppearance

		#region MinButtonHotTrackAppearance

		/// <summary>
		/// Returns or sets the hot tracked appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MinButtonHotTrackAppearance")]
		public AppearanceBase MinButtonHotTrackAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.minHotTrackAppearanceHolder == null)
				{
					this.minHotTrackAppearanceHolder = new AppearanceHolder();
					this.minHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.minHotTrackAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.minHotTrackAppearanceHolder == null ||
					!this.minHotTrackAppearanceHolder.HasAppearance ||
					value != this.minHotTrackAppearanceHolder.Appearance)
				{
					if (this.minHotTrackAppearanceHolder == null)
					{
						this.minHotTrackAppearanceHolder = new AppearanceHolder();
						this.minHotTrackAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.minHotTrackAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MinButtonHotTrackAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MinButtonHotTrackAppearance"/>
		[Browsable(false)]
		public bool HasMinButtonHotTrackAppearance
		{
			get { return this.minHotTrackAppearanceHolder == null ? false : this.minHotTrackAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MinButtonHotTrackAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMinButtonHotTrackAppearance()
		{
			return this.HasMinButtonHotTrackAppearance && this.minHotTrackAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the hot tracked appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinButtonHotTrackAppearance()
		{
			if (this.HasMinButtonHotTrackAppearance)
				this.minHotTrackAppearanceHolder.Reset();
		}

		#endregion // MinButtonHotTrackAppearance
		
		#region MinButtonPressedAppearance

		/// <summary>
		/// Returns or sets the pressed appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_MinButtonPressedAppearance")]
		public AppearanceBase MinButtonPressedAppearance
		{
			get
			{
				// The holder is created lazily and hooked for change notifications, following the
				// same pattern as DecrementButtonAppearance.
				if (this.minPressedAppearanceHolder == null)
				{
					this.minPressedAppearanceHolder = new AppearanceHolder();
					this.minPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.minPressedAppearanceHolder.Appearance;
			}
			set
			{
				// Assigning the same held appearance is a no-op, as with the other appearance
				// setters.
				if (this.minPressedAppearanceHolder == null ||
					!this.minPressedAppearanceHolder.HasAppearance ||
					value != this.minPressedAppearanceHolder.Appearance)
				{
					if (this.minPressedAppearanceHolder == null)
					{
						this.minPressedAppearanceHolder = new AppearanceHolder();
						this.minPressedAppearanceHolder.SubObjectPropChanged += new PropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.minPressedAppearanceHolder.Appearance = value;

					this.NotifyPropChange(TrackBarPropertyIds.MinButtonPressedAppearance);
				}
			}
		}

		/// <summary>
		/// Indicates if the object has an object of the specified type.
		/// </summary>
		/// <seealso cref="MinButtonPressedAppearance"/>
		[Browsable(false)]
		public bool HasMinButtonPressedAppearance
		{
			get { return this.minPressedAppearanceHolder == null ? false : this.minPressedAppearanceHolder.HasAppearance; }
		}

		/// <summary>
		/// Returns true if the <see cref="MinButtonPressedAppearance"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeMinButtonPressedAppearance()
		{
			return this.HasMinButtonPressedAppearance && this.minPressedAppearanceHolder.ShouldSerialize();
		}

		/// <summary>
		/// Returns or sets the pressed appearance for the min button. This controls the look of the button that will set the value to the minimum value when it is pressed.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/> and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinButtonPressedAppearance()
		{
			if (this.HasMinButtonPressedAppearance)
				this.minPressedAppearanceHolder.Reset();
		}

		#endregion // MinButtonPressedAppearance

		#region ShowIncrementButtons

		/// <summary>
		/// Gets/sets whether the Increment/Decrement buttons and appropriate spacing should be displayed with the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonLocation"/>, <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonSize"/>, and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonSpacing"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_ShowIncrementButtons")]
		public DefaultableBoolean ShowIncrementButtons
		{
			get 
			{
				return this.showIncrementButtons;
			}
			set 
			{
				// Re-assigning the current value returns early and raises no notification.
				if (this.showIncrementButtons == value)
					return;

				// A value cast from an integer that is not a DefaultableBoolean member throws, and
				// the stored value is kept.
				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.showIncrementButtons = value;

				this.NotifyPropChange(TrackBarPropertyIds.ShowIncrementButtons);
			}
		}
		#endregion // ShowIncrementButtons

		#region ShowIncrementButtonsResolved

		/// <summary>
		/// Returns the resolved <see cref="ShowIncrementButtons"/> boolean value.
        /// </summary>
		/// <value>Returns <see cref="ShowIncrementButtons"/> if not <see cref="DefaultableBoolean.Default"/>; otherwise it returns a resolved value.</value>
		/// <remarks>
		/// <para class="body">This property represents the resolved state of the <see cref="ShowIncrementButtons"/> property. If the <see cref="ShowIncrementButtons"/> property is set directly then this property would return the same value as the <see cref="ShowIncrementButtons"/> property. However, if the <see cref="ShowIncrementButtons"/> property is set to <see cref="DefaultableBoolean.Default"/> (the default value for that property) then this property will return a resolved, non-default value. It takes the <see cref="TrackBarViewStyle"/> into account when resolving the value. If the resolved <b>ViewStyle</b> is <see cref="TrackBarViewStyle.Standard"/> or <see cref="TrackBarViewStyle.VistaFlat"/> then false would be returned. If it is <see cref="TrackBarViewStyle.Office2007"/>, true would be returned.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		[Browsable(false)]
		public bool ShowIncrementButtonsResolved
		{
			get
			{
				// Any explicit value other than Default maps straight to a bool, with True meaning
				// shown.
				if (this.showIncrementButtons != DefaultableBoolean.Default)
					return this.showIncrementButtons == DefaultableBoolean.True;

				// otherwise return the default resolve order
				TrackBarViewStyle viewStyle = this.trackBarEditor.ViewStyleResolved;

				// When set to Default, increment buttons show only under Office2007. Standard,
				// VistaFlat and any other style hide them.
				switch (viewStyle)
				{
					case TrackBarViewStyle.Standard:
					case TrackBarViewStyle.VistaFlat:
						return false;
					case TrackBarViewStyle.Office2007:
						return true;
					default:
						return false;
				}
					
			}
		}

		#endregion // ShowIncrementButtonsResolved

		#region ShouldSerializeShowIncrementButtons

		/// <summary>
		/// Returns true if the <see cref="ShowIncrementButtons"/> property is not the default value.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeShowIncrementButtons()
		{
			return this.showIncrementButtons != DefaultableBoolean.Default;
		}

		#endregion // ShouldSerializeShowIncrementButtons

		#region ResetShowIncrementButtons

		/// <summary>
		/// Resets the <see cref="ShowIncrementButtons"/> property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowIncrementButtons()
		{
			// Default makes ShowIncrementButtonsResolved follow the view style again.
			this.ShowIncrementButtons = DefaultableBoolean.Default;
		}

		#endregion // ResetShowIncrementButtons

		#region ShowMinMaxButtons

		/// <summary>
		/// Gets/sets whether the Min/Max buttons and appropriate spacing should be displayed with the editor.
		/// </summary>
		/// <remarks>
		/// <para class="body">This property works in conjunction with <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonLocation"/>, <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonSize"/>, and <see cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ButtonSpacing"/>. Both of those boolean properties have to be true in order for the buttons to show up. The default for those properties are False, so the buttons will not show up unless the correct button property is set to True.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowIncrementButtons"/>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_TrackBarButtonSettings_P_ShowMinMaxButtons")]
		public DefaultableBoolean ShowMinMaxButtons
		{
			get 
			{
				return this.showMinMaxButtons;
			}
			set 
			{
				// Re-assigning the current value returns early and raises no notification.
				if (this.showMinMaxButtons == value)
					return;

				// A value cast from an integer that is not a DefaultableBoolean member throws, and
				// the stored value is kept.
				if (!Enum.IsDefined(typeof(DefaultableBoolean), value))
					throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(DefaultableBoolean));

				this.showMinMaxButtons = value;

				this.NotifyPropChange(TrackBarPropertyIds.ShowMinMaxButtons);
			}
		}
		#endregion // ShowMinMaxButtons

		#region ShowMinMaxButtonsResolved

		/// <summary>
		/// Returns the resolved <see cref="ShowMinMaxButtons"/> boolean value.
        /// </summary>
		/// <value>Returns <see cref="ShowMinMaxButtons"/> if not <see cref="DefaultableBoolean.Default"/>; otherwise it returns a resolved value.</value>
		/// <remarks>
		/// <para class="body">This property represents the resolved state of the <see cref="ShowMinMaxButtons"/> property. If the <see cref="ShowMinMaxButtons"/> property is set directly then this property would return the same value as the <see cref="ShowMinMaxButtons"/> property. However, if the <see cref="ShowMinMaxButtons"/> property is set to <see cref="DefaultableBoolean.Default"/> (the default value for that property) then this property will return a resolved, non-default value. It takes the <see cref="TrackBarViewStyle"/> into account when resolving the value. If the resolved <b>ViewStyle</b> is <see cref="TrackBarViewStyle.Standard"/>, <see cref="TrackBarViewStyle.Office2007"/>, or <see cref="TrackBarViewStyle.VistaFlat"/> then false would be returned.</para>
		/// </remarks>
		/// <seealso cref="Y:Infragistics.Win.UltraWinEditors.TrackBarButtonSettings.ShowMinMaxButtons"/>
		[Browsable(false)]
		public bool ShowMinMaxButtonsResolved
		{
			get
			{
				// Any explicit value other than Default maps straight to a bool, with True meaning
				// shown.
				if (this.showMinMaxButtons != DefaultableBoolean.Default)
					return this.showMinMaxButtons == DefaultableBoolean.True;

				// otherwise return the default resolve order
				TrackBarViewStyle viewStyle = this.trackBarEditor.ViewStyleResolved;

				// When set to Default, min/max buttons stay hidden under every view style. Only an
				// explicit True shows them.
				switch (viewStyle)
				{
					case TrackBarViewStyle.Standard:
					case TrackBarViewStyle.Office2007:
					case TrackBarViewStyle.VistaFlat:
						return false;
					default:
						return false;
				}
					
			}
		}

		#endregion // ShowMinMaxButtonsResolved

		#region ShouldSerializeShowMinMaxButtons

		/// <summary>
		/// Returns true if the <see cref="ShowMinMaxButtons"/> property is not the default value.
		/// </summary>
		/// <returns>True if property is not default, otherwise false.</returns>
		protected bool ShouldSerializeShowMinMaxButtons()
		{
			return this.showMinMaxButtons != DefaultableBoolean.Default;
		}

		#endregion // ShouldSerializeShowMinMaxButtons

		#region ResetShowMinMaxButtons

		/// <summary>
		/// Resets the <see cref="ShowMinMaxButtons"/> property to its default value
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetShowMinMaxButtons()
		{
			// Default makes ShowMinMaxButtonsResolved follow the view style again.
			this.ShowMinMaxButtons = DefaultableBoolean.Default;
		}

		#endregion // ResetShowMinMaxButtons

		#region Reset

		/// <summary>
		/// Resets all of the TrackBar button settings. 
		/// </summary>
		/// <remarks>
		/// <para class="body">This method will reset the state of all of the properties stored in the TrackBarButtonSettings object.</para>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void Reset()
		{
			// Reset clears every setting this object stores. The scalar resets go through their
			// setters and notify only on an actual change. Appearance resets skip any appearance
			// never created.
			this.ResetButtonLocation();
			this.ResetButtonSize();
			this.ResetButtonSpacing();

			this.ResetDecrementButtonAppearance();
			this.ResetDecrementButtonHotTrackAppearance();
			this.ResetDecrementButtonPressedAppearance();

			this.ResetIncrementButtonAppearance();
			this.ResetIncrementButtonHotTrackAppearance();
			this.ResetIncrementButtonPressedAppearance();

			this.ResetMaxButtonAppearance();
			this.ResetMaxButtonHotTrackAppearance();
			this.ResetMaxButtonPressedAppearance();

			this.ResetMinButtonAppearance();
			this.ResetMinButtonHotTrackAppearance();
			this.ResetMinButtonPressedAppearance();

			this.ResetShowIncrementButtons();
			this.ResetShowMinMaxButtons();
		}

		#endregion //Reset

		#endregion Properties
		
		#region Methods

		#region ResolveAppearance
		/// <summary>
		/// Merges the specified colors based upon the resolved state of the TrackBarButtonType, the corresponding UIElementButtonState, and the TrackBarButtonSettings object.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		/// <param name="buttonState"></param>
		/// <param name="type"></param>
		public void ResolveAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, UIElementButtonState buttonState, TrackBarButtonType type)
		{
			// Any button type not listed here merges nothing and leaves appearance and
			// requestedProps unchanged.
			switch (type)
			{
				case TrackBarButtonType.Decrement:
					// Hot-track applies only when the state is exactly MouseOver, while pressed
					// tests the MouseDown flag. A state with both flags set therefore gets the
					// pressed look, not the hot-track look. The state-specific appearance is
					// merged before the base one so that its values take precedence over the
					// button's normal appearance.
					if (buttonState == UIElementButtonState.MouseOver && this.HasDecrementButtonHotTrackAppearance)
						this.DecrementButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
					else if ((buttonState & UIElementButtonState.MouseDown) != 0 && this.HasDecrementButtonPressedAppearance)
						this.DecrementButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);

					// The base appearance is merged after any hot-track or pressed appearance, so
					// it only fills in properties the state appearance left unset. Swapping this
					// order would let the normal look override the hover and pressed looks.
					if (this.HasDecrementButtonAppearance)
						this.DecrementButtonAppearance.MergeData(ref appearance, ref requestedProps);
					break;
				case TrackBarButtonType.Increment:
					// This follows the same precedence as the decrement case: exact MouseOver
					// first, then the MouseDown flag, then the base appearance.
					if (buttonState == UIElementButtonState.MouseOver && this.HasIncrementButtonHotTrackAppearance)
						this.IncrementButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
					else if ((buttonState & UIElementButtonState.MouseDown) != 0 && this.HasIncrementButtonPressedAppearance)
						this.IncrementButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);

					if (this.HasIncrementButtonAppearance)
						this.IncrementButtonAppearance.MergeData(ref appearance, ref requestedProps);
					break;
				case TrackBarButtonType.Minimum:
					// This follows the same precedence as the decrement case, applied to the
					// minimum button.
					if (buttonState == UIElementButtonState.MouseOver && this.HasMinButtonHotTrackAppearance)
						this.MinButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
					else if ((buttonState & UIElementButtonState.MouseDown) != 0 && this.HasMinButtonPressedAppearance)
						this.MinButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);

					if (this.HasMinButtonAppearance)
						this.MinButtonAppearance.MergeData(ref appearance, ref requestedProps);
					break;
				case TrackBarButtonType.Maximum:
					// This follows the same precedence as the decrement case, applied to the
					// maximum button.
					if (buttonState == UIElementButtonState.MouseOver && this.HasMaxButtonHotTrackAppearance)
						this.MaxButtonHotTrackAppearance.MergeData(ref appearance, ref requestedProps);
					else if ((buttonState & UIElementButtonState.MouseDown) != 0 && this.HasMaxButtonPressedAppearance)
						this.MaxButtonPressedAppearance.MergeData(ref appearance, ref requestedProps);

					if (this.HasMaxButtonAppearance)
						this.MaxButtonAppearance.MergeData(ref appearance, ref requestedProps);
					break;
			}
		}

		#endregion // ResolveAppearance

		#region ShouldSerialize
		/// <summary>
		/// Returns true if any of the properties should be persisted.
		/// </summary>
		/// <returns></returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public bool ShouldSerialize()
		{
			// This returns true as soon as any single setting differs from its default, so an
			// untouched object is not persisted.
			if ( this.ShouldSerializeButtonLocation() ||
				this.ShouldSerializeButtonSize() ||
				this.ShouldSerializeButtonSpacing() ||
			
				this.ShouldSerializeDecrementButtonAppearance() ||
				this.ShouldSerializeDecrementButtonHotTrackAppearance() ||
				this.ShouldSerializeDecrementButtonPressedAppearance() ||

				this.ShouldSerializeIncrementButtonAppearance() ||
				this.ShouldSerializeIncrementButtonHotTrackAppearance() ||
				this.ShouldSerializeIncrementButtonPressedAppearance() ||

				this.ShouldSerializeMaxButtonAppearance() ||
				this.ShouldSerializeMaxButtonHotTrackAppearance() ||
				this.ShouldSerializeMaxButtonPressedAppearance() ||

				this.ShouldSerializeMinButtonAppearance() ||
				this.ShouldSerializeMinButtonHotTrackAppearance() ||
				this.ShouldSerializeMinButtonPressedAppearance() ||

				this.ShouldSerializeShowIncrementButtons() ||
				this.ShouldSerializeShowMinMaxButtons() )
				return true;

			return false;
		}
		#endregion // ShouldSerialize
		#endregion // Methods

		#region SubObject Methods

		/// <summary>
		/// Called to dispose of the object.
		/// </summary>
		protected override void OnDispose()
		{
			// Each holder that was created is reset and dropped before the base disposes. Holders
			// never created are skipped.
			if (this.decrementAppearanceHolder != null)
			{
				this.decrementAppearanceHolder.Reset();
				this.decrementAppearanceHolder = null;
			}

			if (this.decrementHotTrackAppearanceHolder != null)
			{
				this.decrementHotTrackAppearanceHolder.Reset();
				this.decrementHotTrackAppearanceHolder = null;
			}

			if (this.decrementPressedAppearanceHolder != null)
			{
				this.decrementPressedAppearanceHolder.Reset();
				this.decrementPressedAppearanceHolder = null;
			}

			if (this.incrementAppearanceHolder != null)
			{
				this.incrementAppearanceHolder.Reset();
				this.incrementAppearanceHolder = null;
			}

			if (this.incrementHotTrackAppearanceHolder != null)
			{
				this.incrementHotTrackAppearanceHolder.Reset();
				this.incrementHotTrackAppearanceHolder = null;
			}

			if (this.incrementPressedAppearanceHolder != null)
			{
				this.incrementPressedAppearanceHolder.Reset();
				this.incrementPressedAppearanceHolder = null;
			}

			if (this.maxAppearanceHolder != null)
			{
				this.maxAppearanceHolder.Reset();
				this.maxAppearanceHolder = null;
			}

			if (this.maxHotTrackAppearanceHolder != null)
			{
				this.maxHotTrackAppearanceHolder.Reset();
				this.maxHotTrackAppearanceHolder = null;
			}

			if (this.maxPressedAppearanceHolder != null)
			{
				this.maxPressedAppearanceHolder.Reset();
				this.maxPressedAppearanceHolder = null;
			}

			if (this.minAppearanceHolder != null)
			{
				this.minAppearanceHolder.Reset();
				this.minAppearanceHolder = null;
			}

			if (this.minHotTrackAppearanceHolder != null)
			{
				this.minHotTrackAppearanceHolder.Reset();
				this.minHotTrackAppearanceHolder = null;
			}

			if (this.minPressedAppearanceHolder != null)
			{
				this.minPressedAppearanceHolder.Reset();
				this.minPressedAppearanceHolder = null;
			}

			// The base disposal runs last, after all holders are released.
			base.OnDispose();
		}

		/// <summary>
		/// Called when when a sub object modified a property.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// A change from a sub-object is mapped back to the property id of the appearance it
			// came from. Each test checks HasAppearance first, so a holder without an appearance
			// is never matched. Only the first match raises a notification.
			if (this.HasDecrementButtonAppearance && propChange.Source == this.decrementAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonAppearance);
			else if (this.HasDecrementButtonHotTrackAppearance && propChange.Source == this.decrementHotTrackAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonHotTrackAppearance);
			else if (this.HasDecrementButtonPressedAppearance && propChange.Source == this.decrementPressedAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.DecrementButtonPressedAppearance);
			else if (this.HasIncrementButtonAppearance && propChange.Source == this.incrementAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonAppearance);
			else if (this.HasIncrementButtonHotTrackAppearance && propChange.Source == this.incrementHotTrackAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonHotTrackAppearance);
			else if (this.HasIncrementButtonPressedAppearance && propChange.Source == this.incrementPressedAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.IncrementButtonPressedAppearance);
			else if (this.HasMaxButtonAppearance && propChange.Source == this.maxAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MaxButtonAppearance);
			else if (this.HasMaxButtonHotTrackAppearance && propChange.Source == this.maxHotTrackAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MaxButtonHotTrackAppearance);
			else if (this.HasMaxButtonPressedAppearance && propChange.Source == this.maxPressedAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MaxButtonPressedAppearance);
			else if (this.HasMinButtonAppearance && propChange.Source == this.minAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MinButtonAppearance);
			else if (this.HasMinButtonHotTrackAppearance && propChange.Source == this.minHotTrackAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MinButtonHotTrackAppearance);
			else if (this.HasMinButtonPressedAppearance && propChange.Source == this.minPressedAppearanceHolder.RootAppearance)
				this.NotifyPropChange(TrackBarPropertyIds.MinButtonPressedAppearance);

			// The base handler runs for every change, including ones that matched none of the
			// appearances above.
			base.OnSubObjectPropChanged(propChange);
		}

		#endregion // SubObject Methods

		#region Base Class Overrides (Tag)
		/// <summary>
		/// Returns or sets a string 'tag'. Not used by infragistics.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object Tag
		{
			// This only forwards to the base Tag. The override exists to hide Tag from the browser
			// and from IntelliSense.
			get { return base.Tag; }
			set { base.Tag = value; }
		}
		#endregion Base Class Overrides (Tag)
		#region ToString Override
		/// <summary>
		/// Overrides the parent class and simply returns an empty string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// An empty string keeps this expandable object from showing a summary text next to it
			// in a property grid.
			return string.Empty;
		}
		#endregion // ToString Override
	}
}
