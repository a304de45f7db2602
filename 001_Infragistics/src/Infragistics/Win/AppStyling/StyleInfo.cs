using System;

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
