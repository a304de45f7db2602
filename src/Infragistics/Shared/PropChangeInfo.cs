using System;

namespace Infragistics.Shared
{
	/// <summary>
	/// Describes a property change: the object that changed, the id of the property and the
	/// change of a sub-object that caused it (the trigger), forming a chain down to the original change.
	/// </summary>
	public class PropChangeInfo
	{
		private object source;
		private Enum propId;
		private PropChangeInfo trigger;

		/// <summary>
		/// Creates a PropChangeInfo.
		/// </summary>
		/// <param name="source">The object whose property changed.</param>
		/// <param name="propId">The id of the property that changed.</param>
		/// <param name="trigger">The change of a sub-object that caused this one, or null.</param>
		public PropChangeInfo(object source, Enum propId, PropChangeInfo trigger)
		{
			this.source = source;
			this.propId = propId;
			this.trigger = trigger;
		}

		/// <summary>The object whose property changed.</summary>
		public object Source
		{
			get { return this.source; }
		}

		/// <summary>The id of the property that changed.</summary>
		public Enum PropId
		{
			get { return this.propId; }
		}

		/// <summary>The change that caused this one, or null.</summary>
		public PropChangeInfo Trigger
		{
			get { return this.trigger; }
		}

		/// <summary>
		/// Returns the first change in the chain (this one first) whose property id equals
		/// <paramref name="propId"/>, or null.
		/// </summary>
		public PropChangeInfo FindPropId(Enum propId)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
			{
				if (info.propId != null && info.propId.Equals(propId))
					return info;
			}

			return null;
		}

		/// <summary>
		/// Returns the change in the chain whose source is <paramref name="source"/>; with null,
		/// the original change at the end of the chain.
		/// </summary>
		public PropChangeInfo FindTrigger(object source)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
			{
				if (source == null)
				{
					if (info.trigger == null)
						return info;
				}
				else if (info.source == source)
					return info;
			}

			return null;
		}

		/// <summary>
		/// Returns the first source in the chain that is of type <paramref name="type"/>, or null.
		/// </summary>
		public object FindSource(Type type)
		{
			for (PropChangeInfo info = this; info != null; info = info.trigger)
			{
				if (info.source != null && type.IsInstanceOfType(info.source))
					return info.source;
			}

			return null;
		}
	}
}
