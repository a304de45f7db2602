using System;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// An embeddable editor whose list is an <see cref="UltraCombo"/>: the combo's rows are the items a cell's value
	/// is picked from, and the combo gives the text shown for a value.
	/// </summary>
	public class UltraGridComboEditor : EditorWithCombo
	{
		private UltraCombo control;

		/// <summary>
		/// Creates the editor with the owner that supplies its settings and values, and the combo that holds its list.
		/// </summary>
		public UltraGridComboEditor( EmbeddableEditorOwnerBase defaultOwner ) : base( defaultOwner )
		{
			this.control = new UltraCombo();
		}

		/// <summary>
		/// The combo whose data source, members and layout make the editor's list.
		/// </summary>
		public UltraCombo Control
		{
			get { return this.control; }
		}

		/// <summary>
		/// The combo, as the list of the values and texts.
		/// </summary>
		public override IValueList ValueList
		{
			get { return this.control; }
		}
	}
}
