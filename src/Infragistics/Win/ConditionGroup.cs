using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Infragistics.Win
{
	/// <summary>
	/// A condition made of conditions: with And it matches a value all of them match, with Or a
	/// value any of them matches. An empty group matches nothing.
	/// </summary>
	[Serializable()]
	public class ConditionGroup : ICondition, ICloneable, ISerializable, IEnumerable
	{
		private readonly List<ICondition> conditions = new List<ICondition>();
		private LogicalOperator combineOperator = LogicalOperator.And;

		/// <summary>Fired when a condition is added or removed, or the operator changes.</summary>
		public event EventHandler PropertyChanged;

		/// <summary>Creates an empty group that combines with And.</summary>
		public ConditionGroup()
		{
		}

		/// <summary>Creates a group from its serialized operator and conditions.</summary>
		protected ConditionGroup(SerializationInfo info, StreamingContext context)
		{
			SerializationInfoEnumerator entries = info.GetEnumerator();
			while (entries.MoveNext())
			{
				SerializationEntry entry = entries.Current;
				if (entry.Name == "CombineOperator")
					this.combineOperator = (LogicalOperator)Infragistics.Shared.Serialization.Utils.DeserializeProperty(entry, typeof(LogicalOperator), this.combineOperator);
				else if (entry.Name.StartsWith("Condition", StringComparison.Ordinal))
				{
					ICondition condition = Infragistics.Shared.Serialization.Utils.DeserializeObjectProperty(entry) as ICondition;
					if (condition != null)
						this.conditions.Add(condition);
				}
			}
		}

		/// <summary>How the conditions combine.</summary>
		public LogicalOperator CombineOperator
		{
			get { return this.combineOperator; }
			set
			{
				if (value != this.combineOperator)
				{
					this.combineOperator = value;
					this.OnPropertyChanged();
				}
			}
		}

		/// <summary>The number of conditions.</summary>
		public int Count
		{
			get { return this.conditions.Count; }
		}

		/// <summary>The condition at the index.</summary>
		public ICondition this[int index]
		{
			get { return this.conditions[index]; }
		}

		/// <summary>Adds a condition.</summary>
		public void Add(ICondition condition)
		{
			if (condition == null)
				throw new ArgumentNullException("condition");
			this.conditions.Add(condition);
			this.OnPropertyChanged();
		}

		/// <summary>Removes a condition.</summary>
		public void Remove(ICondition condition)
		{
			if (this.conditions.Remove(condition))
				this.OnPropertyChanged();
		}

		/// <summary>Removes every condition.</summary>
		public void Clear()
		{
			if (this.conditions.Count == 0)
				return;
			this.conditions.Clear();
			this.OnPropertyChanged();
		}

		/// <summary>True if the value meets all (And) or any (Or) of the conditions.</summary>
		public bool Matches(object value, IConditionContextProvider contextProvider)
		{
			if (this.conditions.Count == 0)
				return false;
			bool all = this.combineOperator == LogicalOperator.And;
			foreach (ICondition condition in this.conditions)
			{
				bool matches = condition.Matches(value, contextProvider);
				if (all && !matches)
					return false;
				if (!all && matches)
					return true;
			}
			return all;
		}

		/// <summary>The conditions in the order they were added.</summary>
		public IEnumerator GetEnumerator()
		{
			return this.conditions.GetEnumerator();
		}

		/// <summary>A copy of the group with copies of its conditions.</summary>
		public object Clone()
		{
			ConditionGroup clone = new ConditionGroup();
			clone.combineOperator = this.combineOperator;
			foreach (ICondition condition in this.conditions)
			{
				ICondition copy = condition.Clone() as ICondition;
				if (copy != null)
					clone.conditions.Add(copy);
			}
			return clone;
		}

		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.Demand, Flags = System.Security.Permissions.SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.combineOperator != LogicalOperator.And)
				Infragistics.Shared.Serialization.Utils.SerializeProperty(info, "CombineOperator", this.combineOperator);
			for (int i = 0; i < this.conditions.Count; i++)
				Infragistics.Shared.Serialization.Utils.SerializeObjectProperty(info, "Condition" + i, this.conditions[i]);
		}

		private void OnPropertyChanged()
		{
			if (this.PropertyChanged != null)
				this.PropertyChanged(this, EventArgs.Empty);
		}
	}
}
