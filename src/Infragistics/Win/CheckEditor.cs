using System;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// An embeddable editor for displaying and editing Booleans, given existing painting and data processing facilities
	/// supplied by the owner of the editor.
	/// </summary>
	/// <remarks>
	/// <p class="body">Each <b>CheckEditor</b> object is associated with an <b>EmbeddableCheckUIElement</b> object. Together they make up an embeddable editor instance. An embeddable editor instance can appear in any control that subclasses from a control that implements the <b>IUltraControlElement</b> or the <b>IEmbeddableEditorOwner</b> interface.</p>		
	/// <p class="body">Each control implements an interface for accessing, displaying, editing and validating the data. The control appears in one or more places inside the control, and marshals between these parts (the owner) and the core (the editor) -- these include the rendering of the control, the storage and retrieval of the values, and the mapping between parts of the control (such as a displayed cell in a grid) and the specific editor instance used in that location to display and edit that cell.</p>
	/// <p class="body">If a control implements <b>IUltraControlElement</b>, it gets the prebuilt functionality of the <b>EmbeddableCheckUIElement</b>. The other option is for the subclassed control to implement the <b>IEmbeddableEditorOwner</b> to provide a new type of overall element that can be implemented in larger, more complex controls.</p>
	/// <seealso cref="EmbeddableToggleUIElementBase"/>
	/// <seealso cref="EmbeddableEditorBase"/>
	/// </remarks>
	public class CheckEditor : ToggleEditorBase
	{
		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="CheckEditor"/>
		/// </summary>
		public CheckEditor() : this( null )
			{ }		
		
		/// <summary>
		/// Initializes a new <see cref="CheckEditor"/>
		/// </summary>
		/// <param name="defaultOwner">The default owner <see cref="EmbeddableEditorOwnerBase"/></param>
		public CheckEditor( EmbeddableEditorOwnerBase defaultOwner ) 
			: base( GlyphType.CheckBox, defaultOwner )
			{ }
		
		#endregion Constructor	

		#region Editor Overrides

		#region CreateAccessibilityInstance
		/// <summary>
		/// Creates an instance of the accessibility object for this editor.
		/// </summary>
		/// <param name="parent">Parent AccessibleObject</param>
		/// <param name="owner">Editor owner <see cref="EmbeddableEditorOwnerBase"/></param>
		/// <param name="ownerContext">Editor owner context</param>
		/// <returns>An instance of an AccessilbeObject for the this editor.</returns>
		public override AccessibleObject CreateAccessibilityInstance(AccessibleObject parent, EmbeddableEditorOwnerBase owner, object  ownerContext )
		{
			// The wrapper object is created per call; only its inner AccessibleObject is returned
			// to the caller.
			CheckEditorAccessibleObject  editorAccesibleObject = new CheckEditorAccessibleObject( parent, this, owner, ownerContext );

			return editorAccesibleObject.AccessibleObject;
		}
		#endregion CreateAccessibilityInstance
		
		#region Clone

		/// <summary>
		/// Makes a copy of this editor.
		/// </summary>
		/// <param name="defaultOwner">The default <see cref="EmbeddableEditorOwnerBase"/> instance to be assigned</param>
		/// <returns>A copy of this editor <see cref="EmbeddableEditorBase"/></returns>
		public override EmbeddableEditorBase Clone( EmbeddableEditorOwnerBase defaultOwner )
		{
			// Copies settings from this editor into a new one bound to the given owner, so the
			// clone keeps this editor's settings, such as ThreeState, if InitializeFrom copies
			// them.
			CheckEditor instance = new CheckEditor( defaultOwner );
			instance.InitializeFrom( this );
			return instance;
		}

		#endregion Clone

		#region GetEmbeddableElementType

		/// <summary>
		/// Returns the type of element created by the editor when used  as an <see cref="EmbeddableUIElementBase"/>
		/// </summary>
		/// <returns>The subclassed <see cref="EmbeddableUIElementBase"/> referenced by this editor</returns>
		public override Type GetEmbeddableElementType( )
		{
			return typeof(EmbeddableCheckUIElement);
		}
		#endregion GetEmbeddableElementType

		#region GetEmbeddableElement

		/// <summary>
		/// Returns an instance of the <see cref="EmbeddableUIElementBase"/> that will display cell specific aspects of the editor
		/// </summary>
		/// <param name="parentElement">The <see cref="UIElement"/> that is the parent instance of this embeddable element</param>
		/// <param name="owner">The owner instance <see cref="EmbeddableEditorOwnerBase"/>Context/state of the editor</param>
		/// <param name="ownerContext">The editor object requesting an element</param>
		/// <param name="includeEditElements">If True, the element will include the edit portion of the element if needed</param>
		/// <param name="reserveSpaceForEditElements">If True, the element will reserve the amount of space needed for the edit element, even if it will not be included in the element hierarchy</param>
		/// <param name="drawOuterBorders">If True, the element will include any outer borders needed for the edit element</param>
		/// <param name="isToolTip">If True, the tool tip uses the full size of the cell</param>
		/// <param name="previousElement">Reusable element</param>
		/// <returns>A subclassed <see cref="EmbeddableUIElementBase"/> returned by the editor to display the cell-specifics</returns>
		public override EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement,
			EmbeddableEditorOwnerBase owner,
			object ownerContext,
			bool includeEditElements,
			bool reserveSpaceForEditElements,
			bool drawOuterBorders,
			bool isToolTip,
			EmbeddableUIElementBase previousElement )
		{
			EmbeddableCheckUIElement previousCheckElement = null;

			// The exact type is compared, so a subclass of EmbeddableCheckUIElement is never
			// reused by the parent test below.
			if ( previousElement != null && previousElement.GetType() == typeof(EmbeddableCheckUIElement) )
				previousCheckElement = previousElement as EmbeddableCheckUIElement;

			// Reuse the element that is currently being edited
			if ( previousElement != null && this.ElementBeingEdited == previousElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousElement as EmbeddableCheckUIElement;
			}

			// Reuse the previous element if it belongs to the same parent
			if ( previousCheckElement != null && previousCheckElement.Parent == parentElement )
			{
				previousElement.Initialize( owner, this, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip );
				return previousCheckElement;
			}

			// Otherwise a new element is always built; a previous element of another type or
			// parent is dropped.
			EmbeddableCheckUIElement element = 			
				new EmbeddableCheckUIElement( parentElement, 
				owner,
				this, 
				ownerContext, 
				includeEditElements,
				reserveSpaceForEditElements
				, drawOuterBorders 
				, isToolTip );
			return element;
		}	
		#endregion GetEmbeddableElement

		#region IsThreeState

		/// <summary>
		/// Exposes the public ThreeState setting to the base toggle logic, which decides whether
		/// the indeterminate state is in the cycle.
		/// </summary>
		internal override bool IsThreeState		{ get { return this.ThreeState; } }
		#endregion IsThreeState

		#region SharedObjectName

		/// <summary>
		/// Identifier the base uses for this editor in shared-object handling.
		/// </summary>
		internal override string SharedObjectName { get { return "CheckEditor"; } }
		#endregion SharedObjectName

		#region ThreeState

        /// <summary>
        /// Returns or sets true to enable the 3-state behavior.
        /// </summary>
		public bool ThreeState
		{
			get{ return this.threeState; }
			set{ this.threeState = value; }
		}
		#endregion ThreeState
				
		#region CreateUIAutomationProvider
		/// <summary>
		/// Creates an instance of IRawElementPRoviderSource (<see cref="EmbeddableEditorUIAProviderStub"/> ) for accessibility.
		/// </summary>
		/// <param name="parent">Parent UI automation provider</param>
		/// <param name="fragmentRoot">The element that own the editor (<see cref="FragmentRootUIAProviderStub"/>)</param>
		/// <param name="owner">Editor owner <see cref="EmbeddableEditorOwnerBase"/></param>
		/// <param name="ownerContext">Editor owner context</param>
		/// <returns>An instance of IRawElementPRoviderSource</returns>
		public override EmbeddableEditorBase.EmbeddableEditorUIAProviderStub CreateUIAutomationProvider(Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent, Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot, EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			return new CheckEditorUIAutomationProviderStub (parent, fragmentRoot, this, owner, ownerContext);
		}
		#endregion CreateUIAutomationProvider



		#endregion Editor Overrides

		#region CheckEditorAccessibleObject

		/// <summary>
		/// Implements the <see cref="AccessibleObjectBase"/> for the <see cref="EmbeddableToggleUIElementBase"/> element.
		/// </summary>
		protected class CheckEditorAccessibleObject : ToggleEditorAccessibleObjectBase
		{
			#region CheckEditorAccessibleObject
			/// <summary>
			/// Create new instance of <see cref="CheckEditorAccessibleObject"/>
			/// </summary>
			/// <param name="parent">Parent</param>
			/// <param name="editor">Editor control</param>
			/// <param name="owner">Editor owner <see cref="EmbeddableEditorOwnerBase"/></param>
			/// <param name="ownerContext">Editor owner context</param>
			public CheckEditorAccessibleObject(AccessibleObject parent, CheckEditor editor, EmbeddableEditorOwnerBase owner, object ownerContext)
				: base(parent, editor, owner, ownerContext)
			{
			}
			#endregion CheckEditorAccessibleObject

			#region Role
			/// <summary>
			/// Gets the role for this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					// Reported as a check button so assistive tools announce it as a check box.
					return AccessibleRole.CheckButton;
				}
			}
			#endregion Role
		}
		#endregion CheckEditorAccessibleObject
		
		#region CheckEditorUIAutomationProviderStub

		/// <summary>
		/// Represents a <see cref="System.Windows.Automation.Provider.IRawElementProviderSimple" /> for a <see cref="CheckEditor" />.
		/// </summary>
		protected class CheckEditorUIAutomationProviderStub : Infragistics.Win.ToggleEditorBase.ToggleEditorBaseUIAutomationProviderStub
		{
			#region CheckEditorUIAutomationProviderStub

			/// <summary>
			/// Creates a new instance of <see cref="CheckEditorUIAutomationProviderStub" />.
			/// </summary>
			/// <param name="parent">Creator's UI automation provider</param>
			/// <param name="fragmentRoot">The element that own the editor</param>
			/// <param name="editor">Toggle editor <see cref="CheckEditor"/></param>
			/// <param name="editorOwner">Editor owner <see cref="EmbeddableEditorOwnerBase"/></param>
			/// <param name="editorOwnerContext">Editor owner context</param>
			internal CheckEditorUIAutomationProviderStub( Infragistics.Win.UIAutomation.Stubs.FragmentUIAProviderStub parent, Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub fragmentRoot, CheckEditor editor, EmbeddableEditorOwnerBase editorOwner, object editorOwnerContext )
				: base( parent, fragmentRoot, editor, editorOwner, editorOwnerContext )
			{
			}
			#endregion // CheckEditorUIAutomationProviderStub

			#region CheckEditor

			/// <summary>
			/// Gets the check editor associated with this UI automation provider.
			/// </summary>
			public CheckEditor CheckEditor
			{
				get { return (CheckEditor)this.ToggleEditorBase; }
			}
			#endregion // CheckEditor

			#region GetControlType
			/// <summary>
			/// Gets the control type.
			/// </summary>
			/// <returns>ControlType.CheckBox</returns>
			public override System.Windows.Automation.ControlType GetControlType()
			{
				// FxCop flags the spelling of CheckBox; the name is used by design.
#pragma warning disable 56523
				return System.Windows.Automation.ControlType.CheckBox;
#pragma warning restore 56523
			}

			#endregion // GetControlType

			#region SetValue

			/// <summary>
			/// See <see cref="EmbeddableEditorBase.EmbeddableEditorUIAProviderStub.SetValue"/>
			/// </summary>
			protected override void SetValue(string value)
			{
				// The text must parse as a CheckState name or number, as Enum.TryParse does, case
				// sensitive; for example "Checked" sets the value and "yes" leaves it unchanged.
				CheckState state = CheckState.Indeterminate;
				if (Enum.TryParse(value, out state))
					this.Editor.Value = state;
			}
			#endregion // SetValue
		}
		#endregion // CheckEditorUIAutomationProviderStub  
	}
}
