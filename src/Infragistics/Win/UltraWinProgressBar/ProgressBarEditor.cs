using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using System.Security.Permissions;

using Infragistics.Shared;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UIAutomation.Stubs; 

namespace Infragistics.Win.UltraWinProgressBar
{
	/// <summary>
	/// Class that represents the editor functionality of the ProgressBar control.
	/// </summary>
	public class ProgressBarEditor : EmbeddableEditorBase, ICloneable
	{
		#region UIAutomation UIAutomationProvider Support
		/// <summary>
		/// Returns an IEmbeddableEditorUIAProviderStub instance to be used when accessed by IUIAutomation clients.
		/// </summary>
		public override EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(
			FragmentUIAProviderStub parent,
			Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot,
			EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new ProgressBarEditorUIAutomationProviderStub(
				parent, fragmentRoot, this, owner, ownerContext);
		}
		#endregion //UIAutomation UIAutomationProvider Support

		/// <summary>
		/// Provides UI Automation provider support for an editor class.
		/// </summary>
		protected class ProgressBarEditorUIAutomationProviderStub : EmbeddableEditorBase.EmbeddableEditorUIAProviderStub, 
																	IRangeValueProvider, IValueProvider
		{
			internal ProgressBarEditorUIAutomationProviderStub( 
				FragmentUIAProviderStub parent, 
				FragmentRootUIAProviderStub fragmentRoot, 
				ProgressBarEditor editor,
				EmbeddableEditorOwnerBase editorOwner, 
				object editorOwnerContext)
				: base(parent, fragmentRoot, editor, editorOwner, editorOwnerContext)
			{
			}

			#region Properties

			/// <summary>
			/// Returns the associated ProgressBarEditor instance
			/// </summary>
			public ProgressBarEditor ProgressBarEditor
			{
				get
				{
					return (ProgressBarEditor)this.Editor;
				}
			}

			#endregion Properties

			#region ProviderAPI

			public override string DisplayText
			{
				get
				{
					return base.DisplayText;
				}
				set
				{
					// The bar is display-only, so writes through UI Automation are rejected rather
					// than ignored.
					throw new NotSupportedException();
				}
			}

			/// <summary>
			/// Returns value indicating the type of control.
			/// </summary>
			/// <returns>Returns a ControlType enum value.</returns>
			public override ControlType GetControlType()
			{
				return ControlType.ProgressBar;
			}

			/// <summary>
			/// Returns the Value property of an underlying element.
			/// </summary>
			public override object Value
			{
				get
				{
					return base.Value;
				}
				set
				{
					throw new NotSupportedException();
				}
			}

			#endregion ProviderAPI
			#region IRangeValueProvider
			bool IRangeValueProvider.IsReadOnly
			{
				get { return true; }
			}

			/// <summary>
			/// NaN reports that no step size applies, since the value cannot be changed through
			/// this provider.
			/// </summary>
			double IRangeValueProvider.LargeChange
			{
				get { return double.NaN; }
			}

			double IRangeValueProvider.Maximum
			{
				get { return this.ProgressBarEditor.maximum; }
			}

			double IRangeValueProvider.Minimum
			{
				get { return this.ProgressBarEditor.Minimum; }
			}

			/// <summary>
			/// Left empty because the provider reports itself read-only.
			/// </summary>
			void IRangeValueProvider.SetValue(double value)
			{
			}

			double IRangeValueProvider.SmallChange
			{
				get { return double.NaN; }
			}

			double IRangeValueProvider.Value
			{
				// Values that do not parse as a double, and null, report Minimum, so UI Automation
				// clients always get a number and never an exception.
				get
				{
					object val = this.Value;
					if (val == null)
						return this.ProgressBarEditor.Minimum;

					double retVal;
					bool success = double.TryParse(val.ToString(), out retVal);
					if (success)
						return retVal;

					return this.ProgressBarEditor.Minimum;
				}
			}
			#endregion //IRangeValueProvider
			#region IValueProvider
			bool IValueProvider.IsReadOnly
			{
				get { return true; }
			}

			/// <summary>
			/// Left empty because the provider reports itself read-only.
			/// </summary>
			void IValueProvider.SetValue(string value)
			{
			}

			string IValueProvider.Value
			{
				get { return this.DisplayText; }
			}
			#endregion //IValueProvider
		}

		#region ProgressBarEditorAccessibleObject
		/// <summary>
		/// Provides accessibilty information about an editor class.
		/// </summary>
		protected class ProgressBarEditorAccessibleObject : EmbeddableEditorAccessibleObject
		{
			/// <summary>
			/// Initializes a new <see cref="ProgressBarEditorAccessibleObject"/> 
			/// </summary>
			/// <param name="parent">Parent accessible object</param>
			/// <param name="editor">ProgressBarEditor instance</param>
			/// <param name="owner">Editor owner</param>
			/// <param name="ownerContext">Editor owner context</param>
			public ProgressBarEditorAccessibleObject(System.Windows.Forms.AccessibleObject parent, ProgressBarEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
				: base(parent, editor, owner, ownerContext)
			{
			}

			/// <summary>
			/// Returns the accessibility element's role.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.ProgressBar; }
			}
		}
		#endregion //ProgressBarEditorAccessibleObject

        #region ProgressEditorInfo Class
		internal class ProgressEditorInfo : IProgressBarInfoEx
		{
			#region Private Data Members

			private EmbeddableEditorOwnerBase owner;
			private object							ownerContext;
			private EmbeddableEditorBase	editor;
			private object							value;

			#endregion Private Data Members

			#region Constructor

			internal ProgressEditorInfo( EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableEditorBase editor, object value)
			{
				this.owner			= owner;
				this.ownerContext	= ownerContext;
				this.editor			= editor;
				this.value =  value;
			}

			#endregion Constructor

			#region Internal Properties

			internal EmbeddableEditorBase Editor
			{
				get { return this.editor; }
			}

			internal EmbeddableEditorOwnerBase Owner
			{
				get { return this.owner; }
			}

			internal object OwnerContext
			{
				get { return this.ownerContext; }
			}

			#endregion Internal Properties

			#region IProgressBarInfo Members

			int IProgressBarInfo.SegmentWidth
			{
				get 
				{ 
					ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

					if ( ultra != null )
						return ultra.GetSegmentWidthResolved( this.owner, this.ownerContext );

					// -1 is the same value as the editor's unset segment width default, passed
					// here when there is no ProgressBarEditor.
					return -1;
				}
			}

			IFormatProvider IProgressBarInfo.FormatInfo
			{
				get 
				{
					string mask = string.Empty;
					IFormatProvider provider = null;

					if ( this.Owner != null )
						this.Owner.GetFormatInfo( this.OwnerContext, out mask, out provider );

					return provider;
				}
			}

			AppearanceBase IProgressBarInfo.Appearance
			{
				get
				{
					return null;
				}
			}

			AppearanceBase IProgressBarInfo.FillAppearance
			{
				get
				{
					ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

					if ( ultra != null )
						return ultra.FillAppearance;

					return null;
				}
			}

			internal static int ConvertObjectToInt( object value, IFormatProvider formatProvider)
			{
				// Null and DBNull both map to 0, and any value that neither conversion accepts
				// also ends up as 0, so a bad cell value draws as 0 rather than throwing during
				// paint.
				if ( null == value || System.Convert.IsDBNull(value) )
					return 0;
				else if ( value is Int32 )
					return (Int32)value;
				else if(value is string)
				{
					// remove any percentage symbols so they don't break the conversion
					string stringValue = (string)value;
					string percent = ValueConstraint.GetPercentSymbol(formatProvider);
					if(!string.IsNullOrEmpty(percent) && 
						!string.IsNullOrEmpty(stringValue) &&
						stringValue.Contains(percent))
					{
						stringValue = stringValue.Replace(percent, string.Empty);
						value = stringValue;
					}
				}
				

				try
				{
					// Convert.ToInt32 rounds a fractional value to the nearest even integer, so
					// 2.5 becomes 2 and 3.5 becomes 4, and a value outside the int range throws
					// and is then retried by the converter.
					if ( value is IConvertible )
						return System.Convert.ToInt32( value );
						
					// Reached only for a value that is not IConvertible; the unboxing cast
					// succeeds only for a boxed decimal and otherwise throws, which falls through
					// to the TypeConverter attempt below.
					Decimal decValue = (Decimal)value;
					return Decimal.ToInt32( decValue );					
				}
				catch
				{
				}
				
				try
				{
					// Second chance for values the first attempt rejected; if the converter also
					// fails, the method returns 0 instead of propagating the exception.
					TypeConverter c = TypeDescriptor.GetConverter(typeof(int));
					return (int)c.ConvertFrom(value);
				}
				catch
				{
					return 0;
				}
			}

			int IProgressBarInfo.Minimum
			{
				get 
				{ 
					object value = null;
					// A null from the owner means it sets no minimum, so the editor's own Minimum
					// is used; with no editor either, the result falls back to 0.
					if ( this.Owner != null )
						value = this.Owner.GetMinValue(this.OwnerContext);

					if ( value == null )
					{
						ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

						if ( ultra != null )
							return ultra.Minimum;

						return 0;
					}

					IFormatProvider formatProvider = ProgressEditorInfo.GetFormatProvider( this.Owner, ownerContext );
					return ConvertObjectToInt( value, formatProvider );
				}
			}

			int IProgressBarInfo.Maximum
			{
				get 
				{ 
					object value = null;
					// As with Minimum, a null from the owner defers to the editor's Maximum, and
					// without an editor the result falls back to 100.
					if ( this.Owner != null )
						value = this.Owner.GetMaxValue( this.OwnerContext );

					if ( value == null )
					{
						ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

						if ( ultra != null )
							return ultra.Maximum;

						return 100;
					}

					IFormatProvider formatProvider = ProgressEditorInfo.GetFormatProvider( this.Owner, ownerContext );
					return ConvertObjectToInt( value, formatProvider );
				}
			}

			int IProgressBarInfo.Value
			{
				// A value captured at construction, as in DataValueToText, takes precedence; only
				// when it is null is the owner's live value read.
				get 
				{
					object val = this.value;
					if(val == null)
						if(owner != null)
							val = owner.GetValue(ownerContext);

					IFormatProvider formatProvider = ProgressEditorInfo.GetFormatProvider( this.Owner, ownerContext );
					return ConvertObjectToInt( val, formatProvider );
				}
			}

			string IProgressBarInfo.Label
			{
				get 
				{ 
					ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

					if ( ultra != null )
						return ultra.Label;

					return null;
				}
			}

			string IProgressBarInfo.PercentFormat
			{
				get 
				{
					string mask = string.Empty;
					IFormatProvider provider = null;

					if ( this.Owner != null )
						this.Owner.GetFormatInfo( this.OwnerContext, out mask, out provider );

					return mask;
				}
			}

			bool IProgressBarInfo.ShowLabel
			{
				get 
				{ 
					ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

					if ( ultra != null )
						return ultra.LabelVisible;

					// With no ProgressBarEditor the label is shown, which matches the LabelVisible
					// default of true.
					return true;
				}
			}

			System.Windows.Forms.Orientation IProgressBarInfo.Orientation
			{
				get 
				{
					if (this.Owner != null && this.Owner.IsVertical(this.OwnerContext))
						return Orientation.Vertical;

					return Orientation.Horizontal;
				}
			}

			UIElementBorderStyle IProgressBarInfo.BorderStyle
			{
				get { return UIElementBorderStyle.None; }
			}

			ProgressBarStyle IProgressBarInfo.Style
			{
				get 
				{ 
					ProgressBarEditor editor = this.Editor as ProgressBarEditor;

					if ( editor != null )
						return editor.GetStyleResolved(owner, ownerContext);

					return ProgressBarStyle.Continuous; 
				}
			}
			
			void IProgressBarInfo.ResolveAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				if ( this.Owner != null )
					this.Owner.ResolveAppearance( this.OwnerContext, ref appearance, ref requestedProps );

				UltraProgressBar.ResolveAppearance( this, ref appearance, ref requestedProps );
			}

			void IProgressBarInfo.ResolveFillAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
			{
				// make sure all the text properites from the IProgressBarInfo
				// overload are always resolved from it
				//
				AppearancePropFlags textProps = requestedProps & 
					(
					AppearancePropFlags.FontName |
					AppearancePropFlags.TextHAlign |
					AppearancePropFlags.TextVAlign |
					AppearancePropFlags.FontBold |
					AppearancePropFlags.FontItalic |
					AppearancePropFlags.FontUnderline |
					AppearancePropFlags.FontStrikeout |
					AppearancePropFlags.FontSize |
					AppearancePropFlags.TextTrimming
					);

				// remove those props from the local copy
				requestedProps &= ~textProps;

				((IProgressBarInfo)this).ResolveAppearance( ref appearance, ref textProps );

				// Use the control's role methods.
				ComponentRole role = this.Owner != null
					? this.Owner.GetComponentRole(this.ownerContext)
					: null;

				// The component role's resolution order decides whether the app-style fill role is
				// applied before the control settings, after them, or both, so moving these blocks
				// changes which source wins for a property.
				ResolutionOrderInfo orderInfo = ComponentRole.GetResolutionOrderInfo(role);

				ProgressBarEditor progressBar = this.Editor as ProgressBarEditor;
				UIRole uiRole = progressBar != null 
					? progressBar.GetProgressFillRole(this.owner, this.ownerContext)
					: null;

				// uiRole is null when the editor is not a ProgressBarEditor, so this call assumes
				// that any owner whose order asks for style settings is paired with a
				// ProgressBarEditor.
				if (orderInfo.UseStyleBefore)
				{
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				}

				// The ProgressBarFill style is based on the ControlUIRole of the control so we need to check the Owner
				if (orderInfo.UseControlInfo)
				{
					// do this first to see if there are any overridden settings
					if (this.Owner != null)
						this.Owner.ResolveAppearance(this.OwnerContext, ref appearance, ref requestedProps, EmbeddableEditorArea.Fill);
					UltraProgressBar.ResolveFillAppearance(this, ref appearance, ref requestedProps, false);
				}

				if (orderInfo.UseStyleAfter)
				{
					uiRole.ResolveAppearance(ref appearance, ref requestedProps, Infragistics.Win.AppStyling.RoleState.Normal);
				}

				// Use the defaults for the ProgressBar
				UltraProgressBar.ResolveFillAppearanceDefaults(ref appearance, ref requestedProps);
			}

			UIRole IProgressBarInfo.UIRole
			{
				get 
				{
					return null;
				}
			}

			UIRole IProgressBarInfo.UIRoleFillArea
			{
				get
				{
					ProgressBarEditor progressBar = this.Editor as ProgressBarEditor;
					UIRole uiRole = progressBar != null ? progressBar.GetProgressFillRole(this.owner, this.ownerContext) : null;
					return uiRole;
				}
			}

			Infragistics.Win.AppStyling.ResolutionOrder IProgressBarInfo.ResolutionOrder
			{
				get
				{
					ComponentRole role = this.Owner != null
						? this.Owner.GetComponentRole(this.ownerContext)
						: null;

					if (role != null)
						return role.ResolutionOrder;

					return Infragistics.Win.AppStyling.ResolutionOrder.ControlOnly;
				}
			}
			#endregion //IProgressBarInfo Members

			#region IProgressBarInfoEx Members

			PercentSettingsCollection IProgressBarInfoEx.PercentSettings
			{
				get
				{
					ProgressBarEditor ultra = this.Editor as ProgressBarEditor;

					if ( ultra != null )
						return ultra.PercentSettings;

					return null;
				}
			}

			#endregion

			#region GetFormatProvider

			internal static IFormatProvider GetFormatProvider( EmbeddableEditorOwnerBase owner, object ownerContext )
			{
				IFormatProvider provider = null;
				string  valueMask = null;
			
				if (owner != null)
					owner.GetFormatInfo(ownerContext, out valueMask, out provider);

				return provider;
			}

			#endregion 
		}
		#endregion ProgressEditorInfo Class

		#region Private members

		// NOTE: must be initialized to avoid a null reference when saving a newly added column
		// that holds a progress into layout
		private object baseValue = null;
        private int minimum = 0;
        private AppearanceBase     fillAppearance   = null;

        private PercentSettingsCollection percentSettings;

		#endregion Private members

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ProgressBarEditor() : this( null )
        {
        }
        public ProgressBarEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
        {
			this.EditorSharedObjectName = "ProgressBarEditor";
        }

		#endregion // Constructor
		#region Base class overrides

		
        /// <summary>
        /// Indicates whether a value can be edited using this editor.
        /// </summary>
        /// <param name="type">The data type for which to provide editing.</param>
        /// <returns>True if the type can be edited by the editor.</returns>
        /// <remarks>
        /// <p class="body">This methed can be overridden to inspect the type of the object before returning true to indicate that the object type can be edited by the editor.</p>
        /// </remarks>
        public override bool CanEditType(System.Type type)
        {
            // No type is editable, because the editor only displays values and never takes input.
            return false;
        }

        /// <summary>
        /// Indicates whether editor can actively get the focus. 
        /// </summary>
        public override bool CanFocus 
        { 
            get { return false; } 
        }

        /// <summary>
        /// Indicates whether a value can be rendered using this editor.
        /// </summary>
        /// <param name="type">The data type for which to provide rendering.</param>
		/// <returns>True if the type can be rendered by the editor.</returns>
        /// <remarks>
        /// <p class="body">This methed can be overridden to inspect the type of the object before returning true to indicate that the object type can be rendered by the editor.</p>
        /// </remarks>
        public override bool CanRenderType(Type type)
        {
			// When a data filter is set, any type is accepted, since the filter is expected to
			// convert the value before it is rendered.
			if ( null != this.DataFilter )
				return true;

			if ( null == type )
				return false;

            // Reference types other than string and object are rejected.
            if (!type.IsValueType && type != typeof(string) && type != typeof(object))
                return false;

            // allow editing of object columns since if no rows are present
            // that could be the properties type
            if(type == typeof(string) || type == typeof(object))
                return true; 

			if (type == typeof(int) ||
				type == typeof(uint) ||
				type == typeof(long) ||
				type == typeof(ulong) ||
				type == typeof(double) ||
				type == typeof(float) ||
				type == typeof(short) ||
				type == typeof(ushort) ||
				type == typeof(decimal) ||
				type == typeof(byte) ||
				type == typeof(sbyte))
				return true;

            return false;
		}

		/// <summary>
		/// Represents the edit text or null if the editor is not valid.
		/// </summary>
		public override string CurrentEditText
		{
			get
			{
				return null;
			}
		}

		/// <summary>
		/// Gives the editor the input focus
		/// </summary>
		/// <returns></returns>
		public override bool Focus()
		{
			return false;
		}

		/// <summary>
		/// Indicates whether the editor currently has the input focus.
		/// </summary>
		public override bool Focused
		{ 
			get 
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the associated embeddable UI element.
		/// </summary>
		/// <param name="parentElement">The parent element.</param>
		/// <param name="owner">The owner who is providing the value.</param>
		/// <param name="ownerContext">The context for the owner that identifies the circumstances for the editor's request.</param>
		/// <param name="includeEditElements">True if the element to be produced should include the edit portion allowing the user to enter/update the value.</param>
		/// <param name="reserveSpaceForEditElements">Indicates that even it the element has no edit elements, to reserve space as if they were present so the rendered size of portions of the element are constant.</param>
		/// <param name="drawOuterBorders">Indicates whether the top/bottom and right/left borders are drawn by this element or if drawn by the paent element.</param>
		/// <param name="isToolTip">Indicates that the element is being displayed as a ToolTip so any desired changes can be made to increase the contrast with the background.</param>
		/// <param name="previousElement">This provides an opportunity to minimize overhead associated with creating embeddable UI elements.</param>
		/// <returns>An instance of the UI element to be used for editing and/or presentation.</returns>
		public override EmbeddableUIElementBase GetEmbeddableElement(
			UIElement					parentElement, 
			EmbeddableEditorOwnerBase	owner, 
			object						ownerContext, 
			bool						includeEditElements,
			bool						reserveSpaceForEditElements,
			bool						drawOuterBorders,
			bool						isToolTip, 
			EmbeddableUIElementBase		previousElement)
		{
			// When the previous element is a ProgressBarEmbeddableUIElement it is reinitialised
			// rather than rebuilt, which saves allocating a new element per cell.
			ProgressBarEmbeddableUIElement element = null;

			// Reuse the existing element
			//
			if (previousElement is ProgressBarEmbeddableUIElement)
				element = (ProgressBarEmbeddableUIElement)previousElement;

			if ( null == element )
			{
				element = new ProgressBarEmbeddableUIElement( 
					parentElement, owner, this, ownerContext, 
					includeEditElements, reserveSpaceForEditElements, 
					drawOuterBorders, isToolTip );

			}
			else
			{
				// Initialize the element
				//
				element.Initialize( 
					owner, this, ownerContext, 
					includeEditElements, reserveSpaceForEditElements, 
					drawOuterBorders, isToolTip );

			}

			return element;
		}

		/// <summary>
		/// Returns the type that should be associated with an EmbeddableUIElementBase that will be returned by the GetEmbeddableElement method.
		/// </summary>
		public override Type GetEmbeddableElementType()
		{
			return typeof( ProgressBarEmbeddableUIElement);
		}

		/// <summary>
		/// Indicates whether a key belongs to the set of keys that should explicitly be handled.
		/// </summary>
		/// <param name="keyData">A Keys value representing the key for which to obtain information.</param>
		/// <returns>Boolean indicating whether the key should be handled</returns>
		/// <remarks>
		/// <p class="body">This method is called by the ultragrid whenever a key is being considered to be processed when the cell is in UiState.Edit.
		/// Some keys like Tab and Return are handled by the ultragrid. If the editor provides explicit support for the other key, it is important to indicate
		/// the key found in the keyData parameter should be handled explicitly.</p>
		/// </remarks>
		public override bool IsInputKey( System.Windows.Forms.Keys keyData )
		{
			return false;
		}

		/// <summary>
		/// Indicates whether the current text is valid according to the providing editor.
		/// </summary>
		public override bool IsValid 
		{ 
			get { return true; }
		}
		
		/// <summary>
		/// The Value that this editor should be displaying
		/// </summary>
		public override object Value
		{
			get
			{
				// Reads from ElementBeingEdited, which is null when no element is being edited;
				// callers must make sure an element exists first.
				return this.GetDataFilteredDestinationValue (ConversionDirection.EditorToOwner, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
			}
			set
			{
				value = this.GetDataFilteredDestinationValue(value, ConversionDirection.OwnerToEditor, this.ElementBeingEdited.Owner, this.ElementBeingEdited.OwnerContext);
				
				SetEditorValueInternal(value);
			}
		}
		/// <summary>
		/// Indicates the base value of the editor. 
		/// </summary>
		/// <param name="newVal"></param>
		/// <remarks>
		/// <p class="body">This property is set by the owner or internally by the editor based on the DataTypeForValue and DataTypeForText to identify the underlying value type of the editor.</p>
		/// </remarks>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void SetEditorValueInternal(object newVal)
		{
			this.baseValue = newVal;
		}
        /// <summary>
        /// Returns the size of the embeddable element associated with this editor (if any).
        /// </summary>
        /// <param name="sizeInfo">An <see cref="EditorSizeInfo"/> instance providing the context for the query such as the owner/ownerContext which can be optionally modified to represent the owner/context of a child element.</param>
        /// <returns>The size to be allocated to the element</returns>
        protected override Size GetSize( ref EmbeddableEditorBase.EditorSizeInfo sizeInfo )
        {
            EmbeddableEditorOwnerBase owner = sizeInfo.Owner;
            object ownerContext = sizeInfo.OwnerContext;

            // A null control gives an empty size, because there is no font to measure.
            Control control = owner.GetControl(ownerContext);

            if ( null == control )
				return Size.Empty;

			Graphics graphics = owner.GetCachedGraphics(ownerContext);

			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags requestedProps = AppearancePropFlags.FontData;

			// Resolve the appearance
			owner.ResolveAppearance(ownerContext, ref appearance, ref requestedProps);

			Font font = control.Font, newFont = null;

			if ( appearance.HasFontData )
			{
				newFont = appearance.CreateFont(font);

				if ( null != newFont )
					font = newFont;
			}

			bool isVertical = owner.IsVertical( ownerContext );

			// "Wj" covers both the ascender and the descender, so its height is the full line
			// height of the font.
			Size proposedSize = Size.Ceiling(DrawUtility.MeasureString( graphics, "Wj", font, owner, ownerContext ));

			// Only a font created here is disposed; the control's own font is left untouched.
			if ( null != newFont )
				newFont.Dispose();

			owner.ReleaseCachedGraphics(graphics);

			// Adds four pixels to the text height. With a 13-pixel line the result is 120x17
			// horizontally and 17x120 when vertical.
			int border = 4;
			proposedSize.Height += border;

			if (isVertical)
			{
				return new Size(proposedSize.Height, 120);
        }

			return new Size(120, proposedSize.Height);
        } // GetSize

        #endregion // Base class overrides
		#region InitializeFrom
		/// <summary>
		/// Copies the state of another ProgressBarEditor
		/// </summary>
		/// <param name="source">The source editor</param>
		protected override void InitializeFrom(EmbeddableEditorBase source)
		{
			base.InitializeFrom (source);

			ProgressBarEditor sourceEditor = source as ProgressBarEditor;

			if(sourceEditor != null)
			{
				this.minimum = sourceEditor.minimum;
				this.maximum = sourceEditor.maximum;
				this.style = sourceEditor.style;
				this.label = sourceEditor.label;
				this.labelVisible = sourceEditor.labelVisible;
				this.segmentWidth = sourceEditor.segmentWidth;

                // The fill appearance is cloned, not shared, so changing it on the copy does not
                // affect the source.
                if (null != sourceEditor.fillAppearance)
                    this.fillAppearance = sourceEditor.fillAppearance.Clone() as AppearanceBase;
                else
                    this.fillAppearance = null;

				// The collection is created on demand, so work happens only when either side
				// already has settings, and the source's entries are then appended to this
				// collection.
				if(sourceEditor.percentSettings != null || this.percentSettings != null)
					this.PercentSettings.CloneAndAppendContents(sourceEditor.PercentSettings);
            }
		}
		#endregion //InitializeFrom
		#region DataValueToText
		/// <summary>
		/// Returns the text that corresponds to the data value based on the resolved format.
		/// </summary>
		/// <param name="valueToConvert">The data value</param>
		/// <param name="owner">The owner passing the data value.</param>
		/// <param name="ownerContext">The context under which the edior is being used.</param>
		/// <returns>The display text corresponding to the specified data value.</returns>
		/// <remarks><p class="body"> This method evaluates the Format and/or mask that relate to the relevant context and returns the text for the data value that can be used for display.</p></remarks>
		public override string DataValueToText(
			object valueToConvert,
			EmbeddableEditorOwnerBase owner, 
			object ownerContext)
		{
			ProgressBarEditor.ProgressEditorInfo info = 
				new ProgressBarEditor.ProgressEditorInfo( owner, ownerContext, this, valueToConvert);

			// The value being converted is passed into the info object, so the formatted text uses
			// it and not the owner's current cell value.
			return UltraProgressBar.FormatText( info, null );
		}
		#endregion //DataValueToText
		
		#region Properties

		#region Public Properties

		/// <summary>
		/// Determines the minimum value
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Minimum")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(0)]
		[RefreshProperties ( RefreshProperties.All )]
		public int Minimum 
		{
			get { return this.minimum; }
			set { this.minimum = value; }
		}

		/// <summary>
		/// Determines the maximum value
		/// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Maximum")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(100)]
		[RefreshProperties ( RefreshProperties.All )]
		public int Maximum 
		{
			get { return this.maximum; }
			set { this.maximum = value; }
		}

        /// <summary>
        /// Determines the progress bar display style.
        /// </summary>
        /// <remarks>
        /// <p class="body">This property indicates how the progress will be 
        /// reported in the control. <see cref="Infragistics.Win.UltraWinProgressBar.ProgressBarStyle"/> for details.</p>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.UltraWinProgressBar.ProgressBarStyle"/>
		[LocalizedDescription("LD_ProgressBarEditor_P_Style")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(ProgressBarStyle.Default)]
        public ProgressBarStyle Style
        {
            get { return this.style; }
            set 
            { 
                this.style = value;
				
				// Style is resolved through the property cache, so the cache has to be cleared for
				// a new value to be seen.
				this.PropertyCache.ClearCachedPropertyValues();
            }
        }
        /// <summary>
        /// Indicates the text that should be displayed in the progress bar.
        /// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_Label")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
        public string Label
        {
            get { return this.label; }
            set 
            {
                this.label = value;
            }
        }
        /// <summary>
        /// Determines if the label should be visible
        /// </summary>
		[LocalizedDescription("LD_ProgressBarEditor_P_LabelVisible")]
        [LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
        public bool LabelVisible
        {
            get { return this.labelVisible; }
            set 
            {
                this.labelVisible = value;
            }
        }

        /// <summary>
        /// A reference to the appearance that defines the attributes of the fill 
        /// (progress) portion of the progress bar.
        /// </summary>
        /// <seealso cref="Infragistics.Win.AppearanceBase"/>
        public AppearanceBase FillAppearance
        {
            get { return this.fillAppearance; }
            set { this.fillAppearance = value; }
        }
		/// <summary>
		/// Used to determine the individual segment size for a segmented progress bar
		/// </summary>
		/// <remarks>
		/// <p class="body">This property only applies when the <see cref="Style"/> is set to segmented.
		/// <see cref="ProgressBarStyle" /> for details.</p>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.UltraWinProgressBar.ProgressBarStyle"/>
        /// <seealso cref="Style"/>
		public int SegmentWidth
		{
			get { return this.segmentWidth; }
			set 
			{
				this.segmentWidth = value;

				// Segment width is cached in the same way as Style, so the cache is cleared for
				// the same reason.
				this.PropertyCache.ClearCachedPropertyValues();
			}
		}

        /// <summary>
        /// Returns the PercentSettingsCollection inside of which are PercentSettings objects
        /// </summary>
        /// <remarks>
        /// <p class="body">This is a collection of PercentSettings objects (keyed by progress value) used to define fill colors for progress values</p>
        /// </remarks>
        /// <seealso cref="Infragistics.Win.UltraWinProgressBar.PercentSettings"/>
        public PercentSettingsCollection PercentSettings
        {
            get 
            {					
                // Created on first access; InitializeFrom uses the field to avoid creating an
                // empty collection when neither editor has settings.
                if (this.percentSettings == null)                                
                    this.percentSettings = new PercentSettingsCollection();

                return this.percentSettings;
            }
        }
		#endregion //Public Properties

		#endregion //Properties

		#region Private/Internal Properties

		#region PropertyCache

		private Infragistics.Win.AppStyling.EditorStylePropertyCache PropertyCache
		{
			get
			{
				// The names must stay in the same order as the ProgressStyleProperty and
				// SegmentWidthProperty indexes, 0 and 1, used when the cache is read.
				if (this.propertyCache == null)
					this.propertyCache = new Infragistics.Win.AppStyling.EditorStylePropertyCache(this,
						new string[] { "ProgressBarStyle", "SegmentWidth" });

				return this.propertyCache;
			}
		}
		#endregion PropertyCache
		#endregion // Private/Internal Properties
		#region GetXXXResolved Methods

		#region GetProgressFillRole
		internal UIRole GetProgressFillRole(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return Infragistics.Win.AppStyling.StyleUtilities.GetRole(owner, ownerContext, "ProgressBarFill", ref this.progressFillRole);
		}
		#endregion // GetProgressFillRole

		#region GetStyleResolved
		internal ProgressBarStyle GetStyleResolved(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object value;
			if(!this.PropertyCache.GetCachedProperty(owner, ownerContext, 
				ProgressStyleProperty, out value))
			{
				// The Default style resolves to Continuous when nothing else overrides it.
				value = this.PropertyCache.CachePropertyValue(owner, ownerContext,
					ProgressStyleProperty,
					this.style, ProgressBarStyle.Default, ProgressBarStyle.Continuous);
			}

			return (ProgressBarStyle)value;
		}
		#endregion //GetStyleResolved

		#region GetSegementWidthResolved
		internal int GetSegmentWidthResolved(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			object value;
			if(!this.PropertyCache.GetCachedProperty(owner, ownerContext, 
				SegmentWidthProperty, out value))
			{
				// -1 serves as both the default and the resolved value, so an unset width stays
				// -1.
				value = this.PropertyCache.CachePropertyValue(owner, ownerContext, 
					SegmentWidthProperty,
					this.segmentWidth, -1, -1);
			}

			return (int)value;
		}
		#endregion // GetSegmentWidthResolved
		#endregion // GetXXXResolved Methods
		#region ICloneable Members

		/// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		/// <returns>An 'object' that is a deep copy of the object's properties.</returns>
		/// <remarks>
		/// <p class="body">For more information on making a deep copy, please see the MSDN documentation.</p>
		/// </remarks>
		object ICloneable.Clone()
		{
			// A new default-owner editor is created and then given this editor's settings, so both
			// clone paths share the copy logic in InitializeFrom.
			ProgressBarEditor newEditor = new ProgressBarEditor();
			newEditor.InitializeFrom(this);

			return newEditor;
		}

		#endregion

        #region Clone
        /// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		/// <returns>An 'object' that is a deep copy of the object's properties.</returns>
		/// <remarks>
		/// <p class="body">For more information on making a deep copy, please see the MSDN documentation.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public ProgressBarEditor CloneWithOwner( EmbeddableEditorOwnerBase defaultOwner )
		{
			ProgressBarEditor newEditor = new ProgressBarEditor( defaultOwner );
			newEditor.InitializeFrom( this );

			return newEditor;
		}

        /// <summary>
		/// Returns a copy of this instance.
		/// </summary>
		/// <returns>An 'object' that is a deep copy of the object's properties.</returns>
		/// <remarks>
		/// <p class="body">For more information on making a deep copy, please see the MSDN documentation.</p>
		/// </remarks>
        public override EmbeddableEditorBase Clone(EmbeddableEditorOwnerBase defaultOwner)
        {
            ProgressBarEditor newEditor = new ProgressBarEditor(defaultOwner);
            newEditor.InitializeFrom(this);

            return newEditor;
        }

        #endregion //Clone

		/// <summary>
		/// Create an object to support accessibility for a value editor.
		/// </summary>
		/// <param name="parent">The parent accessible object; typically an ultragrid element.</param>
		/// <param name="owner">The owner of the editor.</param>
		/// <param name="ownerContext">The context object identifying where the editor will be used.</param>
		/// <returns>A System.Windows.Forms.AccessibleObject instance.</returns>
		public override System.Windows.Forms.AccessibleObject CreateAccessibilityInstance(System.Windows.Forms.AccessibleObject parent, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			System.Windows.Forms.AccessibleObject retVal = new ProgressBarEditorAccessibleObject( parent,
				this, owner, ownerContext ).AccessibleObject;

			return retVal;
		}
		
		#region Private Members
		private ProgressBarStyle style = ProgressBarStyle.Default;
		private bool labelVisible = true;
		private string label = string.Empty;
		private int maximum = 100;
		private int segmentWidth = -1;
		private Infragistics.Win.AppStyling.UIRole progressFillRole;
		private Infragistics.Win.AppStyling.EditorStylePropertyCache propertyCache;

		/// <summary>
		/// These are indexes into the property name array of the property cache and must stay
		/// aligned with it.
		/// </summary>
		private const int ProgressStyleProperty = 0;
		private const int SegmentWidthProperty = 1;
		#endregion //Private Members

		#region GetEditorValue
		/// <summary>
		/// Returns the cell's value. This is the base value not the ValueFilteredForDataType.
		/// </summary>
		/// <returns>The cell's value or null if the editor currently has an invalid value.</returns>
		protected override object GetEditorValue()
		{
			// Returns the unconverted value that was last stored by SetEditorValueInternal.
			return this.baseValue;
		}
		#endregion //GetEditorValue
	}
}
