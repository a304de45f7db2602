using System;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A fixed number of slots, one per property id, holding the resolved value of a styled
	/// property until the cache is cleared (when the style or the property changes).
	/// </summary>
	public class StylePropertyCache
	{
		/// <summary>The property ids of the editors' caches that callers name here.</summary>
		internal static class Property
		{
			/// <summary>The overflow indicator image of EditorWithText (its cache's only property).</summary>
			internal const int Editor_OverflowIndicatorImage = 0;
		}

		private object[] values;
		private bool[] isCached;

		/// <summary>Creates a cache of the given number of slots.</summary>
		public StylePropertyCache(int propertiesCacheCount)
		{
			if (propertiesCacheCount < 0)
				propertiesCacheCount = 0;

			this.values = new object[propertiesCacheCount];
			this.isCached = new bool[propertiesCacheCount];
		}

		/// <summary>The number of slots.</summary>
		public int PropertiesCacheCount
		{
			get { return this.values.Length; }
		}

		/// <summary>Returns the cached value of the property; false when none is cached (or the id has no slot).</summary>
		public bool GetCachedProperty(int propertyIndex, out object value)
		{
			if (propertyIndex >= 0 && propertyIndex < this.values.Length && this.isCached[propertyIndex])
			{
				value = this.values[propertyIndex];
				return true;
			}

			value = null;
			return false;
		}

		/// <summary>Caches the value of the property (nothing happens for an id without a slot).</summary>
		public void CachePropertyValue(int propertyIndex, object value)
		{
			if (propertyIndex >= 0 && propertyIndex < this.values.Length)
			{
				this.values[propertyIndex] = value;
				this.isCached[propertyIndex] = true;
			}
		}

		/// <summary>Forgets every cached value.</summary>
		public void ClearCachedPropertyValues()
		{
			Array.Clear(this.values, 0, this.values.Length);
			Array.Clear(this.isCached, 0, this.isCached.Length);
		}

		/// <summary>True when the value equals one of the default values.</summary>
		public static bool IsValueDefault(object[] defaultValues, object value)
		{
			if (null == defaultValues)
				return false;

			for (int i = 0; i < defaultValues.Length; i++)
			{
				if (StyleUtilities.Equals(defaultValues[i], value))
					return true;
			}

			return false;
		}
	}
}
