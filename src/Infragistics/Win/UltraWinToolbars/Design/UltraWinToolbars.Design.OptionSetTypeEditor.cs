using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace Infragistics.Win.UltraWinToolbars.Design
{
	/// <summary>
	/// Editor for choosing an option set to use for a state button tool
	/// </summary>
	public sealed class OptionSetTypeEditor : System.Drawing.Design.UITypeEditor 
	{
		// these members are declared as class variables since they need to 
		// persist between EditValue calls when the drop down window is visible
		private IWindowsFormsEditorService edSvc = null;
		/// <summary>
		/// Kept as fields because the closing handler runs while EditValue is still waiting in
		/// DropDownControl.
		/// </summary>
		private OptionSetTypeEditorForm editorForm = null;


		// Set the property's UITypeEditorEditStyle to
		// specify DropDown and allow for value modification.
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext context ) 
		{
			return UITypeEditorEditStyle.DropDown;
		}

		// Edit the value.
		public override object EditValue( ITypeDescriptorContext context, IServiceProvider provider, object value ) 
		{
			if ( context != null && context.Instance != null && provider != null ) 
			{
				// Access the Property Browser's UI display service
				edSvc = ( IWindowsFormsEditorService )provider.GetService( typeof( IWindowsFormsEditorService ) );

				if ( edSvc != null ) 
				{	
					StateButtonTool stateButtonTool = null;

					// We need to handle when the CustomizeToolSurrogate is invoked.					
					if ( context.Instance is StateButtonTool )
					{
						stateButtonTool = context.Instance as StateButtonTool;
					}
					else if ( context.Instance is CustomizeToolSurrogate )
					{
						// A customize surrogate is unwrapped to the state button tool it wraps.
						stateButtonTool = ((CustomizeToolSurrogate)context.Instance).Tool as StateButtonTool;						
					}

					// we only support the option set property on the state button tool
					if ( stateButtonTool == null )
						return null;

					OptionSet os = value as OptionSet;
					UltraToolbarsManager ultraToolbarsManager = stateButtonTool.ToolbarsManager;

					// With no current option set, the form starts with an empty key.
					this.editorForm = new OptionSetTypeEditorForm (ultraToolbarsManager, os != null ? os.Key : string.Empty );

					editorForm.TopLevel = false;
					editorForm.Visible  = true;


					editorForm.Closing += new CancelEventHandler( OnEditorFormClosing );
					
					// Blocks until the drop-down closes; the closing handler stores the chosen key
					// before this returns.
					this.selectedOptionSet = string.Empty;
					edSvc.DropDownControl( this.editorForm );
					
					// An empty selection leaves the incoming value unchanged.
					if ( !ToolbarsManagerUtilities.IsNullOrEmpty( this.selectedOptionSet ) )
						value = ultraToolbarsManager.OptionSets[ this.selectedOptionSet ];
				}
			}

			return value;
		}

		private void OnEditorFormClosing( object sender, System.ComponentModel.CancelEventArgs e )
		{
			if ( this.edSvc != null )
			{
				this.selectedOptionSet = this.editorForm.SelectedOptionSet;
				edSvc.CloseDropDown();
			}
		}
		/// <summary>
		/// Carries the key chosen in the form from the closing handler back to EditValue.
		/// </summary>
		private string selectedOptionSet = string.Empty;
	}
}
