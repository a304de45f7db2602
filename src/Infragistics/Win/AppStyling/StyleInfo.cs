using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// What a style set gives one role: the states it has appearances for (one <see cref="StateInfo"/>
	/// per set bit of <see cref="StateFlags"/>, in bit order) and the role properties it sets (one
	/// value per set bit of <see cref="PropertyFlags"/>).
	/// </summary>
	internal sealed class StyleInfo
	{
		internal static readonly StyleInfo Empty = new StyleInfo(0, new StateInfo[0], 0, new object[0]);

		private RoleState stateFlags;
		private StateInfo[] states;
		private StyleProperty propertyFlags;
		private object[] propertyValues;

		internal StyleInfo(RoleState stateFlags, StateInfo[] states, StyleProperty propertyFlags, object[] propertyValues)
		{
			this.stateFlags = stateFlags;
			this.states = states;
			this.propertyFlags = propertyFlags;
			this.propertyValues = propertyValues;
		}

		internal RoleState StateFlags { get { return this.stateFlags; } }

		internal StateInfo[] States { get { return this.states; } }

		internal StyleProperty PropertyFlags { get { return this.propertyFlags; } }

		internal object[] PropertyValues { get { return this.propertyValues; } }

		internal bool IsEmpty { get { return this.stateFlags == 0 && this.propertyFlags == 0; } }

		/// <summary>A copy whose states' resource lists can change apart from this one's.</summary>
		internal StyleInfo Clone()
		{
			StateInfo[] states = new StateInfo[this.states.Length];
			for (int i = 0; i < states.Length; i++)
				states[i] = this.states[i].Clone();

			return new StyleInfo(this.stateFlags, states, this.propertyFlags, (object[])this.propertyValues.Clone());
		}

		/// <summary>True when the style sets a role property or a state with values or resources.</summary>
		internal bool ShouldSerialize()
		{
			if (this.propertyFlags != 0)
				return true;

			foreach (StateInfo state in this.states)
			{
				if (state.ShouldSerialize())
					return true;
			}

			return false;
		}

		/// <summary>Sets a role property (a null value clears it).</summary>
		internal void Add(StyleProperty property, object value)
		{
			if (null == value)
			{
				this.Remove(property);
				return;
			}

			int index = StyleUtilities.IndexOfBit((int)property, (int)this.propertyFlags);

			if (((int)this.propertyFlags & (int)property) != 0)
			{
				this.propertyValues[index] = value;
				return;
			}

			List<object> values = new List<object>(this.propertyValues);
			values.Insert(index, value);
			this.propertyValues = values.ToArray();
			this.propertyFlags |= property;
		}

		/// <summary>Clears a role property.</summary>
		internal void Remove(StyleProperty property)
		{
			if (((int)this.propertyFlags & (int)property) == 0)
				return;

			List<object> values = new List<object>(this.propertyValues);
			values.RemoveAt(StyleUtilities.IndexOfBit((int)property, (int)this.propertyFlags));
			this.propertyValues = values.ToArray();
			this.propertyFlags &= ~property;
		}

		/// <summary>
		/// The value of a role property; when the style does not set it, its default value if
		/// <paramref name="returnDefault"/> is true, else null.
		/// </summary>
		internal object GetPropertyValue(StyleProperty property, bool returnDefault)
		{
			object value = this.GetPropertyValue(property);

			if (null == value && returnDefault)
				return StyleUtilities.GetDefaultValue(property);

			return value;
		}

		/// <summary>
		/// Adds an empty appearance for the state (a single state) and returns its index in
		/// <see cref="States"/>; a state already there keeps its appearance.
		/// </summary>
		internal int Add(RoleState state)
		{
			int index = StyleUtilities.IndexOfBit((long)state, (long)this.stateFlags);

			if (((long)this.stateFlags & (long)state) != 0)
				return index;

			List<StateInfo> states = new List<StateInfo>(this.states);
			states.Insert(index, new StateInfo());
			this.states = states.ToArray();
			this.stateFlags |= state;

			return index;
		}

		/// <summary>Removes the appearance of the state.</summary>
		internal void Remove(RoleState state)
		{
			if (((long)this.stateFlags & (long)state) == 0)
				return;

			List<StateInfo> states = new List<StateInfo>(this.states);
			states.RemoveAt(StyleUtilities.IndexOfBit((long)state, (long)this.stateFlags));
			this.states = states.ToArray();
			this.stateFlags &= ~state;
		}

		/// <summary>The appearance of one state, or null when the style sets none for it.</summary>
		internal StateInfo GetState(RoleState state)
		{
			if (((long)this.stateFlags & (long)state) == 0)
				return null;
			return this.states[StyleUtilities.IndexOfBit((long)state, (long)this.stateFlags)];
		}

		/// <summary>The value of a role property, or null when the style does not set it.</summary>
		internal object GetPropertyValue(StyleProperty property)
		{
			if (((int)this.propertyFlags & (int)property) == 0)
				return null;
			return this.propertyValues[StyleUtilities.IndexOfBit((int)property, (int)this.propertyFlags)];
		}
	}
}
