using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Drawing.Design;

using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using System.ComponentModel.Design.Serialization;


namespace Infragistics.Win.UltraWinGrid.Design
{
	/// <summary>
	/// A type converter for editor control references.
	/// </summary>
	public class ColumnEditorControlReferenceConverter : System.ComponentModel.ComponentConverter
	{
		/// <summary>
		/// Constructs a new type converter
		/// </summary>
		/// <param name="type"></param>
		public ColumnEditorControlReferenceConverter( Type type ) : base( type )
		{
		}

		/// <summary>
		/// Determines if the value being looked at should be allowed.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
		{
			// Only values for a grid column are ever accepted; a null context or any other
			// instance rejects everything, including null.
			UltraGridColumn col = (context == null) ?  null : context.Instance as UltraGridColumn;

			if ( col != null )
			{
				// Null is allowed so the column's editor control reference can be cleared.
				if ( value == null )
					return true;

				// first see if it is an editor directly or a class that helps create embeddable editors.
				IProvidesEmbeddableEditor editor = value as IProvidesEmbeddableEditor;

				// A provider with no editor, or with one the column rejects, falls through to
				// false.
				if ( editor != null )
				{
					EmbeddableEditorBase embedabbleEditor = editor.Editor;
					if ( embedabbleEditor != null && col.IsEditorAppropriate( embedabbleEditor ) )
						return true;
				}
			}
			
			return false;
		}

		/// <summary>
		/// Instructs the type converter not to call the GetProperties method
		/// of the Instance class to populate the member variables of the class
		/// that represents the instance. This method overrides the inherited behavior
		///  of the ComponentConverter class.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetPropertiesSupported( ITypeDescriptorContext context )
		{
			// Returning false keeps the referenced control's properties from being expanded in the
			// property grid.
			return false;
		}	
	}
}
