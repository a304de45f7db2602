using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win
{
	/// <summary>
	/// The wrapper exposes only the property kinds asked for, and wraps nested preset-capable
	/// values with the same filters.
	/// </summary>
	public class PresetObjectWrapper : CustomTypeDescriptorAdapter
	{
		/// <summary>
		/// An object that wraps an object that implements ISupportPresets for use as the SelectedObject property of a <see cref="PropertyGrid">PropertyGrid</see>.
		/// </summary>
		/// <param name="objectToWrap">The object to wrap.</param>
		/// <param name="includeLookProperties">True to include properties that pertain to the object's appearance.</param>
		/// <param name="includeBehaviorProperties">True to include properties that pertain to the object's behavior.</param>
		/// <param name="includeOtherProperties">True to include properties that do not pertain to either the object's appearance or behavior.</param>
		public PresetObjectWrapper(ISupportPresets objectToWrap, bool includeLookProperties, bool includeBehaviorProperties, bool includeOtherProperties) : base(objectToWrap)
		{
			this.objectToWrap = objectToWrap;
			this.includeBehaviorProperties = includeBehaviorProperties;
			this.includeLookProperties = includeLookProperties;
			this.includeOtherProperties = includeOtherProperties;
			// Discards cached descriptors so the filtered property list is built fresh for the
			// wrapped object.
			TypeDescriptor.Refresh(this.objectToWrap);
		}

		private object objectToWrap;

		/// <summary>
		/// Returns the object that was wrapped in the constructor.
		/// </summary>
		public object UnderlyingObject
		{
			get
			{ return this.objectToWrap; }
		}

		private bool includeLookProperties = true;

		private bool includeBehaviorProperties = true;

		private bool includeOtherProperties = true;
		
		/// <summary>
		/// A null or empty list matches nothing; names are compared by exact, case-sensitive
		/// equality.
		/// </summary>
		private static bool IsInList(string value, string[] list)
		{
			if (list == null || list.Length == 0)
				return false;
			foreach (string s in list)
				if (value == s)
					return true;
			return false;
		}

		/// <summary>
		/// Returns a string that represents the value of the <see cref="UnderlyingObject"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the value of the <see cref="UnderlyingObject"/>.</returns>
		public override string ToString()
		{
			// A null underlying object gives an empty string instead of throwing.
			if ( null != this.UnderlyingObject )
				return this.UnderlyingObject.ToString();
			else
			{
				return String.Empty;
			}
		}

		#region property descriptor filtering logic

		/// <summary>
		/// Returns true if the property descriptor should be included in the list of properties exposed by this object.
		/// </summary>
		/// <param name="propertyDescriptor"></param>
		/// <param name="attributes"></param>
		/// <returns></returns>
		protected override bool ShouldIncludeProperty(PropertyDescriptor propertyDescriptor, Attribute[] attributes)
		{
			// get the list of presettable properties for the appearance object
			string[] appearanceProps = ((ISupportPresets) this.objectToWrap).GetPresetProperties(PresetType.Appearance);

			// get the list of presettable properties for the behavior object
			string[] behaviorProps = ((ISupportPresets) this.objectToWrap).GetPresetProperties(PresetType.Behavior);

			// set appearaceBool to true if the property descriptor's name is in the list
			// of presettable properties for the appearance object
			bool appearaceBool = PresetObjectWrapper.IsInList(propertyDescriptor.Name, appearanceProps);
			
			// set behaviorBool to true if the property descriptor's name is in the list
			// of presettable properties for the behavior object
			bool behaviorBool = PresetObjectWrapper.IsInList(propertyDescriptor.Name, behaviorProps);
			
			// include the property if it is a requested behavior or appearance property,
			// or if it is neither and other properties are requested
			return ((this.includeBehaviorProperties & behaviorBool || (this.includeLookProperties & appearaceBool)) || (!behaviorBool && (!appearaceBool && this.includeOtherProperties)));
		}
		#endregion // property descriptor filtering logic

		#region Value wrapping logic

		/// <summary>
		/// Called to wrap objects that are being returned via the Value property of a PropertyDescriptor
		/// with a PresetObjectWrapper.
		/// </summary>
		/// <param name="value">The object to wrap.</param>
		/// <returns>If the object implements ISupportPresets, a PresetObjectWrapper is returned.</returns>
		protected override object WrapPropertyValue(object value)
		{
			// Nested values receive the same include flags, so filtering carries down through
			// expanded sub-objects.
			if ( value is ISupportPresets )
				return new PresetObjectWrapper( (ISupportPresets)value, this.includeLookProperties, this.includeBehaviorProperties, this.includeOtherProperties );
			else
				return value;
		}

		#endregion // Value wrapping logic
	}
}
