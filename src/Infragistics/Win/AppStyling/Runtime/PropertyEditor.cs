/*
 * Hosts three child editors, for UI roles, component roles and resources, and shows one at a time
 * according to a tab key. Each editor is created on first access through its property and
 * subscribed to its RolePropertyChanged event. The event is re-raised from this control with the
 * same target and property name. InitializeUI touches all three properties, so all exist and are
 * children from construction on. The role editor is always the first child.
 */
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Infragistics.Win;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics.Shared;
using System.Resources;

namespace Infragistics.Win.AppStyling.Runtime
{
	public class PropertyEditor : AppStylerDialogDependentControlBase
	{
		/// <summary>
		/// Maps the tab keys "UIRoles", "ComponentRoles" and "Resources" to the editors shown for
		/// them.
		/// </summary>
		private System.Collections.Hashtable editorControls;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Kept here so a role editor created later can pick it up in the RoleEditor getter.
		/// </summary>
		private bool previewChunkVisibleInRoleEditor = true;
		internal PropertyEditor()
		{
			InitializeComponent();
			InitializeUI();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
            // 
            // PropertyEditor
            // 
            this.Name = "PropertyEditor";
            this.Size = new System.Drawing.Size(824, 304);
            this.inboxControlStyler1.SetStyleSettings(this, new InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
            ((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();

		}
		#endregion

		private void InitializeUI()
		{
            this.inboxControlStyler1.DefaultStyleLibraryName = "AppStylistDesignerStyleLibrary";

            // Each property access here creates its editor on first use and hooks its change
            // event.
            this.RoleEditor.Dock			= DockStyle.Fill;
			this.ComponentRoleEditor.Dock	= DockStyle.Fill;
			this.AppearanceEditor.Dock		= DockStyle.Fill;

			this.editorControls = new Hashtable();
			this.editorControls[ "UIRoles" ]		= this.RoleEditor;
			this.editorControls[ "ComponentRoles" ]	= this.ComponentRoleEditor;
			this.editorControls[ "Resources" ]		= this.AppearanceEditor;

			// Added in this order, so Controls[0] is the role editor, which SelectState relies on.
			this.Controls.Add( this.RoleEditor );
			this.Controls.Add( this.ComponentRoleEditor );
			this.Controls.Add( this.AppearanceEditor );
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PropertyEditor));

            this.BackgroundImage = ((Bitmap)(resources.GetObject("appearance1.ImageBackground")));
		}

		#region Internal Methods
		internal void RefreshResources()
		{
			RoleEditor.RefreshResources();
		}

		/// <summary>
		/// Same as the four-argument overload with force set to false.
		/// </summary>
		internal void SetSelectedObject( StyleSetSettings styleSet, object editObject, string newSelectedTabKey )
		{
			this.SetSelectedObject( styleSet, editObject, newSelectedTabKey, false );
		}

		internal void SetSelectedObject( StyleSetSettings styleSet, object editObject, string newSelectedTabKey, bool force )
		{
			// Hides every child first, so at most one editor is visible afterwards.
			foreach ( Control control in this.Controls )
			{
				control.Visible = false;
			}

			// "Empty" and unknown keys are not in the table, so all editors stay hidden.
			if ( this.editorControls.ContainsKey( newSelectedTabKey ) )
				((Control)this.editorControls[ newSelectedTabKey ] ).Visible = true;

			// Each key casts editObject to the type that its editor expects, so a wrong type for
			// "UIRoles" or "Resources" throws an InvalidCastException.
			switch ( newSelectedTabKey )
			{
				case "UIRoles" :

					this.RoleEditor.SetSelectedObject( styleSet, (RoleNode) editObject, force );

					break;

				case "ComponentRoles" :

					if( editObject is ComponentRoleInfo )
						ComponentRoleEditor.SetSelectedObject( styleSet, (ComponentRoleInfo) editObject );
					else if( editObject is SharedObjectInfo )
						ComponentRoleEditor.SetSelectedObject( styleSet, (SharedObjectInfo) editObject );
					else if ( editObject == null )
						ComponentRoleEditor.SetSelectedObject( styleSet, (ComponentRoleInfo) null );
					else if ( editObject is string )
						ComponentRoleEditor.SetSelectedObject( styleSet, (string) editObject );

					break;

				case "Resources" :

					AppearanceEditor.SetAppearance( (ResourceSettings)editObject, force );

					break;

				// Clears the appearance editor while every editor stays hidden.
				case "Empty" :

					AppearanceEditor.SetAppearance( null, force );

					break;
			}
		}

		internal void SelectState( RoleState roleState )
		{
			// Passes the state on only when the role editor is the first child, and returns when
			// there are no children.
			if ( this.Controls.Count == 0 || this.Controls[0] != this.RoleEditor )
				return;

			this.RoleEditor.SelectState( roleState );
		}
		#endregion Internal Methods

		#region Public Methods

		public Size GetPreferredSize()
		{
			return RoleEditor.GetPreferredSize();
		}

		#endregion Public Methods

		#region Properties
		/// <summary>
		/// The editor is created and subscribed once, on the first get.
		/// </summary>
		internal AppearanceEditor AppearanceEditor
		{
			get
			{
				if ( appearanceEditor == null )
				{
					appearanceEditor = new AppearanceEditor();
					appearanceEditor.RolePropertyChanged += new Infragistics.Win.AppStyling.Runtime.RolePropertyChangedEventHandler(this.editor_RolePropertyChanged);
				}

				return appearanceEditor;
			}
		}
		private AppearanceEditor appearanceEditor;


		internal ComponentRoleEditor ComponentRoleEditor
		{
			get
			{
				if ( componentRoleEditor == null )
				{
					componentRoleEditor = new ComponentRoleEditor();
					componentRoleEditor.RolePropertyChanged += new Infragistics.Win.AppStyling.Runtime.RolePropertyChangedEventHandler(this.editor_RolePropertyChanged);
				}

				return componentRoleEditor;
			}
		}
		private ComponentRoleEditor componentRoleEditor;


		/// <summary>
		/// Controls whether it's possible to make the preview chunk visible in the role editors
		/// In the case of InboxControlStyler, we don't want the preview chunk visible at all.
		/// But in standalone AppStylist, we do.
		/// </summary>
		public bool PreviewChunkVisibleInRoleEditor
		{
			get
			{
				return this.previewChunkVisibleInRoleEditor;
			}
			// Checks the field rather than the property so that setting this does not create the
			// role editor; a later creation applies the stored value.
			set
			{
				if ( this.previewChunkVisibleInRoleEditor == value )
					return;

				this.previewChunkVisibleInRoleEditor = value;

				// persist it to the role editor so it can respect it
				if ( this.roleEditor != null )
					this.RoleEditor.PreviewChunkVisible = value;
			}
		}

		internal RoleEditor RoleEditor
		{
			get
			{
				if ( roleEditor == null )
				{
					roleEditor = new RoleEditor();
					roleEditor.PreviewChunkVisible = this.PreviewChunkVisibleInRoleEditor;
					roleEditor.RolePropertyChanged += new Infragistics.Win.AppStyling.Runtime.RolePropertyChangedEventHandler(this.editor_RolePropertyChanged);
				}

				return roleEditor;
			}
		}

		private RoleEditor roleEditor;
		#endregion Properties

		#region Events
		internal event RolePropertyChangedEventHandler RolePropertyChanged;
		/// <summary>
		/// Raised with this control as sender, so listeners do not see which child editor made the
		/// change.
		/// </summary>
		protected virtual void OnRolePropertyChanged(object target, string propertyName)
		{
			if (this.RolePropertyChanged != null)
				this.RolePropertyChanged(this, new RolePropertyChangedEventArgs(target, propertyName));
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Shared by all three child editors.
		/// </summary>
		private void editor_RolePropertyChanged(object sender, RolePropertyChangedEventArgs e)
		{
			this.OnRolePropertyChanged( e.Target, e.PropertyName );
		}
		#endregion Event Handlers

	}
}
