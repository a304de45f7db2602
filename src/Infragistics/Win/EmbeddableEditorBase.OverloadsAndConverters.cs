using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win
{
	public abstract partial class EmbeddableEditorBase
	{
		/// <summary>
		/// The size the editor needs to show the owner's value.
		/// </summary>
		/// <param name="owner">The owner of the value.</param>
		/// <param name="ownerContext">The owner's context of the value.</param>
		/// <param name="valueOnly">True to measure the value alone, without images and buttons.</param>
		/// <param name="full">True to measure the whole value, not only the part that fits.</param>
		/// <param name="includeBorders">True to include the borders.</param>
		/// <param name="maxWidth">The width the value wraps at, 0 for none.</param>
		/// <param name="maxHeight">The height the size is limited to, 0 for none.</param>
		public Size GetSize( EmbeddableEditorOwnerBase owner, object ownerContext, bool valueOnly, bool full, bool includeBorders, int maxWidth = 0, int maxHeight = 0 )
		{
			EditorSizeInfo sizeInfo = new EditorSizeInfo( );
			sizeInfo.Owner = owner;
			sizeInfo.OwnerContext = ownerContext;
			sizeInfo.Value = null != owner ? owner.GetValue( ownerContext ) : null;
			sizeInfo.ValueOnly = valueOnly;
			sizeInfo.Full = full;
			sizeInfo.IncludeBorders = includeBorders;
			sizeInfo.MaxWidth = maxWidth;
			sizeInfo.MaxTextWidth = maxWidth;
			sizeInfo.MaxHeight = maxHeight;
			return this.GetSize( ref sizeInfo );
		}

		/// <summary>
		/// The element that shows the owner's value with this editor, not as a tool tip.
		/// </summary>
		public EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, EmbeddableUIElementBase previousElement )
		{
			return this.GetEmbeddableElement( parentElement, owner, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, false, previousElement );
		}

		/// <summary>
		/// The element that shows the owner's value with this editor: the value alone, without edit elements or outer
		/// borders, not as a tool tip.
		/// </summary>
		public EmbeddableUIElementBase GetEmbeddableElement( UIElement parentElement, EmbeddableEditorOwnerBase owner, object ownerContext, EmbeddableUIElementBase previousElement )
		{
			return this.GetEmbeddableElement( parentElement, owner, ownerContext, false, false, false, false, previousElement );
		}

		/// <summary>
		/// Lists, for an editor control property, the controls of the container that provide an embeddable editor.
		/// </summary>
		public class EmbeddableEditorControlConverter : ReferenceConverter
		{
			/// <summary>
			/// Creates the converter.
			/// </summary>
			public EmbeddableEditorControlConverter( ) : base( typeof( Control ) )
			{
			}

			/// <summary>
			/// Only controls that provide an embeddable editor are offered.
			/// </summary>
			protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
			{
				return value is IProvidesEmbeddableEditor;
			}
		}

		/// <summary>
		/// Lists, for an editor component property, the components of the container that provide an embeddable editor.
		/// </summary>
		public class EmbeddableEditorComponentConverter : ReferenceConverter
		{
			/// <summary>
			/// Creates the converter.
			/// </summary>
			public EmbeddableEditorComponentConverter( ) : base( typeof( IComponent ) )
			{
			}

			/// <summary>
			/// Only components that provide an embeddable editor are offered.
			/// </summary>
			protected override bool IsValueAllowed( ITypeDescriptorContext context, object value )
			{
				return value is IProvidesEmbeddableEditor;
			}
		}
	}
}
