using System;
using System.Collections.Generic;
using System.Xml;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// A style set of a style library: its name, the style set it is based on, the components it
	/// is the style set of (target components), its own component settings (for every component
	/// it styles), the settings of single components and shared objects, and the style of each
	/// role. Its element:
	/// <code>
	/// &lt;styleSet name="..." basedOn="..." viewStyle="..." resolutionOrder="..." ...&gt;
	///   &lt;targetComponents&gt;&lt;targetComponent name="..."/&gt;&lt;/targetComponents&gt;
	///   &lt;properties&gt;&lt;property name="..." value="..."/&gt;&lt;/properties&gt;
	///   &lt;componentStyles&gt;&lt;componentStyle name="..." ...&gt;...&lt;/componentStyle&gt;&lt;/componentStyles&gt;
	///   &lt;sharedObjects&gt;&lt;sharedObject name="..."&gt;...&lt;/sharedObject&gt;&lt;/sharedObjects&gt;
	///   &lt;styles&gt;
	///     &lt;style role="..." borderStyle="..." buttonStyle="..."&gt;
	///       &lt;states&gt;&lt;state name="Normal" backColor="..." ...&gt;&lt;resource name="..."/&gt;&lt;/state&gt;&lt;/states&gt;
	///     &lt;/style&gt;
	///   &lt;/styles&gt;
	/// &lt;/styleSet&gt;
	/// </code>
	/// </summary>
	internal class StyleSetInfo : ComponentStyleInfo
	{
		/// <summary>The style set of a manager that has no library (or no style set in it).</summary>
		internal static new readonly StyleSetInfo Empty = new StyleSetInfo(null, null);

		private StyleLibraryInfo owner;
		private string name;
		private string basedOn;
		private StyleUtilities.StyleHashtable<string, StyleInfo> styles;
		private StyleUtilities.StyleHashtable<string, ComponentStyleInfo> componentStyles;
		private StyleUtilities.StyleHashtable<string, SharedObjectStyleInfo> sharedObjects;
		private List<string> targetComponents;

		internal StyleSetInfo(StyleLibraryInfo owner, string name)
		{
			this.owner = owner;
			this.name = name;
		}

		/// <summary>The library the style set belongs to (null for <see cref="Empty"/>).</summary>
		internal StyleLibraryInfo Owner
		{
			get { return this.owner; }
		}

		/// <summary>The name; a new name is checked (and applied to the library's references) by the library.</summary>
		internal string Name
		{
			get { return this.name; }
			set
			{
				if (value == this.name)
					return;

				if (null != this.owner)
					this.owner.ValidateNameChange(this, value);

				this.name = value;
			}
		}

		/// <summary>The name of the style set this one is based on, or null.</summary>
		internal string BasedOn
		{
			get { return this.basedOn; }
			set
			{
				if (string.IsNullOrEmpty(value))
					value = null;

				if (value == this.basedOn)
					return;

				if (null != this.owner && null != value)
					this.owner.ValidateBasedOnChange(this, value);

				this.basedOn = value;
			}
		}

		/// <summary>
		/// True when the style set gives nothing: no role style, component or shared object
		/// setting of its own, and no style set it is based on.
		/// </summary>
		internal new bool IsEmpty
		{
			get
			{
				return base.IsEmpty &&
					null == this.basedOn &&
					(null == this.styles || this.styles.Count == 0) &&
					(null == this.componentStyles || this.componentStyles.Count == 0) &&
					(null == this.sharedObjects || this.sharedObjects.Count == 0);
			}
		}

		/// <summary>The style set this one is based on, or null.</summary>
		internal StyleSetInfo GetBasedOnStyleSet()
		{
			if (null == this.owner || null == this.basedOn)
				return null;

			StyleSetInfo basedOnStyleSet = this.owner.GetStyleSet(this.basedOn);

			return basedOnStyleSet != this ? basedOnStyleSet : null;
		}

		/// <summary>The style the set gives the role, or null.</summary>
		internal StyleInfo GetStyle(string roleName)
		{
			StyleInfo style = null;

			if (null != roleName && null != this.styles)
				this.styles.TryGetValue(roleName, out style);

			return style;
		}

		/// <summary>The settings the set gives the named component, or null.</summary>
		internal ComponentStyleInfo GetComponentStyle(string componentName)
		{
			ComponentStyleInfo componentStyle = null;

			if (null != componentName && null != this.componentStyles)
				this.componentStyles.TryGetValue(componentName, out componentStyle);

			return componentStyle;
		}

		/// <summary>The properties the set gives the named shared object, or null.</summary>
		internal SharedObjectStyleInfo GetSharedObject(string sharedObjectName)
		{
			SharedObjectStyleInfo sharedObject = null;

			if (null != sharedObjectName && null != this.sharedObjects)
				this.sharedObjects.TryGetValue(sharedObjectName, out sharedObject);

			return sharedObject;
		}

		/// <summary>The names of the components this is the style set of, or null.</summary>
		internal string[] GetTargetComponents()
		{
			if (null == this.targetComponents || this.targetComponents.Count == 0)
				return null;

			return this.targetComponents.ToArray();
		}

		#region Editing

		/// <summary>True when the style set gives anything, is based on a set or targets a component.</summary>
		internal override bool ShouldSerialize()
		{
			return !this.IsEmpty || null != this.GetTargetComponents();
		}

		internal int GetStyleCount()
		{
			return null != this.styles ? this.styles.Count : 0;
		}

		/// <summary>The styles by role name (key: role name, value: <see cref="StyleInfo"/>).</summary>
		internal System.Collections.IDictionaryEnumerator GetStyleEnumerator()
		{
			return GetEnumerator(this.styles);
		}

		internal int GetComponentStyleCount()
		{
			return null != this.componentStyles ? this.componentStyles.Count : 0;
		}

		/// <summary>The component settings by component name.</summary>
		internal System.Collections.IDictionaryEnumerator GetComponentStyleEnumerator()
		{
			return GetEnumerator(this.componentStyles);
		}

		internal int GetSharedObjectCount()
		{
			return null != this.sharedObjects ? this.sharedObjects.Count : 0;
		}

		/// <summary>The shared objects' properties by shared object name.</summary>
		internal System.Collections.IDictionaryEnumerator GetSharedObjectEnumerator()
		{
			return GetEnumerator(this.sharedObjects);
		}

		private static System.Collections.IDictionaryEnumerator GetEnumerator<T>(StyleUtilities.StyleHashtable<string, T> table)
		{
			System.Collections.Hashtable copy = new System.Collections.Hashtable();

			if (null != table)
			{
				foreach (KeyValuePair<string, T> pair in table)
					copy.Add(pair.Key, pair.Value);
			}

			return copy.GetEnumerator();
		}

		/// <summary>
		/// The style of the role; a missing one is created when <paramref name="create"/> is true,
		/// and kept in the set when <paramref name="add"/> is true as well.
		/// </summary>
		internal StyleInfo GetStyle(string roleName, bool create, bool add)
		{
			StyleInfo style = this.GetStyle(roleName);

			if (null == style && create)
			{
				style = new StyleInfo(0, new StateInfo[0], 0, new object[0]);

				if (add)
				{
					if (null == this.styles)
						this.styles = StyleUtilities.CreateHashtable<string, StyleInfo>();

					this.styles[roleName] = style;
				}
			}

			return style;
		}

		/// <summary>The component's settings, created (and kept) as for <see cref="GetStyle(string, bool, bool)"/>.</summary>
		internal ComponentStyleInfo GetComponentStyle(string componentName, bool create, bool add)
		{
			ComponentStyleInfo componentStyle = this.GetComponentStyle(componentName);

			if (null == componentStyle && create)
			{
				componentStyle = new ComponentStyleInfo();

				if (add)
				{
					if (null == this.componentStyles)
						this.componentStyles = StyleUtilities.CreateHashtable<string, ComponentStyleInfo>();

					this.componentStyles[componentName] = componentStyle;
				}
			}

			return componentStyle;
		}

		/// <summary>The shared object's properties, created (and kept) as for <see cref="GetStyle(string, bool, bool)"/>.</summary>
		internal SharedObjectStyleInfo GetSharedObject(string sharedObjectName, bool create, bool add)
		{
			SharedObjectStyleInfo sharedObject = this.GetSharedObject(sharedObjectName);

			if (null == sharedObject && create)
			{
				sharedObject = new SharedObjectStyleInfo(sharedObjectName);

				if (add)
				{
					if (null == this.sharedObjects)
						this.sharedObjects = StyleUtilities.CreateHashtable<string, SharedObjectStyleInfo>();

					this.sharedObjects[sharedObjectName] = sharedObject;
				}
			}

			return sharedObject;
		}

		internal void RemoveStyle(string roleName)
		{
			if (null != this.styles && null != roleName)
				this.styles.Remove(roleName);
		}

		internal void RemoveComponentStyle(string componentName)
		{
			if (null != this.componentStyles && null != componentName)
				this.componentStyles.Remove(componentName);
		}

		internal void RemoveSharedObject(string sharedObjectName)
		{
			if (null != this.sharedObjects && null != sharedObjectName)
				this.sharedObjects.Remove(sharedObjectName);
		}

		/// <summary>Makes this the style set of the component (the library refuses a component another set targets).</summary>
		internal void AddTargetComponent(string componentName)
		{
			if (null != this.targetComponents && this.targetComponents.Contains(componentName))
				return;

			if (null != this.owner)
				this.owner.AddTargetComponent(this.name, componentName);

			if (null == this.targetComponents)
				this.targetComponents = new List<string>();

			this.targetComponents.Add(componentName);
		}

		internal void RemoveTargetComponent(string componentName)
		{
			if (null == this.targetComponents || !this.targetComponents.Remove(componentName))
				return;

			if (null != this.owner && this.owner.GetTargetStyleSet(componentName) == this.name)
				this.owner.RemoveTargetComponent(componentName);
		}

		internal void RemoveAllTargetComponents()
		{
			string[] components = this.GetTargetComponents();

			if (null == components)
				return;

			foreach (string component in components)
				this.RemoveTargetComponent(component);
		}

		#endregion Editing

		#region Library notifications

		/// <summary>Drops the references to a removed resource (to every resource for null).</summary>
		internal void OnResourceRemoved(string resourceName)
		{
			foreach (StateInfo state in this.GetStates())
			{
				if (!state.HasResources)
					continue;

				if (null == resourceName)
					state.Resources.Clear();
				else
					state.Resources.RemoveAll(delegate(string name) { return name == resourceName; });
			}
		}

		internal void OnResourceRenamed(string oldName, string newName)
		{
			foreach (StateInfo state in this.GetStates())
			{
				if (!state.HasResources)
					continue;

				for (int i = 0; i < state.Resources.Count; i++)
				{
					if (state.Resources[i] == oldName)
						state.Resources[i] = newName;
				}
			}
		}

		internal void OnColorCategoryRenamed(string oldName, string newName)
		{
			foreach (StateInfo state in this.GetStates())
			{
				if (state.ColorCategory == oldName)
					state.ColorCategory = newName;
			}

			foreach (CustomPropertyInfo properties in this.GetCustomPropertyInfos())
				properties.OnColorCategoryChanged(oldName, newName);
		}

		internal void OnColorCategoryRemoved(string categoryName)
		{
			foreach (StateInfo state in this.GetStates())
			{
				if (state.ColorCategory == categoryName)
					state.ColorCategory = null;
			}

			foreach (CustomPropertyInfo properties in this.GetCustomPropertyInfos())
				properties.OnColorCategoryChanged(categoryName, null);
		}

		private IEnumerable<CustomPropertyInfo> GetCustomPropertyInfos()
		{
			yield return this;

			if (null != this.componentStyles)
			{
				foreach (ComponentStyleInfo componentStyle in this.componentStyles.Values)
					yield return componentStyle;
			}

			if (null != this.sharedObjects)
			{
				foreach (SharedObjectStyleInfo sharedObject in this.sharedObjects.Values)
					yield return sharedObject;
			}
		}

		private IEnumerable<StateInfo> GetStates()
		{
			if (null == this.styles)
				yield break;

			foreach (StyleInfo style in this.styles.Values)
			{
				foreach (StateInfo state in style.States)
					yield return state;
			}
		}

		#endregion Library notifications

		#region Clone

		/// <summary>A copy owned by the given library.</summary>
		internal StyleSetInfo Clone(StyleLibraryInfo library)
		{
			StyleSetInfo clone = new StyleSetInfo(library, this.name);
			clone.basedOn = this.basedOn;
			clone.InitializeFrom(this);

			if (null != this.styles)
			{
				clone.styles = StyleUtilities.CreateHashtable<string, StyleInfo>(this.styles.Count);
				foreach (KeyValuePair<string, StyleInfo> pair in this.styles)
					clone.styles.Add(pair.Key, pair.Value.Clone());
			}

			if (null != this.componentStyles)
			{
				clone.componentStyles = StyleUtilities.CreateHashtable<string, ComponentStyleInfo>(this.componentStyles.Count);
				foreach (KeyValuePair<string, ComponentStyleInfo> pair in this.componentStyles)
					clone.componentStyles.Add(pair.Key, pair.Value.Clone());
			}

			if (null != this.sharedObjects)
			{
				clone.sharedObjects = StyleUtilities.CreateHashtable<string, SharedObjectStyleInfo>(this.sharedObjects.Count);
				foreach (KeyValuePair<string, SharedObjectStyleInfo> pair in this.sharedObjects)
					clone.sharedObjects.Add(pair.Key, pair.Value.Clone());
			}

			if (null != this.targetComponents)
				clone.targetComponents = new List<string>(this.targetComponents);

			return clone;
		}

		#endregion Clone

		#region Create

		/// <summary>
		/// Reads the styleSet element the reader is on and leaves the reader on the node after it.
		/// The target components are registered with the library of the parse info.
		/// </summary>
		internal static StyleSetInfo Create(XmlReader reader, StyleParseInfo info)
		{
			XmlElement element = (XmlElement)new XmlDocument().ReadNode(reader);
			StyleSetInfo styleSet = new StyleSetInfo(info.Library, element.GetAttribute(StyleUtilities.NameTag));

			foreach (XmlAttribute attribute in element.Attributes)
			{
				if (attribute.LocalName == StyleUtilities.BasedOnTag)
					styleSet.basedOn = attribute.Value.Length > 0 ? attribute.Value : null;
				else if (attribute.LocalName != StyleUtilities.NameTag)
					styleSet.LoadAttribute(attribute.LocalName, attribute.Value, info);
			}

			foreach (XmlElement child in ChildElements(element))
			{
				switch (child.LocalName)
				{
					case StyleUtilities.TargetComponentsTag:
						foreach (XmlElement target in ChildElements(child, StyleUtilities.TargetComponentTag))
							styleSet.LoadTargetComponent(target.GetAttribute(StyleUtilities.NameTag), info);
						break;

					case StyleUtilities.PropertiesTag:
						styleSet.LoadProperties(child, info);
						break;

					case StyleUtilities.ComponentStylesTag:
						foreach (XmlElement componentElement in ChildElements(child, StyleUtilities.ComponentStyleTag))
						{
							string componentName = componentElement.GetAttribute(StyleUtilities.NameTag);
							if (componentName.Length == 0)
								continue;

							if (null == styleSet.componentStyles)
								styleSet.componentStyles = StyleUtilities.CreateHashtable<string, ComponentStyleInfo>();

							styleSet.componentStyles[componentName] = ComponentStyleInfo.Create(componentElement, info);
						}
						break;

					case StyleUtilities.SharedObjectsTag:
						foreach (XmlElement sharedElement in ChildElements(child, StyleUtilities.SharedObjectTag))
						{
							SharedObjectStyleInfo sharedObject = SharedObjectStyleInfo.Create(sharedElement, info);
							if (string.IsNullOrEmpty(sharedObject.ObjectName))
								continue;

							if (null == styleSet.sharedObjects)
								styleSet.sharedObjects = StyleUtilities.CreateHashtable<string, SharedObjectStyleInfo>();

							styleSet.sharedObjects[sharedObject.ObjectName] = sharedObject;
						}
						break;

					case StyleUtilities.StylesTag:
						foreach (XmlElement styleElement in ChildElements(child, StyleUtilities.StyleTag))
						{
							string roleName = styleElement.GetAttribute(StyleUtilities.RoleTag);
							if (roleName.Length == 0)
								continue;

							if (null == styleSet.styles)
								styleSet.styles = StyleUtilities.CreateHashtable<string, StyleInfo>();

							styleSet.styles[roleName] = CreateStyle(styleElement, info);
						}
						break;
				}
			}

			return styleSet;
		}

		private void LoadTargetComponent(string componentName, StyleParseInfo info)
		{
			if (componentName.Length == 0)
				return;

			if (null != this.owner && !string.IsNullOrEmpty(this.name))
			{
				// Without validation a component another style set already targets stays with
				// that set.
				string current = this.owner.GetTargetStyleSet(componentName);

				if (null == current)
					this.owner.AddTargetComponent(this.name, componentName);
				else if (current != this.name)
				{
					if (info.CanThrowExceptions)
						this.owner.AddTargetComponent(this.name, componentName);

					return;
				}
			}

			if (null == this.targetComponents)
				this.targetComponents = new List<string>();

			if (!this.targetComponents.Contains(componentName))
				this.targetComponents.Add(componentName);
		}

		/// <summary>Reads a style element: the role properties and the appearance of each state.</summary>
		private static StyleInfo CreateStyle(XmlElement element, StyleParseInfo info)
		{
			StyleProperty propertyFlags = 0;
			object borderStyle = info.ParseEnum(UIElementBorderStyle.Default, element.GetAttribute(StyleUtilities.BorderStyleTag));
			object buttonStyle = info.ParseEnum(UIElementButtonStyle.Default, element.GetAttribute(StyleUtilities.ButtonStyleTag));
			List<object> propertyValues = new List<object>(2);

			if (null != borderStyle && (UIElementBorderStyle)borderStyle != UIElementBorderStyle.Default)
			{
				propertyFlags |= StyleProperty.BorderStyle;
				propertyValues.Add(borderStyle);
			}

			if (null != buttonStyle && (UIElementButtonStyle)buttonStyle != UIElementButtonStyle.Default)
			{
				propertyFlags |= StyleProperty.ButtonStyle;
				propertyValues.Add(buttonStyle);
			}

			// The states are packed in bit order, whatever order the file lists them in.
			SortedList<long, StateInfo> states = new SortedList<long, StateInfo>();

			foreach (XmlElement statesElement in ChildElements(element, StyleUtilities.StatesTag))
			{
				foreach (XmlElement stateElement in ChildElements(statesElement, StyleUtilities.StateTag))
				{
					object state = info.ParseEnum(RoleState.Normal, stateElement.GetAttribute(StyleUtilities.NameTag));

					// A state is one bit; a combination of states names no single state.
					long stateBit = null != state ? (long)(RoleState)state : 0;

					if (0 == stateBit || 0 != (stateBit & (stateBit - 1)) || states.ContainsKey(stateBit))
						continue;

					StateInfo stateInfo = new StateInfo();

					foreach (XmlAttribute attribute in stateElement.Attributes)
					{
						if (attribute.LocalName != StyleUtilities.NameTag)
							stateInfo.LoadAttribute(attribute.LocalName, attribute.Value, info);
					}

					foreach (XmlElement resourceElement in ChildElements(stateElement, StyleUtilities.ResourceTag))
					{
						string resourceName = resourceElement.GetAttribute(StyleUtilities.NameTag);

						if (resourceName.Length > 0 && !stateInfo.Resources.Contains(resourceName))
							stateInfo.Resources.Add(resourceName);
					}

					states.Add(stateBit, stateInfo);
				}
			}

			RoleState stateFlags = 0;
			foreach (long state in states.Keys)
				stateFlags |= (RoleState)state;

			StateInfo[] stateInfos = new StateInfo[states.Count];
			states.Values.CopyTo(stateInfos, 0);

			return new StyleInfo(stateFlags, stateInfos, propertyFlags, propertyValues.ToArray());
		}

		private static IEnumerable<XmlElement> ChildElements(XmlElement parent)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				XmlElement element = node as XmlElement;

				if (null != element)
					yield return element;
			}
		}

		private static IEnumerable<XmlElement> ChildElements(XmlElement parent, string localName)
		{
			foreach (XmlElement element in ChildElements(parent))
			{
				if (element.LocalName == localName)
					yield return element;
			}
		}

		#endregion Create

		#region Save

		/// <summary>Writes the styleSet element under the given name.</summary>
		internal void Save(StyleSaveInfo info, string name)
		{
			XmlWriter writer = info.Writer;

			writer.WriteStartElement(StyleUtilities.StyleSetTag);
			writer.WriteAttributeString(StyleUtilities.NameTag, name);

			if (null != this.basedOn)
				writer.WriteAttributeString(StyleUtilities.BasedOnTag, this.basedOn);

			this.SaveAttributes(info);

			if (null != this.targetComponents && this.targetComponents.Count > 0)
			{
				writer.WriteStartElement(StyleUtilities.TargetComponentsTag);
				foreach (string component in this.targetComponents)
				{
					writer.WriteStartElement(StyleUtilities.TargetComponentTag);
					writer.WriteAttributeString(StyleUtilities.NameTag, component);
					writer.WriteEndElement();
				}
				writer.WriteEndElement();
			}

			this.SaveProperties(info);

			if (null != this.componentStyles && this.componentStyles.Count > 0)
			{
				writer.WriteStartElement(StyleUtilities.ComponentStylesTag);
				foreach (string componentName in SortedKeys(this.componentStyles.Keys))
					this.componentStyles[componentName].Save(info, componentName);
				writer.WriteEndElement();
			}

			if (null != this.sharedObjects && this.sharedObjects.Count > 0)
			{
				writer.WriteStartElement(StyleUtilities.SharedObjectsTag);
				foreach (string sharedObjectName in SortedKeys(this.sharedObjects.Keys))
					this.sharedObjects[sharedObjectName].Save(info);
				writer.WriteEndElement();
			}

			if (null != this.styles && this.styles.Count > 0)
			{
				writer.WriteStartElement(StyleUtilities.StylesTag);
				foreach (string roleName in SortedKeys(this.styles.Keys))
					SaveStyle(info, roleName, this.styles[roleName]);
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		private static void SaveStyle(StyleSaveInfo info, string roleName, StyleInfo style)
		{
			if (style.IsEmpty && !info.SaveEmptyElements)
				return;

			XmlWriter writer = info.Writer;

			writer.WriteStartElement(StyleUtilities.StyleTag);
			writer.WriteAttributeString(StyleUtilities.RoleTag, roleName);
			info.WriteAttribute(StyleUtilities.BorderStyleTag, style.GetPropertyValue(StyleProperty.BorderStyle));
			info.WriteAttribute(StyleUtilities.ButtonStyleTag, style.GetPropertyValue(StyleProperty.ButtonStyle));

			if (style.States.Length > 0)
			{
				writer.WriteStartElement(StyleUtilities.StatesTag);

				long bits = (long)style.StateFlags;
				int index = 0;

				for (long bit = 1; bits != 0; bit <<= 1)
				{
					if ((bits & bit) == 0)
						continue;

					bits &= ~bit;
					StateInfo state = style.States[index++];

					writer.WriteStartElement(StyleUtilities.StateTag);
					writer.WriteAttributeString(StyleUtilities.NameTag, ((RoleState)bit).ToString());
					state.SaveAttributes(info);

					if (state.HasResources)
					{
						foreach (string resourceName in state.Resources)
						{
							writer.WriteStartElement(StyleUtilities.ResourceTag);
							writer.WriteAttributeString(StyleUtilities.NameTag, resourceName);
							writer.WriteEndElement();
						}
					}

					writer.WriteEndElement();
				}

				writer.WriteEndElement();
			}

			writer.WriteEndElement();
		}

		private static List<string> SortedKeys(IEnumerable<string> keys)
		{
			List<string> list = new List<string>(keys);
			list.Sort(System.StringComparer.Ordinal);
			return list;
		}

		#endregion Save
	}
}
