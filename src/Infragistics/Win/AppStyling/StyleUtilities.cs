using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Reflection;
using System.Reflection.Emit;
using System.IO;
using System.Globalization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.ComponentModel;
using Infragistics.Win.AppStyling.Definitions;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.Serialization;

namespace Infragistics.Win.AppStyling
{
	/// <summary>
	/// Various helper methods used by the Infragistics SDK.
	/// </summary>
    public partial class StyleUtilities
    {
        #region Nested Types

        internal partial class StyleHashtable<TKey, TValue> : Dictionary<TKey, TValue>
        {
            internal StyleHashtable() : this(capacity: 0)
            {
            }

            internal StyleHashtable(int capacity) : this(capacity, null)
            {
            }

            internal StyleHashtable(IEqualityComparer<TKey> comparer)
                : this(0, comparer)
            {
            }

            /// <summary>
            /// A null comparer means the shared default comparer, so every StyleHashtable built
            /// through these constructors compares keys the same way.
            /// </summary>
            internal StyleHashtable(int capacity, IEqualityComparer<TKey> comparer)
                : base(capacity, comparer ?? DefaultKeyComparer.Instance)
            {
            }

            internal StyleHashtable(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
                : base(dictionary, comparer ?? DefaultKeyComparer.Instance)
            {
            }

            #region DefaultKeyComparer Class

            private class DefaultKeyComparer : IEqualityComparer<TKey>
            {
                /// <summary>
                /// Routes key equality through StyleUtilities.Equals. Dictionary rejects null keys
                /// before asking the comparer, so obj is never null in GetHashCode.
                /// </summary>
                public static readonly DefaultKeyComparer Instance = new DefaultKeyComparer();

                #region IEqualityComparer<TKey> Members

                bool IEqualityComparer<TKey>.Equals(TKey x, TKey y)
                {
                    return StyleUtilities.Equals(x, y);
                }

                int IEqualityComparer<TKey>.GetHashCode(TKey obj)
                {
                    return obj.GetHashCode();
                }

                #endregion IEqualityComparer<TKey> Members
            }

            #endregion DefaultKeyComparer Class

            /// <summary>
            /// This hides Dictionary.Add instead of overriding it, so an override runs only when
            /// Add is called through a StyleHashtable reference.
            /// </summary>
            public virtual void Add(TKey key, TValue value)
            {
                base.Add(key, value);
            }

            public virtual object Clone()
            {
                // Copies the entries into a new table with the same comparer. The values
                // themselves are shared between both tables.
                return new StyleHashtable<TKey, TValue>(this, this.Comparer);
            }
        }

        #endregion // Nested Types

        #region Private Members

        static readonly Dictionary<string, AppearancePropFlags> appearanceAttribTable;
        private static readonly object DefaultValueLock = new object();
        private static Dictionary<Enum, object> defaultValues;
                
        #endregion Private Members

        #region Constructor

        private StyleUtilities()
        {
        }

        static StyleUtilities()
        {
            // A fresh GUID string serves as the "no library name given" marker. Null or any real
            // name passed as styleLibraryName is applied to the roles, and only this value leaves
            // StyleLibraryName untouched.
            Guid guid = Guid.NewGuid();
            UnspecifiedName = guid.ToString();

            // Maps XML attribute names to appearance flags. A duplicate tag here would throw from
            // the type initializer and make StyleUtilities unusable. The capacity is only a
            // starting size.
            appearanceAttribTable = new Dictionary<string, AppearancePropFlags>(32);
            appearanceAttribTable.Add(BackColorTag, AppearancePropFlags.BackColor);
            appearanceAttribTable.Add(ForeColorTag, AppearancePropFlags.ForeColor);
            appearanceAttribTable.Add(BorderColorTag, AppearancePropFlags.BorderColor);
            appearanceAttribTable.Add(FontNameTag, AppearancePropFlags.FontName);
            appearanceAttribTable.Add(TextHAlignTag, AppearancePropFlags.TextHAlign);
            appearanceAttribTable.Add(TextVAlignTag, AppearancePropFlags.TextVAlign);
            appearanceAttribTable.Add(ImageHAlignTag, AppearancePropFlags.ImageHAlign);
            appearanceAttribTable.Add(ImageVAlignTag, AppearancePropFlags.ImageVAlign);
            appearanceAttribTable.Add(ImageTag, AppearancePropFlags.Image);
            appearanceAttribTable.Add(ImageBackgroundOriginTag, AppearancePropFlags.ImageBackgroundOrigin);
            appearanceAttribTable.Add(ImageBackgroundStyleTag, AppearancePropFlags.ImageBackgroundStyle);
            appearanceAttribTable.Add(ImageBackgroundTag, AppearancePropFlags.ImageBackground);
            appearanceAttribTable.Add(ImageBackgroundAlphaTag, AppearancePropFlags.ImageBackgroundAlpha);
            appearanceAttribTable.Add(ImageAlphaTag, AppearancePropFlags.ImageAlpha);
            appearanceAttribTable.Add(AlphaLevelTag, AppearancePropFlags.AlphaLevel);
            appearanceAttribTable.Add(BackColorAlphaTag, AppearancePropFlags.BackColorAlpha);
            appearanceAttribTable.Add(ForegroundAlphaTag, AppearancePropFlags.ForegroundAlpha);
            appearanceAttribTable.Add(BorderAlphaTag, AppearancePropFlags.BorderAlpha);
            appearanceAttribTable.Add(ForeColorDisabledTag, AppearancePropFlags.ForeColorDisabled);
            appearanceAttribTable.Add(BackColorDisabledTag, AppearancePropFlags.BackColorDisabled);
            appearanceAttribTable.Add(FontBoldTag, AppearancePropFlags.FontBold);
            appearanceAttribTable.Add(FontItalicTag, AppearancePropFlags.FontItalic);
            appearanceAttribTable.Add(FontUnderlineTag, AppearancePropFlags.FontUnderline);
            appearanceAttribTable.Add(FontStrikeoutTag, AppearancePropFlags.FontStrikeout);
            appearanceAttribTable.Add(FontSizeTag, AppearancePropFlags.FontSize);
            appearanceAttribTable.Add(BackColor2Tag, AppearancePropFlags.BackColor2);
            appearanceAttribTable.Add(BackColorDisabled2Tag, AppearancePropFlags.BackColorDisabled2);
            appearanceAttribTable.Add(BackGradientStyleTag, AppearancePropFlags.BackGradientStyle);
            appearanceAttribTable.Add(TextTrimmingTag, AppearancePropFlags.TextTrimming);
            appearanceAttribTable.Add(BorderColor3DBaseTag, AppearancePropFlags.BorderColor3DBase);
            appearanceAttribTable.Add(ThemedElementAlphaTag, AppearancePropFlags.ThemedElementAlpha);
            appearanceAttribTable.Add(BackHatchStyleTag, AppearancePropFlags.BackHatchStyle);
            appearanceAttribTable.Add(BackGradientAlignmentTag, AppearancePropFlags.BackGradientAlignment);
            // The tag text is "imageBackgroundStretchMargins", matching the
            // ImageBackgroundStretchMargins flag.
            appearanceAttribTable.Add(ImageBackgroundStretchTag, AppearancePropFlags.ImageBackgroundStretchMargins);
            appearanceAttribTable.Add(CursorTag, AppearancePropFlags.Cursor);
            appearanceAttribTable.Add(ImageBackgroundDisabledTag, AppearancePropFlags.ImageBackgroundDisabled);
            appearanceAttribTable.Add(BorderColor2Tag, AppearancePropFlags.BorderColor2);
        }
        #endregion Constructor

		#region Constants

		/// <summary>
		/// These strings are the element and attribute names of the style XML. Changing one stops
		/// existing files from loading that item.
		/// </summary>
		internal const string StyleSetsTag = "styleSets";
        internal const string StyleSetTag = "styleSet";
        internal const string NameTag = "name";
        internal const string ResolutionOrderTag = "resolutionOrder";
        internal const string ViewStyleTag = "viewStyle";
        internal const string ComponentStyleTag = "componentStyle";
        internal const string StyleTag = "style";
        internal const string StateTag = "state";
        internal const string PropertyTag = "property";
        internal const string ValueTag = "value";
        internal const string StatesTag = "states";
        internal const string PropertiesTag = "properties";
        internal const string ComponentStylesTag = "componentStyles";
        internal const string StylesTag = "styles";
        internal const string ResourceTag = "resource";
        internal const string ResourcesTag = "resources";
        internal const string StyleLibraryTag = "styleLibrary";
        internal const string SharedObjectTag = "sharedObject";
        internal const string SharedObjectsTag = "sharedObjects";
        internal const string TargetComponentTag = "targetComponent";
        internal const string TargetComponentsTag = "targetComponents";
        internal const string DefaultStyleSetTag = "defaultStyleSet";
        internal const string BasedOnTag = "basedOn";
        internal const string CategoryTag = "category";
        internal const string BorderStyleTag = "borderStyle";
        internal const string ButtonStyleTag = "buttonStyle";
        internal const string UseOsThemesTag = "useOsThemes";
        internal const string UseFlatModeTag = "useFlatMode";

        internal const string HeaderStyleTag = "headerStyle";

        internal const string RoleTag = "role";
        internal const string BackColorTag = "backColor";
        internal const string BackColor2Tag = "backColor2";
        internal const string BackColorDisabledTag = "backColorDisabled";
        internal const string BackColorDisabled2Tag = "backColorDisabled2";
        internal const string ForeColorTag = "foreColor";
        internal const string ForeColorDisabledTag = "foreColorDisabled";
        internal const string BorderColorTag = "borderColor";
        internal const string BorderColor2Tag = "borderColor2";
        internal const string BorderColor3DBaseTag = "borderColor3DBase";
        internal const string AlphaLevelTag = "alphaLevel";
        internal const string BackColorAlphaTag = "backColorAlpha";
        internal const string BorderAlphaTag = "borderAlpha";
        internal const string ForegroundAlphaTag = "foregroundAlpha";
        internal const string ImageAlphaTag = "imageAlpha";
        internal const string ImageBackgroundAlphaTag = "imageBackgroundAlpha";
        internal const string ThemedElementAlphaTag = "themedElementAlpha";
        internal const string BackGradientAlignmentTag = "backGradientAlignment";
        internal const string BackGradientStyleTag = "backGradientStyle";
        internal const string BackHatchStyleTag = "backHatchStyle";
        internal const string ImageBackgroundOriginTag = "imageBackgroundOrigin";
        internal const string ImageBackgroundStyleTag = "imageBackgroundStyle";
        internal const string ImageBackgroundStretchTag = "imageBackgroundStretchMargins";
        internal const string FontNameTag = "fontName";
        internal const string FontBoldTag = "fontBold";
        internal const string FontItalicTag = "fontItalic";
        internal const string FontStrikeoutTag = "fontStrikeout";
        internal const string FontUnderlineTag = "fontUnderline";
        internal const string FontSizeTag = "fontSize";
        internal const string ImageHAlignTag = "imageHAlign";
        internal const string ImageVAlignTag = "imageVAlign";
        internal const string TextHAlignTag = "textHAlign";
        internal const string TextVAlignTag = "textVAlign";
        internal const string TextTrimmingTag = "textTrimming";
        internal const string CursorTag = "cursor";
        
        internal const string ImageTag = "image";
        internal const string ImageBackgroundTag = "imageBackground";
        internal const string ImageBackgroundDisabledTag = "imageBackgroundDisabled";

        internal const string AnnotationTag = "annotation";
        internal const string AuthorTag = "author";
        internal const string DescriptionTag = "description";
        internal const string CopyrightTag = "copyright";
        internal const string PermittedUsageTag = "permittedUsage";
        internal const string VersionTag = "version";
        internal const string LastModifiedTag = "lastModified";

        // Added ColorCategory and ColorCategories
        // 
        internal const string ColorCategoryTag = "colorCategory";
        internal const string ColorCategoriesTag = "colorCategories";

		// Added custom color blend support for Office2007.
		internal const string Office2007ColorSchemeTag = "office2007ColorScheme";
		internal const string Office2007CustomBlendColorTag = "office2007CustomBlendColor";
        internal const string Office2010ColorSchemeTag = "office2010ColorScheme";
        internal const string Office2010CustomBlendColorTag = "office2010CustomBlendColor";

        internal const string Office2013ColorSchemeTag = "office2013ColorScheme";
        internal const string Office2013CustomBlendColorTag = "office2013CustomBlendColor";
        internal const string Office2013ThemeTag = "office2013Theme";

		internal const string CheckBoxGlyphInfoTag = "checkBoxGlyphInfo";
		internal const string RadioButtonGlyphInfoTag = "radioButtonGlyphInfo";

		// <summary>
		// Registry clipboard format value for copying resource styles
		// </summary>
		internal const string ClipboardFormat_Resource = "AppStyling Resource";

		/// <summary>
		/// The name of the designer style libary.
		/// </summary>
		public const string DesignerStyleLibraryName = "InfragisticsDesignerStyleLibrary";
		private static readonly string UnspecifiedName;

		#endregion //Constants

        #region Public methods


        /// <summary>
		/// Resolves a value for a property given the resolution order, value from the style,
		/// the value from the control property etc...
		/// </summary>
		/// <param name="order"></param>
		/// <param name="styleValue"></param>
		/// <param name="controlValue"></param>
		/// <param name="defaultValue"></param>
		/// <param name="defaultResolvedValue"></param>
		/// <returns></returns>
		public static object CalculateResolvedValue(ResolutionOrder order, object styleValue, 
			object controlValue, object defaultValue, object defaultResolvedValue)
		{
			// A value counts as explicitly set only when it is non-null and not equal to
			// defaultValue. The first branch picks one side, and the final check turns null or
			// default into defaultResolvedValue. Example: ApplicationThenControl with the style at
			// defaultValue and the control Red gives Red; ControlOnly with the control at
			// defaultValue gives defaultResolvedValue.
			object result;

			switch (order)
			{
				case ResolutionOrder.ControlThenApplication:
				{
					// if the control value was explicitly set then use it
					if (null != controlValue && false == object.Equals(controlValue, defaultValue))
						result = controlValue;
					else
						result = styleValue;

					break;
				}
				case ResolutionOrder.Default:
				case ResolutionOrder.ApplicationThenControl:
				// Default and any unrecognized order resolve like ApplicationThenControl. The
				// position of the default label in the switch does not change this.
				default:
				{
					// if the style value was explicitly set then use it
					if (null != styleValue && false == object.Equals(styleValue, defaultValue))
						result = styleValue;
					else
						result = controlValue;

					break;
				}
				case ResolutionOrder.ApplicationOnly:
				{
					result = styleValue;
					break;
				}
				case ResolutionOrder.ControlOnly:
				{
					result = controlValue;
					break;
				}
				case ResolutionOrder.None:
				{
					// None ignores both values, so the result is always defaultResolvedValue.
					result = null;
					break;
				}
			}

			if (null != result && false == object.Equals(defaultValue, result))
				return result;
			else
				return defaultResolvedValue;
		}

        internal static object CalculateResolvedValue(UIElement element, object styleValue, object controlValue, object defaultValue, object defaultResolvedValue)
        {
            // element must not be null.
            ComponentRole role = element.GetComponentRole();

            return StyleUtilities.CalculateResolvedValue(role, styleValue, controlValue, defaultValue, defaultResolvedValue);
        }

        internal static UIElementButtonStyle CalculateResolvedValue(ComponentRole componentRole, UIElementButtonStyle styleValue, UIElementButtonStyle controlValue, UIElementButtonStyle defaultResolvedValue)
        {
            // Without a component role, the control value alone decides.
            ResolutionOrder order = componentRole != null ? componentRole.ResolutionOrder : ResolutionOrder.ControlOnly;

            return CalculateResolvedValue(order, styleValue, controlValue, defaultResolvedValue);
        }

        internal static UIElementButtonStyle CalculateResolvedValue(ResolutionOrder order, UIElementButtonStyle styleValue, UIElementButtonStyle controlValue, UIElementButtonStyle defaultResolvedValue)
        {
            // Same rules as the object overload, with UIElementButtonStyle.Default acting as the
            // "not set" value.
            UIElementButtonStyle result;

            switch (order)
            {
                case ResolutionOrder.ControlThenApplication:
                    {
                        // if the control value was explicitly set then use it
                        if (UIElementButtonStyle.Default != controlValue)
                            result = controlValue;
                        else
                            result = styleValue;

                        break;
                    }
                case ResolutionOrder.Default:
                case ResolutionOrder.ApplicationThenControl:
                default:
                    {
                        // if the style value was explicitly set then use it
                        if (UIElementButtonStyle.Default != styleValue)
                            result = styleValue;
                        else
                            result = controlValue;

                        break;
                    }
                case ResolutionOrder.ApplicationOnly:
                    {
                        result = styleValue;
                        break;
                    }
                case ResolutionOrder.ControlOnly:
                    {
                        result = controlValue;
                        break;
                    }
                case ResolutionOrder.None:
                    {
                        result = UIElementButtonStyle.Default;
                        break;
                    }
            }

            if (UIElementButtonStyle.Default == result)
                return defaultResolvedValue;
            else
                return result;
        }

        /// <summary>
        /// Calculates the resolved value using the specified resolution order.
        /// </summary>
        /// <param name="componentRole">The ComponentRole.</param>
        /// <param name="styleValue">The style value.</param>
        /// <param name="controlValue">The control value.</param>
        /// <param name="defaultValue">The default value.</param>
        /// <param name="defaultResolvedValue">The default resolved value.</param>
        /// <returns></returns>
        internal static object CalculateResolvedValue(ComponentRole componentRole, object styleValue, object controlValue, object defaultValue, object defaultResolvedValue)
        {
            // With no component role the style value is ignored completely. Only a control value
            // that differs from defaultValue is returned.
            if (componentRole != null)
                return CalculateResolvedValue(componentRole.ResolutionOrder, styleValue, controlValue, defaultValue, defaultResolvedValue);
            else if (null != controlValue && false == object.Equals(controlValue, defaultValue))
                return controlValue;
            else
                return defaultResolvedValue;
        }

        internal static object CalculateResolvedValue(
            EmbeddableEditorOwnerBase owner,
            object ownerContext,
            string sharedObjectName,
            string propertyName,
            object editorValue,
            object defaultValue,
            object defaultResolvedValue)
        {
            // A null owner or an owner with no component role returns defaultResolvedValue, even
            // if editorValue was set explicitly.
            if (owner != null)
            {
                ComponentRole role = owner.GetComponentRole(ownerContext);
                if (null != role)
                {
                    // The style side comes from the named shared object's property in the role's
                    // style manager, and editorValue plays the control side.
                    object styleVal = role.StyleManager.GetSharedObjectPropertyValue(role, sharedObjectName, propertyName);
                    object resolvedVal = StyleUtilities.CalculateResolvedValue(role.ResolutionOrder, styleVal, editorValue, defaultValue, defaultResolvedValue);

                    return resolvedVal;
                }
            }

            return defaultResolvedValue;
        }

        /// <summary>
		/// Compares the two strings (could be null) and returns true if they equal
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		internal static bool AreEqual(string x, string y)
		{
			return x == y;
		}
		
		/// <summary>
		/// Helper used to convert a string value for a type converter into the associated value.
		/// </summary>
		/// <param name="converter"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static object ConvertFromString(TypeConverter converter, string value)
		{
			// The invariant culture keeps stored XML values independent of the user's locale.
			return converter.ConvertFromString(null, StyleUtilities.CultureInfo, value);
		}

		/// <summary>
		/// Converts the specified value to its string equivalent by using a type converter.
		/// </summary>
		/// <param name="converter"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static string ConvertToString(TypeConverter converter, object value)
		{
			return converter.ConvertToString(null, StyleUtilities.CultureInfo, value);
		}

		/// <summary>
		/// Creates an array of <see cref="AssemblyStyleInfo"/> instances given an array of
		/// <see cref="AssemblyStyleInfo"/> derived types.
		/// </summary>
		/// <param name="assemblyStyleInfoTypes"></param>
		internal static AssemblyStyleInfo[] CreateAssemblyStyleInfos(Type[] assemblyStyleInfoTypes)
		{
			List<AssemblyStyleInfo> infos = new List<AssemblyStyleInfo>();

			if (null != assemblyStyleInfoTypes)
			{
				foreach (Type assemblyInfoType in assemblyStyleInfoTypes)
				{
					AssemblyStyleInfo info = CreateAssemblyInfo(assemblyInfoType);
					if (null != info)
						infos.Add(info);
				}
			}

			return infos.ToArray();
		}

		/// <summary>
		/// Create a hashtable of the custom properties.
		/// </summary>
		/// <param name="assemblyInfos"></param>
		/// <returns></returns>
		internal static StyleHashtable<string, AppStyleProperty[]> CreateCustomPropertyTable(AssemblyStyleInfo[] assemblyInfos)
		{
			StyleHashtable<string, AppStyleProperty[]> table = CreateHashtable<string, AppStyleProperty[]>();

			UpdateCustomPropertyTable(table, assemblyInfos);

			return table;
		}

		/// <summary>
		/// Creates the hashtable of shared custom properties..
		/// </summary>
		/// <param name="assemblyInfos "></param>
		/// <returns></returns>
        internal static StyleHashtable<object, object> CreateSharedCustomPropertyTable(AssemblyStyleInfo[] assemblyInfos)
		{
            StyleHashtable<object, object> table = CreateHashtable<object, object>();

			UpdateSharedCustomPropertyTable(table, assemblyInfos);

			return table;
		}

        internal static StyleHashtable<TKey,TValue> CreateHashtable<TKey, TValue>()
        {
            return new StyleHashtable<TKey, TValue>();
        }

        internal static StyleHashtable<TKey, TValue> CreateHashtable<TKey, TValue>(int capacity)
        {
            return new StyleHashtable<TKey, TValue>(capacity);
        }

		/// <summary>
		/// Creates the role hierarchy table based on the virtual roles defined in the
		/// <see cref="AssemblyStyleInfo"/> instances.
		/// </summary>
		/// <param name="assemblyInfos"></param>
		/// <returns></returns>
		internal static StyleHashtable<string, string> CreateRoleHierarchy(AssemblyStyleInfo[] assemblyInfos)
		{
			StyleHashtable<string, string> table = CreateHashtable<string, string>();

			UpdateRoleHierarchy(table, assemblyInfos);

			return table;
		}

		/// <summary>
		/// Create a registered style information based on the existing assemblies containing
		/// info about roles,. properties etc...
		/// </summary>
		/// <returns></returns>
		internal static RegisteredStyleInfo CreateRegisteredStyleInfo()
		{
			RegisteredStyleInfo styleInfo = new RegisteredStyleInfo();

			StyleHashtable<string, UIRoleDefinition> roleDefTable = CreateHashtable<string, UIRoleDefinition>();
			StyleHashtable<string, ComponentRoleDefinition> componentDefTable = CreateHashtable<string, ComponentRoleDefinition>();
            StyleHashtable<string, SharedObjectDefinition> sharedDefByNameTable = CreateHashtable<string, SharedObjectDefinition>();
            StyleHashtable<Type, SharedObjectDefinition> sharedDefByTypeTable = CreateHashtable<Type, SharedObjectDefinition>();
			StyleHashtable<string, SharedObjectInfo> sharedObjectInfoTable = CreateHashtable<string, SharedObjectInfo>();
            StyleHashtable<Type, SharedObjectInfo> sharedObjectInfoTypeTable = CreateHashtable<Type, SharedObjectInfo>();
			StyleHashtable<string, ComponentRoleInfo> compInfoTable = CreateHashtable<string, ComponentRoleInfo>();

			Type[] assemblyInfoTypes = StyleUtilities.GetLoadedAssemblyInfoTypes();
			AssemblyStyleInfo[] assemblyInfos = StyleUtilities.CreateAssemblyStyleInfos(assemblyInfoTypes);

			// collect all roles and components in a hashtable (by name)
			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					UIRoleDefinition[] roles = assemblyInfo.GetRoles();
					if (null != roles)
					{
						foreach (UIRoleDefinition role in roles)
						{
							if (null != role)
								roleDefTable.Add(role.Name, role);
						}
					}

					ComponentRoleDefinition[] comps = assemblyInfo.GetComponents();
					if (null != comps)
					{
						foreach (ComponentRoleDefinition comp in comps)
						{
							if (false == componentDefTable.ContainsKey(comp.Name))
								componentDefTable.Add(comp.Name, comp);
						}
					}

					SharedObjectDefinition[] sharedObjs = assemblyInfo.GetSharedObjects();
					if (null != sharedObjs)
					{
						foreach (SharedObjectDefinition sharedObj in sharedObjs)
						{
                            // A shared object is taken only when both its type and its name are
                            // unused, so the two lookup tables stay one-to-one.
                            if (!sharedDefByTypeTable.ContainsKey(sharedObj.ObjectType) &&
                                !sharedDefByNameTable.ContainsKey(sharedObj.Name))
                            {
                                sharedDefByTypeTable.Add(sharedObj.ObjectType, sharedObj);
                                sharedDefByNameTable.Add(sharedObj.Name, sharedObj);
                            }
						}
					}
				}
			}

			// resolve the role definition parent/child relationship
			// and also create the root nodes
			StyleHashtable<string, RoleNode> roleTable = CreateHashtable<string, RoleNode>();
			// CreateRoleNode builds any missing base first, so the visiting order here does not
			// affect the resulting tree.
			foreach (UIRoleDefinition role in roleDefTable.Values)
			{
				CreateRoleNode(roleTable, roleDefTable, role, styleInfo.RootRoles);
			}

			// create the SharedObjectInfo objects and build a hashtable of all
			foreach (SharedObjectDefinition sharedDef in sharedDefByNameTable.Values)
			{
				SharedObjectInfo sharedInfo = new SharedObjectInfo(sharedDef);
				styleInfo.SharedObjects.Add(sharedInfo);
                sharedObjectInfoTable.Add(sharedDef.Name, sharedInfo);
                sharedObjectInfoTypeTable.Add(sharedDef.ObjectType, sharedInfo);
			}

            StyleHashtable<SharedObjectInfo, SharedObjectInfo> sharedObjectsWithEditorTable = CreateHashtable<SharedObjectInfo, SharedObjectInfo>();
            // Collects the shared objects whose type is an editor. Components that use all editors
            // receive every one of them.
            foreach (SharedObjectDefinition sharedDef in sharedDefByNameTable.Values)
            {
                if (sharedDef != null && typeof(EmbeddableEditorBase).IsAssignableFrom(sharedDef.ObjectType))
                {
                    SharedObjectInfo sharedInfo;
                    // Always found, because sharedObjectInfoTable was filled from the same
                    // definitions just above.
                    sharedObjectInfoTable.TryGetValue(sharedDef.Name, out sharedInfo);

                    if (!sharedObjectsWithEditorTable.ContainsKey(sharedInfo))
                        sharedObjectsWithEditorTable[sharedInfo] = sharedInfo;
                }
            }

			// now go through the component roles and add them along with related roles...
			// also add shared objects that apply to it and any other on which the component
			// is dependent.
			foreach (ComponentRoleDefinition compDef in componentDefTable.Values)
			{
				// go through and add its relative roles
				// build the component info
				ComponentRoleInfo compInfo = new ComponentRoleInfo(compDef);
				styleInfo.ComponentRoles.Add(compInfo);
				compInfoTable.Add(compInfo.Name, compInfo);
				// go thru and add any role nodes in the hierarchy to the relative roles
				if (null != compDef.RelatedRoles)
				{
					List<String> allRelRoles = new List<String>(compDef.RelatedRoles);
					StyleUtilities.RemoveDuplicates<String>(allRelRoles, StyleUtilities.StringComparer);

					foreach (string roleName in allRelRoles)
					{
						RoleNode roleNode;
						if (roleTable.TryGetValue(roleName, out roleNode))
						{
							compInfo.RelatedRoles.Add(roleNode);
						}
					}
				}

				// add the shared objects to the component. only add the editors if the
				// control uses tooltips - this keyes off the UsesToolTips property but we
				// also check the AllEditors flag since all controls use tooltips....
				bool usesToolTips = compDef.UsesToolTips;
                if (null != compDef.EditorType)
				{
					if (compDef.EditorType == ComponentRoleDefinition.AllEditors)
					{
                        foreach (SharedObjectInfo shared in sharedObjectsWithEditorTable.Values)
                        {
                            AddSharedObjectHelper(compInfo, shared, sharedObjectInfoTable);
                        }

						usesToolTips = true;
					}
					else
					{
                        Type editor = compDef.EditorType;
                        // Text editors show tooltips, so the ToolTip shared object is added for
                        // them as well.
                        if (editor != null && typeof(EditorWithText).IsAssignableFrom(editor))
                            usesToolTips = true;

                        // Walks from the editor type up its bases and adds only the nearest type
                        // that has a shared object. The walk ends once the base is
                        // EmbeddableEditorBase, without looking that base up.
                        do
						{
                            SharedObjectInfo sharedInfo;
                            if (sharedObjectInfoTypeTable.TryGetValue(editor, out sharedInfo))
							{
								AddSharedObjectHelper(compInfo, sharedInfo, sharedObjectInfoTable);
								break;
							}

							editor = editor.BaseType;

						} while (editor != typeof(EmbeddableEditorBase));
					}
				}

                // The indexer throws if no shared object named "ScrollBar" is registered.
                if ( compDef.UsesScrollbars )
                    AddSharedObjectHelper(compInfo, sharedObjectInfoTable["ScrollBar"], sharedObjectInfoTable);

				// add the tool tip if its used
				if (usesToolTips)
					AddSharedObjectHelper(compInfo, sharedObjectInfoTable["ToolTip"], sharedObjectInfoTable);

				// find if any other shared objects are used by this component
				// directly that isn't an editor shared but don't add the shared
				// object - we just want to create the link back to the shared object.
				if (null != compDef.SharedObjects)
				{
					for (int i = 0; i < compDef.SharedObjects.Length; i++)
					{
						string shared = compDef.SharedObjects[i];
						if (null != shared)
						{
                            SharedObjectInfo sharedInfo;
                            // Names without a registered shared object are skipped.
                            if (sharedObjectInfoTable.TryGetValue(shared, out sharedInfo))
								AddSharedObjectHelper(compInfo, sharedInfo, sharedObjectInfoTable);
						}
					}
				}
			}

			// go through and add the shared objects that use the component - we only
			// do this after we have created the ComponentRoleInfo objects since we
			// need them already created our any component that uses it (even though it
			// would be linked to that via the editor it may explictly use it as well)
			int sharedObjectCount = styleInfo.SharedObjects.Count;
			for (int i = 0; i < sharedObjectCount; i++)
			{
				SharedObjectInfo sharedInfo = styleInfo.SharedObjects[i];
				if (null != sharedInfo.Info.RelatedComponentRoles)
				{
					for (int j = 0; j < sharedInfo.Info.RelatedComponentRoles.Length; j++)
					{
						string compName = sharedInfo.Info.RelatedComponentRoles[j];
						if (null != compName)
						{
							ComponentRoleInfo comp;
							if (compInfoTable.TryGetValue(compName, out comp))
							{
								if (null != comp && false == sharedInfo.RelatedComponents.Contains(comp))
									sharedInfo.RelatedComponents.Add(comp);
							}
						}
					}
				}
			}

			// now do the same thing with related roles - go through the related
			// shared objects (linked to components) and add in the relevent roles
			int sharedObjectCount2 = styleInfo.SharedObjects.Count;
			for (int i = 0; i < sharedObjectCount2; i++)
			{
				SharedObjectInfo sharedInfo = styleInfo.SharedObjects[i];

				// Create a list for the roles.
				List<string> roles = new List<string>();

				// Get the roles recursively by going up the hierarchy.
				StyleHashtable<SharedObjectInfo, SharedObjectInfo> addedSharedObjects = CreateHashtable<SharedObjectInfo, SharedObjectInfo>();
				// Collects roles from this shared object and from every registered base type. The
				// visited table keeps each shared object from being processed twice.
				AddSharedObjectRoles(sharedInfo, roles, addedSharedObjects, sharedObjectInfoTable, sharedObjectInfoTypeTable);

				// now find the role info object and add it to the related role list.
				// note - we remove any duplicates as well
				StyleUtilities.RemoveDuplicates<string>(roles, StyleUtilities.StringComparer);

				foreach (string roleName in roles)
				{
					if (null != roleName)
					{
						RoleNode roleNode;
						if (roleTable.TryGetValue(roleName, out roleNode))
						{
							sharedInfo.RelatedRoles.Add(roleNode);
						}
					}
				}
			}

			// once we are done call sorted on each collection...
			styleInfo.RootRoles.Sort();
			styleInfo.ComponentRoles.Sort();
			styleInfo.SharedObjects.Sort();

			return styleInfo;
		}

		/// <summary>
		/// Create a hashtable to hold the supported composite component properties
		/// </summary>
		/// <param name="assemblyInfos"></param>
		/// <returns></returns>
		internal static StyleHashtable<string, SupportedComponentProperties> CreateSupportedComponentProps(AssemblyStyleInfo[] assemblyInfos)
		{
			StyleHashtable<string, SupportedComponentProperties> table = CreateHashtable<string, SupportedComponentProperties>();

			UpdateSupportedCompProps(table, assemblyInfos);

			return table;
		}

		/// <summary>
		/// Create a hashtable to hold the supported role properties.
		/// </summary>
		/// <param name="assemblyInfos"></param>
		/// <returns></returns>
		internal static StyleHashtable<string, SupportedRoleProperties> CreateSupportedRoleProps(AssemblyStyleInfo[] assemblyInfos)
		{
			StyleHashtable<string, SupportedRoleProperties> table = CreateHashtable<string, SupportedRoleProperties>();

			UpdateSupportedRoleProps(table, assemblyInfos);

			return table;
		}

		/// <summary>
		/// Converts the specified cursor to its string equivalent using XML.
		/// </summary>
		/// <param name="cursor"></param>
		/// <returns></returns>
		internal static string CursorToXmlString(Cursor cursor)
		{

			// first see if its a static cursor from Cursors
			PropertyInfo[] propInfos = typeof(Cursors).GetProperties(BindingFlags.Public | BindingFlags.Static);
			PropertyInfo[] propInfos2 = propInfos;
			propInfos2 = propInfos;

			PropertyInfo[] infoArray = propInfos2;
			for (int i = 0; i < infoArray.Length; i++)
			{
				PropertyInfo info = infoArray[i];

				// Matches by reference against the static Cursors properties and writes the
				// property name, which ParseCursor reads back with an exact, case-sensitive match.
				// Any other cursor is written as base64.
				if (info.PropertyType == typeof(Cursor))
				{
					if ((Cursor)info.GetValue(null, Type.EmptyTypes) == cursor)
						return info.Name;
				}
			}

			// otherwise serialize it
			return ValueToSerializedByteArray(cursor);
		}

		/// <summary>
		/// Invoked internally by controls that support styling in a composite app when
		/// a role property changes. This will clear their cache of resolved properties
		/// </summary>
		/// <param name="ultraControlBase"></param>
		internal static void DirtyCachedPropertyVals(UltraControlBase ultraControlBase)
		{
			ComponentRole role = StyleUtilities.GetComponentRole(ultraControlBase);

			if (null != role)
				role.ClearCachedPropertyValues();
		}

        internal static void DisposeHashtable<TKey,TValue>(StyleUtilities.StyleHashtable<TKey,TValue> table)
        {
            if (table != null)
            {
                // Every value that implements IDisposable is disposed before the table is emptied.
                // The table can be reused afterwards.
                foreach (TValue value in table.Values)
                {
                    IDisposable disposable = value as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }

                table.Clear();
            }
        }

		/// <summary>
		/// Indicates whether two values are equal.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		/// <returns></returns>
		internal static bool Equals(object x, object y)
		{
			if (x is Color && y is Color)
				return ((Color)x == (Color)y);
			else
				return object.Equals(x, y);
		}

		/// <summary>
		/// Finds the property in the array that has a matching name (case insensitive)
		/// </summary>
		/// <param name="propertyName"></param>
		/// <param name="properties"></param>
		/// <returns></returns>
		internal static AppStyleProperty FindProperty(string propertyName, AppStyleProperty[] properties)
		{
			AppStyleProperty foundProperty = null;

			if (null != properties)
			{
				for (int i = 0; i < properties.Length; i++)
				{
					// AreEqual is an ordinal, case-sensitive comparison, and the first match wins.
					if (AreEqual(propertyName, properties[i].PropertyName))
					{
						foundProperty = properties[i];
						break;
					}
				}
			}

			return foundProperty;
		}

		/// <summary>
		/// Converts the name of an appearance property to the value in the AppearancePropFlags
		/// </summary>
		/// <param name="attributeName">The name of the appearance property</param>
		/// <returns></returns>
		internal static AppearancePropFlags GetAppearancePropFromAttribute(string attributeName)
		{
			AppearancePropFlags flags;

			// An unknown name gives the zero value of AppearancePropFlags. A null name throws
			// ArgumentNullException.
			if (appearanceAttribTable.TryGetValue(attributeName, out flags))
				return flags;

			return default(AppearancePropFlags);
		}

		/// <summary>
		/// Helper method invoked to get the assembly info types for the specified assembly
		/// </summary>
		/// <param name="list"></param>
		/// <param name="assembly"></param>
		internal static void GetAssemblyInfoTypes(List<Type> list, Assembly assembly)
		{
			try
			{
				// Dynamic AssemblyBuilder assemblies and reflection-only assemblies are skipped.
				// Reflection-only assemblies cannot create attribute instances.
				if (assembly.GetType() == typeof(AssemblyBuilder))
					return;

                if (assembly.ReflectionOnly)
                    return;

				object[] attributes = assembly.GetCustomAttributes(typeof(Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfoAttribute), false);
				if (null != attributes && attributes.Length > 0)
				{
					// loop thru all of the custom attributes
					foreach (object attr in attributes)
					{
						list.Add(((Infragistics.Win.AppStyling.Definitions.AssemblyStyleInfoAttribute)attr).AssemblyStyleInfoType);
					}
				}
			}
			catch (Exception)
			{
			}
		}

        /// <summary>
        /// Returns the number of bits that are set in the value.
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        internal static int GetBitCount(StyleProperty bits)
        {
            // StyleProperty is counted through the 32-bit overload, while the other flag enums use
            // the 64-bit one.
            return GetBitCount((int)bits);
        }

        /// <summary>
        /// Returns the number of bits that are set in the value.
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        internal static int GetBitCount(AppearancePropFlags bits)
        {
            return GetBitCount((long)bits);
        }

        /// <summary>
        /// Returns the number of bits that are set in the value.
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        internal static int GetBitCount(RoleState bits)
        {
            return GetBitCount((long)bits);
        }

        /// <summary>
        /// Returns the number of bits that are set in the value.
        /// </summary>
        /// <param name="bits"></param>
        /// <returns></returns>
        internal static int GetBitCount(int bits)
        {
            // Counts set bits. The uint cast makes a negative value count its sign bit too, and
            // the j < 32 bound ends the loop before i wraps to zero. Example: 11 (0b1011) gives 3,
            // and -1 gives 32.
            int count = 0;
            uint i = 1;
            uint localFlags = (uint)bits;
            for (int j = 0; j < 32 && i <= localFlags; i <<= 1, j++)
            {
                if ((localFlags & i) != 0)
                    count++;
            }

            return count;
        }

		/// <summary>
		/// Returns the number of bits that are set in the value.
		/// </summary>
		/// <param name="bits"></param>
		/// <returns></returns>
		internal static int GetBitCount(long bits)
		{
			// 64-bit form of the count. The ulong cast and the j < 64 bound play the same roles as
			// in the int overload.
			int count = 0;
			ulong i = 1;
            ulong localFlags = (ulong)bits;
            for (int j = 0; j < 64 && i <= localFlags; i <<= 1, j++)
			{
				if ((localFlags & i) != 0)
					count++;
			}

			return count;
		}

		/// <summary>
		/// Invoked by the ColorPicker and ColorPickerDropDown controls to retrieve the
		/// next cached property value
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="prop"></param>
		/// <param name="val"></param>
		/// <returns></returns>
		internal static bool GetCachedPropertyVal(UltraControlBase ultraControlBase, ColorPickerCachedProperty prop, out object val)
		{
			return StyleUtilities.GetCachedPropertyVal(ultraControlBase, (int)prop, out val);
		}

		private static bool GetCachedPropertyVal(UltraControlBase ultraControlBase, int prop, out object val)
		{
			ComponentRole role = StyleUtilities.GetComponentRole(ultraControlBase);

			if (null != role)
				return role.GetCachedProperty(prop, out val);

			val = null;

			return false;
		}

		/// <summary>
		/// Returns the associated ComponentRole given a UltraControlBase
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <returns></returns>
		internal static ComponentRole GetComponentRole(UltraControlBase ultraControlBase)
		{
			if (null != ultraControlBase)
				return ultraControlBase.ComponentRole;

			return null;
		}

		/// <summary>
		/// Returns the default cursor (or based on the state).
		/// </summary>
		/// <param name="element"></param>
		/// <param name="state"></param>
		/// <param name="fallbackCursor"></param>
		/// <returns></returns>
		internal static Cursor GetCursor(UIElement element, RoleState state, Cursor fallbackCursor)
		{
			UIRole role = element.UIRole;
			Cursor cursor = fallbackCursor;

			// The style's cursor is used only when the role sets one for this state and the
			// resolution order lets the style apply at all. Otherwise fallbackCursor is returned.
			if (null != role &&
				role.HasAppearancePropertyBeenSet(state, AppearancePropFlags.Cursor))
			{
				ComponentRole component = element.GetComponentRole();
				ResolutionOrderInfo order = ComponentRole.GetResolutionOrderInfo(component);

				if (order.UseStyleAfter == true || order.UseStyleBefore == true)
				{
					AppearanceData appData = new AppearanceData();
					AppearancePropFlags requestedProps = AppearancePropFlags.Cursor;

					role.ResolveAppearance(ref appData, ref requestedProps, state);

					cursor = appData.Cursor;
				}
			}

			return cursor;
		}

		/// <summary>
		/// Returns the default value for the specified appearance property
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		internal static object GetDefaultValue(AppearancePropFlags property)
		{
			// Throws KeyNotFoundException for properties with no entry in CreateDefaultValues.
			return DefaultValues[property];
		}

		/// <summary>
		/// Returns the default value for the specified property
		///</summary>
		/// <param name="property"></param>
		/// <returns></returns>
		internal static object GetDefaultValue(StyleProperty property)
		{
			return DefaultValues[property];
		}

		/// <summary>
		/// Returns the name of the enumeration member value used for the XML element.
		/// </summary>
		/// <param name="enumValue"></param>
		/// <returns></returns>
        internal static string GetEnumXmlTagName(Enum enumValue)
        {
            // Lowercases the first character with the invariant culture, so BackColor becomes
            // backColor. For a combined flags value ToString gives "A, B", and only the very first
            // character changes.
            string name = enumValue.ToString();
            if ( name.Length > 1 )
            {
                char ch = char.ToLower( name[0], StyleUtilities.CultureInfo );
                return ch.ToString() + name.Substring( 1 );
            }
            else if ( name.Length == 1 )
            {
                return name.ToLower( StyleUtilities.CultureInfo );
            }

            return name;
        }

		/// <summary>
		/// Returns an array of assembly info types from all assemblies in the current
		/// app domain
		/// </summary>
		/// <returns></returns>
		internal static Type[] GetLoadedAssemblyInfoTypes()
		{
			List<Type> list = new List<Type>();

			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (null != assemblies)
			{
				foreach (Assembly assembly in assemblies)
				{
					GetAssemblyInfoTypes(list, assembly);
				}
			}

			return list.ToArray();
		}

		/// <summary>
		/// Returns a cached role (unless its not up to date)
		/// </summary>
		/// <param name="owner">The owner of editors</param>
		/// <param name="ownerContext">Context</param>
		/// <param name="roleName">The name of the role</param>
		/// <param name="role">The role cache (or null)</param>
		/// <returns>A valid role or null if the role could not be located</returns>
		internal static UIRole GetRole(EmbeddableEditorOwnerBase owner, object ownerContext, string roleName, ref UIRole role)
		{
			// owner must not be null. With no component role the cached role is returned
			// unchanged; otherwise it is refetched when empty or built from other style info.
			ComponentRole component = owner.GetComponentRole(ownerContext);

			if (null == component)
				return role;

			if (null == role || (null != component && !role.UsesSameStyleInfo(component)))
				role = component.GetRole(roleName);

			return role;
		}

		/// <summary>
		/// Gets the role for the owner returning out the resolution order info
		/// </summary>
		/// <param name="owner"> The owner of the editor</param>
		/// <param name="ownerContext"> Context for the owner</param>
		/// <param name="roleName"> The name of the role</param>
		/// <param name="order">out: The resolution order for the editor</param>
		/// <returns></returns>
		internal static UIRole GetRole(EmbeddableEditorOwnerBase owner, object ownerContext, string roleName, out ResolutionOrderInfo order)
		{
			return GetRole(owner.GetComponentRole(ownerContext), roleName, out order);
		}

		/// <summary>
		/// Return the role for the given element
		/// </summary>
		/// <param name="elem"></param>
		/// <param name="roleName"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		internal static UIRole GetRole(UIElement elem, string roleName, out ResolutionOrderInfo order)
		{
			return GetRole(elem.GetComponentRole(), roleName, out order);
		}

		internal static UIRole GetRole(ComponentRole component, string roleName, out ResolutionOrderInfo order)
		{
			// order is always assigned, including when component is null.
			order = ComponentRole.GetResolutionOrderInfo(component);

			if (null == component)
				return null;

			return component.GetRole(roleName);
		}

		/// <summary>
		/// Return the role for the given element
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="roleName"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		internal static UIRole GetRole(IValueListOwner owner, string roleName, out ResolutionOrderInfo order)
		{
			// A null owner or one without a control resolves as if there were no component role.
			ComponentRole component = (owner == null || owner.UltraControl == null) ? null : owner.UltraControl.ComponentRole;

			return GetRole(component, roleName, out order);
		}

		/// <summary>
		/// Gets the role for the owner
		/// </summary>
		/// <param name="owner"> The owner of the editor</param>
		/// <param name="ownerContext"> Context for the owner</param>
		/// <param name="roleName"> The name of the role</param>
		/// <returns></returns>
		internal static UIRole GetRole(EmbeddableEditorOwnerBase owner, object ownerContext, string roleName)
		{
			ComponentRole component = owner.GetComponentRole(ownerContext);
			if (null == component)
				return null;

			return component.GetRole(roleName);
		}

		/// <summary>
		/// Returns a role and an order info
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="roleName"></param>
		/// <param name="order"></param>
		/// <returns></returns>
		internal static UIRole GetRole(UltraControlBase ultraControlBase, string roleName, out ResolutionOrderInfo order)
		{
			ComponentRole component = ultraControlBase.ComponentRole;

			order = ComponentRole.GetResolutionOrderInfo(component);

			if (null == component)
				return null;

			return component.GetRole(roleName);
		}

		/// <summary>
		/// Returns the component role from an owner given a context
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		internal static ComponentRole GetComponentRole(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			if (null == owner)
				return null;

			return owner.GetComponentRole(ownerContext);
		}

		/// <summary>
		/// Returns the ResolutionOrder for the given ownerContext
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="ownerContext"></param>
		/// <returns></returns>
		internal static ResolutionOrderInfo GetResolutionOrder(EmbeddableEditorOwnerBase owner, object ownerContext)
		{
			ComponentRole component = owner.GetComponentRole(ownerContext);

			return ComponentRole.GetResolutionOrderInfo(component);
		}

		/// <summary>
		/// Get the resolution order for the editor
		/// </summary>
		/// <param name="editorElem"></param>
		/// <returns></returns>
		internal static ResolutionOrderInfo GetResolutionOrder(EmbeddableUIElementBase editorElem)
		{
			if (null == editorElem)
				return ComponentRole.GetResolutionOrderInfo(null);

			return GetResolutionOrder(editorElem.Owner, editorElem.OwnerContext);
		}

		/// <summary>
		/// Returns the property value from the given component role
		/// </summary>
		/// <param name="role"></param>
		/// <param name="sharedObjectName"></param>
		/// <param name="property"></param>
		/// <returns></returns>
		internal static object GetPropertyValue(ComponentRole role, string sharedObjectName, string property)
		{
			if (role == null)
				return null;

			return role.GetProperty(sharedObjectName, property);
		}

		/// <summary>
		/// Returns the index into the array of flags for the given bit
		/// </summary>
		internal static int IndexOfBit(int propertyBit, int propertiesSet)
		{
			// Returns how many bits of propertiesSet lie below propertyBit, which is that bit's
			// slot in a packed array. propertyBit is expected to be a single bit. Example:
			// propertyBit 0b1000 with propertiesSet 0b1101 counts bits 1 and 4, so the index is 2.
			// A propertyBit of 0 or 1 always gives 0.
			uint i1 = 1;
			int index = 0;
            uint localPropertyBits = (uint)propertyBit;
            uint localPropertiesSet = (uint)propertiesSet;            

            for (; i1 < localPropertyBits; i1 <<= 1)
			{
				if ((localPropertiesSet & i1) != 0)
					index++;
			}

			return index;
		}

        /// <summary>
        /// Returns the index into the array of flags for the given bit
        /// </summary>
        internal static int IndexOfBit(long propertyBit, long propertiesSet)
        {
            // Same as the int overload. The ulong casts let bit 63 (a negative long) work as a
            // plain magnitude, so every lower bit is still visited.
            ulong i1 = 1;
            int index = 0;
            ulong localPropertyBits = (ulong)propertyBit;
            ulong localPropertiesSet = (ulong)propertiesSet;

            for (; i1 < localPropertyBits; i1 <<= 1)
            {
                if ((localPropertiesSet & i1) != 0)
                    index++;
            }

            return index;
        }

        internal static void IterateBitArrayHelper(long bitsToProcess, object context, BitArrayIteratorCallback callback)
        {
            // Calls back once for each set bit, lowest first. Example: 0b101 gives callbacks for 1
            // and then 4. Each bit is cleared as it is processed, so the loop ends right after the
            // highest set bit. This works for bit 63 as well, where currentBit becomes
            // long.MinValue.
            long currentBit = 1;

            while (bitsToProcess != 0)
            {
                if (( bitsToProcess & currentBit ) != 0)
                {
                    // Clear the bit to be processed.
                    bitsToProcess ^= currentBit;

                    callback( currentBit, context );
                }

                currentBit <<= 1;
            }
        }

		/// <summary>
		/// Helper used to copy the array contents through the specified bit mask. If the item
		/// in the dest item is populated, it will not overwrite it..
		/// </summary>
		/// <param name="source"></param>
		/// <param name="srcBits"></param>
		/// <param name="dest"></param>
		/// <param name="destBits"></param>
		internal static void MergeArrays(object[] source, long srcBits, object[] dest, long destBits)
		{
			// Copies between two packed arrays. Each array holds one slot per set bit of its mask,
			// in bit order, so a bit's slot is the count of lower set bits. Only bits present in
			// both masks are copied, and a dest slot that is already non-null is kept. Example:
			// srcBits 0b0110 puts bit 2 in source[0] and bit 4 in source[1]; destBits 0b1100 puts
			// bit 4 in dest[0] and bit 8 in dest[1]; only bit 4 is shared, so dest[0] gets
			// source[1] if it was null.
			ulong currentBit = 1;
			int srcIndex = 0, destIndex = 0;
            ulong sourceBits = (ulong)srcBits;
            ulong destinationBits = (ulong)destBits;
            ulong syncedBits = sourceBits & destinationBits;

            // The loop stops once every shared bit has been handled, so bits above the highest
            // shared bit never advance the indexes.
            for (; syncedBits != 0 && currentBit <= sourceBits; currentBit <<= 1)
			{
                // The copy must come before the index increments below, because srcIndex and
                // destIndex must still be the rank of the current bit when the slots are read.
                if ( (syncedBits & currentBit) != 0ul)
				{
					syncedBits ^= currentBit;
					if (null == dest[destIndex])
					    dest[destIndex] = source[srcIndex];
				}

                if ( (sourceBits & currentBit) != 0ul )
					srcIndex++;

                if ((destinationBits & currentBit) != 0ul )
					destIndex++;
			}
		}

		/// <summary>
		/// Parses a string into a bool value
		/// </summary>
		/// <param name="boolStr"></param>
		/// <returns></returns>
		internal static object ParseBool(string boolStr)
		{
			TypeConverter converter = new BooleanConverter();

			return ConvertFromString(converter, boolStr);
		}

		/// <summary>
		/// Converts the specified serialized string into a Color 
		/// </summary>
		/// <param name="colorString">The color as a string value</param>
		/// <returns>A new instance of the Color class </returns>
		internal static object ParseColor(string colorString)
		{
			object result;

			// Custom named colors go through NamedColor. Everything else goes through
			// ColorConverter with the invariant culture.
			if (false == NamedColor.IsCustomColor(colorString))
			{
				TypeConverter converter = new ColorConverter();
				result = StyleUtilities.ConvertFromString(converter, colorString);
			}
			else
			{
				result = NamedColor.GetNamedColor(colorString);
			}

			return result;
		}

		/// <summary>
		/// Converts the specified value to a cursor (either from the Cursors class or serialized with base64 encoding
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static object ParseCursor(string value)
		{
			object ret = null;

			// first see if its a static cursor in Cursors
			PropertyInfo[] propInfos = typeof(Cursors).GetProperties(BindingFlags.Public | BindingFlags.Static);
			PropertyInfo[] propInfos2 = propInfos;
			propInfos2 = propInfos;

			foreach (PropertyInfo info in propInfos2)
			{
				if (info.PropertyType == typeof(Cursor) && info.Name == value)
				{
					ret = info.GetValue(null, Type.EmptyTypes);
					break;
				}
			}

			// see if it was serialized
			if (null == ret)
			{
				object temp = ParseSerializedObject(value);
				Cursor cursor = temp as Cursor;

				if (null != cursor)
					ret = cursor;
			}

			return ret;
		}

		/// <summary>
		/// Converts the specified value to its enum equivalent.
		/// </summary>
		/// <param name="enumType"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static Enum ParseEnum(Type enumType, string value)
		{
			// Matching is case-sensitive. Unknown names throw ArgumentException.
			return (Enum)Enum.Parse(enumType, value, false);
		}

		/// <summary>
		/// Trys to convert the string value to a floating point value
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static float ParseFloat(string value)
		{
			float ret = 0;
			// NumberStyles.Float has no thousands separator, so "1.5" parses and "1,5" throws
			// FormatException.
			ret = Single.Parse(value, NumberStyles.Float, StyleUtilities.CultureInfo);

			return ret;
		}

		/// <summary>
		/// Converts the specified value back into an Icon (assumes its serialized with Base64 encoding.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static object ParseIcon(string value)
		{
			object ret = null;

			object temp = ParseSerializedObject(value);
			// A decoded object of another type gives null rather than an exception.
			Icon icon = temp as Icon;

			if (null != icon)
				ret = icon;

			return ret;
		}

		/// <summary>
		/// Converts the specified value back into an image (assumes its serialized with 
		/// Base64 encoding.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static object ParseImage(string value)
		{
			object ret = null;

			// attempt to deserialize it
			object temp = ParseSerializedObject(value);
			Image image = temp as Image;

			if (null != image)
				ret = image;

			return ret;
		}

		/// <summary>
		/// Tries to convert the string to an short
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static short ParseShort(string value)
		{
			short ret = 0;
			// Values outside the range -32768 to 32767 throw OverflowException.
			ret = Int16.Parse(value, NumberStyles.Integer, StyleUtilities.CultureInfo);

			return ret;
		}

		/// <summary>
		/// Converts a class that was serialzied to a string with base64 encoding into the
		/// specified object.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static object ParseSerializedObject(string value)
		{
			byte[] bytes = Convert.FromBase64String(value);
			IFormatter binFormatter = new BinaryFormatter();
			binFormatter.Binder = new Infragistics.Win.Serialization.Binder();
			object obj = null;

			using (MemoryStream stream = new MemoryStream(bytes))
			{
				obj = binFormatter.Deserialize(stream);
			}

			return obj;
		}

		internal static object ParseStretchMargins(string marginsString)
		{
			TypeConverter converter = new ImageBackgroundStretchMargins.ImageBackgroundStretchMarginsConverter();
			ImageBackgroundStretchMargins margins = StyleUtilities.ConvertFromString(converter, marginsString) as ImageBackgroundStretchMargins;

			// A value equal to the default (Empty) comes back as null, so it is treated as not
			// set. Anything that is not stretch margins also ends up null.
			if (false == object.Equals(margins, StyleUtilities.GetDefaultValue(AppearancePropFlags.ImageBackgroundStretchMargins)))
				return margins;

			return null;
		}

		/// <summary>
		/// Converts the string to a Size 
		/// </summary>
		/// <param name="sizeStr"></param>
		/// <returns></returns>
		internal static object ParseSize(string sizeStr)
		{
			TypeConverter converter = new SizeConverter();

			return ConvertFromString(converter, sizeStr);
		}

		/// <summary>
		/// Removes duplicates from the given list.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="items"></param>
		/// <param name="comparer"></param>
		internal static void RemoveDuplicates<T>(List<T> items, IComparer<T> comparer)
		{
			if (null != items && items.Count > 1)
			{
				// sort the list first - this will cause the duplicates to be
				// right next to each other.
				Utilities.SortMergeGeneric<T>(items, comparer);

				// The list is sorted in place, so callers see the items in comparer order
				// afterward. The first item of each run of equal items is kept.
				T lastItem = items[0];

				for (int i = 1; i < items.Count; i++)
				{
					if (0 != comparer.Compare(lastItem, items[i]))
						lastItem = items[i];
					else
					{
						items.RemoveAt(i);
						// Steps back so the item shifted into slot i is compared as well.
						i--;
					}
				}
			}
		}


		/// <summary>
		/// Helper method used to remove an item from an array based on the flag
		/// </summary>
		/// <param name="array"></param>
		/// <param name="flag"></param>
		/// <param name="flags"></param>
		internal static void RemoveItemHelper(object[] array, long flag, long flags)
		{
			// flags must still include flag when this is called, because total counts it as one of
			// the occupied slots. Example: flags 0b1011 and flag 0b0010 give index 1 and total 3,
			// so array[2] moves to array[1] and array[2] is cleared. The caller clears flag from
			// its mask afterwards.
			int index = StyleUtilities.IndexOfBit(flag, flags);
			int total = StyleUtilities.GetBitCount(flags);

			// if not the last item then shift the items (don't shift the last item).
			if (index < total - 1)
			{
                // Shifts the later slots down by one so the packed order still matches the
                // remaining bits, then clears the now-unused last slot.
                Array.Copy( array, index + 1, array, index, total - index - 1 );
                array[total - 1] = null;
			}
			else // otherwise clear it
			{
				array[index] = null;
			}
		
		}

		/// <summary>
		/// Adds the custom properties of each component to the table (by component name).
		/// </summary>
		/// <param name="table"></param>
		/// <param name="assemblyInfos"></param>
		internal static void UpdateCustomPropertyTable(StyleHashtable<string, AppStyleProperty[]> table, AssemblyStyleInfo[] assemblyInfos)
		{
			// The first component with a given name and a non-empty custom property list wins.
			// Components without custom properties get no entry.
			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					ComponentRoleDefinition[] comps = assemblyInfo.GetComponents();
					if (null != comps && comps.Length > 0)
					{
						foreach (ComponentRoleDefinition comp in comps)
						{
							if (null != comp && null != comp.CustomProperties && comp.CustomProperties.Length > 0 &&
								false == table.ContainsKey(comp.Name))
								table.Add(comp.Name, comp.CustomProperties);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds each role that has a base role to the table (role name to base role name).
		/// </summary>
		/// <param name="table"></param>
		/// <param name="assemblyInfos"></param>
		internal static void UpdateRoleHierarchy(StyleHashtable<string, string> table, AssemblyStyleInfo[] assemblyInfos)
		{
			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					UIRoleDefinition[] roles = assemblyInfo.GetRoles();
					if (null != roles && roles.Length > 0)
					{
						foreach (UIRoleDefinition role in roles)
						{
							// Only roles with a base role are added. A repeated role name makes
							// Add throw.
							if (null != role && null != role.BaseRole && role.BaseRole.Length > 0)
								table.Add(role.Name, role.BaseRole);
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the shared object definitions (by name and by type) and then replaces the
		/// entry for each name with the sorted custom properties of the shared object and its base types.
		/// </summary>
		/// <param name="table"></param>
		/// <param name="assemblyInfos"></param>
		internal static void UpdateSharedCustomPropertyTable(StyleHashtable<object, object> table, AssemblyStyleInfo[] assemblyInfos)
		{
			// The table holds each definition under both its name and its Type. A definition is
			// taken only when both keys are new, so the first assembly to register a name or type
			// wins.
			List<SharedObjectDefinition> sharedDefs = new List<SharedObjectDefinition>();

			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					SharedObjectDefinition[] sharedObjs = assemblyInfo.GetSharedObjects();
					if (null != sharedObjs && sharedObjs.Length > 0)
					{
						foreach (SharedObjectDefinition sharedObj in sharedObjs)
						{
							if (null != sharedObj && false == table.ContainsKey(sharedObj.Name) &&
								false == table.ContainsKey(sharedObj.ObjectType))
							{
								sharedDefs.Add(sharedObj);
								table.Add(sharedObj.Name, sharedObj);
								table.Add(sharedObj.ObjectType, sharedObj);
							}
						}
					}
				}
			}

			foreach (SharedObjectDefinition sharedDef in sharedDefs)
			{
				StyleHashtable<string, AppStyleProperty> props = CreateHashtable<string, AppStyleProperty>();

				// Walks from the object's own type up to object. The derived type is visited
				// first, so its property wins over a base property of the same name.
				for (Type type = sharedDef.ObjectType; null != type; type = type.BaseType)
				{
					SharedObjectDefinition typeDef = null;
					object entry;
					// Type keys still hold definitions at this point. Only name keys are
					// overwritten below, so the cast holds.
					if (table.TryGetValue(type, out entry))
						typeDef = (SharedObjectDefinition)entry;

					if (null != typeDef && null != typeDef.CustomProperties)
					{
						foreach (AppStyleProperty prop in typeDef.CustomProperties)
						{
							if (false == props.ContainsKey(prop.PropertyName))
								props.Add(prop.PropertyName, prop);
						}
					}
				}

				AppStyleProperty[] properties = new AppStyleProperty[props.Count];
				props.Values.CopyTo(properties, 0);
				Array.Sort<AppStyleProperty>(properties, new AppStylePropertyComparer());
				// After this pass, name keys map to sorted AppStyleProperty arrays, while Type
				// keys still map to SharedObjectDefinition.
				table[sharedDef.Name] = properties;
			}
		}

		/// <summary>
		/// Adds the supported properties of each component to the table (by component name).
		/// </summary>
		/// <param name="table"></param>
		/// <param name="assemblyInfos"></param>
		internal static void UpdateSupportedCompProps(StyleHashtable<string, SupportedComponentProperties> table, AssemblyStyleInfo[] assemblyInfos)
		{
			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					ComponentRoleDefinition[] comps = assemblyInfo.GetComponents();
					if (null != comps && comps.Length > 0)
					{
						foreach (ComponentRoleDefinition comp in comps)
						{
							if (null != comp)
							{
								SupportedComponentProperties props = comp.SupportedProperties;

								// Components with scrollbars or all editors always get the
								// ButtonStyle flag, whatever their declared supported properties.
								if (comp.UsesScrollbars || comp.EditorType == ComponentRoleDefinition.AllEditors)
									props |= SupportedComponentProperties.ButtonStyle;

								// A component name repeated across assemblies makes Add throw.
								table.Add(comp.Name, props);
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Adds the supported properties of each role to the table (by role name).
		/// </summary>
		/// <param name="table"></param>
		/// <param name="assemblyInfos"></param>
		internal static void UpdateSupportedRoleProps(StyleHashtable<string, SupportedRoleProperties> table, AssemblyStyleInfo[] assemblyInfos)
		{
			foreach (AssemblyStyleInfo assemblyInfo in assemblyInfos)
			{
				if (null != assemblyInfo)
				{
					UIRoleDefinition[] roles = assemblyInfo.GetRoles();
					if (null != roles && roles.Length > 0)
					{
						foreach (UIRoleDefinition role in roles)
							table.Add(role.Name, role.SupportedProperties);
					}
				}
			}
		}

		/// <summary>
		/// Serializes the specified value and returns it as a base64 string.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static string ValueToSerializedByteArray(object value)
		{
			IFormatter binFormatter = new BinaryFormatter();
			string result;

			using (MemoryStream stream = new MemoryStream())
			{
				binFormatter.Serialize(stream, value);
				stream.Position = 0;
				byte[] bytes = stream.GetBuffer();
				result = Convert.ToBase64String(bytes);
			}

			return result;
		}

		/// <summary>
		/// Converts the specified value to its string equivalent used in XML.
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal static string ValueToXmlString(object value)
		{
			if (null == value)
				return null;

			// The order of the checks matters: NamedColor is tested before Color so the original
			// name is written, and custom color names are kept as text so ParseColor can map them
			// back through NamedColor.
			string str = value as string;
			if (null != str)
				return str;

			NamedColor namedColor = value as NamedColor;
			if (null != namedColor)
				return namedColor.Original.Name;

			if (value is Color)
			{
				Color color = (Color)value;
				if (NamedColor.IsCustomColor(color.Name))
					return color.Name;

				return ConvertToString(new ColorConverter(), value);
			}

			Cursor cursor = value as Cursor;
			if (null != cursor)
				return CursorToXmlString(cursor);

			if (value is Image)
				return ValueToSerializedByteArray(value);

			// Enums, primitives and decimal are formatted with the invariant culture so files read
			// the same on every locale. Types not handled here return null.
			if (value is Enum || value.GetType().IsPrimitive || value is decimal)
			{
				IFormattable formattable = value as IFormattable;
				if (null != formattable)
					return formattable.ToString(null, StyleUtilities.CultureInfo);

				return value.ToString();
			}

			if (value is ImageBackgroundStretchMargins)
				return ConvertToString(new ImageBackgroundStretchMargins.ImageBackgroundStretchMarginsConverter(), value);

			GlyphInfoBase glyphInfo = value as GlyphInfoBase;
			if (null != glyphInfo)
				return ConvertGlyphInfoToString(glyphInfo);

			return null;
		}

        private static void AddSharedObjectHelper(ComponentRoleInfo componentRole, SharedObjectInfo sharedObjectToAdd, StyleHashtable<string, SharedObjectInfo> sharedObjectInfoTable)
        {
            // The object is added before its related shared objects are visited, so a cycle among
            // related objects stops at the Contains check.
            if (!componentRole.SharedObjects.Contains(sharedObjectToAdd))
            {
                componentRole.SharedObjects.Add(sharedObjectToAdd);

                if (sharedObjectToAdd.Info.RelatedSharedObjects != null)
                    foreach (string sharedObject in sharedObjectToAdd.Info.RelatedSharedObjects)
                    {
                        SharedObjectInfo temp;
                        if (sharedObject != null && sharedObjectInfoTable.TryGetValue(sharedObject, out temp))
                            AddSharedObjectHelper(componentRole, temp, sharedObjectInfoTable);
                    }
            }
        }

        private static void AddSharedObjectRoles(SharedObjectInfo sharedInfo, List<string> roles, StyleHashtable<SharedObjectInfo, SharedObjectInfo> addedSharedObjects, StyleHashtable<string, SharedObjectInfo> sharedObjectInfoTable, StyleHashtable<Type, SharedObjectInfo> sharedObjectInfoTypeTable)
        {
            // If the object has already been added, return already.
            if (addedSharedObjects.ContainsKey(sharedInfo))
                return;

            // Add the object to the list added objects.
            addedSharedObjects.Add(sharedInfo, sharedInfo);

            // Get the details of the object and its base.
            SharedObjectDefinition def = sharedInfo.Info;

            // Add the roles of the current shared object to the list.
            if (def.RelatedRoles != null)
                roles.AddRange(def.RelatedRoles);

            // Walk up the base types.
            Type parentType = def.ObjectType.BaseType;
            for (; parentType != null; parentType = parentType.BaseType)
            {
                SharedObjectInfo parentInfo;
                if (sharedObjectInfoTypeTable.TryGetValue(parentType, out parentInfo))
                    AddSharedObjectRoles(parentInfo, roles, addedSharedObjects, sharedObjectInfoTable, sharedObjectInfoTypeTable);
            }
        }

		private static AssemblyStyleInfo CreateAssemblyInfo(Type assemblyInfoType)
		{
			AssemblyStyleInfo info;

			try
			{
				// The type needs a public parameterless constructor. A type that fails to
				// construct, or is not an AssemblyStyleInfo, gives null, and
				// CreateAssemblyStyleInfos drops it.
				info = System.Activator.CreateInstance(assemblyInfoType) as AssemblyStyleInfo;
			}
			catch (Exception)
			{
				info = null;
			}

			return info;
		}

		// There were a couple of places in the architecture where we were not
		// defining default values for properties properly.  While the serialization/
		// deserialization worked properly in all cases, certain 'merge' conditions
		// were not working properly, as it assumed that a value was explicitly
		// set if it was not really the default value itself.
		// [1] StretchMargins - the default value was the empty value, but when
		// deserializing, the default value was saved as null, which it never is
		// duing actual assignment.
		// [2] BackColorAlpha(+2) - the default value for these properties would
		// be 'NotSet (= 0)', while the Alpha.Default value was used when the 
		// value of the property is accessed.  By setting the default values of 
		// these properties to Alpha.Default, we can fill in the gap and make
		// things work properly.
		// 
		private static Dictionary<Enum, object> CreateDefaultValues()
		{
			// Keys are boxed enums, so AppearancePropFlags and StyleProperty members with the same
			// number stay separate keys, because Enum equality also compares the type. The boxed
			// type of each default must match the property's real type, since object.Equals treats
			// (short)0, 0 and 0f as different.
			Dictionary<Enum, object> defaultValues = new Dictionary<Enum, object>(32);

			///////////////////////////////////////////
			// AppearancePropFlags.AlphaVariables
			defaultValues[AppearancePropFlags.BackColor] = Color.Empty;
			defaultValues[AppearancePropFlags.BackColor2] = Color.Empty;
			defaultValues[AppearancePropFlags.BackColorDisabled] = Color.Empty;
			defaultValues[AppearancePropFlags.BackColorDisabled2] = Color.Empty;
			defaultValues[AppearancePropFlags.ForeColor] = Color.Empty;
			defaultValues[AppearancePropFlags.ForeColorDisabled] = Color.Empty;
			defaultValues[AppearancePropFlags.BorderColor] = Color.Empty;
			defaultValues[AppearancePropFlags.BorderColor2] = Color.Empty;
			defaultValues[AppearancePropFlags.BorderColor3DBase] = Color.Empty;

			// AlphaLevel is a short, so its default is boxed as a short for the equality checks in
			// CalculateResolvedValue.
			defaultValues[AppearancePropFlags.AlphaLevel] = (short)0;

			defaultValues[AppearancePropFlags.BackColorAlpha] = Alpha.Default;
			defaultValues[AppearancePropFlags.BorderAlpha] = Alpha.Default;
			defaultValues[AppearancePropFlags.ForegroundAlpha] = Alpha.Default;
			defaultValues[AppearancePropFlags.ImageAlpha] = Alpha.Default;
			defaultValues[AppearancePropFlags.ImageBackgroundAlpha] =Alpha.Default;
			defaultValues[AppearancePropFlags.ThemedElementAlpha] = Alpha.Default;

			defaultValues[AppearancePropFlags.BackGradientAlignment] = GradientAlignment.Default;
			defaultValues[AppearancePropFlags.BackGradientStyle] = GradientStyle.Default;
			defaultValues[AppearancePropFlags.BackHatchStyle] = BackHatchStyle.Default;
			defaultValues[AppearancePropFlags.ImageBackgroundOrigin] = ImageBackgroundOrigin.Relative;
			defaultValues[AppearancePropFlags.ImageBackgroundStyle] = ImageBackgroundStyle.Default;

			///////////////////////////////////////////
			// AppearancePropFlags.FontVariables
			defaultValues[AppearancePropFlags.FontName] = string.Empty;
			defaultValues[AppearancePropFlags.FontBold] =
				defaultValues[AppearancePropFlags.FontItalic] =
				defaultValues[AppearancePropFlags.FontStrikeout] =
				defaultValues[AppearancePropFlags.FontUnderline] = DefaultableBoolean.Default;
			// FontSize is a float, so its default is boxed as 0f rather than 0.
			defaultValues[AppearancePropFlags.FontSize] = 0f;

			///////////////////////////////////////////
			// AppearancePropFlags.ImageVariables
			defaultValues[AppearancePropFlags.ImageHAlign] = 
				defaultValues[AppearancePropFlags.TextHAlign] = HAlign.Default;
 
			defaultValues[AppearancePropFlags.ImageVAlign] = 
				defaultValues[AppearancePropFlags.TextVAlign] = VAlign.Default;			
			defaultValues[AppearancePropFlags.TextTrimming] = TextTrimming.Default;

			///////////////////////////////////////////
			// StyleProperty items
			defaultValues[StyleProperty.BorderStyle] = 
				Infragistics.Win.UIElementBorderStyle.Default;

			defaultValues[StyleProperty.ButtonStyle] = 
				UIElementButtonStyle.Default;

			defaultValues[AppearancePropFlags.Image] = 
				defaultValues[AppearancePropFlags.Cursor] =
				defaultValues[AppearancePropFlags.ImageBackgroundDisabled] =
				defaultValues[AppearancePropFlags.ImageBackground] = null;

			// Parsing returns null for this value (see ParseStretchMargins), so a deserialized
			// default is still treated as not set.
			defaultValues[AppearancePropFlags.ImageBackgroundStretchMargins] = 
				ImageBackgroundStretchMargins.Empty;


			return defaultValues;
		}

		#endregion //Private methods

		#region Private Properties

		private static Dictionary<Enum, object> DefaultValues
		{
			get
			{
				// Double-checked lazy creation. The outer check avoids taking the lock once the
				// table exists, and the inner check stops two threads from both building it.
				if (null == defaultValues)
				{
					lock (DefaultValueLock)
					{
						if (null == defaultValues)
							defaultValues = CreateDefaultValues();
					}
				}

				return defaultValues;
			}
		}

			/// <summary>
			/// Role names are sorted and de-duplicated with the current culture, unlike value text,
			/// which always uses the invariant culture.
			/// </summary>
			internal static IComparer<string> StringComparer { get { return System.StringComparer.CurrentCulture; } }
		internal static System.Globalization.CultureInfo CultureInfo { get { return System.Globalization.CultureInfo.InvariantCulture; } }
		#endregion //Private Properties

		#region Private Static Methods

		private static RoleNode CreateRoleNode(StyleHashtable<string, RoleNode> roleNodeTable, 
			StyleHashtable<string, UIRoleDefinition> roleDefTable, UIRoleDefinition role, RoleNodeCollection rootNodes)
		{
			// Returns null when the role already has a node. A node is added to the table only
			// after its parent exists.
			if (false == roleNodeTable.ContainsKey(role.Name))
			{
				RoleNode parent = null;

				UIRoleDefinition baseRoleDef;
				if (null != role.BaseRole && role.BaseRole.Length > 0 && 
					roleDefTable.TryGetValue(role.BaseRole, out baseRoleDef))
				{
					// The base is built recursively when it has no node yet, so base roles always
					// sit above derived ones. A BaseRole that names no known role leaves the node
					// at the root.
					if (false == roleNodeTable.TryGetValue(role.BaseRole, out parent))
					{
						parent = CreateRoleNode(roleNodeTable, roleDefTable, baseRoleDef, rootNodes);
					}
				}

				RoleNode node = new RoleNode(role.Name, role.Description, parent, role.States, role.SupportedProperties);

				if (null == parent)
					rootNodes.Add(node);
				else
					parent.Nodes.Add(node);

				roleNodeTable.Add(role.Name, node);

				return node;
			}

			return null;
		}

		#endregion //Private Static Methods

		/// <summary>
		/// Update the border style if it has changed and return the 
		/// cached value
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="prop"></param>
		/// <param name="role"></param>
		/// <param name="controlVal"></param>
		/// <param name="resolveVal"></param>
		/// <returns></returns>
		internal static object CacheBorderStylePropertyValue(UltraControlBase ultraControlBase,
			ColorPickerCachedProperty prop, UIRole role, UIElementBorderStyle controlVal,
			UIElementBorderStyle resolveVal)
		{
			// A null role gives Default, which means "not set" in the cache calculation.
			UIElementBorderStyle borderStyle =
				StyleUtilities.GetRoleBorderStyle(ultraControlBase, role);

			return StyleUtilities.CachePropertyValue(ultraControlBase, (int)prop, borderStyle,
				controlVal, UIElementBorderStyle.Default, resolveVal);
		}

		/// <summary>
		/// Returns the UIElementBorderStyle for the specified role and control.
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="role"></param>
		/// <returns></returns>
		internal static UIElementBorderStyle GetRoleBorderStyle(UltraControlBase ultraControlBase,
			UIRole role)
		{
			return GetRoleBorderStyle(StyleUtilities.GetComponentRole(ultraControlBase), role);
		}

		/// <summary>
		/// Returns the UIElementBorderStyle for the specified role.
		/// </summary>
		/// <param name="componentRole"></param>
		/// <param name="role"></param>
		/// <returns></returns>
		internal static UIElementBorderStyle GetRoleBorderStyle(ComponentRole componentRole,
			UIRole role)
		{
			if (null == role)
				return UIElementBorderStyle.Default;

			return role.BorderStyle;
		}

		/// <summary>
		/// Caches the resolved value of the specified property.
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="prop"></param>
		/// <param name="styleValue"></param>
		/// <param name="controlVal"></param>
		/// <param name="defVal"></param>
		/// <param name="resolveVal"></param>
		/// <returns></returns>
		internal static object CachePropertyValue(
			UltraControlBase ultraControlBase,
			ColorPickerCachedProperty prop,
			object styleValue,
			object controlVal,
			object defVal,
			object resolveVal)
		{
			return StyleUtilities.CachePropertyValue(ultraControlBase, (int)prop,
				styleValue, controlVal, defVal, resolveVal);
		}

		/// <summary>
		/// Caches the resolved value of the specified property.
		/// </summary>
		/// <param name="ultraControlBase"></param>
		/// <param name="prop"></param>
		/// <param name="styleValue"></param>
		/// <param name="controlVal"></param>
		/// <param name="defVal"></param>
		/// <param name="resolveVal"></param>
		/// <returns></returns>
		internal static object CachePropertyValue(
			UltraControlBase ultraControlBase,
			int prop,
			object styleValue,
			object controlVal,
			object defVal,
			object resolveVal)
		{
			ComponentRole cr = StyleUtilities.GetComponentRole(ultraControlBase);

			if (null != cr)
			{
				return cr.CachePropertyValue(styleValue, controlVal, defVal, resolveVal, prop);
			}

			// Without a component role, only the control value is used and the style plays no
			// part.
			return ResolveValueHelper(controlVal, defVal, resolveVal);
		}

		private static object ResolveValueHelper(object val, object defVal, object resolveVal)
		{
			// If the value is default, and the default is not different than
			// the the default resolved value then use the default resolved 
			// value instead.
			// 
			if (defVal != resolveVal && object.Equals(val, defVal))
				return resolveVal;

			return val;
		}


		/// <summary>
        /// Resolves the button style using the specified resolution order.
        /// </summary>
		internal static UIElementButtonStyle GetResolvedButtonStyle(UIElement elem, UIElementButtonStyle controlVal, UIElementButtonStyle resolveVal)
		{
			UIRole role = elem.UIRole;
			ComponentRole component = elem.GetComponentRole();
			// The role's button style is used only when both the role and the component exist;
			// otherwise the control value decides.
			UIElementButtonStyle roleButtonStyle = (null != role && null != component) ? role.GetButtonStyle(component) : UIElementButtonStyle.Default;
			return StyleUtilities.CalculateResolvedValue(component, roleButtonStyle, controlVal, resolveVal);
		}

        /// <summary>
        /// Returns the cached role, refreshing it when it is not up to date, and returns out the resolution order info.
        /// </summary>
        /// <param name="role"></param>
        /// <param name="owner"></param>
        /// <param name="ownerContext"></param>
        /// <param name="roleName"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static UIRole GetCachedRoleHelper(ref UIRole role, EmbeddableEditorOwnerBase owner, object ownerContext, string roleName, out ResolutionOrderInfo order)
        {
            return GetCachedRoleHelper(ref role, owner.GetComponentRole(ownerContext), roleName, out order);
        }

        /// <summary>
        /// Returns the cached role, refreshing it when it is not up to date, and returns out the resolution order info.
        /// </summary>
        /// <param name="role"></param>
        /// <param name="componentRole"></param>
        /// <param name="roleName"></param>
        /// <param name="order"></param>
        /// <returns></returns>
        public static UIRole GetCachedRoleHelper(ref UIRole role, ComponentRole componentRole, string roleName, out ResolutionOrderInfo order)
        {
            order = ComponentRole.GetResolutionOrderInfo(componentRole);

            // Unlike GetRole with a ref role, a null componentRole clears the cached role here.
            if (null == role || null == componentRole || !role.UsesSameStyleInfo(componentRole))
                role = null != componentRole ? componentRole.GetRole(roleName) : null;

            return role;
        }

        /// <summary>
        /// Resolves the appearance if allowed.
        /// </summary>
        /// <param name="before"></param>
        /// <param name="order"></param>
        /// <param name="role"></param>
        /// <param name="appData"></param>
        /// <param name="flags"></param>
        /// <param name="state"></param>
        static internal void ResolveAppearance(bool before, ResolutionOrderInfo order, UIRole role, ref AppearanceData appData, ref AppearancePropFlags flags, RoleState state )
        {
            if (null != role)
            {
                // The style is applied either before or after the control's own appearance, and
                // only when the resolution order allows it at that point.
                bool applyStyle = before ? order.UseStyleBefore : order.UseStyleAfter;

                if (applyStyle)
                    role.ResolveAppearance(ref appData, ref flags, state);
            }
        }

		/// <summary>
		/// Returns the <see cref="RoleState"/> that matches the <see cref="CheckState"/>.
		/// </summary>
		/// <param name="checkState"></param>
		/// <returns></returns>
		public static RoleState GetRoleStateFromCheckState( CheckState checkState )
		{
			switch (checkState)
			{
				// Unmatched values fall through to Indeterminate.
				case CheckState.Unchecked : return RoleState.Unchecked;
				case CheckState.Checked: return RoleState.Checked;
				case CheckState.Indeterminate: return RoleState.Indeterminate;
			}

#pragma warning disable 162
			return RoleState.Indeterminate;
#pragma warning restore
		}

        #region GlyphInfo
	
		internal static string ConvertGlyphInfoToString(GlyphInfoBase glyphInfoBase)
		{
			// These names must match those in ParseGlyphInfo exactly, or a stored built-in glyph
			// will not be recognized. The built-ins are matched by reference, and anything else is
			// serialized.
			if ( UIElementDrawParams.StandardCheckBoxGlyphInfo == glyphInfoBase )
				return "StandardCheckBoxGlyphInfo";
			else if ( UIElementDrawParams.StandardRadioButtonGlyphInfo == glyphInfoBase )
				return "StandardRadioButtonGlyphInfo";
			else if ( UIElementDrawParams.Office2007CheckBoxGlyphInfo == glyphInfoBase )
				return "Office2007CheckBoxGlyphInfo";
			else if ( UIElementDrawParams.Office2007RadioButtonGlyphInfo == glyphInfoBase )
				return "Office2007RadioButtonGlyphInfo";
			else if ( UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo == glyphInfoBase )
				return "ScenicRibbonCheckBoxGlyphInfo";
			else if ( UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo == glyphInfoBase )
				return "ScenicRibbonRadioButtonGlyphInfo";
            else if ( UIElementDrawParams.Office2010CheckBoxGlyphInfo == glyphInfoBase )
                return "Office2010CheckBoxGlyphInfo";
            else if ( UIElementDrawParams.Office2010RadioButtonGlyphInfo == glyphInfoBase )
                return "Office2010RadioButtonGlyphInfo";
            else if ( UIElementDrawParams.Office2013CheckBoxGlyphInfo == glyphInfoBase )
                return "Office2013CheckBoxGlyphInfo";
            else if ( UIElementDrawParams.Office2013RadioButtonGlyphInfo == glyphInfoBase )
                return "Office2013RadioButtonGlyphInfo";

			// If it was a custom glyph info then we should serialize it.
			//
			return ValueToSerializedByteArray(glyphInfoBase);
		}

		internal static GlyphInfoBase ParseGlyphInfo(string value)
		{
            // Must stay in step with ConvertGlyphInfoToString. Text that names no built-in glyph
            // is treated as base64 serialized data.
            if ( "StandardCheckBoxGlyphInfo" == value )
                return UIElementDrawParams.StandardCheckBoxGlyphInfo;
            else if ( "StandardRadioButtonGlyphInfo" == value )
                return UIElementDrawParams.StandardRadioButtonGlyphInfo;
            else if ( "Office2007CheckBoxGlyphInfo" == value )
                return UIElementDrawParams.Office2007CheckBoxGlyphInfo;
            else if ( "Office2007RadioButtonGlyphInfo" == value )
                return UIElementDrawParams.Office2007RadioButtonGlyphInfo;
            else if ( "ScenicRibbonCheckBoxGlyphInfo" == value )
                return UIElementDrawParams.ScenicRibbonCheckBoxGlyphInfo;
            else if ( "ScenicRibbonRadioButtonGlyphInfo" == value )
                return UIElementDrawParams.ScenicRibbonRadioButtonGlyphInfo;
            else if ( "Office2010CheckBoxGlyphInfo" == value )
                return UIElementDrawParams.Office2010CheckBoxGlyphInfo;
            else if ( "Office2010RadioButtonGlyphInfo" == value )
                return UIElementDrawParams.Office2010RadioButtonGlyphInfo;
            else if ( "Office2013CheckBoxGlyphInfo" == value )
                return UIElementDrawParams.Office2013CheckBoxGlyphInfo;
            else if ( "Office2013RadioButtonGlyphInfo" == value )
                return UIElementDrawParams.Office2013RadioButtonGlyphInfo;

			// If it was a custom glyph info then it was serialized.
			//
			return (GlyphInfoBase)StyleUtilities.ParseSerializedObject(value);
        }
    
        #endregion //GlyphInfo

		#region Synchronize ComponentRole settings

		/// <summary>
		/// Synchronizes the ComponentRole settings of all the descendants of the specified Control, with
		/// no style set name.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="enableApplicationStyling"></param>
		public static void SynchronizeComponentRoleSettingsOnChildren(Control parent, bool enableApplicationStyling)
		{
			// Passes null as the style set name and goes through the overload that supplies
			// UnspecifiedName, so StyleLibraryName is left as it is.
			SynchronizeComponentRoleSettingsOnChildren(parent, enableApplicationStyling, null, true);
		}

		/// <summary>
		/// This method will iterate through the children of the specified Control and will
		/// synchronize their ComponentRole settings to the desried values.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="enableApplicationStyling"></param>
		/// <param name="styleSetName"></param>
		/// <param name="recursive"></param>
		public static void SynchronizeComponentRoleSettingsOnChildren(Control parent, bool enableApplicationStyling, string styleSetName, bool recursive)
		{
			SynchronizeComponentRoleSettingsOnChildren(parent, enableApplicationStyling, styleSetName, recursive, UnspecifiedName);
		}

		/// <summary>
		/// This method will iterate through the children of the specified Control and will
		/// synchronize their ComponentRole settings to the desried values.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="enableApplicationStyling"></param>
		/// <param name="styleSetName"></param>
		/// <param name="recursive"></param>
		/// <param name="styleLibraryName"></param>
		public static void SynchronizeComponentRoleSettingsOnChildren(Control parent, bool enableApplicationStyling, string styleSetName, bool recursive, string styleLibraryName)
		{
			SynchronizeComponentRoleSettingsOnChildren(parent, enableApplicationStyling, styleSetName, recursive, styleLibraryName, (Control[])null);
		}

		/// <summary>
		/// This method will iterate through the children of the specified Control and will
		/// synchronize their ComponentRole settings to the desried values.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="enableApplicationStyling"></param>
		/// <param name="styleSetName"></param>
		/// <param name="recursive"></param>
		/// <param name="styleLibraryName"></param>
		/// <param name="controlsToIgnore"></param>
		public static void SynchronizeComponentRoleSettingsOnChildren(Control parent, bool enableApplicationStyling, string styleSetName, bool recursive, string styleLibraryName, Control[] controlsToIgnore)
		{
			Dictionary<Control, object> table = null;
			if (null != controlsToIgnore && controlsToIgnore.Length > 0)
			{
				// Controls to skip go into a dictionary for constant-time lookup, and a repeated
				// control just overwrites its own entry.
				table = new Dictionary<Control, object>();
				foreach(Control control in controlsToIgnore)
					table[control] = null;
			}
			SynchronizeComponentRoleSettingsOnChildren(parent, enableApplicationStyling, styleSetName, recursive, styleLibraryName, table);
		}

		private static void SynchronizeComponentRoleSettingsOnChildren(Control parent, bool enableApplicationStyling, string styleSetName, bool recursive, string styleLibraryName, Dictionary<Control, object> controlsToIgnore)
		{
			foreach (Control childControl in parent.Controls)
			{
				ISupportAppStyling supportsAppStyling = childControl as ISupportAppStyling;
				if (null != supportsAppStyling)
				{
					// Ignored controls keep their settings, but their children are still processed
					// when recursive is true. The parent itself is never changed.
					if (null == controlsToIgnore || false == controlsToIgnore.ContainsKey(childControl))
					{
						ComponentRole role = supportsAppStyling.ComponentRole;
						if (null != role)
						{
							role.Enabled = enableApplicationStyling;
							role.StyleSetName = styleSetName;
							// Compared by value with the marker. Any other value, null included,
							// replaces the role's library name.
							if (UnspecifiedName != styleLibraryName)
								role.StyleLibraryName = styleLibraryName;
						}
					}
				}

				// Children of controls that do not support app styling are still visited.
				if (recursive)
					SynchronizeComponentRoleSettingsOnChildren(childControl, enableApplicationStyling, styleSetName, true, styleLibraryName, controlsToIgnore);
			}
		}

		#endregion //Synchronize ComponentRole settings

		#region ViewStyleToEditorDisplayStyle

		/// <summary>
		/// Returns the EmbeddableElementDisplayStyle that represents the passed in ViewStyle.
		/// </summary>
		/// <param name="componentRole"></param>
		/// <returns></returns>
		public static EmbeddableElementDisplayStyle ViewStyleToEditorDisplayStyle(ComponentRole componentRole)
		{
			// A null component role maps to Default, while an unrecognized ViewStyle maps to
			// Standard.
			if (null == componentRole)
				return EmbeddableElementDisplayStyle.Default;

			return ViewStyleToEditorDisplayStyle(componentRole.ViewStyle);
		}

		/// <summary>
		/// Returns the EmbeddableElementDisplayStyle that represents the passed in ViewStyle.
		/// </summary>
		/// <param name="viewStyle"></param>
		/// <returns></returns>
		public static EmbeddableElementDisplayStyle ViewStyleToEditorDisplayStyle(ViewStyle viewStyle)
		{
			switch (viewStyle)
			{
				case ViewStyle.Default:
					return EmbeddableElementDisplayStyle.Default;

				case ViewStyle.Standard:
					return EmbeddableElementDisplayStyle.Standard;

				case ViewStyle.Office2000:
					return EmbeddableElementDisplayStyle.Office2000;

				case ViewStyle.OfficeXp:
					return EmbeddableElementDisplayStyle.OfficeXP;

				case ViewStyle.Office2003:
					return EmbeddableElementDisplayStyle.Office2003;

				case ViewStyle.VisualStudio2005:
					return EmbeddableElementDisplayStyle.VisualStudio2005;

				case ViewStyle.Office2007:
					return EmbeddableElementDisplayStyle.Office2007;

				case ViewStyle.ScenicRibbon:
					return EmbeddableElementDisplayStyle.ScenicRibbon;

                case ViewStyle.Office2010:
                    return EmbeddableElementDisplayStyle.Office2010;

                case ViewStyle.Office2013:
                    return EmbeddableElementDisplayStyle.Office2013;

                    default:
					return EmbeddableElementDisplayStyle.Standard;
			}
		}
		#endregion //ViewStyleToEditorDisplayStyle
	}
}
