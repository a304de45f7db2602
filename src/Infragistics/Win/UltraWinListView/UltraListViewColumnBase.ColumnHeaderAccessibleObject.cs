using System;
using System.Drawing.Design;
using System.Drawing;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Infragistics.Shared;
using Infragistics.Win;


namespace Infragistics.Win.UltraWinListView
{
	#region UltraListViewColumnBase Class

    public partial class UltraListViewColumnBase
	{
		#region Column Header Accessibility

		/// <summary>
		/// This class represents the AccessibleObject for UltraListView's column header. The AccessibilityObject for the UltraListView will
		/// aggregate these AccessibilityObjects for all of its column headers when creating its collection of RowAccessibleObjects.
		/// </summary>
		public class ColumnHeaderAccessibleObject : AccessibleObjectWrapper
		{
			private UltraListViewColumnBase column;

			/// <summary>
			/// Creates an instance of the ColumnHeaderAccessibleObject for the specified UltraLisView ColumnHeader.
			/// </summary>
			/// <param name="column">The <see cref="UltraListViewColumnBase"/> for which the AccessibilityObject is being created.</param>
			public ColumnHeaderAccessibleObject( UltraListViewColumnBase column )
			{
				if (column == null)
					throw new ArgumentNullException( "column" );

				this.column = column;
			}

			/// <summary>
			/// Gets the bounds of the AccessibleObject.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					// The bounds of the AccessibleObject are the screen rectangle of its header UIElement.
					Rectangle r = Rectangle.Empty;

					UltraListViewColumnHeaderUIElement ultraListViewColumnHeaderUIElement = this.column.HeaderUIElement;
					// With no header element the bounds stay empty, which makes State report
					// Offscreen.
					if ( ultraListViewColumnHeaderUIElement != null )
						r = ultraListViewColumnHeaderUIElement.Rect;

					UltraListView ultraListView = column.Control;
					// The element rectangle is in control coordinates, and accessibility tools
					// expect screen coordinates.
					if ( ultraListView != null )
						r = ultraListView.RectangleToScreen( r );

					return r;
				}
			}

			/// <summary>
			/// Gets the default action, which is to sort the column when sorting is allowed.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					if ( this.Column.SettingsResolved.AllowSorting )
						return SR.GetString( "Accessibility_DefaultAction_ColumnHeader_Sort" );

					return null;
				}
			}

			/// <summary>
			/// Sorts the column if the column is resolved to be sorted.
			/// </summary>
			public override void DoDefaultAction()
			{
				if ( this.Column.SettingsResolved.AllowSorting )
					this.Column.SortHelper();		
			}

			/// <summary>
			/// ColumnHeaders for UltraListView cannot have any children AccessibleObjects and therefore always returns null;
			/// </summary>
			/// <param name="index">The 0 based index of the child to retrieve. This parameter is ignored since the method always returns null.</param>
			/// <returns>Returns null</returns>
			public override AccessibleObject GetChild( int index )
			{
				return null;
			}

			/// <summary>
			/// ColumnHeaders for UltraListView cannot have any children AccessibleObjects and therefore always returns null;
			/// </summary>
			/// <returns>Returns zero (0)</returns>
			public override int GetChildCount()
			{
				return 0;
			}

			/// <summary>
			/// Gets the marshalling Control for the accessibility object.
			/// </summary>
			protected override Control GetMarshallingControl()
			{
				return this.column.Control;
			}

			/// <summary>
			/// Gets/Sets the name of the accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					// We'll just return the base Name value if there's been an override.
                    string baseName = base.Name;
					// A name set through the setter overrides the header text.
					if ( baseName != null && baseName.Length > 0 )
                        return baseName;

					// The name of the column header should be the text shown in the header.
					return this.column.TextResolved;
				}
				set
				{
					base.Name = value;
				}
			}

			/// <summary>
			/// Navigates to another AccessibleObject.
			/// </summary>
			/// <param name="navdir">The direction enum.</param>
			/// <returns>Returns the AccessibleObject for the navigation direction val;ue specified.</returns>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				switch ( navdir )
				{
					// Spatial navigation is handled by the header's UI element.
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						// HeaderUIElement is null when the header is not shown, so a spatial move
						// then goes nowhere.
						UltraListViewColumnHeaderUIElement headerElement = this.column.HeaderUIElement;
						if ( headerElement == null )
							return null;
						return headerElement.Navigate( navdir );

					// Navigates to the next column header AccessibleObject.
					case AccessibleNavigation.Next:
					{
						int index = GetVisibleColumnIndex();
						if ( index >= 0 )
						{
						    index += 1;
						    // Child indexes of the parent are taken to be the same as indexes in
						    // VisibleColumns; a hidden column gives -1 and moves nowhere.
						    if ( index < this.Parent.GetChildCount( ) )
							    return this.Parent.GetChild( index );
						}
						return null;
					}

					// Navigates to the previous column header AccessibleObject.
					case AccessibleNavigation.Previous:
					{
						int index = GetVisibleColumnIndex();
						if ( index >= 0 )
						{
						    index -= 1;
    						
						    if ( index >= 0 )
							    return this.Parent.GetChild( index );
						}

						return null;
					}

					// A column header AccessibleObject has no children.
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						return null;
				}

				// We will let the base handle any cases we don't.
				return base.Navigate( navdir );
			}

			/// <summary>
			/// Gets the AccessibleObject for the parent of the column header AccessibleObject, which in this case is the UltraListView.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// Throws when the column has no owning control.
					return this.column.Control.AccessibilityObject;
				}
			}

			/// <summary>
			/// The role of the accessible object which in this case will always be AccessibleRole.ColumnHeader.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.ColumnHeader;
				}
			}

			/// <summary>
			/// Gets the current state of the accessible object, which is AccessibleStates.Offscreen when the
			/// column header has empty bounds and AccessibleStates.None otherwise.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UltraListViewColumnBase column = this.column;
					Rectangle rect = this.Bounds;

					if ( rect.IsEmpty )
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			/// <summary>
			/// Gets or sets the value associated with the accessible object which in this case is the text identifier for the column.
			/// </summary>
			public override string Value
			{
				get
				{
					return this.column.TextResolved;
				}
				set
				{
					this.column.Text = value;
				}
			}

			private int GetVisibleColumnIndex()
			{
                int index = this.column.Control.VisibleColumns.IndexOf( this.column );
				
                return index;
			}

		    /// <summary>
			///  Gets a reference to the UltraListViewColumnBase to which this accessibility object refers.
			/// </summary>
			public UltraListViewColumnBase Column
			{
				get { return this.column; }
			}
		}

		#endregion // Column Header Accessibility


	}

	#endregion
}
