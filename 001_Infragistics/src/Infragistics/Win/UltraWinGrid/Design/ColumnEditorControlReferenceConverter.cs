/*
 * Filters the components offered for a grid column's editor-control property to null or a
 * component whose editor the column accepts, and turns off property expansion.
 */
using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinGrid.Design
{
	public class ColumnEditorControlReferenceConverter : ComponentConverter
	{
		public ColumnEditorControlReferenceConverter(Type type) : base(type)
		{
		}

		/// <summary>
		/// A null context, or an instance that is not a column, rejects every value.
		/// </summary>
		protected override bool IsValueAllowed(ITypeDescriptorContext context, object value)
		{
			UltraGridColumn column = context != null ? context.Instance as UltraGridColumn : null;
			if (column != null)
			{
				if (value == null)
					return true;

				IProvidesEmbeddableEditor provider = value as IProvidesEmbeddableEditor;
				if (provider != null)
				{
					EmbeddableEditorBase editor = provider.Editor;
					if (editor != null && column.IsEditorAppropriate(editor))
						return true;
				}
			}
			return false;
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return false;
		}
	}
}
