using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Security.Permissions;

namespace Infragistics.Shared
{
	/// <summary>
	/// Provides a drop down editor with checkboxes representing enumerated fields for an Enum with a <see cref="System.FlagsAttribute"/>.
	/// </summary>
	[PermissionSetAttribute(SecurityAction.LinkDemand, Name="FullTrust"), PermissionSetAttribute(SecurityAction.InheritanceDemand, Name="FullTrust")]
	public class FlagsEnumUITypeEditor : UITypeEditor
	{
		#region Private Members

		/// <summary>
		/// This is kept in a field so that the service from the current EditValue call is the one
		/// used.
		/// </summary>
		private IWindowsFormsEditorService edSvc = null;

		// We have to determine if we are going to treat the enum as a bitset or
		// mutually exclusive values.
		//
		private bool isFlaggedEnum = true;
		#endregion Private Members

		#region Base Class Overrides

		/// <summary>
		/// Returns the editing style of the UITypeEditor.<see cref="UITypeEditor.GetEditStyle"/>
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>A <see cref="UITypeEditorEditStyle"/> value that indicates the style of editor used by <see cref="EditValue"/>.</returns>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			// The drop-down style makes the grid show an arrow button that opens the checked list.
			return UITypeEditorEditStyle.DropDown;
		}

		/// <summary>
		/// Edits the specified object's value using the editor style indicated by <see cref="GetEditStyle"/>.<see cref="UITypeEditor.EditValue"/>
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object hasn't changed, this method should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Without a context instance or a service provider, the value is returned unchanged.
			if (context != null && context.Instance != null && provider != null)
			{
				// get the edit service
				edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

				if (edSvc != null)
				{
					// CreateListBox returns null for types that are not enums and for enums based
					// on ulong.
					CheckedListBox clb = this.CreateListBox(value, context);

					// If the type cannot be edited then create the listbox will
					// return null. Therefore, we should return the original value and not attempt 
					// to show the dropdown.
					//
					if (clb == null)
						return value;

					// Save some real estate - if the control has all the items
					// check to see what its height will be and if its less than what we sized
					// it to, fix the height to that of the preferred height.
					//
					clb.HandleCreated += new EventHandler(OnListBoxHandleCreated);

					// show the dropdown
					edSvc.DropDownControl(clb);

					// now get the value
					long newValue = GetBitValue(clb, true);

					// dispose the listbox and all of its items
					this.DisposeListBox( clb );

					// The enum type comes from the property descriptor when one exists, so a null
					// value can still be converted.
					Type enumType = GetEnumType(value, context);

					// Only update the value if the enum value has changed.
					if (value == null && newValue != 0)
					{
						// A null value becomes an enum value only when at least one bit was
						// chosen. A result of zero keeps the null.
						return Enum.ToObject(enumType, newValue);
					}
					else if (value != null && Convert.ToInt64(value) != newValue)
					{
						// The same boxed value is returned when the bits are unchanged, so the
						// grid records no change.
						return Enum.ToObject(enumType, newValue);
					}
				}
			}
			// otherwise just return the value
			return value;
		}

		/// <summary>
		/// Called when the handle of the checked list box is created
		/// </summary>
		private void OnListBoxHandleCreated(object sender, EventArgs e)
		{
			// This waits until the handle exists, because PreferredHeight depends on the measured
			// item heights.
			System.Windows.Forms.ListBox lb = (System.Windows.Forms.ListBox)sender;
			if (lb.PreferredHeight < lb.Height)
				lb.Height = lb.PreferredHeight;
		}

		private void DisposeListBox( System.Windows.Forms.CheckedListBox list )
		{
			if ( null == list )
				return;

			// The handler is removed before Dispose, so no ItemCheck event reaches this editor
			// while the list is torn down.
			list.ItemCheck -= new ItemCheckEventHandler(this.OnItemChecked);
			list.Dispose();
		}

		/// <summary>
		/// This returns null when no enum type can be found from either the descriptor or the
		/// value.
		/// </summary>
		private static Type GetEnumType(object value, ITypeDescriptorContext context)
		{
			// use the type of the property descriptor when there is one,
			// otherwise the type of the value
			Type propType = context != null && context.PropertyDescriptor != null ? context.PropertyDescriptor.PropertyType : null;

			if (propType == null && value == null)
				return null;

			// The descriptor's type is used first. The value's type is used only when there is no
			// descriptor.
			Type valueType = propType != null ? propType : value.GetType();

			if (valueType == null || !valueType.IsEnum)
				return null;

			return valueType;
		}
		#endregion Base Class Overrides

		#region Methods

		/// <summary>
		/// Creates a List Box for a given enum value.
		/// </summary>
		/// <param name="value">The current enum value to be used to initialize the editor.</param>
		/// <param name="context">A <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <returns>A checkboxed list box with all the enumeration items.</returns>
		private CheckedListBox CreateListBox(object value, ITypeDescriptorContext context)
		{
			// ulong enums are refused because values above long.MaxValue cannot pass through
			// Convert.ToInt64.
			Type enumType = GetEnumType(value, context);

			// Types that are not enums and enums based on ulong
			// cannot be edited as long values.
			//
			if (enumType == null || Enum.GetUnderlyingType(enumType) == typeof(ulong))
				return null;

			// A null value starts with every bit cleared.
			long downValue = value != null ? Convert.ToInt64(value) : 0;
			// This flag is stored on the editor instance and controls how later clicks and check
			// updates behave.
			this.isFlaggedEnum = IsFlaggedEnum(enumType);

			CheckedListBox list = new CheckedListBox();
			
			// add all the bit representations of the enum
			foreach (Enum eVal in Enum.GetValues(enumType))
				list.Items.Add(new EnumValue(eVal));

			// Items are checked from the current value before the ItemCheck handler is attached,
			// so this setup does not trigger it.
			UpdateCheckItemState(list, downValue);
			
			list.CheckOnClick = true;
			// The height of 160 is a maximum. OnListBoxHandleCreated shrinks the list to fit fewer
			// items.
			list.Height = 160;
			
			// set up an event handler to check/unchecked items when checked changed
			list.ItemCheck += new ItemCheckEventHandler(this.OnItemChecked);		
			
			return list;
		}

		/// <summary>
		/// Returns whether or not the type has an attribute defining it as a flags enum.
		/// </summary>
		/// <param name="enumType">The enumeration type.</param>
		/// <returns>True if the type has a <see cref="System.FlagsAttribute"/>.</returns>
		private static bool IsFlaggedEnum(Type enumType)
		{
			// An inherited FlagsAttribute counts, and the first one found decides the result.
			object[] attr = enumType.GetCustomAttributes(typeof(System.FlagsAttribute), true);

			if (attr == null || attr.Length == 0)
				return false;

			System.FlagsAttribute flagAttr = attr[0] as System.FlagsAttribute;

			if (flagAttr == null)
				return false;

			return true;
		}

		/// <summary>
		/// Checks or Unchecks items, based on what ot their new state is.
		/// </summary>
		/// <param name="sender">The object that sent the event.</param>
		/// <param name="e">Arguments used for checking the new state of an item.</param>
		private void OnItemChecked(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			CheckedListBox lb = sender as CheckedListBox;
                        // The handler removes itself first, so the SetItemChecked calls below do
                        // not re-enter it.
                        lb.ItemCheck -= new ItemCheckEventHandler(this.OnItemChecked);

                        EnumValue flagVal = lb.Items[e.Index] as EnumValue;
                        // The bits of the clicked item decide what is checked or cleared. For
                        // example, a value of 6 affects the items with values 2, 4 and 6.
                        long bitsToCheck = Convert.ToInt64(flagVal.Value);

                        // The enum type passed here comes from the boxed value itself.
                        this.UpdateCheckBoxes(flagVal.Value.GetType(), lb, bitsToCheck, e.NewValue == CheckState.Checked);

			// Rather than disallowing checks based on what bits are set and
			// what the enum is, just update the state based on whether any of the
			// values varies from any of the bits the newly checked item represents.
			//
			if ( (bitsToCheck & GetBitValue(lb, true)) != bitsToCheck)
                            e.NewValue = CheckState.Unchecked;
                        else
                            e.NewValue = CheckState.Checked;

                        // The handler is attached again after the item state has been recomputed.
                        lb.ItemCheck += new ItemCheckEventHandler(this.OnItemChecked);
		}

		/// <summary>
		/// Updates a list of checkboxes based on the contents, enum type, and if the bits state is being added or removed.
		/// </summary>
		/// <param name="enumType">The type of enumeration.</param>
		/// <param name="list">The CheckedListBox.</param>
		/// <param name="bitsToCheck">The bits to check in the list of enumerations.</param>
		/// <param name="add">Whether the bit state is being added or removed.</param>
		protected virtual void UpdateCheckBoxes(Type enumType, CheckedListBox list, long bitsToCheck, bool add)
		{
			// if the enum isnt a flagged enum, we can just check off the items as they are clicked
			// but we still need to maintain an unselected state when there are no selections

			// iterate thru the items
			for (int i = 0; i < list.Items.Count; i++) 
			{
				// get the value and the bit representation of the checked item
				EnumValue	flagVal = list.Items[i] as EnumValue;
				// Every item must be an EnumValue, or the cast leaves a null and this line throws.
				long bitVal = Convert.ToInt64(flagVal.Value);

				if (bitsToCheck == 0)
				{
					// Clicking the zero item checks only that item. Unchecking it clears every
					// item.
					list.SetItemChecked(i, add && bitVal == 0);
				}
					// Check the item unconditionally if isFlaggedEnum is false.
					//
				else if ( !isFlaggedEnum )
				{
					// Without FlagsAttribute the values are mutually exclusive, so only the item
					// with the matching value stays checked.
					list.SetItemChecked( i, bitVal == bitsToCheck );
				}
				else
				{
					// see if the bits to be checked are in the item
					if (bitVal != 0 && (bitVal & bitsToCheck) == bitVal)
					{
						// This covers items whose bits all lie within the clicked value. For
						// example, clicking 6 also checks or clears 2 and 4.
						list.SetItemChecked(i, add);
					}
						// When removing, also uncheck any item that shares
						// bits with the removed value.
						//
					else if (!add && (bitVal & bitsToCheck) != 0)
					{
						// Clearing a value also clears combined items that overlap it. For
						// example, clearing 2 clears 6 as well.
						list.SetItemChecked(i, false);
					}
				}
			}

			// Synchronize the check state of the items with the resulting value.
			//
			this.UpdateCheckItemState(list, GetBitValue(list, true));
		}

		/// <summary>
		/// Returns the bit value checked in the list of enumerations.
		/// </summary>
		/// <param name="list">The checked list box containing the enumerations.</param>
		/// <param name="checkedOnly">Whether to only check the bit representation of checked items. If false, then it will check all the bits of all the items.</param>
		/// <returns>The bit representation that has been checked in the list of enumerations.</returns>
		private static long GetBitValue(CheckedListBox list, bool checkedOnly)
		{
			// The result is the OR of the chosen items, so overlapping items do not count their
			// shared bits twice. For example, items 2 and 6 give 6.
			long	result = 0;

			System.Collections.IList boundItems = checkedOnly ? 
				list.CheckedItems : list.Items;

			for (int i = 0; i < boundItems.Count; i++)
			{
				EnumValue	flagVal = boundItems[i] as EnumValue;
				result |= Convert.ToInt64(flagVal.Value);
			}

			// and return it
			return result;
		}

		// Sets the check state of each item so that it matches
		// the specified value.
		//
		private void UpdateCheckItemState(CheckedListBox list, long bitValue)
		{
			// iterate thru the items
			for (int i = 0; i < list.Items.Count; i++) 
			{
				// get the curresponding value
				EnumValue flagVal = list.Items[i] as EnumValue;
				long itemValue = Convert.ToInt64(flagVal.Value);

				// The zero item is checked exactly when no bits are set.
				if (itemValue == 0)
				{
					list.SetItemChecked(i, bitValue == 0);
					continue;
				}

				if (!this.isFlaggedEnum)
				{
					// Without FlagsAttribute, only exact equality checks an item.
					list.SetItemChecked(i, bitValue == itemValue);
					continue;
				}

				// see if the bits to be checked are in the item
				list.SetItemChecked(i, bitValue != 0 && (itemValue & bitValue) == itemValue);
			}
		}


		#endregion Methods

		#region EnumValue

		private class EnumValue
		{
			#region Private Members
			private object value = null;
			#endregion Private Members

			#region Constructor
			internal EnumValue(object value)
			{
				this.value = value;
			} 
			#endregion Constructor	

			#region Properties

			/// <summary>
			/// Returns the underlying data value.
			/// </summary>
			public object Value
			{
				get { return value; } 
			}
			#endregion Properties
	
			#region Base Class Overrrides

			/// <summary>
			/// Returns the string representation of the enumeration value.
			/// </summary>
			/// <returns>The string representation of the enumeration value.</returns>
			public override string ToString() 
			{ 
				// The display text is the enum's own ToString, so the list shows member names.
				return this.value.ToString(); 
			} 
			#endregion Base Class Overrrides
		}

		#endregion // EnumValue
	}
}
