using System;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Win.UltraWinMaskedEdit;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using System.ComponentModel;
using System.Drawing.Design;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Base class for tools which want to behave like <see cref="MaskedEditTool"/>s.
	/// </summary>
	[ SerializableAttribute() ]
    public abstract class MaskedEditToolBase : TextEditorToolBase, IEditType
    {
        #region Private Vars

        // state of this tool
        //
        private MaskedEditToolBaseExtraSharedProps serializedProps;

        /// <summary>
        /// Re-entry guard for the Value getter. While it is set, a nested read skips the editor and
        /// returns the stored value.
        /// </summary>
        private bool inGetValue;

        #endregion Private Vars

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="key">the tool's key</param>
		public MaskedEditToolBase( string key ) : base( key )
		{
		}

        #endregion Constructor

        /// <summary>
        /// The mask used when <see cref="MaskInput"/> is not set.
        /// </summary>
        protected internal abstract string DefaultMask
        {
            get;
        }

        #region Base Class Overrides

        #region CurrentEditText

        /// <summary>
        /// Returns the text as it will appear when the edit area of this tool is in edit mode.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property will return <b>String.Empty</b> if the tool is not in edit mode.</p>
        /// </remarks>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ] 
        public string CurrentEditText
        {
            get
            {
                return this.Editor.CurrentEditText;
            }
        }

        #endregion CurrentEditText
             
        #region ClipMode

        #region MaskDisplayMode

        /// <summary>
        /// Gets or sets the string 'mode' used when displaying the <see cref="MaskInput"/>.  Valid values are include, include both, include literals, include only, input only.  Input only excludes literals, EG. DD/MM/YY will display as DDMMYY.
        /// </summary>
        /// <exception cref="System.ComponentModel.InvalidEnumArgumentException">The specified value is not a member of <see cref="Infragistics.Win.UltraWinMaskedEdit.MaskMode">UltraWinMaskedEdit.MaskMode</see>.</exception>
        /// <value>Defaults to include both.</value>
        /// <seealso cref="MaskClipMode"/><seealso cref="MaskInput"/><seealso cref="PropertyIds.MaskDisplayMode"/>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_MaskedEditToolBase_P_MaskDisplayMode"),
        Localizable(true) ]
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode
        {
            get
            {
                return this.ExtraSharedProps.MaskDisplayMode;
            }
            set
            {
                this.ExtraSharedProps.MaskDisplayMode = value;
            } 
        }

        /// <summary>
        /// Indicates whether the <see cref="MaskDisplayMode"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="MaskDisplayMode"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeMaskDisplayMode() 
        {
			// Only the root tool serializes shared settings, so copies add no duplicates. Values
			// equal to the defaults are also skipped.
			if ( this.IsRootTool && this.ExtraSharedProps.MaskDisplayMode != Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth )
				return true;
			return false;
        }

        /// <summary>
        /// Resets the <see cref="MaskDisplayMode"/> to its default value.
        /// </summary>
        /// <seealso cref="MaskDisplayMode"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetMaskDisplayMode()
        {
			this.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
        }

        #endregion MaskDisplayMode
        
        #region MaskClipMode

        /// <summary>
        /// Gets or sets the way that literal symbols in the Mask are counted when clipping data using the <b>MaxDataLength</b>.
        /// </summary>
        /// <value>Defaults to include literals.</value>
        /// <seealso cref="MaskDisplayMode"/><seealso cref="MaskInput"/><seealso cref="PropertyIds.MaskClipMode"/>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_MaskedEditToolBase_P_MaskClipMode"),
        Localizable(true) ]      
        public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode
        {
            get
            {
                return this.ExtraSharedProps.MaskClipMode;
            }
            set
            {
                this.ExtraSharedProps.MaskClipMode = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="MaskClipMode"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="MaskClipMode"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeMaskClipMode() 
        {
			if ( this.IsRootTool && this.ExtraSharedProps.MaskClipMode != Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals )
				return true;
			return false;
        }

        /// <summary>
        /// Resets the <see cref="MaskClipMode"/> to its default value.
        /// </summary>
        /// <seealso cref="MaskClipMode"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetMaskClipMode()
        {
			this.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
        }

		#endregion MaskClipMode
        
        #endregion ClipMode

        #region DisplayStyle

        #region SpinButtonDisplayStyle

        /// <summary>
        /// Gets or sets the value indicating if the editor element will display the spin buttons next to the text box.
        /// </summary>
        /// <value>Defaults to None</value>
        /// <seealso cref="PropertyIds.SpinButtonDisplayStyle"/>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_MaskedEditToolBase_P_SpinButtonDisplayStyle"),
        Localizable(true) ]      
        public SpinButtonDisplayStyle SpinButtonDisplayStyle
        {
            get
            {
                return this.ExtraSharedProps.SpinButtonDisplayStyle;
            }
            set
            {
                this.ExtraSharedProps.SpinButtonDisplayStyle = value;
            }
        }

        /// <summary>
        /// Indicates whether the <see cref="SpinButtonDisplayStyle"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="SpinButtonDisplayStyle"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeSpinButtonDisplayStyle() 
        {
			if ( this.IsRootTool && this.ExtraSharedProps.SpinButtonDisplayStyle != Infragistics.Win.SpinButtonDisplayStyle.None )
				return true;
			return false;
        }

        /// <summary>
        /// Resets the <see cref="SpinButtonDisplayStyle"/> to its default value.
        /// </summary>
        /// <seealso cref="SpinButtonDisplayStyle"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetSpinButtonDisplayStyle()
        {
			this.SpinButtonDisplayStyle = Infragistics.Win.SpinButtonDisplayStyle.None;
        }

        #endregion // SpinButtonDisplayStyle

        #region PromptChar

        /// <summary>
        /// Gets/sets the character used for prompts (i.e. unentered positions)
        /// </summary>
        /// <remarks>
        /// <p class="body">The following chars are not allowed:
        /// <blockquote>
        /// a-z, A-Z, 0-9, period (.), comma(,), colon(:), semi-colon (;), question mark(?), exclamation mark(!),
        /// left paren ((), right paren ()), left bracket([), right bracket(]),  left brace('{'), right brace('}'),
        /// left angle bracket(&lt;), right angle bracket(&gt;), forward slash(/), backward slash(\), bar (|), minus(-),
        /// asterisk(*), plus(+), equal sign(+), at sign(@), hash sign(#), dollar sign($), percent sign(%),
        /// caret(^), ampersand(&amp;), braces({}), parenthesis(()), accent (`), apostrophe('), double quote(&quot;)
        /// </blockquote>
        /// </p>
        /// </remarks>
        /// <exception cref="System.ArgumentException">The specified value is not valid for the PromptChar.</exception>
        /// <value>Defaults to an underscore (_).</value>
        /// <seealso cref="PropertyIds.PromptChar"/>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_MaskedEditToolBase_P_PromptChar"),
        Localizable(true) ]        
        public char PromptChar
        {
            get
			{
				return this.ExtraSharedProps.PromptChar;
			}
            set
			{
                this.ExtraSharedProps.PromptChar = value;
			}
        }

        /// <summary>
        /// Indicates whether the <see cref="PromptChar"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="PromptChar"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializePromptChar() 
        {
			if ( this.IsRootTool && this.ExtraSharedProps.PromptChar != MaskedEditToolBaseExtraSharedProps.PromptCharDefault )
				return true;
			return false;
        }

        /// <summary>
        /// Resets the <see cref="PromptChar"/> to its default value.
        /// </summary>
        /// <seealso cref="PromptChar"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetPromptChar()
        {
			this.PromptChar = MaskedEditToolBaseExtraSharedProps.PromptCharDefault;
        }

        #endregion PromptChar

        #endregion DisplayStyle

        #region Knobs

        #region MaskInput

        /// <summary>
        /// Gets or sets the string 'mask' specifying format and validation criteria to be used.
        /// </summary>
        /// <remarks>
        /// <p class="body">The following chars are not allowed for literals:
        /// <blockquote>
        /// 9, ?, &amp;, C, A, a, a, &lt;, &gt; and |. Allowed masks require one of: '9?&amp;CAa.  If '&lt;' or '&gt;' or '|' are included, the masks are still valid.</blockquote>
        /// </p>
        /// <p class="body">Example mask: '&lt;LLLLLLdddd&gt;' for a 6 character string with a 4 digit number:</p>
        /// The following chars are not allowed:
        /// <blockquote>
        /// a-z, A-Z, 0-9, period (.), comma(,), colon(:), semi-colon (;), question mark(?), exclamation mark(!),
        /// left paren ((), right paren ()), left bracket([), right bracket(]),  left brace('{'), right brace('}'),
        /// left angle bracket(&lt;), right angle bracket(&gt;), forward slash(/), backward slash(\), bar (|), minus(-),
        /// asterisk(*), plus(+), equal sign(+), at sign(@), hash sign(#), dollar sign($), percent sign(%),
        /// caret(^), ampersand(&amp;), braces({}), parenthesis(()), accent (`), apostrophe('), double quote(&quot;).
        /// </blockquote>        
        /// </remarks>
        [LocalizedCategory("LC_Behavior"),
        LocalizedDescription("LD_MaskedEditToolBase_P_MaskInput"),
        Localizable(true),
        TypeConverterAttribute(typeof(Infragistics.Win.MaskTypeConverter)),
        Editor(typeof(Infragistics.Win.MaskUITypeEditor),typeof(UITypeEditor))]
        public string MaskInput
        {
            get
            {
                return this.ExtraSharedProps.MaskInput; 
            }
            set
            {
                this.ExtraSharedProps.MaskInput = value;
            }
        } 

        /// <summary>
        /// Indicates whether the <see cref="MaskInput"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="MaskInput"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        protected bool ShouldSerializeMaskInput() 
        {
            // Null and empty masks are both treated as unset and are not saved.
            if ( this.IsRootTool && this.ExtraSharedProps.MaskInput != null && this.ExtraSharedProps.MaskInput.Length > 0)
                return true;
            return false;
        }

        /// <summary>
        /// Resets the <see cref="MaskInput"/> to its default value.
        /// </summary>
        /// <seealso cref="MaskInput"/>
        [EditorBrowsable( EditorBrowsableState.Advanced )]
        public void ResetMaskInput()
        {
            this.MaskInput = null;
        }       
        #endregion MaskInput

        #region MaskInputResolved

        /// <summary>
        /// Returns the MaskInput in effect
        /// </summary>
        /// <returns>If the MaskInput is not set, this returns DefaultMask</returns>
        /// <seealso cref="MaskInput"/>
        [Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
        public string MaskInputResolved
        {
            get
            {
                // An empty MaskInput counts as unset, so the subclass DefaultMask applies. For
                // example, "" resolves to DefaultMask.
                if ( this.MaskInput != null && this.MaskInput.Length != 0 )
                    return this.MaskInput;
                return this.DefaultMask;
            }
        }

        #endregion MaskInputResolved

        #endregion Knobs

        #region Value

       
        /// <summary>
        /// Gets or sets the value of the tool.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// If the tool is in edit mode and the <b>Value</b> of the tool is set, then the Value of the tool's edit will
        /// be changed as well. If the <b>Value</b> of the edit is currently valid and is not <b>Equal</b> to the new
        /// value, then the Value of the tool's edit will be set to the new value, otherwise no value will be applied.
        /// </p>
        /// </remarks>
        /// <seealso cref="DefaultValue"/><seealso cref="ShouldSerializeValue"/>
        [ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
        public object Value
        {
            get
            {

				// Value may be read again while the editor is being queried. The guard keeps that
				// nested read from recursing into the editor.
				if (this.inGetValue == false)
				{
					try
					{
						this.inGetValue = true;
						// The editor's value is returned only when edit mode is fully entered and
						// the editor holds valid input. During entry, or with invalid text, the
						// stored shared value is returned instead.
						if ( this.IsInEditMode == true && this.Editor.IsEnteringEditMode == false && this.Editor.IsValid == true )
						{
							// We shouldn't store the value if it's in edit mode, since it could continue to change
							if ( this.Editor.IsValid )
								return this.Editor.Value;
							else
								return null;
						}
					}
					finally
					{
						// Cleared in finally so the guard is reset even when the editor returns
						// early or throws.
						this.inGetValue = false;
					}
					
				}
                return this.ExtraSharedProps.Value;
            }
            set
            {
                // The editor is updated before the stored value so its displayed state matches the
                // new value. It is written only when it is invalid or holds a different value.
                if ( this.IsInEditMode )
                {
                    // Force the EmbeddableTextEditor to refresh
                    if ( this.Editor.IsValid == false ||
                         !object.Equals( value, this.Editor.Value ) )
                    {
                        // Set it in the edit first so its state gets reset ... this is what
                        // MEWs do
                        this.Editor.Value = value;
                    }
                }

				// Equal values cause no write, no ToolValueChanged event and no repaint.
				if ( object.Equals( this.ExtraSharedProps.Value, value ) == false )
                {
                    this.ExtraSharedProps.SetValue( value, this );

                    // Dirty the tool instances
                    if (this.SharedProps != null)
                    {
                        // All instances share one settings object, so each copy's element must be
                        // dirtied to redraw the new value.
                        foreach (ToolBase tool in this.SharedProps.ToolInstances)
                        {
                            UIElement toolUIElement = tool.UIElement;

                            // dirty the child elements
                            if (toolUIElement != null)
                                toolUIElement.DirtyChildElements();
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Indicates whether the <see cref="Value"/> needs to be serialized.
        /// </summary>
        /// <returns>True if the property should be serialized</returns>
        /// <seealso cref="Value"/>
        protected bool ShouldSerializeValue() 
        {
            // The value is saved only for the root tool, and only when non-null, of a serializable
            // type and different from DefaultValue.
            if (this.IsRootTool)
                return this.ExtraSharedProps.ShouldSerializeValue();
            return false;
        }

        /// <summary>
        /// Returns the default value for the tool.
        /// </summary>
        /// <seealso cref="Value"/><seealso cref="ShouldSerializeValue"/>
        protected virtual object DefaultValue
        {
            get
            {
                return null;
            }
        }
 
		#endregion Value

        #endregion Base Class Overrides

        /// <summary>
        /// Staging object used only during deserialization. It is created on first access from the
        /// deserializing constructor.
        /// </summary>
        private MaskedEditToolBaseExtraSharedProps SerializedProps 
        {
            get 
            {
                if (this.serializedProps == null)
                    this.serializedProps = new MaskedEditToolBaseExtraSharedProps(this);

                return this.serializedProps;
            }
        }

        #region Overridables

        /// <summary>
		/// Creates the editor which will be used by the tool instances.
		/// </summary>
		/// <returns>An EditorWithMask instance</returns>
		protected virtual EditorWithMask CreateEditor()
		{
			return new EditorWithMask();
		}

		/// <summary>
		/// Called after the editor has been created.
		/// </summary>
		/// <param name="editor">The newly created editor.</param>
		protected virtual void OnEditorCreated( EditorWithMask editor )
		{
			// A new editor picks up the current spin-button style. Later changes reach it through
			// the shared setter.
			editor.SpinButtonDisplayStyle = this.SpinButtonDisplayStyle;
		}

		#endregion // Overridables

		#region EmbeddableEditorTool Overrides

		/// <summary>
		/// Returns the embeddable editor of the <b>EmbeddableEditorOwnerBase</b> whose edit area is in edit mode.
		/// </summary>
		/// <returns>An embeddable editor or null (Nothing in VB) if the tool does not have an embeddable editor.</returns>
		protected internal override EmbeddableEditorBase Editor
		{
			get
			{
				return this.ExtraSharedProps.Editor;
			}
		}

		/// <summary>
		/// Gets/sets the tool value as an object. Setting the 
		/// value should assume a proper type.
		/// Equivalent to Value property.
		/// </summary>
		protected internal override object EditValue
		{
			get
			{
				return this.Value;
			}
			set
			{
				this.Value = value;
			}
		}

		#endregion // EmbeddableEditorTool Overrides

		#region Base Class Overrides

		/// <summary>
		/// Serializes the control.
		/// </summary>
		/// <param name="info">The SerializationInfo.</param>
		/// <param name="context">The StreamingContext that contains the source and destination of the serialized stream.</param>
		[SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		protected override void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			base.GetObjectData( info, context );

			// Each property is written only when its ShouldSerialize check passes. Defaults and
			// non-root tools add no entries, and the constructor then keeps field defaults.
			if ( this.ShouldSerializeMaskClipMode() )
				Utils.SerializeProperty( info, "MaskClipMode", this.MaskClipMode );

			if ( this.ShouldSerializeMaskDisplayMode() )
				Utils.SerializeProperty( info, "MaskDisplayMode", this.MaskDisplayMode );

			if ( this.ShouldSerializeMaskInput() )
				Utils.SerializeProperty( info, "MaskInput", this.MaskInput );

			if ( this.ShouldSerializePromptChar() )
				Utils.SerializeProperty( info, "PromptChar", this.PromptChar );

			if ( this.ShouldSerializeSpinButtonDisplayStyle() )
				Utils.SerializeProperty( info, "SpinButtonDisplayStyle", this.SpinButtonDisplayStyle );

			if ( this.ShouldSerializeValue() )
				Utils.SerializeProperty( info, "Value", this.Value );
		}

		/// <summary>
		/// Used to deserialize masked edit tool state
		/// </summary>
		/// <param name="info"><see cref="System.Runtime.Serialization.SerializationInfo"/></param>
		/// <param name="context"><see cref="System.Runtime.Serialization.StreamingContext"/></param>
		protected MaskedEditToolBase( SerializationInfo info, StreamingContext context )
			: base( info, context )
		{
			// Deserialized values are held in SerializedProps until Initialize. Unknown entries
			// are ignored, and absent ones keep the field defaults.
			foreach ( SerializationEntry entry in info )
			{
				string name = entry.Name;

				switch ( name )
				{
					case "MaskClipMode":
						this.SerializedProps.maskClipMode = (MaskMode)Utils.DeserializeProperty( entry, typeof( MaskMode ), SerializedProps.maskClipMode );
						break;
					case "MaskDisplayMode":
						this.SerializedProps.maskDisplayMode = (MaskMode)Utils.DeserializeProperty( entry, typeof( MaskMode ), SerializedProps.maskDisplayMode );
						break;
					case "MaskInput":
						this.SerializedProps.maskInput = (string)Utils.DeserializeProperty( entry, typeof( string ), SerializedProps.maskInput );
						break;
					case "PromptChar":
						this.SerializedProps.promptChar = (char)Utils.DeserializeProperty( entry, typeof( char ), SerializedProps.promptChar );
						break;
					case "SpinButtonDisplayStyle":
						this.SerializedProps.spinButtonDisplayStyle = (SpinButtonDisplayStyle)Utils.DeserializeProperty( entry, typeof( SpinButtonDisplayStyle ), SerializedProps.spinButtonDisplayStyle );
						break;
					case "Value":
						this.SerializedProps.toolValue = Utils.DeserializeObjectProperty( entry );
						break;
				}
			}
		}

        /// <summary>
        /// Called after the tool is fully deserialized.
        /// </summary>
        /// <param name="parentCollection">Collection that contains the tool.</param>
        protected internal override void Initialize(ToolsCollectionBase parentCollection)
        {
            base.Initialize(parentCollection);

            // A non-null serializedProps exists only on tools built by the deserializing
            // constructor. It is then copied once into the shared settings and dropped.
            if (this.serializedProps != null)
            {
                // Fields are assigned directly, bypassing the property setters. That skips
                // validation, VerifyCanBeModified, change notifications and the ToolValueChanged
                // event.
                this.ExtraSharedProps.maskClipMode = this.serializedProps.maskClipMode;
                this.ExtraSharedProps.maskDisplayMode = this.serializedProps.maskDisplayMode;
                this.ExtraSharedProps.maskInput = this.serializedProps.maskInput;
                this.ExtraSharedProps.promptChar = this.serializedProps.promptChar;
                this.ExtraSharedProps.spinButtonDisplayStyle = this.serializedProps.spinButtonDisplayStyle;
                this.ExtraSharedProps.toolValue = this.serializedProps.toolValue;

                // this object is no longer needed.
                this.serializedProps = null;
            }
        }

        /// <summary>
        /// Initializes a tool from another tool.
        /// </summary>
        /// <param name="sourceTool">Tool from which to copy settings.</param>
        /// <param name="cloneNewInstance">Indicates whether the tool is being 
        /// initialized because of an attempt to clone it. If this is false then 
        /// the tool properties will be copied by reference from the source tool, 
        /// otherwise they will be copied by value.
        /// </param>
        protected internal override void InitializeFrom(ToolBase sourceTool, bool cloneNewInstance)
        {
            base.InitializeFrom(sourceTool, cloneNewInstance);

            MaskedEditToolBase masked = sourceTool as MaskedEditToolBase;
            // Settings are copied only for a non-clone initialization from another masked-edit
            // tool. The cloneNewInstance test appears twice, and both test the same condition.
            if (!cloneNewInstance && masked != null && !cloneNewInstance)
            {
                // Copied field by field, without setters, so no notifications or change events
                // fire.
                this.ExtraSharedProps.maskClipMode = masked.ExtraSharedProps.maskClipMode;
                this.ExtraSharedProps.maskDisplayMode = masked.ExtraSharedProps.maskDisplayMode;
                this.ExtraSharedProps.maskInput = masked.ExtraSharedProps.maskInput;
                this.ExtraSharedProps.promptChar = masked.ExtraSharedProps.promptChar;
                this.ExtraSharedProps.spinButtonDisplayStyle = masked.ExtraSharedProps.spinButtonDisplayStyle;
                this.ExtraSharedProps.toolValue = masked.ExtraSharedProps.toolValue;
            }
        }

        /// <summary>
        /// Resets to the appearance values.
        /// </summary>
        public override void Reset()
        {
            // Only the root tool resets shared settings, since non-root instances share them.
            // Setting Value still goes through the setter and can raise ToolValueChanged.
            if (this.IsRootTool)
            {
                this.ResetMaskClipMode();
                this.ResetMaskDisplayMode();
                this.ResetMaskInput();
                this.ResetPromptChar();
                this.ResetSpinButtonDisplayStyle();
                this.Value = this.DefaultValue;
            }

            base.Reset();
        }

        /// <summary>
        /// Resolves and appearance for specified area.
        /// </summary>
        /// <param name="appearance">Appearance to resolve.</param>
        /// <param name="requestedProps">Requested properties for which the caller needs the values.</param>
        /// <param name="area">Area for which to resolve the appearance.</param>
        /// <param name="hotTracking">True if resolving for an area hot tracking.</param>
        /// <param name="customArea">Used for 3rd parties to provide and area name so that they can define their own appearances.</param>
        protected internal override bool ResolveEditorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, 
                                                                    EmbeddableEditorArea area, bool hotTracking, string customArea)
        {
            // Ignore the EmbeddableEditorArea.Default flag and handle the text in it.
            //
            if (area == EmbeddableEditorArea.Default ||
                area == EmbeddableEditorArea.Text)
            {
                // Both the Default and Text areas resolve through the tool's own appearance. True
                // means resolved, so the base handler is not consulted.
                this.ResolveAppearance(true, ref appearance, ref requestedProps, this.IsActiveTool, false);

                return true;
            }

            return base.ResolveEditorAppearance(ref appearance, ref requestedProps, area, hotTracking, customArea);
        }

        #endregion // Base Class Overrides

        #region IEditType Interface Implementation

		System.Type IEditType.EditType
		{
			get
			{
				return this.EditType;
			}
		}

		#endregion // IEditType Interface Implementation

		#region SubObjectsCollection

		// Used to derive another subclass of ExtraSharedProps that has
		// the extended properties.

		#region ExtraSharedPropsCount

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		protected override int ExtraSharedPropsCount
		{
			get
			{
				// Reserves one slot after the base class's extra-props slots. ExtraSharedProps
				// uses index base.ExtraSharedPropsCount for that slot.
				return base.ExtraSharedPropsCount + 1;
			}
		}

		#endregion //ExtraSharedPropsCount

		#region ExtraSharedProps

		private MaskedEditToolBaseExtraSharedProps ExtraSharedProps
		{
			get
			{
				// Lazily created at this class's slot index. It can be null on a clone whose
				// shared props still belong to the source tool.
				MaskedEditToolBaseExtraSharedProps extraProps =
					this.GetExtraSharedProps(base.ExtraSharedPropsCount) as MaskedEditToolBaseExtraSharedProps;

				// This sub-object could be uninitialized since this tool may be a clone of the
				// source tool and the sharedprops object may be using the source tools sub-object.
				//
				if (extraProps == null)
				{
					// If we are not the root tool then inherit the settings from the
					// root tool
					//
					if (this.SharedProps.RootTool != null)
						extraProps = new MaskedEditToolBaseExtraSharedProps(this.SharedProps.RootTool as MaskedEditToolBase);
					else
						extraProps = new MaskedEditToolBaseExtraSharedProps(this);
					// Stored so later reads on any instance return the same object rather than a
					// fresh default.
					this.SetExtraSharedProps(extraProps, base.ExtraSharedPropsCount);
				}

				return extraProps;
			}
		}

		#endregion //ExtraSharedProps

		/// <summary>
		/// SubObject that holds extra shared/persistable properties
		/// </summary>
		private class MaskedEditToolBaseExtraSharedProps : SubObjectBase
		{
			#region Private Vars

			private MaskedEditToolBase owningTool;

            internal string maskInput;
            internal Infragistics.Win.UltraWinMaskedEdit.MaskMode maskDisplayMode = MaskMode.IncludeBoth;
            internal Infragistics.Win.UltraWinMaskedEdit.MaskMode maskClipMode = MaskMode.IncludeLiterals;
            internal char promptChar = '_';          
			internal SpinButtonDisplayStyle spinButtonDisplayStyle;

            internal object toolValue;
			private  EditorWithMask editor;

            internal const Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayModeDefault = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeBoth;
            internal const Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipModeDefault = Infragistics.Win.UltraWinMaskedEdit.MaskMode.IncludeLiterals;
            internal const SpinButtonDisplayStyle SpinButtonDisplayStyleDefault = SpinButtonDisplayStyle.None;
            internal const char PromptCharDefault = '_';
            #endregion Private Vars

            #region Constructor

			/// <summary>
			/// The shared object starts with its owner's DefaultValue. For a clone this is the root
			/// tool, so a subclass default applies.
			/// </summary>
			internal MaskedEditToolBaseExtraSharedProps( MaskedEditToolBase owningTool )
            {
                this.owningTool = owningTool;
				this.toolValue = owningTool.DefaultValue;
			}

            #endregion Constructor

            #region Editor

            /// <summary>
			/// Gets the tool's editor control.
			/// </summary>
			public EditorWithMask Editor
			{
				get
				{
					if ( this.editor == null )
					{
						// The editor is created once per shared object and reused by every tool
						// instance that shares it.
						this.editor = this.owningTool.CreateEditor();
						this.owningTool.OnEditorCreated( this.editor );
					}

					return this.editor;
				}
			}

			#endregion // Editor

			#region MaskInput

			/// <summary>
			/// Returns or sets the Mask Input
			/// </summary>
			internal string MaskInput
			{
				get
				{
					return this.maskInput;
				}

				set
				{
					// An unchanged value skips VerifyCanBeModified and raises no change
					// notification.
					if ( this.maskInput != value )
					{
                        this.owningTool.VerifyCanBeModified();

						this.maskInput = value;
                        this.owningTool.CallNotifyPropChange( PropertyIds.MaskInput);
					}
				}
			}

			#endregion MaskInput

			#region MaskDisplayMode

			/// <summary>
			/// Returns or sets the MaskMode defining how a string will be rendered.
			/// </summary>
			internal MaskMode MaskDisplayMode
			{
				get
				{
					return this.maskDisplayMode;
				}
				set
				{
					if ( this.maskDisplayMode != value )
					{
						// Invalid enum values are rejected before the modification check, so
						// nothing is stored or notified.
						if ( System.Enum.IsDefined(typeof(MaskMode), value) == false )
                            throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

                        this.owningTool.VerifyCanBeModified();

						this.maskDisplayMode = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.MaskDisplayMode );
					}
				}
			}

			#endregion MaskDisplayMode

			#region MaskClipMode

			/// <summary>
			/// Returns or sets the MaskMode defining how literals in a bound string are counted.
			/// </summary>
			internal MaskMode MaskClipMode
			{
				get
				{
					return this.maskClipMode;
				}
				set
				{
					if ( this.maskClipMode != value )
					{
						if ( System.Enum.IsDefined(typeof(MaskMode), value) == false )
                            throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(MaskMode));

                        this.owningTool.VerifyCanBeModified();

						this.maskClipMode = value;

                        this.owningTool.CallNotifyPropChange( PropertyIds.MaskClipMode );
					}
				}
			}

			#endregion // MaskClipMode

			#region PromptChar

			/// <summary>
			/// Returns or sets the prompt char.
			/// </summary>
			internal char PromptChar
			{
				get
				{
					return this.promptChar;
				}
				set
				{
					if ( this.promptChar != value )
					{
                        // Here the modification check runs before the validity check, unlike the
                        // enum setters.
                        this.owningTool.VerifyCanBeModified();

						// A null char is stored as a space, and the space must still pass
						// IsValidPromptChar.
						if ( value == '\0' )
							value = ' ';
						if ( EditorWithMask.IsValidPromptChar(value) == false )
							throw new System.ArgumentException("LE_Exception_1");

						this.promptChar = value;
                        this.owningTool.CallNotifyPropChange( PropertyIds.PromptChar );
					}
				}
			}

			#endregion PromptChar

			#region SpinButtonDisplayStyle

			/// <summary>
			/// Returns or sets the SpinButton DisplayStyle.
			/// </summary>
			internal SpinButtonDisplayStyle SpinButtonDisplayStyle
			{
				get
				{
					return this.spinButtonDisplayStyle;
				}

				set
				{
					if ( this.spinButtonDisplayStyle != value )
					{

						if (!System.Enum.IsDefined(typeof(SpinButtonDisplayStyle), value))
                            throw new System.ComponentModel.InvalidEnumArgumentException("value", (int)value, typeof(SpinButtonDisplayStyle));

                        this.owningTool.VerifyCanBeModified();

						this.spinButtonDisplayStyle = value;

						// An editor that already exists is updated in place. If none exists yet,
						// OnEditorCreated applies the style when it is created.
						if ( this.editor != null )
							this.editor.SpinButtonDisplayStyle = value;

						this.owningTool.CallNotifyPropChange( PropertyIds.SpinButtonDisplayStyle );
					}
				}
			}

			#endregion // SpinButtonDisplayStyle

			#region Value

			internal object Value
			{
				get 
				{
					return this.toolValue; 
				}
			}

			/// <summary>
			/// Attempts to set the ToolValue
            /// </summary>
            /// <param name="value">new <see cref="Value"/>. If it is not equal to the current value then the value will be saved and a 'settingsDirty' event is generated</param>
            /// <param name="tool">the mask edit tool that this set operation originated from</param>
			internal void SetValue( object value , MaskedEditToolBase tool )
			{
                if (!object.Equals(value, this.toolValue))
                {
                    // Raises ToolValueChanged with the tool that started the set, which need not
                    // be the owning tool. No event fires when no manager is attached.
                    this.owningTool.VerifyCanBeModified();

                    this.toolValue = value;

                    // If we are attached to a ToolbarManager fire a ToolValueChangedEvent
                    //
                    UltraToolbarsManager manager = this.owningTool.ToolbarsManager;
                    // The event goes through the owning tool's manager, and only after the new
                    // value has been stored.
                    if (manager != null)
                        manager.FireEvent(ToolbarEventIds.ToolValueChanged, new ToolEventArgs(tool));
                }
			}

			internal bool ShouldSerializeValue()
			{
                // A value whose type is not serializable is silently left out of saved layouts.
                if (this.toolValue != null && this.toolValue.GetType().IsSerializable)
                    return (!object.Equals(this.toolValue, this.owningTool.DefaultValue));

				return false;
			}


			#endregion // Value

		}

		#endregion //SubObjectsCollection
	}
}
