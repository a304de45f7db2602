/*
 * Matches values that lie in an inclusive range from MinimumValue to MaximumValue, optionally
 * passing the value and both bounds through a conversion to DataType first. The setters and the
 * constructor check the bounds against each other when both are set and share a runtime type, and
 * each property change raises PropertyChanged. All comparisons go through
 * OperatorCondition.EvaluateMatchHelper. The condition round-trips through runtime serialization
 * as named entries, and its nested type converter describes it through the three-argument
 * constructor for designer code generation.
 */
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using System;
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
	[TypeConverter(typeof(RangeCondition.RangeConditionTypeConverter))]
	[LocalizedDescription("LD_RangeCondition_ClassDescription")]
	public class RangeCondition : ICondition, ICloneable, ISerializable
	{
		private Type dataType;

		private object minimumValue;

		private object maximumValue;

		[LocalizedDescription("LD_RangeCondition_P_MinimumValue")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(PrimitiveTypeConverter))]
		[Editor(typeof(PrimitiveTypeUITypeEditor), typeof(UITypeEditor))]
		public object MinimumValue
		{
			get
			{
				return this.minimumValue;
			}
			set
			{
				// Values are compared by reference, so assigning a freshly boxed equal value, such
				// as another boxed 5, still passes and raises PropertyChanged. The order check
				// runs only when both bounds are non-null and of the same runtime type; for
				// example, an int minimum of 5 against a decimal maximum of 3 is accepted.
				if (this.minimumValue != value)
				{
					if (this.maximumValue != null && value != null && this.maximumValue.GetType() == value.GetType() && OperatorCondition.EvaluateMatchHelper(ConditionOperator.GreaterThan, value, this.maximumValue, false))
					{
						throw new Exception(SR.GetString("RangeCondition_Exception_MinGreaterThanMax"));
					}
					this.minimumValue = value;
					this.FirePropertyChanged();
				}
			}
		}

		[LocalizedDescription("LD_RangeCondition_P_MaximumValue")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter(typeof(PrimitiveTypeConverter))]
		[Editor(typeof(PrimitiveTypeUITypeEditor), typeof(UITypeEditor))]
		public object MaximumValue
		{
			get
			{
				return this.maximumValue;
			}
			set
			{
				if (this.maximumValue != value)
				{
					// Mirrors the MinimumValue check: a new maximum below a current minimum of the
					// same runtime type throws, for example a maximum of 2 against a minimum of 5.
					if (this.minimumValue != null && value != null && this.minimumValue.GetType() == value.GetType() && OperatorCondition.EvaluateMatchHelper(ConditionOperator.LessThan, value, this.minimumValue, false))
					{
						throw new Exception(SR.GetString("RangeCondition_Exception_MaxLessThanMin"));
					}
					this.maximumValue = value;
					this.FirePropertyChanged();
				}
			}
		}

		[LocalizedDescription("LD_RangeCondition_P_DataType")]
		[LocalizedCategory("LC_Behavior")]
		[Editor(typeof(Infragistics.Win.Design.DataTypeUITypeEditor), typeof(UITypeEditor))]
		public Type DataType
		{
			get
			{
				return this.dataType;
			}
			set
			{
				if (this.dataType != value)
				{
					this.dataType = value;
					this.FirePropertyChanged();
				}
			}
		}

		public RangeCondition()
		{
		}

		public RangeCondition(object minimumValue, object maximumValue) : this(minimumValue, maximumValue, null)
		{
		}

		public RangeCondition(object minimumValue, object maximumValue, Type dataType)
		{
			// A null bound, or bounds of different runtime types, skip validation. Equal bounds
			// pass both checks and give a range of a single value.
			if (minimumValue != null && maximumValue != null && minimumValue.GetType() == maximumValue.GetType())
			{
				if (OperatorCondition.EvaluateMatchHelper(ConditionOperator.GreaterThan, minimumValue, maximumValue, false))
				{
					throw new Exception(SR.GetString("RangeCondition_Exception_MinGreaterThanMax"));
				}
				if (OperatorCondition.EvaluateMatchHelper(ConditionOperator.LessThan, maximumValue, minimumValue, false))
				{
					throw new Exception(SR.GetString("RangeCondition_Exception_MaxLessThanMin"));
				}
			}
			this.minimumValue = minimumValue;
			this.maximumValue = maximumValue;
			this.dataType = dataType;
		}

		/// <summary>
		/// Entries are read by name in any order; unknown names are ignored, and absent entries
		/// leave their field null.
		/// </summary>
		protected RangeCondition(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while (enumerator.MoveNext())
			{
				SerializationEntry current = enumerator.Current;
				string name = current.Name;
				if (name == "MinimumValue")
				{
					this.minimumValue = Utils.DeserializeObjectProperty(current);
				}
				else if (name == "MaximumValue")
				{
					this.maximumValue = Utils.DeserializeObjectProperty(current);
				}
				else if (name == "DataType")
				{
					this.dataType = (Type)Utils.DeserializeObjectProperty(current);
				}
			}
		}

		protected bool ShouldSerializeMinimumValue()
		{
			return this.MinimumValue != null;
		}

		protected bool ShouldSerializeMaximumValue()
		{
			return this.MaximumValue != null;
		}

		protected bool ShouldSerializeDataType()
		{
			return this.DataType != null;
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

		public RangeCondition Clone()
		{
			object obj;
			// Bounds that implement ICloneable are cloned and other bounds are shared; the copy
			// goes through the validating constructor.
			if (!(this.MinimumValue is ICloneable))
			{
				obj = this.MinimumValue;
			}
			else
			{
				obj = ((ICloneable)this.MinimumValue).Clone();
			}
			object obj1;
			if (!(this.MaximumValue is ICloneable))
			{
				obj1 = this.MaximumValue;
			}
			else
			{
				obj1 = ((ICloneable)this.MaximumValue).Clone();
			}
			RangeCondition rangeCondition = new RangeCondition(obj, obj1, this.DataType);
			return rangeCondition;
		}

		bool ICondition.Matches(object value, IConditionContextProvider contextProvider)
		{
			return this.Matches(value);
		}

		public bool Matches(object value)
		{
			// When DataType is set, the value and both bounds are each passed through
			// ValueConstraint.ValueToDataValue for that type; when it is not set, they are
			// compared as stored.
			Type type = this.DataType;
			object obj;
			if (!(type != null))
			{
				obj = value;
			}
			else
			{
				obj = ValueConstraint.ValueToDataValue(value, type, null, null);
			}
			object obj1 = obj;
			object obj2;
			if (!(type != null))
			{
				obj2 = this.minimumValue;
			}
			else
			{
				obj2 = ValueConstraint.ValueToDataValue(this.minimumValue, type, null, null);
			}
			object obj3 = obj2;
			object obj4;
			if (!(type != null))
			{
				obj4 = this.maximumValue;
			}
			else
			{
				obj4 = ValueConstraint.ValueToDataValue(this.maximumValue, type, null, null);
			}
			object obj5 = obj4;
			// A missing bound, or one that converts to null, makes the range match nothing.
			if (obj3 == null || obj5 == null)
			{
				return false;
			}
			// Both ends are inclusive, and the upper check runs only if the lower one passes; with
			// bounds 1 and 10, a value of 10 matches and 11 does not.
			bool lhs = OperatorCondition.EvaluateMatchHelper(ConditionOperator.GreaterThanOrEqualTo, obj1, obj3, false);
			bool flag = lhs;
			if (lhs)
			{
				flag = OperatorCondition.EvaluateMatchHelper(ConditionOperator.LessThanOrEqualTo, obj1, obj5, false);
			}
			return flag;
		}

		[SecurityPermission(SecurityAction.Demand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-null properties are written, under the names the deserializing constructor
			// reads.
			if (this.ShouldSerializeMinimumValue())
			{
				Utils.SerializeObjectProperty(info, "MinimumValue", this.MinimumValue);
			}
			if (this.ShouldSerializeMaximumValue())
			{
				Utils.SerializeObjectProperty(info, "MaximumValue", this.MaximumValue);
			}
			if (this.ShouldSerializeDataType())
			{
				Utils.SerializeProperty(info, "DataType", this.DataType);
			}
		}

		public class RangeConditionTypeConverter : TypeConverter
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
				// The three-argument constructor is always used, and a null DataType is passed
				// through as it is; true marks the descriptor as complete.
				if (destinationType == typeof(InstanceDescriptor) && value is RangeCondition)
				{
					RangeCondition rangeCondition = value as RangeCondition;
					ConstructorInfo constructor = typeof(RangeCondition).GetConstructor(new Type[] { typeof(object), typeof(object), typeof(Type) });
					if (constructor != null)
					{
						return new InstanceDescriptor(constructor, new object[] { rangeCondition.MinimumValue, rangeCondition.MaximumValue, rangeCondition.DataType }, true);
					}
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
	}
}
