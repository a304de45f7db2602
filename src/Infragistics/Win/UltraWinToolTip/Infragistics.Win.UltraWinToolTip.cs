using System;
using Infragistics.Shared;
using System.ComponentModel;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
namespace Infragistics.Win.UltraWinToolTip
{
	/// <summary>
	/// Object that is returned when an element has a tooltip and the tooltip is activated by means of the mouse.
	/// </summary>
    [TypeConverter(typeof(UltraToolTipInfoConverter))]
	public class UltraToolTipInfo : SubObjectBase
	{
		#region Private Members

		/// <summary>
		/// Both appearance holders are created lazily, on the first get or set. A null holder means
		/// the appearance was never touched, so HasAppearance is false and nothing is persisted.
		/// </summary>
		private AppearanceHolder	appearanceHolder;
		private AppearanceHolder	toolTipTitleAppearanceHolder;

		private ToolTipImage        toolTipImage;
		private string				toolTipTitle;
		private DefaultableBoolean  enabled;
		/// <summary>
		/// The two text fields start empty, and their setters turn null into an empty string, so
		/// their getters never return null.
		/// </summary>
		private string				toolTipText = string.Empty;
		private string				toolTipTextFormatted = string.Empty;
		private ToolTipTextStyle	toolTipTextStyle;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="UltraToolTipInfo"/> class.
		/// </summary>
		public UltraToolTipInfo() : base()
		{
		}

		/// <summary>
		/// Overloaded. Initializes a new instance of the <see cref="UltraToolTipInfo"/> class.
		/// </summary>
		/// <param name="toolTipText">Text of the tool tip</param>
		/// <param name="toolTipImage">The image that is displayed in a tool tip</param>
		/// <param name="toolTipTitle">The title of the tool tip.</param>
		/// <param name="enabled">Indicates whether the tool tip is enabled.</param>
		public UltraToolTipInfo( string toolTipText, Infragistics.Win.ToolTipImage toolTipImage, string toolTipTitle, DefaultableBoolean enabled )
        {
            // Text goes through its setter so that null becomes an empty string. The other three
            // values are written straight to their fields and raise no change notification. The
            // parameter order must match the type list the converter uses to find this
            // constructor.
            this.ToolTipText    = toolTipText;
            this.toolTipImage    = toolTipImage;
            this.toolTipTitle    = toolTipTitle;
            this.enabled        = enabled;
		}

		#endregion Constructor

		#region Public Properties

		#region Appearance
		/// <summary>
		/// The appearance is used to format the <b>ToolTip</b>.
		/// </summary>
		/// <value>The Appearance object</value>
		/// <remarks>
		/// <P>Use the <b>Appearance</b> to alter the properties of the control. By default the Appearance object will resolve to the parent <b>Appearance</b> object. Once a property on the Appearance object has been modified, the object will no longer resolve.</P>
		/// <P><seealso ref="Appearance" /></P>
		/// <P><seealso cref="T:Infragistics.Win.AppearanceBase"/></P>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_Appearance")]
		public AppearanceBase Appearance
		{
			get
			{
                // Reading the appearance creates the holder and hooks its change event. This lets
                // later edits on the returned object reach OnSubObjectPropChanged.
                if (this.appearanceHolder == null)
                {
                    this.appearanceHolder = new AppearanceHolder();
					
					// hook the holder to change notification
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

                return this.appearanceHolder.Appearance;
			}
			set
			{
                // The setter acts only when there is no holder, the holder has no appearance, or
                // the value differs. Assigning the current appearance again raises no
                // notification.
                if ( this.appearanceHolder == null ||
                    !this.appearanceHolder.HasAppearance  ||
                    value != this.appearanceHolder.Appearance )
				{
                    if ( this.appearanceHolder == null )
					{
                        this.appearanceHolder = new AppearanceHolder();
						
						// hook the holder to change notification
						this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
					}

                    // The appearance is stored first and the notification raised afterwards, so
                    // listeners read the new value.
                    this.appearanceHolder.Appearance = value;
					this.NotifyPropChange( ToolTipPropertyIds.Appearance );
				}
			}
		}

		/// <summary>
		/// This is false until a holder exists and actually holds an appearance. Reading Appearance
		/// can make it true.
		/// </summary>
		internal bool HasAppearance
		{
			get
			{
                if (this.appearanceHolder == null)
					return false;

                return this.appearanceHolder.HasAppearance;
			}
		}

		/// <summary>
		/// Indicates whether the property value differs from its default value and consequently should be persisted. 
		/// </summary>
		/// <returns>Returns true if the Appearance property has been modified from its default value.</returns>
		/// <remarks>
		/// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerializeAppearance returns true, then the <see cref="Appearance"/> property value should be persisted.</p>
		/// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
		/// </remarks>
        [EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeAppearance() 
		{
			// Going through HasAppearance avoids touching a null holder. An untouched appearance
			// is never persisted.
			if ( this.HasAppearance )
                return this.appearanceHolder.ShouldSerialize();
			else
				return false;
		}

		/// <summary>
		/// Resets the Appearance to its default value (a null reference) 
		/// </summary>
		/// <remarks>
		/// <p>This method resets the <see cref="Appearance"/> property to its default value (a null reference). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAppearance() 
		{
			// The reset and its notification happen only when an appearance is set, so resetting
			// an untouched tooltip is silent.
			if ( this.HasAppearance ) 
			{
                this.appearanceHolder.Reset();
				this.NotifyPropChange( ToolTipPropertyIds.Appearance );
			}
		}

		#endregion Appearance
		
		#region Behavior
		/// <summary>
		/// Gets/Sets whether the tool tip is enabled.
		/// </summary>
		/// <value>Indicates whether the tool tip is enabled</value>
		/// <remarks>
		/// <p>Setting the <b>Enabled</b> property to <b>false</b> will make the tool tip unavailable for the particular control.</p>
		/// </remarks>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_UltraToolTip_P_Enabled")]
		public DefaultableBoolean Enabled
		{
			get
			{
				return this.enabled;
			}
			set
			{
				// Assigning the current value raises no notification.
				if( this.enabled != value )
				{
					this.enabled = value;
					this.NotifyPropChange( ToolTipPropertyIds.Enabled );
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Enabled"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the enabled property differs from its default value.</returns>
		/// <remarks>
		/// <p>Used by the control's designer to determine if a property value has changed and hence needs to be serialized. Called by the Microsoft .NET runtime only.</p>
		/// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeEnabled() 
		{
			// Default is the value that is not persisted. Any explicit true or false value is
			// written out.
			return ( Infragistics.Win.DefaultableBoolean.Default != this.enabled );
		}

        /// <summary>
        /// Resets the Enabled property to its default value (Default) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="Enabled"/> property to its default value (Default). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetEnabled()
        {
            // The reset goes through the property, so a change notification is raised when the
            // value actually differs.
            this.Enabled = Infragistics.Win.DefaultableBoolean.Default;
        }

		#endregion Behavior

        #region ToolTipTitleAppearance
        /// <summary>
        /// The appearance is used to format the <b>ToolTipTitle</b>.
        /// </summary>
        /// <value>The Appearance object</value>
        /// <remarks>
        /// <P>Use the <b>Appearance</b> to alter the properties of the control. By default the Appearance object will resolve to the parent <b>Appearance</b> object. Once a property on the Appearance object has been modified, the object will no longer resolve.</P>
        /// <P><seealso ref="Appearance" /></P>
        /// <P><seealso cref="T:Infragistics.Win.AppearanceBase"/></P>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipTitleAppearance")]
        public AppearanceBase ToolTipTitleAppearance
        {
            get
            {
                // This is lazy creation and hooking, the same as Appearance. The title holder
                // reports through the same handler and is told apart by source in
                // OnSubObjectPropChanged.
                if (this.toolTipTitleAppearanceHolder == null)
                {
                    this.toolTipTitleAppearanceHolder = new AppearanceHolder();

                    // hook the holder to change notification
                    this.toolTipTitleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                }

                return this.toolTipTitleAppearanceHolder.Appearance;
            }
            set
            {
                // A change is notified only when there is no holder, the holder is empty, or the
                // value is a different appearance.
                if (this.toolTipTitleAppearanceHolder == null ||
                    !this.toolTipTitleAppearanceHolder.HasAppearance ||
                    value != this.toolTipTitleAppearanceHolder.Appearance)
                {
                    if (this.toolTipTitleAppearanceHolder == null)
                    {
                        this.toolTipTitleAppearanceHolder = new AppearanceHolder();

                        // hook the holder to change notification
                        this.toolTipTitleAppearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
                    }

                    this.toolTipTitleAppearanceHolder.Appearance = value;
                    this.NotifyPropChange(ToolTipPropertyIds.ToolTipTitleAppearance);
                }
            }
        }

        /// <summary>
        /// This is false until a title holder exists and holds an appearance.
        /// </summary>
        internal bool HasToolTipTitleAppearance
        {
            get
            {
                if (this.toolTipTitleAppearanceHolder == null)
                    return false;

                return this.toolTipTitleAppearanceHolder.HasAppearance;
            }
        }

        /// <summary>
        /// Indicates whether the property value differs from its default value and consequently should be persisted. 
        /// </summary>
        /// <returns>Returns true if the ToolTipTitleAppearance property has been modified from its default value.</returns>
        /// <remarks>
        /// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerializeToolTipTitleAppearance returns true, then the <see cref="ToolTipTitleAppearance"/> property value should be persisted.</p>
        /// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipTitleAppearance()
        {
            // An untouched title appearance is never persisted.
            if (this.HasToolTipTitleAppearance)
                return this.toolTipTitleAppearanceHolder.ShouldSerialize();
            else
                return false;
        }

        /// <summary>
        /// Resets the ToolTipTitleAppearance to its default value (a null reference) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="ToolTipTitleAppearance"/> property to its default value (a null reference). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetToolTipTitleAppearance()
        {
            // The reset and its notification happen only when a title appearance exists.
            if (this.HasToolTipTitleAppearance)
            {
                this.toolTipTitleAppearanceHolder.Reset();
                this.NotifyPropChange(ToolTipPropertyIds.ToolTipTitleAppearance);
            }
        }

        #endregion ToolTipTitleAppearance

        #region ToolTipImage
        /// <summary>
        /// The image that should be shown
        /// </summary>
        /// <remarks>
        /// <p>This property is used to specify if and which image should be shown on a tool tip. The default value is ToolTipImage.Default.</p>
        /// </remarks>
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipImage")]
        public Infragistics.Win.ToolTipImage ToolTipImage
        {
            get
            {
                return this.toolTipImage;
            }
            set
            {
                // Assigning the current image value raises no notification.
                if (this.toolTipImage != value)
                {
                    this.toolTipImage = value;
                    this.NotifyPropChange(ToolTipPropertyIds.ToolTipImage);
                }
            }
        }

        /// <summary>
        /// Indicates whether the property value differs from its default value and consequently should be persisted. 
        /// </summary>
        /// <returns>Returns true if the ToolTipImage property has been modified from its default value.</returns>
        /// <remarks>
        /// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerializeToolTipImage returns true, then the <see cref="ToolTipImage"/> property value should be persisted.</p>
        /// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipImage()
        {
            // Only a value other than ToolTipImage.Default is persisted.
            return this.toolTipImage != ToolTipImage.Default;
        }

        /// <summary>
        /// Resets the ToolTipImage to its default value (Default) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="ToolTipImage"/> property to its default value (Default). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipImage()
        {
            this.ToolTipImage = Infragistics.Win.ToolTipImage.Default;
        }

        #endregion ToolTipImage

        #region ToolTipTitle

        /// <summary>
        /// Title of the tool tip.
        /// </summary>
        /// <value>
        /// The title of the tool tip.
        /// </value>
        [Editor(typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(UITypeEditor))]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipTitle")]
        [Localizable(true)]
        public string ToolTipTitle
        {
            get
            {
                return this.toolTipTitle;
            }
            set
            {
                // Assigning the current title raises no notification. Null is stored as given,
                // unlike the text properties.
                if (this.toolTipTitle != value)
                {
                    this.toolTipTitle = value;
                    this.NotifyPropChange(ToolTipPropertyIds.ToolTipTitle);
                }
            }
        }

        /// <summary>
        /// Indicates whether the property value differs from its default value and consequently should be persisted. 
        /// </summary>
        /// <returns>Returns true if the ToolTipTitle property has been modified from its default value.</returns>
        /// <remarks>
        /// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerialize<b>ToolTipTitle</b> returns true, then the <see cref="ToolTipTitle"/> property value should be persisted.</p>
        /// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipTitle()
        {
            // Null and empty titles both count as the default, so neither is persisted.
            return (this.toolTipTitle != null && this.toolTipTitle.Length > 0);
        }

        /// <summary>
        /// Resets the ToolTipTitle to its default value (a null reference) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="ToolTipTitle"/> property to its default value (a null reference). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipTitle()
        {
            // The reset goes through the property so that listeners are notified.
            this.ToolTipTitle = null;
        }

        #endregion ToolTipTitle

        #region ToolTipText

        /// <summary>
        /// Text of the ToolTip
        /// </summary>
        /// <remarks>
        /// <p class="body">Returns/sets the ToolTip Text that is displayed whenever the mouse hovers over the UIElement.</p>
        /// </remarks>        
        /// <value> The text to be displayed in a tool tip</value>
        [Editor(typeof(Infragistics.Win.Design.MultiLineTextEditor), typeof(UITypeEditor))]
        [LocalizedCategory("LC_Appearance")]
        [LocalizedDescription("LD_UltraToolTip_P_ToolTipText")]
        [Localizable( true )]
        public string ToolTipText
        {
            get
            {
                return this.toolTipText;
            }
            set
            {
                // The comparison runs before null is normalized to an empty string, so the stored
                // text is never null.
                if( this.toolTipText != value )
                {
                    if (value == null)
                        value = string.Empty;
                    this.toolTipText = value;
                    this.NotifyPropChange( ToolTipPropertyIds.ToolTipText );
                }
            }
        }

        /// <summary>
        /// Indicates whether the property value differs from its default value and consequently should be persisted. 
        /// </summary>
        /// <returns>Returns true if the ToolTipText property has been modified from its default value.</returns>
        /// <remarks>
        /// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerialize<b>ToolTipText</b> returns true, then the <see cref="ToolTipText"/> property value should be persisted.</p>
        /// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool ShouldSerializeToolTipText()
        {
            // An empty string is the default and is not persisted.
            return (this.toolTipText != null && this.toolTipText.Length > 0);
        }

        /// <summary>
        /// Resets the ToolTipText to its default value (an empty string) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="ToolTipText"/> property to its default value (an empty string). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipText()
        {
            // The reset goes through the property so that listeners are notified.
            this.ToolTipText = string.Empty;
        }
        #endregion ToolTipText

		#endregion Public Properties

		#region Private Methods

		/// <summary>
		/// Method called by sub objects when their properties have changed.
		/// Forwards the change of an appearance as a change of the matching property.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{         
			// The two checks are independent. A change whose source is the root appearance of
			// either holder is forwarded under that property's id. Changes from any other source
			// are dropped.
			if (this.HasAppearance && propChange.Source == this.appearanceHolder.RootAppearance)
				this.NotifyPropChange( ToolTipPropertyIds.Appearance, propChange );
			if (this.HasToolTipTitleAppearance && propChange.Source == this.toolTipTitleAppearanceHolder.RootAppearance)
                this.NotifyPropChange(ToolTipPropertyIds.ToolTipTitleAppearance, propChange);
		}

		#endregion Private Methods

		#region Internal Methods

		/// <summary>
		/// Indicates if any properties have been set.
		/// </summary>
		/// <returns>Returns true if any property has been modified from its default value.</returns>
		/// <remarks>
		/// <p class="body">This method returns true if any properties have been modified from their default values (e.g. true/false).</p>
		/// </remarks>
        [EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerialize()
		{
			// This is true when any single property differs from its default. It decides whether
			// the whole tooltip info is persisted.
			return 
				this.ShouldSerializeAppearance() ||
				this.ShouldSerializeToolTipImage() ||
                this.ShouldSerializeToolTipTitle() ||
                this.ShouldSerializeToolTipTitleAppearance() ||
                this.ShouldSerializeToolTipText() ||
                this.ShouldSerializeEnabled() ||
				this.ShouldSerializeTag() ||
				this.ShouldSerializeToolTipTextFormatted() ||
				this.ShouldSerializeToolTipTextStyle();
		}


		/// <summary>
		/// Resets all properties to their default values.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		internal void Reset()
		{
			// Each reset raises its own notification, so one call can raise several change
			// notifications.
			this.ResetAppearance();
            this.ResetToolTipImage();
            this.ResetToolTipTitle();
            this.ResetToolTipTitleAppearance();
            this.ResetToolTipText();
            this.ResetEnabled();
			this.ResetTag();
			this.ResetToolTipTextFormatted();
			this.ResetToolTipTextStyle();
		}

		#endregion Internal Methods

		#region ToString

		/// <summary>
		/// Returns the .ToString() info.
		/// </summary>
		public override string ToString() 
		{
            // When there is no text this returns an empty string, so an unset tooltip shows blank.
            if ( !this.ShouldSerializeToolTipText() )
				return string.Empty;

			// For example, text "Save file" gives "ToolTipText: Save file".
			return string.Format("{0}: {1}", "ToolTipText", this.toolTipText );
		}
		#endregion ToString

		#region IFormattedText Members

		/// <summary>
		/// The editor is named by an assembly-qualified string, so the design assembly is resolved
		/// only when the editor is requested. The string must match the installed design assembly.
		/// </summary>
		[Editor("Infragistics.Win.FormattedLinkLabel.Design.FormattedTextUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTextFormatted")]
		[Localizable( true )]
		public string ToolTipTextFormatted
		{
			get
			{
				return this.toolTipTextFormatted;
			}
			set
			{
				// Assigning the current value raises no notification, and null is stored as an
				// empty string.
				if( this.toolTipTextFormatted != value )
				{
					if (value == null)
						value = string.Empty;

					this.toolTipTextFormatted = value;
					this.NotifyPropChange( ToolTipPropertyIds.ToolTipTextFormatted );
				}
			}
		}

		/// <summary>
		/// Indicates whether the property value differs from its default value and consequently should be persisted.
		/// </summary>
		/// <returns>Returns true if the formatted tooltip text property has been modified from its default value.</returns>
		/// <remarks>
		/// <p class="body">This method indicates whether the property has been modified from its default value. It can be used by component designers to determine if a property value should be persisted. If ShouldSerializeToolTipTextFormatted returns true, then the <see cref="ToolTipTextFormatted"/> property value should be persisted.</p>
		/// <p class="body">This method is used by the Microsoft .NET design time user interface. For example, the Property Grid uses this method to determine if the property value should be displayed in bold.</p>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public bool ShouldSerializeToolTipTextFormatted()
		{
			// An empty string is the default and is not persisted.
			return this.toolTipTextFormatted != null && this.toolTipTextFormatted.Length > 0;
		}

		/// <summary>
		/// Resets the formatted tooltip text property to its default value (an empty string).
		/// </summary>
		/// <remarks>
		/// <p class="body">This method resets the <see cref="ToolTipTextFormatted"/> property to its default value (an empty string). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
		/// </remarks>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetToolTipTextFormatted()
		{
			this.ToolTipTextFormatted = string.Empty;
		}
		#endregion // IFormattedText Members

		#region ToolTipTextStyle
		/// <summary>
		/// Returns/sets the <b>ToolTipTextStyle</b> of the <b>UltraToolTipInfo</b> object.
		/// <p class="body">Indicates whether <see cref="ToolTipText"/> property or the <see cref="ToolTipTextFormatted"/> property is to be used.
		/// </p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ToolTipTextFormatted</b> property is a string property that can contain formatting instructions such as font face, bolding, italics, etc. The <b>ToolTipText</b> property is a simple string property that does not contain any text formatting.
		/// </p>
		/// <p class="body">Setting the <see cref="ToolTipTextStyle"/> to <i>Formatted</i> will enable the use of formatted text, while setting it to <i>Plain</i> will disable it.
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraToolTip_P_ToolTipTextStyle")]
		public Infragistics.Win.ToolTipTextStyle ToolTipTextStyle
		{
			get
			{
				return this.toolTipTextStyle;
			}
			set
			{
				// Assigning the current style raises no notification.
				if (this.toolTipTextStyle != value)
				{
					this.toolTipTextStyle = value;
					this.NotifyPropChange(ToolTipPropertyIds.ToolTipTextStyle);
				}
			}
		}

		/// <summary>
		/// Determines whether the <see cref="ToolTipTextStyle"/> property should be persisted.
		/// </summary>
		/// <returns>Returns true if the ToolTipTextStyle differs from its default value.</returns>
		/// <remarks>
		/// <p>Used by the control's designer to determine if a property value has changed and hence needs to be serialized. Called by the Microsoft .NET runtime only.</p>
		/// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
		public bool ShouldSerializeToolTipTextStyle()
		{
			// Only a style other than Default is persisted.
			return (Infragistics.Win.ToolTipTextStyle.Default != this.toolTipTextStyle);
		}

        /// <summary>
        /// Resets the ToolTipTextStyle to its default value (Default) 
        /// </summary>
        /// <remarks>
        /// <p>This method resets the <see cref="ToolTipTextStyle"/> property to its default value(Default). You can invoke this method at design time using the Property Grid, or at run time in code.</p>
        /// </remarks>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetToolTipTextStyle()
        {
            this.ToolTipTextStyle = Infragistics.Win.ToolTipTextStyle.Default;
        }

        #endregion ToolTipTextStyle

        #region UltraToolTipInfoConverter

		/// <summary>
		/// A type converter that converts <see cref="UltraToolTipInfo"/> to a string representation.
		/// </summary>
		public sealed class UltraToolTipInfoConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether this converter can convert the object to the specified type.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
			/// <param name="destinationType">A <see cref="Type" /> that represents the type you want to convert to.</param>
			/// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// An InstanceDescriptor lets designer code generation emit a constructor call for
				// this object.
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An <see cref="ITypeDescriptorContext" /> that provides a format context.</param>
			/// <param name="culture">The <see cref="System.Globalization.CultureInfo" /> to use as the current culture.</param>
			/// <param name="value">The <see cref="Object" /> to convert.</param>
			/// <param name="destinationType">The <see cref="Type" /> to convert the value parameter to.</param>
			/// <returns>An <see cref="Object" /> that represents the converted value.</returns>
			/// <exception cref="ArgumentNullException">The destinationType parameter is null.</exception>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				// When value is not an UltraToolTipInfo, conversion falls through to the base
				// converter.
				UltraToolTipInfo uti = value as UltraToolTipInfo;

				if (destinationType == typeof(InstanceDescriptor) && uti != null)
				{
					// These types must match the four-argument constructor in order. If they
					// don't, GetConstructor returns null.
					Type[] types = new Type[]		{	typeof(string),
															typeof(ToolTipImage),
															typeof(string),
                                                            typeof(Infragistics.Win.DefaultableBoolean)};
					// Only these four values go into the constructor call. Everything else has to
					// be persisted through its own property.
					object[] args = new object[]	{	uti.ToolTipText,
															uti.ToolTipImage,
															uti.ToolTipTitle,
															uti.Enabled };

					// The constructor is looked up on the runtime type, so a derived type needs a
					// constructor with the same signature.
					System.Reflection.ConstructorInfo ctor = value.GetType().GetConstructor(types);

					// Passing false marks the descriptor as incomplete. The serializer then also
					// writes the remaining properties that should be persisted.
					InstanceDescriptor id = new InstanceDescriptor(ctor, args, false);

					if (id != null)
						return id;
				}

				// Every destination type other than InstanceDescriptor is handled by the
				// expandable-object base converter.
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		#endregion UltraToolTipInfoConverter
	}
}
