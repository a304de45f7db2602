/*
 * Decides whether a value appears in a list, taken either from a plain IList or from a ValueList's
 * items; the List property switches between these two sources, and a set through the property
 * leaves at most one of them held. ListItemMatchMode chooses whether Matches compares display text
 * or data values, and a change to either property raises PropertyChanged. The condition
 * round-trips through runtime serialization as named entries. Its nested type converter describes
 * it for designer code generation by picking the constructor that matches the source it holds.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Design;
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;

namespace Infragistics.Win
{
	[Serializable]
	[TypeConverter(typeof(ContainedInListCondition.ContainedInListConditionTypeConverter))]
	[LocalizedDescription("LD_ContainedInListCondition_ClassDescription")]
	public class ContainedInListCondition : ICondition, ICloneable, ISerializable
	{
		private const ListItemMatchMode defaultListItemMatchMode = ListItemMatchMode.DisplayText;

		private IList list;

		private Win.ListItemMatchMode listItemMatchMode;

		private ValueList valueList;

		[LocalizedDescription("LD_ContainedInListCondition_P_List")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(ValueListTypeConverter))]
		[Editor("Infragistics.Win.Design.ValueListItemsUITypeEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public IList List
		{
			// Returns the ValueList's items when a ValueList is held, otherwise the plain list,
			// which may be null.
			get
			{
				if (this.valueList == null)
				{
					return this.list;
				}
				IList valueListItems = this.valueList.ValueListItems;
				return valueListItems;
			}
			set
			{
				// A ValueListItemsCollection is unwrapped to its owning ValueList, so the
				// condition follows that ValueList rather than the collection object. Any other
				// value, null included, drops the ValueList and becomes the plain list.
				// PropertyChanged fires only when the held source changes, so assigning the same
				// plain list twice raises it once.
				bool flag = false;
				if (value is ValueListItemsCollection)
				{
					ValueListItemsCollection valueListItemsCollection = value as ValueListItemsCollection;
					ValueList valueList = valueListItemsCollection.ValueList;
					flag = this.valueList != valueList;
					this.valueList = valueList;
					this.list = null;
				}
				else if (this.list != value || this.valueList != null)
				{
					flag = true;
					this.list = value;
					this.valueList = null;
				}
				if (flag)
				{
					this.FirePropertyChanged();
				}
			}
		}

		[LocalizedDescription("LD_ContainedInListItemMatchModeCondition_P_ListItemMatchMode")]
		[LocalizedCategory("LC_Behavior")]
		public Win.ListItemMatchMode ListItemMatchMode
		{
			get
			{
				return this.listItemMatchMode;
			}
			set
			{
				if (this.listItemMatchMode != value)
				{
					this.listItemMatchMode = value;
					this.FirePropertyChanged();
				}
			}
		}

		public ContainedInListCondition()
		{
		}

		public ContainedInListCondition(IList list, Win.ListItemMatchMode listItemMatchMode)
		{
			this.list = list;
			this.listItemMatchMode = listItemMatchMode;
		}

		public ContainedInListCondition(ValueList valueList, Win.ListItemMatchMode listItemMatchMode)
		{
			this.valueList = valueList;
			this.listItemMatchMode = listItemMatchMode;
		}

		/// <summary>
		/// Entries are read by name in whatever order they arrive, and unknown names are ignored;
		/// each read falls back to the field's current value.
		/// </summary>
		protected ContainedInListCondition(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry current = enumerator.Current;
				string name = current.Name;
				if (name == "List")
				{
					this.list = (IList)Utils.DeserializeProperty(current, typeof(IList), this.list);
				}
				else if (name == "ValueList")
				{
					this.valueList = (ValueList)Utils.DeserializeProperty(current, typeof(ValueList), this.valueList);
				}
				else if (name == "ListItemMatchMode")
				{
					this.listItemMatchMode = (Infragistics.Win.ListItemMatchMode)Utils.DeserializeProperty(current, typeof(Infragistics.Win.ListItemMatchMode), this.listItemMatchMode);
				}
			}
		}

		protected bool ShouldSerializeList()
		{
			return this.List != null;
		}

		protected bool ShouldSerializeListItemMatchMode()
		{
			return this.ListItemMatchMode != 0;
		}

		protected void FirePropertyChanged()
		{
		    var hnd = this.PropertyChanged;
		    if (hnd != null)
		        hnd(this, EventArgs.Empty);
		}

		public event EventHandler PropertyChanged;

		object ICloneable.Clone()
		{
			return this.Clone();
		}

		/// <summary>
		/// A clone keeps the same source: a ValueList source is passed to the ValueList
		/// constructor, and a plain list to the plain-list constructor.
		/// </summary>
		public ContainedInListCondition Clone()
		{
			// The list or ValueList reference is handed straight to a constructor that stores it,
			// so the clone shares the same source object as this instance.
			ContainedInListCondition containedInListCondition = (this.valueList != null ? new ContainedInListCondition(this.valueList, this.ListItemMatchMode) : new ContainedInListCondition(this.list, this.ListItemMatchMode));
			return containedInListCondition;
		}

		bool ICondition.Matches(object value, IConditionContextProvider contextProvider)
		{
			return this.Matches(value);
		}

		public bool Matches(object value)
		{
			// A null value throws, but a condition with neither source simply matches nothing.
			if (value == null)
			{
				throw new ArgumentNullException("value");
			}
			if (this.valueList == null && this.list == null)
			{
				return false;
			}
			// A ValueListItem supplies its DataValue and DisplayString; any other value serves as
			// its own data value, and its ToString gives the text.
			ValueListItem dataValue = value as ValueListItem;
			object obj;
			if (dataValue == null)
			{
				obj = value;
			}
			else
			{
				obj = dataValue.DataValue;
			}
			object obj1 = obj;
			string displayString;
			if (dataValue == null)
			{
				displayString = value.ToString();
			}
			else
			{
				displayString = dataValue.DisplayString;
			}
			string str = displayString;
			bool flag = this.listItemMatchMode == Infragistics.Win.ListItemMatchMode.DisplayText;
			bool flag1 = false;
			// With a ValueList source, that ValueList does the lookup: by text through GetValue in
			// DisplayText mode, otherwise by data value through GetText. Only the index written
			// back is used, and a non-negative index counts as a match.
			if (this.valueList != null)
			{
				// The ValueList's display style is switched for the lookup, one style per match
				// mode. The finally block puts the old style back, so the ValueList is left as it
				// was even if the lookup throws.
				ValueListDisplayStyle displayStyle = this.valueList.DisplayStyle;
				try
				{
					ValueList valueList = this.valueList;
					int num = (flag ? 3 : 1);
					valueList.SetDisplayStyle((ValueListDisplayStyle)num);
					IValueList lHS = this.valueList;
					int num1 = -1;
					object obj2 = (flag ? lHS.GetValue(str, ref num1) : lHS.GetText(obj1, ref num1));
					flag1 = num1 >= 0;
				}
				finally
				{
					this.valueList.SetDisplayStyle(displayStyle);
				}
				return flag1;
			}
			if (this.list != null)
			{
				// Data-value mode relies on the list's own Contains; a null data value, such as a
				// ValueListItem with a null DataValue, never matches.
				if (!flag)
				{
					bool flag2 = false;
					if (obj1 != null)
					{
						flag2 = this.list.Contains(obj1);
					}
					flag1 = flag2;
				}
				else
				{
					// Display-text mode scans the list in order and skips null items. It compares
					// ToString text case-insensitively under the invariant culture and stops at
					// the first hit; for example, "apple" matches an item "Apple".
					int num2 = 0;
					int count = this.list.Count;
					while (num2 < count)
					{
						object item = this.list[num2];
						if (item != null)
						{
							flag1 = string.Equals(str, item.ToString(), StringComparison.InvariantCultureIgnoreCase);
							if (flag1)
							{
								break;
							}
						}
						num2++;
					}
				}
			}
			return flag1;
		}

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-null sources are written, under the names the deserializing constructor
			// reads; the match mode is written only when it is nonzero.
			if (this.list != null)
			{
				Utils.SerializeObjectProperty(info, "List", this.list);
			}
			if (this.valueList != null)
			{
				Utils.SerializeObjectProperty(info, "ValueList", this.valueList);
			}
			if (this.ShouldSerializeListItemMatchMode())
			{
				Utils.SerializeObjectProperty(info, "ListItemMatchMode", this.ListItemMatchMode);
			}
		}

		public class ContainedInListConditionTypeConverter : TypeConverter
		{
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
				{
					throw new ArgumentNullException("destinationType");
				}
				// A List that is a ValueListItemsCollection with an owning ValueList is described
				// through the ValueList constructor. Otherwise, or if that constructor cannot be
				// found, the IList constructor is used. The true argument marks the descriptor as
				// complete.
				if (destinationType == typeof(InstanceDescriptor) && value is ContainedInListCondition)
				{
					ContainedInListCondition containedInListCondition = value as ContainedInListCondition;
					ValueListItemsCollection list = containedInListCondition.List as ValueListItemsCollection;
					ValueList valueList = (list == null ? null : list.ValueList);
					if (valueList != null)
					{
						ConstructorInfo constructor = typeof(ContainedInListCondition).GetConstructor(new Type[] { typeof(ValueList), typeof(Infragistics.Win.ListItemMatchMode) });
						if (constructor != null)
						{
							return new InstanceDescriptor(constructor, new object[] { valueList, containedInListCondition.ListItemMatchMode }, true);
						}
					}
					ConstructorInfo constructorInfo = typeof(ContainedInListCondition).GetConstructor(new Type[] { typeof(IList), typeof(Infragistics.Win.ListItemMatchMode) });
					if (constructorInfo != null)
					{
						return new InstanceDescriptor(constructorInfo, new object[] { containedInListCondition.List, containedInListCondition.ListItemMatchMode }, true);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
