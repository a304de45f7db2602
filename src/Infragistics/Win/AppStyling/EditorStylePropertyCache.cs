using System;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// The resolved values of an editor's styled properties. The editor's shared object in the
	/// style set gives a value by property name; the owner's component role decides (through its
	/// resolution order) whether it or the editor's own setting wins. The values are cached per
	/// component role until its style changes or the editor clears the cache.
	/// </summary>
	internal class EditorStylePropertyCache
	{
		private static readonly object NoComponentRole = new object();

		private EmbeddableEditorBase editor;
		private string[] propertyNames;
		private Dictionary<object, Entry> entries;

		private class Entry
		{
			internal int StyleVersion;
			internal StylePropertyCache Cache;
		}

		internal EditorStylePropertyCache(EmbeddableEditorBase editor, string[] propertyNames)
		{
			this.editor = editor;
			this.propertyNames = propertyNames ?? new string[0];
		}

		/// <summary>Returns the cached value of the property for the owner; false when there is none yet.</summary>
		internal bool GetCachedProperty(EmbeddableEditorOwnerBase owner, object ownerContext, int propertyIndex, out object value)
		{
			Entry entry = this.GetEntry(StyleUtilities.GetComponentRole(owner, ownerContext), false);

			if (null != entry)
				return entry.Cache.GetCachedProperty(propertyIndex, out value);

			value = null;
			return false;
		}

		/// <summary>
		/// Resolves the property for the owner from the style's value, the editor's value and the
		/// defaults, caches it and returns it.
		/// </summary>
		internal object CachePropertyValue(EmbeddableEditorOwnerBase owner, object ownerContext, int propertyIndex,
			object controlValue, object defaultValue, object defaultResolvedValue)
		{
			ComponentRole componentRole = StyleUtilities.GetComponentRole(owner, ownerContext);
			// The editor's shared object is the name the editor gives itself (EditorWithText,
			// DateTimeEditor, ...).
			string sharedObjectName = null != this.editor ? this.editor.EditorSharedObjectName : null;
			object styleValue = null;

			if (null != componentRole && null != sharedObjectName && propertyIndex >= 0 && propertyIndex < this.propertyNames.Length)
				styleValue = componentRole.GetProperty(sharedObjectName, this.propertyNames[propertyIndex]);

			object value = StyleUtilities.CalculateResolvedValue(componentRole, styleValue, controlValue, defaultValue, defaultResolvedValue);

			this.GetEntry(componentRole, true).Cache.CachePropertyValue(propertyIndex, value);

			return value;
		}

		/// <summary>Forgets every cached value.</summary>
		internal void ClearCachedPropertyValues()
		{
			lock (this)
			{
				this.entries = null;
			}
		}

		private Entry GetEntry(ComponentRole componentRole, bool create)
		{
			object key = (object)componentRole ?? NoComponentRole;
			int styleVersion = null != componentRole && null != componentRole.StyleManager ? componentRole.StyleManager.StyleVersion : 0;

			lock (this)
			{
				Entry entry = null;

				if (null != this.entries && this.entries.TryGetValue(key, out entry) && entry.StyleVersion != styleVersion)
				{
					this.entries.Remove(key);
					entry = null;
				}

				if (null == entry && create)
				{
					entry = new Entry();
					entry.StyleVersion = styleVersion;
					entry.Cache = new StylePropertyCache(this.propertyNames.Length);

					if (null == this.entries)
						this.entries = new Dictionary<object, Entry>();

					this.entries.Add(key, entry);
				}

				return entry;
			}
		}
	}
}
