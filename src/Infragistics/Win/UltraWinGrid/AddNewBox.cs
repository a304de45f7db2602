using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinGrid.Design;
using Utils = Infragistics.Shared.Serialization.Utils;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// Describes the layout of an Add New Box
	/// </summary>
	[ Serializable]
	[TypeConverter( typeof(ExpandableObjectConverter) )]
	public sealed class AddNewBox : SpecialBoxBase, ISerializable, ISupportPresets
	{
        #region Member Variables

        /// <summary>
        /// Stored without validation only through deserialization; the Style setter rejects values
        /// that are not defined members of AddNewBoxStyle.
        /// </summary>
        private AddNewBoxStyle                  style;
		private UIElementButtonStyle            buttonStyle;
		// need to serialize this as an AppearanceHolder
		private AppearanceHolder                buttonAppearanceHolder;

		#endregion Member Variables

		#region Constants

		/// <summary>
		/// Layout spacing in pixels used by AddNewBoxUIElement.PositionChildElements; changing any
		/// of these shifts every button and connector in the box.
		/// </summary>
		internal const int ADDNEWBTN_CONNECTOR_LEFT_INDENT = 8;
		internal const int ADDNEWBTN_CONNECTOR_BOTTOM_INDENT = 4;
		internal const int ADDNEWBTN_BAND_HEIGHT_OFFSET = 8;
		internal const int ADDNEWBTN_BAND_HEIGHT_OFFSET_COMPACT = 2;
		internal const int ADDNEWBTN_MIN_SPACING_HORZ = 10;
		internal const int ADDNEWBTN_MIN_SPACING_HORZ_COMPACT = 10;
		internal const int ADDNEWBTN_MIN_SPACING_VERT = 6;

		#endregion Constants

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		public AddNewBox( UltraGridLayout layout ) : base( layout )
		{
			// call reset
			//
			this.Reset();
		}

		#endregion Constructor

		#region InitializeFrom

		/// <summary>
		/// Copies only when the General category is requested; base properties are copied first
		/// regardless of the category check below.
		/// </summary>
		internal override void InitializeFrom( SpecialBoxBase source, PropertyCategories propertyCategories)
		{
            base.InitializeFrom( source, propertyCategories );
          
			// make sure general properties are enabled
			//
			if ( (propertyCategories & PropertyCategories.General) == 0 )
				return;

			AddNewBox sourceBox = source as AddNewBox;

			if ( null != sourceBox )
			{
				// Goes through the setters, so each differing value raises its property change
				// notification on this box.
				this.Style = sourceBox.style;
				this.ButtonStyle = sourceBox.buttonStyle;

				// When the source has a button appearance this box gets a holder too; otherwise
				// any appearance held here is reset so the two boxes end up matching.
				if ( null != sourceBox.buttonAppearanceHolder &&
					 sourceBox.buttonAppearanceHolder.HasAppearance )
				{
					// accessing this will create an AppearanceHolder, however
					// if the source had a holder then this needs to one as well
					//
					AppearanceBase appearance = this.ButtonAppearance;
					// The ButtonAppearance getter above guarantees buttonAppearanceHolder is
					// non-null at this point.
					this.buttonAppearanceHolder.InitializeFrom( sourceBox.buttonAppearanceHolder );
				}
				else
				{
					if ( null != this.buttonAppearanceHolder &&
						this.buttonAppearanceHolder.HasAppearance )
						this.buttonAppearanceHolder.Reset();
				}
			}
		}

		#endregion InitializeFrom

		#region ShouldSerialize

		/// <summary>
		/// Determines whether anything has changed
		/// </summary>
		/// <returns>True if anything has been changed</returns>
		public override bool ShouldSerialize()
		{
			// True if the base or any of Style, ButtonAppearance or ButtonStyle differs from its
			// default.
			if ( base.ShouldSerialize() ||
				 this.ShouldSerializeStyle() ||
				 this.ShouldSerializeButtonAppearance() ||
				 this.ShouldSerializeButtonStyle() )
			{
				return true;
			}

			return false;
		}

		#region ShouldSerializeButtonAppearance

		/// <summary>
		/// Indicates whether the ButtonAppearance property has changed and should be serialized.
		/// </summary>
		/// <returns>True if the ButtonAppearance property has been changed; otherwise, false.</returns>
		public bool ShouldSerializeButtonAppearance()
		{
			// HasButtonAppearance is checked first because the holder may be null until
			// ButtonAppearance is first read or set.
			return ( this.HasButtonAppearance && this.buttonAppearanceHolder.ShouldSerialize() );
		}
      

		#endregion ShouldSerializeButtonAppearance

		#endregion // ShouldSerialize



		#region Reset

		/// <summary>
		/// Resets the object to its default state
		/// </summary>
		public override void Reset()
		{
			// Base state is reset before this box's own properties; ResetStyle raises a change
			// notification only if Style was not already Full.
			base.Reset();
			this.ResetStyle();
			this.ResetButtonAppearance();
			this.ResetButtonStyle();
		}

		#endregion // Reset

		#region OnSubObjectPropChanged

		/// <summary>
		/// Called when a property of a subobject has changed
		/// </summary>
		/// <param name="propChange">Value that identifies what change has occurred</param>
		/// <remarks>
		/// <p class="body">OnSubObjectPropChanged() is invoked by subobjects of this object to notify this object that one of their properties had changed.</p>
		/// <p class="body">This object's subscribers will receive this notification via a PropChangeNotification.</p>
		/// </remarks>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange )
		{
			// When the helper returns true it has forwarded a change of the box's appearance; a
			// change coming from the button appearance is forwarded under the ButtonAppearance id,
			// any other under the AddNewBox id.
			if (this.OnSubObjectPropChangedHelper(propChange))
				return;
		
			// if this event is raised by the buttonAppearanceHolder notify associated grid
			//
			if ( this.HasButtonAppearance &&
				this.buttonAppearanceHolder.RootAppearance == propChange.Source )
			{
				this.NotifyPropChange( PropertyIds.ButtonAppearance, propChange );
				return;
			}

			// Raise an event to notify anyone who's interested.
			//
			this.NotifyPropChange( PropertyIds.AddNewBox, propChange );
		}

		#endregion OnSubObjectPropChanged

		#region OnDispose

		/// <summary>
		/// Called during the dispose phase.
		/// </summary>
		protected override void OnDispose()
		{
			// The handler is detached before the reset so the reset does not raise change
			// notifications back into this disposing box.
			if ( this.buttonAppearanceHolder != null )
			{
				this.buttonAppearanceHolder.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.buttonAppearanceHolder.Reset();
				// each holder constructs an appearance object 
				// we want the holder to exist until it is reset 
				// so....
				this.buttonAppearanceHolder = null;
			}

			base.OnDispose();
		}

		#endregion OnDispose


		/// <summary>
		/// Invoked the first time the layout collection is accessed. This allows us to initialize the cached properties with the
		/// layout instances (appearance, columnsizedetails, etc)
		/// </summary>
		internal override void OnInitLayout()
		{
			// The holder is attached to the layout's appearance collection only if it already
			// exists; otherwise ButtonAppearance attaches it when first accessed.
			base.OnInitLayout( );

			if ( this.Layout != null )
			{
				if ( null != this.buttonAppearanceHolder )
				{
					this.buttonAppearanceHolder.Collection = this.Layout.Appearances;
				}
			}
		}

		#region Public Properties 

		#region Style

		/// <summary>
		/// Determines the overall style for the add-new box.
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_Style")]
		[LocalizedCategory("LC_Display")]
		public AddNewBoxStyle Style
		{
			get
			{
				return this.style;
			}

			set
			{
				if ( this.style != value )
				{
					// Validation runs only when the value differs, so assigning the current value
					// never throws.
					if ( !Enum.IsDefined( typeof( AddNewBoxStyle ), value ) )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_0"));

					this.style = value;

					this.NotifyPropChange( PropertyIds.AddNewBoxStyle );
				}

				// Repeats the assignment; by this point style already equals value on either path.
				this.style = value;
			}
		}

		/// <summary>
		/// Determines whether or not the Style property needs to be serialized
		/// </summary>
		/// <returns>True if the property is not in its default state</returns>
		public bool ShouldSerializeStyle()
		{
			// Full is the default, matching ResetStyle and the value Reset applies in the
			// constructor.
			return (AddNewBoxStyle.Full!=this.style);
		}

		/// <summary>
		/// Resets the Style property to its default state.
		/// </summary>
		public void ResetStyle( )
		{
			this.Style = AddNewBoxStyle.Full;
		}

		/// <summary>
		/// Returns the default prompt as a string.
		/// </summary>
		internal override string DefaultPrompt
		{
			get
			{
				return SR.GetString("AddNewBoxDefaultPrompt");				
			}
		}

		#endregion Style

		#region ButtonAppearance
		/// <summary>
		/// Returns/sets the appearance object used to determine the formatting of the [+] button.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ) ]
		[LocalizedDescription("LD_AddNewBox_P_ButtonAppearance")]
		[LocalizedCategory("LC_Appearance")]
		public AppearanceBase ButtonAppearance
		{
			get
			{
				// Created lazily; reading this property is enough to create a holder, so use
				// HasButtonAppearance to test without creating one.
				if ( null == this.buttonAppearanceHolder )
				{
					this.buttonAppearanceHolder = new AppearanceHolder();
					this.buttonAppearanceHolder.SubObjectPropChanged +=new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				if ( this.Layout != null )
				{
					// Re-attached on every read so the holder follows the current layout's
					// appearance collection.
					this.buttonAppearanceHolder.Collection = this.Layout.Appearances;
				}

                AppearanceBase returnValue = null;
                returnValue = this.buttonAppearanceHolder.Appearance;

				return returnValue;
			}

			set
			{
				// Assigns and notifies when there is no holder, the holder is empty, or the value
				// differs; setting the same appearance again is a no-op.
				if ( null == this.buttonAppearanceHolder || 
					!this.buttonAppearanceHolder.HasAppearance ||
					this.buttonAppearanceHolder.Appearance != value )
				{
					if ( null == this.buttonAppearanceHolder )
					{
						this.buttonAppearanceHolder = new AppearanceHolder();
						this.buttonAppearanceHolder.SubObjectPropChanged +=new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					if ( this.Layout != null )
						this.buttonAppearanceHolder.Collection = this.Layout.Appearances;

					this.buttonAppearanceHolder.Appearance = value;
					this.NotifyPropChange( PropertyIds.ButtonAppearance );
				}
			}
		}
		#endregion ButtonAppearance

		#region ButtonStyle
		/// <summary>
		/// Determines the 3D style of the [+] Buttons.
		/// </summary>
		[LocalizedDescription("LD_AddNewBox_P_ButtonStyle")]
		[LocalizedCategory("LC_Display")]
		public UIElementButtonStyle ButtonStyle
		{
			get
			{
				return this.buttonStyle;
			}

			set
			{

				// Validation happens only on change, as with Style.
				if ( value != this.buttonStyle )
				{
					if ( !Enum.IsDefined( typeof(UIElementButtonStyle), value ) )
						throw new ArgumentException(SR.GetString("LE_ArgumentException_1"));

					this.buttonStyle = value;
					this.NotifyPropChange( PropertyIds.ButtonStyle );
				}
					
			}
		}

		/// <summary>
		/// Determines whether or not the ButtonStyle property needs to be serialized
		/// </summary>
		/// <returns>True if the property is not in its default state</returns>
		public bool ShouldSerializeButtonStyle()
		{
			return Infragistics.Win.UIElementButtonStyle.Default != this.buttonStyle;
		}

		/// <summary>
		/// Resets ButtonStyle to its default state.
		/// </summary>
		public void ResetButtonStyle()
		{
			// Assigns the field directly, so resetting raises no property change notification,
			// unlike ResetStyle.
			this.buttonStyle = UIElementButtonStyle.Default;
		}

        /// <summary>
        /// Gets the resolved value of the ButtonStyle property.
        /// </summary>
        /// <param name="band">The band from which to get the property if the property is set at the band level.</param>
        /// <returns>The resolved value of the ButtonStyle property.</returns>
        /// <remarks>
        /// <para class="body">The ButtonStyle property of the AddNewBoxButton is a complex property in that it is resolved at multiple object levels, those levels 
        /// being: Band, Layout, and AddNewBoxButton. There are also two different points in the resolution hierarchy for this value where a <see cref="t:UltraGridBase.StyleLibrary">StyleLibrary</see> 
        /// can be utilized. This method will resolve the ButtonStyle at the AddNewBoxButton level and then will check the Layout and resolve that as well. If the <see cref="AddNewBox.ButtonStyle"/> is 
        /// configured to use the default value, however, the default value of UIElementButtonStyle.Button will be used instead of resorting to the default value of the Layout.ButtonStyle property 
        /// (which in most styles is Windows3D). If a StyleLibrary exists and it contains a <see cref="T:Infragistics.Win.AppStyling.StyleResource">StyleResource</see> that specifies 
        /// a value for this property, that value will be returned.</para>
        /// <para class="body">The value returned by this method will reflect the bands configuration as well as any attachment the layout may have to a StyleLibrary &amp; that 
        /// StyleLibrary's resources.</para>
        /// </remarks>
        internal UIElementButtonStyle GetButtonStyleResolved(UltraGridBand band)
		{
			// With a band, the layout-level fallback is the band's resolved layout button style;
			// without one, the fallback is Button, not the layout's ButtonStyle.
			object cachedValue;

			if ( null != band )
			{
				// The resolved value is cached on the band or layout, so later changes take effect
				// only once that cache is cleared elsewhere.
				if ( !StyleUtils.GetCachedPropertyVal( band, StyleUtils.CachedProperty.ButtonStyleAddNewBoxButton, out cachedValue ) )
				{
                    UIElementButtonStyle layoutStyle = band.GetButtonStyleResolved( StyleUtils.GetControlAreaRole( band.Layout ), StyleUtils.CachedProperty.ButtonStyleLayout );

					cachedValue = StyleUtils.CacheButtonStylePropertyValue( band, StyleUtils.CachedProperty.ButtonStyleAddNewBoxButton, StyleUtils.Role.AddNewBoxButton,
						this.ButtonStyle, layoutStyle );
				}
			}
			else
			{
				if ( !StyleUtils.GetCachedPropertyVal( this.Layout, StyleUtils.CachedProperty.ButtonStyleAddNewBoxButton, out cachedValue ) )
				{
					UIElementButtonStyle layoutStyle = UIElementButtonStyle.Button;

					cachedValue = StyleUtils.CacheButtonStylePropertyValue( this.Layout, StyleUtils.CachedProperty.ButtonStyleAddNewBoxButton, StyleUtils.Role.AddNewBoxButton,
						this.ButtonStyle, layoutStyle );
				}
			}

			return (UIElementButtonStyle)cachedValue;
		}
		#endregion

		/// <summary>
		/// Measured with a fixed sample containing ascenders and descenders, so the height does not
		/// depend on any real caption.
		/// </summary>
		internal int ButtonHeight
		{
			get
			{
				Size buttonSize = this.GetButtonSize( "hgWy" );
				return buttonSize.Height;
			}
		}

		#region GetButtonSize

		internal Size GetButtonSize( string caption )
		{
			Size returnValue = Size.Empty;

			AppearanceData appData = new AppearanceData(); 

			// Only font data is resolved because only text measurement is needed here.
			this.ResolveButtonAppearance( ref appData, AppearancePropFlags.FontData );

			// An empty caption is measured as the fixed sample width instead of giving a zero
			// size; caption must not be null.
			if ( caption.Length > 0 )
				returnValue = this.Layout.CalculateFontSize( ref appData, caption );
			else
				returnValue = this.Layout.CalculateFontSize( ref appData, "WWWWy" );

			return returnValue;
		}

		#endregion GetButtonSize

		#region GetButtonWidth

		internal int GetButtonWidth( string caption )
		{
			Size buttonSize = this.GetButtonSize( caption );
			return buttonSize.Width;
		}

		#endregion GetButtonWidth

		#region HasButtonAppearance

		/// <summary>
		/// Indicates whether the ButtonAppearance property has been set.
		/// </summary>
		[ Browsable(false),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		public bool HasButtonAppearance
		{
			get
			{
				return ( null != this.buttonAppearanceHolder && this.buttonAppearanceHolder.HasAppearance );
			}
		}
		#endregion HasButtonAppearance

		#region ResolveButtonAppearance

		#region 11.20.01

		/// <summary>
		/// Resolves a button's appearance
		/// </summary>
		/// <param name="appData">Structure to be resolved</param>
		public void ResolveButtonAppearance( ref AppearanceData appData )
		{
			this.ResolveAppearance( ref appData, AppearancePropFlags.AllRenderAndCursor );
		}

		/// <summary>
		/// Resolves a button's appearance
		/// </summary>
		/// <param name="appData">Structure to be resolved</param>
		/// <param name="requestedProps">Specifies props to resolve</param>
		public void ResolveButtonAppearance( ref AppearanceData appData, AppearancePropFlags requestedProps )
		{
			this.ResolveButtonAppearance( ref appData, ref requestedProps, true );
		}

		/// <summary>
		/// Resolves the button appearance.
		/// </summary>
		/// <param name="appData">AppearanceData structure to resolve into.</param>
		/// <param name="requestedProps">AppearancePropFlags on input indicate the properties being requested. On output, this parameter specifies the properties that were not resolved.</param>
		/// <param name="resolveDefaultColors">Specifies whether default colors are to be resolved if the AppearancePropFlags don't resolve into a color or what not.</param>
		internal void ResolveButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveDefaultColors )
		{
			this.ResolveButtonAppearance( ref appData, ref requestedProps, resolveDefaultColors, UIElementButtonState.None );
		}

        internal void ResolveButtonAppearance( ref AppearanceData appData, ref AppearancePropFlags requestedProps, bool resolveDefaultColors, UIElementButtonState buttonState )
        {
            // Resolution order: style HotTracked then Normal (if used before), the control's
            // ButtonAppearance, style again (if used after), default colors, then this box's and
            // the layout's appearances for fore color and font only.
            ResolveAppearanceContext context = new ResolveAppearanceContext( typeof(SpecialBoxBase), requestedProps );

            context.Role = StyleUtils.GetRole(
                this.Layout,
                StyleUtils.Role.AddNewBoxButton,
                out context.ResolutionOrder
             );

            context.ResolveDefaultColors = resolveDefaultColors;

            // Hot-tracked style values are applied before Normal so that, being resolved first,
            // they take precedence for a mouse-over button.
            bool hot = (buttonState & UIElementButtonState.MouseOver) == UIElementButtonState.MouseOver;

            if ( context.ResolutionOrder.UseStyleBefore )
            {
                if( hot )
                    StyleUtils.ResolveAppearance( RoleState.HotTracked, ref appData, ref context );

                StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );
            }

			// Make sure this has an appearance, because if it doesn't it cannot be merged.
			if (buttonAppearanceHolder != null &&
				context.ResolutionOrder.UseControlInfo)
                this.ButtonAppearance.MergeData( ref appData, ref context.UnresolvedProps );

            if ( context.ResolutionOrder.UseStyleAfter )
            {
                if( hot )
					StyleUtils.ResolveAppearance( RoleState.HotTracked, ref appData, ref context );

                StyleUtils.ResolveAppearance( RoleState.Normal, ref appData, ref context );
            }

			if ( resolveDefaultColors )
			{
				// Each default is applied only if it was requested and is still unset, so explicit
				// appearance values always win.
				if ( ( requestedProps & AppearancePropFlags.BackColor ) != 0 && 
					!appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.BackColor ) )

					appData.BackColor = SystemColors.Control;

				// set image props
				if ( ( requestedProps & AppearancePropFlags.ImageHAlign ) != 0 && 
					!appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.ImageHAlign ) )
				{
					appData.ImageHAlign = HAlign.Left;
				}
				if ( ( requestedProps & AppearancePropFlags.ImageVAlign ) != 0 && 
					!appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.ImageVAlign ) )
				{
					appData.ImageVAlign = VAlign.Middle;
				}
				if ( ( requestedProps & AppearancePropFlags.ImageBackgroundStyle ) != 0 && 
					!appData.HasPropertyBeenSet( Infragistics.Win.AppearancePropFlags.ImageBackgroundStyle ) )
				{
					appData.ImageBackgroundStyle = ImageBackgroundStyle.Centered;
				}
			}

			// set the properties requested
			//
			requestedProps = context.UnresolvedProps;

			// clean-up foreground related properties that have been resolved already
			// The resolve method in the layout class doesn't test for the various foreground
			// properties and always re-does the work giving priority to the last resolved value
			// alwasy ran
			//
			context.UnresolvedProps &= (AppearancePropFlags.ForeColor |
				AppearancePropFlags.FontName |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize);

			// The context's unresolved flags were narrowed to fore color and font flags above, so
			// these two calls can fill only those properties.
			this.ResolveAppearance( ref appData, ref context.UnresolvedProps );
			this.Layout.ResolveAppearance( ref appData, ref context );

			// calculate new requested props
			//
			requestedProps ^= ( requestedProps & ( AppearancePropFlags.ForeColor |
				AppearancePropFlags.FontName |
				AppearancePropFlags.FontBold |
				AppearancePropFlags.FontItalic |
				AppearancePropFlags.FontUnderline |
				AppearancePropFlags.FontStrikeout |
				AppearancePropFlags.FontSize) ^ context.UnresolvedProps );
		}

		#endregion // 11.20.01

		#endregion // ResolveButtonAppearance

		#region ResetButtonAppearance

		/// <summary>
		/// Removes AppearanceHolder for ButtonAppearance.
		/// </summary>
		public void ResetButtonAppearance()
		{
			// The holder is kept and only emptied, so HasButtonAppearance becomes false while the
			// subscription remains.
			if ( this.buttonAppearanceHolder != null )
				this.buttonAppearanceHolder.Reset();
		}
		#endregion ResetButtonAppearance

        #endregion Public Properties 

		#region DefaultHidden

        /// <summary>
        /// The add-new box is hidden unless Hidden is set explicitly.
        /// </summary>
        internal override bool DefaultHidden 
		{
			get { return true; }
		}

		#endregion // DefaultHidden

        #region ISerializable

        [SecurityPermission(System.Security.Permissions.SecurityAction.Demand,
            Flags = SecurityPermissionFlag.SerializationFormatter)]
            void ISerializable.GetObjectData(SerializationInfo info, 
            StreamingContext context)
        {
            // Base data is written first; only non-default properties follow, matching the switch
            // in the deserialization constructor.
            this.GetObjectData( info, context );

            if ( this.ShouldSerializeButtonAppearance() )
                Utils.SerializeProperty( info, "ButtonAppearanceHolder", this.buttonAppearanceHolder );

            if ( this.ShouldSerializeStyle() )
                Utils.SerializeProperty( info, "Style", this.Style );

            if ( this.ShouldSerializeButtonStyle() )
                Utils.SerializeProperty( info, "ButtonStyle", this.ButtonStyle );
        }

        private AddNewBox(SerializationInfo info,
            StreamingContext context)
            : base(info, context)
        {
            // Entries are matched by name; unknown names are ignored, and absent ones keep the
            // defaults.
            SerializationInfoEnumerator e = info.GetEnumerator();


            while (e.MoveNext())
            {

                SerializationEntry entry = e.Current;

                switch (entry.Name)
                {
                
                    case "Style":
                        this.Style = (AddNewBoxStyle)Utils.DeserializeProperty( entry, typeof( AddNewBoxStyle ),this.Style );
                        break;
                    case "ButtonAppearanceHolder":
                        // The holder is assigned without subscribing SubObjectPropChanged or
                        // setting its Collection; OnInitLayout or the ButtonAppearance accessors
                        // attach the collection later.
                        this.buttonAppearanceHolder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), null );
                        break;
                    case "ButtonStyle":
                        this.ButtonStyle = (UIElementButtonStyle)Utils.DeserializeProperty( entry, typeof( UIElementButtonStyle ),this.ButtonStyle );
                        break;

                    
                    default:
                        break;
                }
            }
        }
        #endregion ISerializable

		#region ISupportPresets Members

		string[] ISupportPresets.GetPresetProperties( PresetType presetType )
		{
			List<string> propertyNames = new List<string>();

			// Flags are tested independently, so a combined preset type returns both lists.
			if ( ( presetType & PresetType.Appearance ) == PresetType.Appearance )
			{
				// General
				propertyNames.Add( "Appearance" );
				propertyNames.Add( "BorderStyle" );
				propertyNames.Add( "ButtonAppearance" );
				propertyNames.Add( "ButtonConnectorColor" );
				propertyNames.Add( "ButtonConnectorStyle" );
				propertyNames.Add( "ButtonStyle" );
				propertyNames.Add( "Style" );
			}

			if ( ( presetType & PresetType.Behavior ) == PresetType.Behavior )
			{
				// General
				propertyNames.Add( "Hidden" );
			}

			return propertyNames.ToArray();
		}

		string ISupportPresets.GetPresetTargetTypeName()
		{
			return "AddNewBox";
		}

		#endregion ISupportPresets Members
	}
}
