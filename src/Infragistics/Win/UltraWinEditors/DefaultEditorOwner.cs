using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
	/// <summary>
	/// <para>Object that provides the settings for editors whose owners are a <see cref="Infragistics.Win.UltraWinGrid.UltraGrid"/> or a <see cref="Infragistics.Win.UltraWinDataSource.UltraDataSource"/>.</para>
	/// </summary>
	/// <seealso cref="DefaultEditorOwnerSettings"/>
	/// <seealso cref="Infragistics.Win.EmbeddableEditorOwnerBase"/>
	/// <seealso cref="Infragistics.Win.UltraWinGrid.UltraGrid.DefaultEditorOwner"/>
	/// <seealso cref="Infragistics.Win.UltraWinDataSource.UltraDataSource.DefaultEditorOwner"/>
	public class DefaultEditorOwner : EmbeddableEditorOwnerBase
	{
        /// <summary>
        /// May stay null for the owner's lifetime; every member checks it before use.
        /// </summary>
        private DefaultEditorOwnerSettings settings;

        /// <summary>
        /// Constructor that initializes the object using the specified settings object.
        /// </summary>
        /// <param name="settings">An object that contains the settings for this default editor owner object.</param>
        /// <seealso cref="Settings"/>
        /// <seealso cref="DefaultEditorOwnerSettings"/>
        public DefaultEditorOwner( DefaultEditorOwnerSettings settings )
        {
            // The settings object is shared by reference, so later changes to it show through this
            // owner.
            this.settings = settings;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <seealso cref="Settings"/>
        /// <seealso cref="DefaultEditorOwnerSettings"/>
        public DefaultEditorOwner()
        {
        }

        /// <summary>
        /// Settings object that was used to intialize this default editor owner object
        /// </summary>
        /// <seealso cref="DefaultEditorOwner()"/>
        /// <seealso cref="DefaultEditorOwner(DefaultEditorOwnerSettings)"/>
        public DefaultEditorOwnerSettings Settings
        {
            get
            {
                return this.settings;
            }

            set
            {
                this.settings = value;
            }
        }

        #region DesignMode

        /// <summary>
        /// Returns false.
        /// </summary>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override bool DesignMode
        {
            get
            {
                // Always false, even at design time.
                return false;
            }
        }

        #endregion // DesignMode

        #region GetValue
		/// <summary>
		/// Returns null
		/// </summary>
		/// <param name="ownerContext">Reference to the owner context.</param>
		/// <returns>This method returns null.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
		public override object GetValue( object ownerContext )
		{
			// This owner supplies settings only; it holds no value, editor or element, so these
			// return null.
			return null;
		}
        #endregion // GetValue

        #region GetEditor

		/// <summary>
		/// This methods returns null.
		/// </summary>
		/// <param name="ownerContext">Reference to the owner context for which to get the data type.</param>
		/// <returns>This method returns null.</returns>
		public override EmbeddableEditorBase GetEditor( object ownerContext )
		{
			return null;
		}
        #endregion // GetEditor

        #region GetDataType

        /// <summary>
        /// Returns the System.Type of the owning object.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context for which to get the data type.</param>
        /// <returns>Returns the System.Type of the owning object.</returns>
        /// <seealso cref="DefaultEditorOwnerSettings.DataType"/>
        public override System.Type GetDataType( object ownerContext )
        {
            // A DataType left null on the settings falls back to the base implementation rather
            // than returning null.
            if ( null != this.Settings && null != this.Settings.DataType )
                return this.Settings.DataType;

            return base.GetDataType(ownerContext);
        }
        #endregion // GetDataType
		
        #region GetEditorElement

		/// <summary>
		/// This method returns null.
		/// </summary>
		/// <param name="ownerContext">Reference to the owner context.</param>
		/// <returns>This method returns null.</returns>
		public override EmbeddableUIElementBase GetEditorElement( object ownerContext )
		{
			return  null;
		}
        #endregion // GetEditorElement

        #region GetValueList

        /// <summary>
        /// Returns a reference to the settings ValueList.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>The settings ValueList, or null if there are no settings.</returns>
        /// <seealso cref="DefaultEditorOwnerSettings.ValueList"/>
        /// 
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override IValueList GetValueList( object ownerContext )
		{
            // With no settings every getter reports its "not set" value, so an owner built with
            // the parameterless constructor is usable.
            if (null != this.settings)
                return this.settings.ValueList;
            return null;
		}
        #endregion // GetValueList

        #region GetFormatInfo

        /// <summary>
        /// Returns the format string and format provider from the settings object.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <param name="format">The format string from the settings.</param>
        /// <param name="provider">The format provider from the settings.</param>
        /// <seealso cref="DefaultEditorOwnerSettings.Format"/>
        /// <seealso cref="DefaultEditorOwnerSettings.FormatProvider"/>
        /// 
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override void GetFormatInfo(object ownerContext, out string format, out IFormatProvider provider)
		{
            if (null != settings)
            {
                format = settings.Format;
                provider = settings.FormatProvider;
            }
            else
            {
                format = null;
                provider = null;
            }
		}
        #endregion // GetFormatInfo

        #region GetMaskInfo

        /// <summary>
        /// Returns the mask to be used in masked edit controls.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <param name="mask">Mask to be used in masked edit controls.</param>
        /// <param name="dataMode">Specifies how the Value member behaves for a Data masked edit control.</param>
        /// <param name="displayMode">Specifies how the Value member behaves for a Display masked edit control.</param>
        /// <param name="clipMode">Specifies how the Value member behaves for a Clip masked edit control.</param>
        /// <returns>Returns true if MaskInput isn't null; otherwise returns false.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override bool GetMaskInfo( 
			object										ownerContext,
			out string									mask,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode,
			out Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode )
        {
            // The mask counts as set only when MaskInput is non-null, so setting only the three
            // mask modes has no effect.
            if (null != settings && null != settings.MaskInput)
            {
                mask = settings.MaskInput;
                dataMode = settings.MaskDataMode;
                displayMode = settings.MaskDisplayMode;
                clipMode = settings.MaskClipMode;
                return true;
            }
            else
            {
                // Without a mask all three modes are reported as Raw, whatever the settings hold.
                mask = null;
                dataMode = UltraWinMaskedEdit.MaskMode.Raw;
                displayMode = UltraWinMaskedEdit.MaskMode.Raw;
                clipMode = UltraWinMaskedEdit.MaskMode.Raw;
                return false;
            }
        }
        #endregion // GetMaskInfo

        #region GetMaxLength

        /// <summary>
        /// Returns the maximum number of characters that can be entered into an editor.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <param name="maxLength">The maximum number of characters that can be entered into an editor.</param>
        /// <returns>Returns true if MaxLength property value is greater than zero.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override bool GetMaxLength( object ownerContext, out int maxLength )
        {
            // MaxLength of zero or below means no limit: the method returns false and reports 0.
            if (null != settings && settings.MaxLength > 0)
            {
                maxLength = settings.MaxLength;
                return true;
            }
            else
            {
                maxLength = 0;
                return false;
            }
        }
        #endregion // GetMaxLength

        #region GetMaxValue

        /// <summary>
        /// Returns the maximum supported value for the associat data editor.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>Returns the maximum supported value for the associat data editor.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override object GetMaxValue( object ownerContext )
        {
            // MaxValue and MinValue are passed through as objects with no check that they match
            // DataType or that min is not above max.
            if (null != settings)
                return settings.MaxValue;
            else
                return null;
        }
        #endregion // GetMaxValue

        #region GetMinValue

        /// <summary>
        /// Returns the minimim supported value for the associat data editor.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>Returns the minimim supported value for the associat data editor.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override object GetMinValue( object ownerContext )
        {
            if (null != settings)
                return settings.MinValue;
            else
                return null;
        }
		#endregion // GetMinValue

		#region GetButtonStyle

        /// <summary>
        /// Returns the button style.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <param name="buttonStyle">The style of the button (user interface appearance) associated with an editor.</param>
        /// <returns>Returns true if ButtonStyle isn't the default.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override bool GetButtonStyle( object ownerContext, out UIElementButtonStyle buttonStyle )
        {
            // Default is treated as unset, so a caller can only override the button style with a
            // non-Default value.
            if (null != settings && settings.ButtonStyle != UIElementButtonStyle.Default)
            {
                buttonStyle = settings.ButtonStyle;
                return true;
            }
            else
            {
                buttonStyle = UIElementButtonStyle.Default;
                return false;
            }
        }
		#endregion // GetButtonStyle

		#region GetImageTransparentColor

        /// <summary>
        /// This returns a color that should be treated as transparent when drawing an image.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>Returns settings.ImageTransparentColor if it's not Color.Empty; else Colors.Transparent.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override Color GetImageTransparentColor( object ownerContext )
        {
            // Color.Empty means unset and is reported as Color.Transparent, which is why the field
            // starts as Empty rather than the default Color value.
            if (null != settings && settings.ImageTransparentColor != Color.Empty)
                return settings.ImageTransparentColor;
            else
                return Color.Transparent;
        }
        #endregion // GetImageTransparentColor

        #region GetTextBoxScrollBars

        /// <summary>
        /// Returns the scrollbars to show in a multi-line text box.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>Returns settings.TextBoxScrollbars if settings isn't null else ScrollBars.None.</returns>
        [ EditorBrowsable( EditorBrowsableState.Never ) ]
        public override ScrollBars GetTextBoxScrollBars( object ownerContext )
        {
            if (null != this.settings)
                return this.settings.TextBoxScrollbars;
            else
                return ScrollBars.None;
        }
        #endregion // GetTextBoxScrollBars

        #region GetConstraints

        /// <summary>
        /// Returns the value constraint.
        /// </summary>
        /// <param name="ownerContext">Reference to the owner context.</param>
        /// <returns>Returns a value constraint object which is the merge of constraints from the editor owner, data source and data source band.</returns>
        public override ValueConstraint GetConstraints(object ownerContext)
        {
            // Start from an empty constraint so the result is never null and the settings
            // constraint is never altered by the merge.
            ValueConstraint mergedConstraints = new ValueConstraint();
            // HasValueConstraint is checked rather than reading ValueConstraint, because the
            // getter would lazily create an empty constraint and leave it on the settings object.
            if (null != this.settings && this.settings.HasValueConstraint)
                mergedConstraints.Merge(this.settings.ValueConstraint);

            // The settings constraint is merged first and the base constraint after it, so the
            // order of the two Merge calls decides which one wins where both set the same
            // criterion.
            ValueConstraint c = base.GetConstraints(ownerContext);
            // The base may return null, and then only the settings constraint applies.
            if(null!=c)
                mergedConstraints.Merge(c);
            
            return mergedConstraints;
        }
        #endregion // GetConstraints
    }

	/// <summary>
	/// Class used to hold default EditorControl settings.
	/// </summary>
	public class DefaultEditorOwnerSettings
	{
        #region Private Members

		private IValueList valueList;
		private String format;
		private IFormatProvider formatProvider;
		private String maskInput;
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode dataMode;
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode displayMode;
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode clipMode;
		private int maxLength;
		private object maxValue;
		private object minValue;
		private UIElementButtonStyle buttonStyle;
		/// <summary>
		/// Empty is the "not set" marker tested by DefaultEditorOwner.GetImageTransparentColor.
		/// </summary>
		private System.Drawing.Color imageTransparentColor = System.Drawing.Color.Empty;
		private System.Windows.Forms.ScrollBars textboxScrollBars;
		private System.Type dataType;
		private ValueConstraint valueConstraint;

        #endregion // Private Members

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public DefaultEditorOwnerSettings()
		{
		}

        #endregion // Constructor

        #region Public Properties

        #region ValueList

        /// <summary>
        /// Reference to the valuelist associated with the editor control.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetValueList"/>
        public IValueList ValueList
        {
            get
            {
                return this.valueList;
            }

            set
            {
                this.valueList = value;
            }
        }
        #endregion // ValueList

        #region Format

        /// <summary>
        /// Formatting string that determines how the editor's value is displayed.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetFormatInfo"/>
        public string Format
        {
            get
            {
                return this.format;
            }

            set
            {
                this.format = value;
            }
        }
        #endregion // Format

        #region FormatProvider

        /// <summary>
        /// Reference to the IFormatProvider associated with the editor control.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetFormatInfo"/>
        public IFormatProvider FormatProvider
        {
            get
            {
                return this.formatProvider;
            }

            set
            {
                this.formatProvider = value;
            }
        }
        #endregion // FormatProvider

        #region MaskInput

        /// <summary>
        /// Mask to be applied to the field's value.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetMaskInfo"/>
        public string MaskInput
        {
            get
            {
                return this.maskInput;
            }

            set
            {
                this.maskInput = value;
            }
        }

        #endregion // MaskInput	
	
        #region MaskDataMode

        /// <summary>
        /// Specifies how the Value member behaves for a Data masked edit control.
        /// </summary>
        /// <seealso cref="UltraMaskedEditor.DataMode"/>
        /// <seealso cref="DefaultEditorOwner.GetMaskInfo"/>
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDataMode
        {
            get
            {
                return this.dataMode;
            }

            set
            {
                // Enum setters reject undefined numeric casts with InvalidEnumArgumentException,
                // so the fields only ever hold defined members.
                if (!Enum.IsDefined(typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode));
                }
                this.dataMode = value;
			}
        }
        #endregion // MaskDataMode

		#region MaskDisplayMode

        /// <summary>
        /// Specifies how the Value member behaves for a Display masked edit control.
        /// </summary>
        /// <seealso cref="UltraMaskedEditor.DisplayMode"/>
        /// <seealso cref="DefaultEditorOwner.GetMaskInfo"/>
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode
        {
            get
            {
                return this.displayMode;
            }

            set
            {
                if (!Enum.IsDefined(typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode));
                }
                this.displayMode = value;
			}
        }
        #endregion // MaskDisplayMode

        #region MaskClipMode

        /// <summary>
        /// Specifies how the Value member behaves for a Clip masked edit control.
        /// </summary>
        /// <seealso cref="UltraMaskedEditor.ClipMode"/>
        /// <seealso cref="DefaultEditorOwner.GetMaskInfo"/>
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode
        {
            get
            {
                return this.clipMode;
            }

            set
            {
                if (!Enum.IsDefined(typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(Infragistics.Win.UltraWinMaskedEdit.MaskMode));
                }
                this.clipMode = value;
			}
        }
        #endregion // MaskClipMode

        #region MaxLength

        /// <summary>
        /// Maximum number of charaters that can be entered in an editor.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetMaxLength"/>
        public int MaxLength
        {
            get
            {
                return this.maxLength;
            }

            set
            {
                this.maxLength = value;
            }
        }
        #endregion // MaxLength

        #region MaxValue

        /// <summary>
        /// The maximum value allowed for an editor.
        /// </summary>
        /// <seealso cref="MinValue"/>
        /// <seealso cref="DefaultEditorOwner.GetMaxValue"/>
        public object MaxValue
        {
            get
            {
                return this.maxValue;
            }

            set
            {
                this.maxValue = value;
            }
        }
        #endregion // MaxValue

        #region MinValue

        /// <summary>
        /// Minimum value allowed for an editor.
        /// </summary>
        /// <seealso cref="MaxValue"/>
        /// <seealso cref="DefaultEditorOwner.GetMinValue"/>
        public object MinValue
        {
            get
            {
                return this.minValue;
            }

            set
            {
                this.minValue = value;
            }
        }
        #endregion // MinValue

		#region ButtonStyle

        /// <summary>
        /// Style of the button (user interface appearance) associated with an editor.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetButtonStyle"/>
        public UIElementButtonStyle ButtonStyle
        {
            get
            {
                return this.buttonStyle;
            }

            set
            {
                if (!Enum.IsDefined(typeof(UIElementButtonStyle), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(UIElementButtonStyle));
                }
                this.buttonStyle = value;
			}
        }
		#endregion // ButtonStyle

		#region ImageTransparentColor

		/// <summary>
		/// Returns or sets the color used to determine the image transparency.
		/// </summary>
        /// <seealso cref="DefaultEditorOwner.GetImageTransparentColor"/>
        public System.Drawing.Color ImageTransparentColor
		{
			get
			{
				return this.imageTransparentColor;
			}
			set
			{
                this.imageTransparentColor = value;
			}
		}
		#endregion // ImageTransparentColor

        #region TextBoxScrollbars

        /// <summary>
        /// Specifies whether a multi-line field displays a scrollbar.
        /// </summary>
        /// <seealso cref="ScrollBars"/>
        /// <seealso cref="TextBox.ScrollBars"/>
        /// <seealso cref="DefaultEditorOwner.GetTextBoxScrollBars"/>
        public System.Windows.Forms.ScrollBars TextBoxScrollbars
        {
            get
            {
                return this.textboxScrollBars;
            }

            set
            {
                if (!Enum.IsDefined(typeof(System.Windows.Forms.ScrollBars), value))
                {
                    throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(System.Windows.Forms.ScrollBars));
                }
                this.textboxScrollBars = value;
			}
        }
        #endregion // TextBoxScrollbars

        #region DataType
        
        /// <summary>
        /// Reference to the System.Type of the owning object.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetDataType"/>
        public System.Type DataType
        {
            get
            {
                return this.dataType;
            }
            set
            {
                this.dataType = value;
            }
        }
        #endregion // DataType

        #region ValueConstraint

        /// <summary>
        /// Returns or sets value constraints, such as RegEx expressions and other filtering criteria.
        /// </summary>
        /// <seealso cref="DefaultEditorOwner.GetConstraints"/>
        /// <seealso cref="HasValueConstraint"/>
        public ValueConstraint ValueConstraint
        {
            get
            {
                // Reading this property creates and keeps an empty constraint, after which
                // HasValueConstraint returns true.
                if (null == this.valueConstraint)
                    this.valueConstraint = new ValueConstraint();

                return this.valueConstraint;
            }
            set
            {
                this.valueConstraint = value;
            }
		}

        #endregion  // ValueConstraint

        #region HasValueConstraint
        /// <summary>
        /// Returns true if a value constraint object has been created or assigned.
        /// </summary>
        /// <seealso cref="ValueConstraint"/>
        public bool HasValueConstraint
        {
            get 
            { 
                // Tests the field rather than the property so that checking does not create a
                // constraint.
                return null != this.valueConstraint;
            }
		}

        #endregion // HasValueConstraint

        #endregion // Public Properties
    }
}
