/*
 * Finds JobManager.CmdToolsLib.dll below a bin directory and loads it from its bytes. It collects
 * argument classes that derive from CLA_Base_cls and own a static non-public
 * SubActionParameterNamesGet method. Action names are taken from the last namespace segment, and
 * subaction names from the enum that method takes. For an action and subaction pair,
 * SubActionParametersObjGet asks that method for the parameter list and emits a type with one
 * string property per parameter. It copies display name, description and editor attributes from
 * the matching property of the action class or the CLAGlobal class, then fills in defaults, so a
 * property grid can show the object. The dll path, bytes, assembly and type lists are cached in
 * statics on first use, so the first path found holds for the process.
 */
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.Tools;
using VALSALOR.Tools.CLA;
using static VALSALOR.Tools.CLA.Tools;

using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.IO;

namespace VALSALOR.PlmJobManager.JobServer.SubActions
{
	public class SubActionSettingsFactory_cls
	{
		/// <summary>
		/// Cache of the argument classes, filled by CLArgTypesTypesStaticGet. Once set, it is
		/// handed out as the same list instance to every caller.
		/// </summary>
		static System.Collections.Generic.List<System.Type> _actionSettingTypes;
		public static System.Collections.Generic.List<System.Type> actionSettingTypes
		{
			get
			{
				return _actionSettingTypes;
			}
			set
			{
				_actionSettingTypes = value;
			}
		}
		static System.Type _actionSettingGlobalType;
		public static System.Type actionSettingGlobalType
		{
			get
			{
				return _actionSettingGlobalType;
			}
			set
			{
				_actionSettingGlobalType = value;
			}
		}
		/// <summary>
		/// Raw dll contents. Loading from a byte array means the dll file is not held open by the
		/// load.
		/// </summary>
		static byte[] _assemblyBytes;
		public static byte[] assemblyBytes
		{
			get
			{
				return _assemblyBytes;
			}
			set
			{
				_assemblyBytes = value;
			}
		}
		/// <summary>
		/// Assembly loaded from assemblyBytes, shared by both reflection scans so the library is
		/// loaded only once.
		/// </summary>
		static System.Reflection.Assembly _cyretix;
		public static System.Reflection.Assembly cyretix
		{
			get
			{
				return _cyretix;
			}
			set
			{
				_cyretix = value;
			}
		}

        /// <summary>
        /// Null means not searched yet. If the search finds nothing, this stays null and the next
        /// call searches again; a path that no longer exists makes the callers return empty
        /// results.
        /// </summary>
        static string _CMDToolsDll_DPNE = null;
        public static string CMDToolsDll_DPNE
        {
            get { return SubActionSettingsFactory_cls._CMDToolsDll_DPNE; }
            set { SubActionSettingsFactory_cls._CMDToolsDll_DPNE = value; }
        }

        /// <summary>
        /// Both locks guard one-time scans of the loaded assembly. The global type keeps its own
        /// flag because a scan that finds no CLAGlobal leaves null, and null must not trigger
        /// another scan.
        /// </summary>
        static readonly object _claTypes_Lock = new object();
        static IEnumerable<Type> _claTypes_Static = null;

        static readonly object _claGlobalType_Lock = new object();
        static Type _claGlobalType_Static = null;
        static Boolean _claGlobalType_Initialized = false;

		// CL Argumente Type
		public static List<string> GetActions(String BinPublic_ClientServer_DP_p)
		{
			// The list is sorted by full namespace but yields only the last segment. For example,
			// "A.B.Export" gives "Export", and two namespaces with the same last segment give that
			// name twice.
			return (from claType in CLArgTypesTypesStaticGet(BinPublic_ClientServer_DP_p) orderby claType.Namespace select claType.Namespace.Split(new char[] {'.'}).Last()).ToList();
		}

		public static System.Collections.Generic.List<string> GetSubactions(string action, String BinPublic_ClientServer_DP_p)
        {
            // Matches by namespace suffix, and the first class in list order wins. If no class
            // matches, First throws InvalidOperationException.
            Func<Type, Boolean> isSubClaClassOfTypeAction_q = (obj) => obj.Namespace.EndsWith(action);
			return (from claSubActionType in Enum.GetNames(SubActionEnumTypeGet(SubActionParameterNamesGetMethodGet(CLArgTypesTypesStaticGet(BinPublic_ClientServer_DP_p).Where(isSubClaClassOfTypeAction_q).First()))) select claSubActionType).ToList();
		}

		public static Object SubActionParametersObjGet(string actionName_p, string subActionName_p)
		{
            Func<Type, Boolean> isSubClaClassOfTypeAction_q = (obj) => obj.Namespace.EndsWith(actionName_p);

            // A null result here means an unknown action or subaction, or a failed invocation, and
            // ends the method with null.
            IEnumerable<ClaParamInfo_cls> actionParameters = SubActionParametersGet(actionName_p, subActionName_p);
			if (actionParameters == null)
			{
				return null;
			}

            Type cla_Adpated = CLArgTypesTypesStaticGet(SubActionSettings_cls.BinPublic_ClientServer_DP).Where(isSubClaClassOfTypeAction_q).First();
            // Null when the dll is missing or holds no CLAGlobal type; global parameters then fall
            // back to the action class.
            Type cla_Global = CLAGlobalTypeStaticGet(SubActionSettings_cls.BinPublic_ClientServer_DP);

			// Typ Erstellen:
			AssemblyName assemblyName = new AssemblyName(String.Format("{0}.{1}.Parameters", actionName_p, subActionName_p));
            AppDomain appDomain = AppDomain.CurrentDomain;
            // RunAndCollect lets the runtime unload the assembly once it is unused. Each call
            // emits a new assembly, so types from two calls are distinct even when their names are
            // equal.
            AssemblyBuilder assemblyBuilder = appDomain.DefineDynamicAssembly(assemblyName, AssemblyBuilderAccess.RunAndCollect);
            ModuleBuilder moduleBuild = assemblyBuilder.DefineDynamicModule("EmitMethods");
            TypeBuilder typerParametersObject = moduleBuild.DefineType(String.Format("{0}Parameters", subActionName_p), TypeAttributes.Public);

			foreach (ClaParamInfo_cls actionParameter in actionParameters)
			{
				PropertyInfo propertyInfo_cla = null;
				// Global parameters are read from CLAGlobal and others from the action class. A
				// property missing on both leaves propertyInfo_cla null, and the parameter still
				// gets a bare property without attributes.
				if (actionParameter.IsGlobalParameter && cla_Global != null)
				{
					propertyInfo_cla = cla_Global.GetProperty(actionParameter.ParameterName);
				}
				else if (cla_Adpated != null)
				{
					propertyInfo_cla = cla_Adpated.GetProperty(actionParameter.ParameterName);
				}

				System.Attribute attr = propertyInfo_cla != null? System.Attribute.GetCustomAttribute(propertyInfo_cla, typeof(ParamAttribute)) : null;
				ParamAttribute attrParamAttribute = (ParamAttribute)attr;

                // Every property is typed string, whatever the source property's type, so defaults
                // are stored as text.
                PropertyBuilder propertyBuilder = typerParametersObject.DefineProperty(actionParameter.ParameterName, PropertyAttributes.None, typeof(string), null);
  				
                // Without the backing field and accessors, the property could neither be read nor
                // set, and GetProperties below would not list it.
                CreatePropertyBase(typerParametersObject, propertyBuilder);

				if (attrParamAttribute != null)
				{
					if (!String.IsNullOrEmpty(attrParamAttribute.DisplayName))
					{
                        Type[] displayNameObjType = new Type[] { typeof(string) };
						ConstructorInfo constructorInfo = typeof(DisplayNameAttribute).GetConstructor(displayNameObjType);
						CustomAttributeBuilder customAttributeBuilder = new CustomAttributeBuilder(constructorInfo, new object[] { attrParamAttribute.DisplayName });
						propertyBuilder.SetCustomAttribute(customAttributeBuilder);
					}

					if (!String.IsNullOrEmpty(attrParamAttribute.UsageDescription))
					{
						// The description is built from both the attribute and the source
						// property, not from UsageDescription alone.
						string strUsage = PropertyInfoFormatedStringGet(new ParamProperty_Info(attrParamAttribute, propertyInfo_cla));
                        Type[] descriptionObjType = new Type[] { typeof(string) };
						ConstructorInfo constructorInfo = typeof(DescriptionAttribute).GetConstructor(descriptionObjType);
						CustomAttributeBuilder customAttributeBuilder = new CustomAttributeBuilder(constructorInfo, new object[] { strUsage});
						propertyBuilder.SetCustomAttribute(customAttributeBuilder);
					}

                    // Editor-Attribut
					System.Attribute attr_Editor = propertyInfo_cla != null?System.Attribute.GetCustomAttribute(propertyInfo_cla, typeof(EditorAttribute)) : null;
					EditorAttribute editorAttribute = (EditorAttribute)attr_Editor;
					if (editorAttribute != null)
					{
						try
						{
							// EditorAttribute keeps type names as strings. A name with a version
							// or assembly part may not resolve here, so the retry below uses the
							// text before the first comma; for example, "Ns.MyEditor, MyLib"
							// becomes "Ns.MyEditor".
							Type baseType = System.Type.GetType(editorAttribute.EditorBaseTypeName);
							Type editorType = System.Type.GetType(editorAttribute.EditorTypeName);
							if (null == editorType)
							{
								// A name without a comma gives IndexOf -1, so Substring throws.
								// The catch then drops only the editor attribute for this
								// property.
								editorType = System.Type.GetType(editorAttribute.EditorTypeName.Substring(0, editorAttribute.EditorTypeName.IndexOf(",")));
							}
                            Type[] editorTypeArray = new Type[] { typeof(Type), typeof(Type) };
							ConstructorInfo constructorInfo = typeof(EditorAttribute).GetConstructor(editorTypeArray);
							CustomAttributeBuilder customAttributeBuilder = new CustomAttributeBuilder(constructorInfo, new object[] { editorType, baseType});
							propertyBuilder.SetCustomAttribute(customAttributeBuilder);
						}
						catch (Exception ex)
						{
						}
					}

				}
			}

			// Finishes the type; no member can be added after this.
			Type type = typerParametersObject.CreateType();
			object cla_Settings = RuntimeHelpers.GetObjectValue(Activator.CreateInstance(type));
			// Und wert zuweißen ....
			PropertyInfo[] actionParameterPies = type.GetProperties();
			PropertyInfo incomingParameter;
			// Second pass, on the finished type: each emitted property is matched back to its
			// parameter by name to find the default value.
			for (int i=0, loopTo = actionParameterPies.Length; i < loopTo; i++)
			{
				incomingParameter = actionParameterPies[i];
                Func<ClaParamInfo_cls, Boolean> isClaParamSamePropertyName_q2 = (param) => param.ParameterName.Equals(incomingParameter.Name);
				ClaParamInfo_cls actionParameter = actionParameters.Where(isClaParamSamePropertyName_q2).FirstOrDefault();
				if (actionParameter != null)
				{
					PropertyInfo propertyInfo_cla = null;
					if (actionParameter.IsGlobalParameter && cla_Global != null)
					{
						propertyInfo_cla = cla_Global.GetProperty(actionParameter.ParameterName);
					}
					else if (cla_Adpated != null)
					{
						propertyInfo_cla = cla_Adpated.GetProperty(actionParameter.ParameterName);
					}

					System.Attribute attr = propertyInfo_cla != null?System.Attribute.GetCustomAttribute(propertyInfo_cla, typeof(ParamAttribute)) : null;
					ParamAttribute attrParamAttribute = (ParamAttribute)attr;
					// Only defaults with non-empty text are written, and the others stay null. For
					// example, a DefaultValue of 5 is stored as "5".
					if (attrParamAttribute != null && attrParamAttribute.DefaultValue != null && !string.IsNullOrEmpty(Conversions.ToString(attrParamAttribute.DefaultValue)))
					{
                        string value_String = attrParamAttribute.DefaultValue.ToString();
                        incomingParameter.SetValue(RuntimeHelpers.GetObjectValue(cla_Settings), value_String);

					}
                } 
            }
            return cla_Settings;
		}
        
        /// <summary>
        /// Adds a private field named after the property plus "_lp", a getter that loads it and a
        /// setter that stores the argument into it.
        /// </summary>
        private static void CreatePropertyBase(TypeBuilder typeBuilder, PropertyBuilder propertyBuilder)
        {
            FieldBuilder fieldBuilder = typeBuilder.DefineField(string.Format("{0}_lp", propertyBuilder.Name), propertyBuilder.PropertyType, FieldAttributes.Private);
            // FamANDAssem (2) combined with Family (4) gives 6, which is the value of Public. The
            // accessors are therefore public, which is what lets type.GetProperties find the
            // properties.
            MethodAttributes mattr = MethodAttributes.SpecialName | MethodAttributes.HideBySig | MethodAttributes.FamANDAssem | MethodAttributes.Family;

            System.Type[] columnTypeArray = System.Type.EmptyTypes;
            MethodBuilder methodBuilder = typeBuilder.DefineMethod(propertyBuilder.Name + "_Get", mattr, propertyBuilder.PropertyType, columnTypeArray);
            ILGenerator ilgetter = methodBuilder.GetILGenerator();
            ilgetter.Emit(OpCodes.Ldarg_0);
            ilgetter.Emit(OpCodes.Ldfld, fieldBuilder);
            ilgetter.Emit(OpCodes.Ret);

            columnTypeArray = new Type[] { propertyBuilder.PropertyType };
            MethodBuilder methodBuilder2 = typeBuilder.DefineMethod(propertyBuilder.Name + "_Set", mattr, null, columnTypeArray);
            ILGenerator ilsetter = methodBuilder2.GetILGenerator();
            ilsetter.Emit(OpCodes.Ldarg_0);
            ilsetter.Emit(OpCodes.Ldarg_1);
            ilsetter.Emit(OpCodes.Stfld, fieldBuilder);
            ilsetter.Emit(OpCodes.Ret);
            
            propertyBuilder.SetGetMethod(methodBuilder);
            propertyBuilder.SetSetMethod(methodBuilder2);

        }

        // Verfügbare Parameter
        public static IEnumerable<ClaParamInfo_cls> SubActionParametersGet(string actionName_p, string subActionName_p)
        {
            // A null action returns null before any type lookup; an action name with no matching
            // class makes First throw.
            if (actionName_p == null)
            {
                return null;
            }
            Func<Type, Boolean> isSubClaClassOfTypeAction_q = (obj) => obj.Namespace.EndsWith(actionName_p);

            Type cla_Adpated = CLArgTypesTypesStaticGet(SubActionSettings_cls.BinPublic_ClientServer_DP).Where(isSubClaClassOfTypeAction_q).First();
            if (cla_Adpated == null)
            {
                return null;
            }

            MethodInfo SubActionParameterNamesGet_methodInfo = SubActionParameterNamesGetMethodGet(cla_Adpated);
            if (SubActionParameterNamesGet_methodInfo == null)
            {
                return null;
            }

            return SubActionParameterNamesGetMethodExecute(SubActionParameterNamesGet_methodInfo, subActionName_p);
        }

        /// <summary>
        /// Resolves the subaction name to its enum member, calls the static method with that
        /// member's value, and copies each returned item into a ClaParamInfo_cls.
        /// </summary>
        public static IEnumerable<ClaParamInfo_cls> SubActionParameterNamesGetMethodExecute(MethodInfo methodInfo_obj_p, string subAction_p)
		{
            var subActionTyp = SubActionSettingsFactory_cls.SubActionEnumTypeGet(methodInfo_obj_p);
            if (subActionTyp == null)
            {
                return null;
            }
            // GetField on an enum type finds the member by its exact name; an unknown name gives
            // null, and the method returns null.
            FieldInfo subActionValue = subActionTyp.GetField(subAction_p);
			if (subActionValue == null)
			{
				return null;
			}

			// Unboxing to int works only when the enum's underlying type is int; any other type
			// throws InvalidCastException here, outside the try.
			int subActionValueAsInt = (int)subActionValue.GetValue(subActionTyp);

			List<ClaParamInfo_cls> claParamInfo_info_Obj_list = new System.Collections.Generic.List<ClaParamInfo_cls>();
			try
            {
                // The method's result must be a sequence of reference-type items, otherwise the
                // cast throws and the catch returns null.
                IEnumerable<Object> actionParameters_0 = (IEnumerable<Object>)RuntimeHelpers.GetObjectValue(methodInfo_obj_p.Invoke(null, new object[] { subActionValueAsInt }));

				foreach (var actionParameter in actionParameters_0)
				{
					object actionParameter_l = RuntimeHelpers.GetObjectValue(actionParameter);
					ClaParamInfo_cls actionParameter_ClaParamInfo_cls = new ClaParamInfo_cls();
					// Copies by property name, so the items only need same-named properties, not
					// the type ClaParamInfo_cls itself. A missing property throws, and the whole
					// call returns null rather than a partial list.
					foreach (PropertyInfo pp in typeof(ClaParamInfo_cls).GetProperties())
					{
						typeof(ClaParamInfo_cls).GetProperty(pp.Name).SetValue(actionParameter_ClaParamInfo_cls, RuntimeHelpers.GetObjectValue(actionParameter_l.GetType().GetProperty(pp.Name).GetValue(RuntimeHelpers.GetObjectValue(actionParameter_l))));
					}
					claParamInfo_info_Obj_list.Add(actionParameter_ClaParamInfo_cls);
				}
				return claParamInfo_info_Obj_list;
			}
			catch (Exception ex)
			{
				return null;

			}
		}

	    /// <summary>
	    /// Only static non-public methods match; a public or instance method of that name is not
	    /// found, and its class is not treated as an argument class.
	    /// </summary>
	    private static MethodInfo SubActionParameterNamesGetMethodGet(Type claType)
		{
            // BindingFlags.Public | BindingFlags.Instance = Funktioniert NICHT für die Enums obwohl das eigentlich bei den CLA´s funktionieren sollte ...??
            // BindingFlags.NonPublic | BindingFlags.Static = Funtkioniert für das raussuchen bei den Enum´s
			return claType.GetMethod("SubActionParameterNamesGet", BindingFlags.NonPublic | BindingFlags.Static);
		}

        private static Type SubActionEnumTypeGet(MethodInfo subActionParameterNamesGet)
        {
            // The enum is taken to be the type of the first parameter; a method with no parameters
            // makes First throw.
            return subActionParameterNamesGet.GetParameters().First().ParameterType;
        }

        /// <summary>
        /// The first call's path decides which dll is used. When the dll is missing, an empty list
        /// is returned and nothing is cached, so later calls check again.
        /// </summary>
        private static List<Type> CLArgTypesTypesStaticGet(String BinPublic_ClientServer_DP_p)
        {
            if (CMDToolsDll_DPNE == null)
            {
                CMDToolsDll_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(BinPublic_ClientServer_DP_p, "JobManager.CmdToolsLib.dll"); 
            }

            // Die ToolsLib muss ggf. ins selbe Verzeichnis kopiert werden,
            // weil die TypeNames aus den Config´s -> CommandMgr ja stimmen, aber
            // END mäßig Gebastel bis es läuft.
            // Ansonsten muss die ToolsLib mit .dll aber im GAC installiert werden
            if (File.Exists(CMDToolsDll_DPNE))
            {
                if (actionSettingTypes == null)
                {
                    actionSettingTypes = CLArgTypesGetViaReflection(CMDToolsDll_DPNE);
                }
                return actionSettingTypes;
            }
            return new List<Type>();

        }

        private static Type CLAGlobalTypeStaticGet(String BinPublic_ClientServer_DP_p)
        {
            if (CMDToolsDll_DPNE == null)
            {
                CMDToolsDll_DPNE = VALSALOR.Tools.JF_ToolsFile.FileFindFirstFileInSubDir(BinPublic_ClientServer_DP_p, "JobManager.CmdToolsLib.dll");
            }
            // Returns null, not an exception, when the dll is missing.
            if (File.Exists(CMDToolsDll_DPNE))
            {
                if (actionSettingGlobalType == null)
                {
                    actionSettingGlobalType = CLAGlobalTypeGetViaReflection(CMDToolsDll_DPNE);
                }
                return actionSettingGlobalType;
            }
            return null;
        }

        private static List<Type> CLArgTypesGetViaReflection(String dllFile_DPNE_P)
		{
            if (assemblyBytes == null)
            {
                assemblyBytes = File.ReadAllBytes(dllFile_DPNE_P);
            }
            if (cyretix == null)
            {
                cyretix = Assembly.Load(assemblyBytes);
            }
		    // Argument classes are those that pass the name and base-type test and also have the
		    // parameter method.
		    Func<Type, Boolean> isSubClaClass = (t) => TypeInheritsFromCLABase(t) &&
                                                        SubActionParameterNamesGetMethodGet(t) != null;

            lock (_claTypes_Lock)
            {
                if (_claTypes_Static == null)
                {
                    // Stores a lazy query; it is re-run against cyretix.GetTypes() on every ToList()
                    // below.
                    _claTypes_Static = cyretix.GetTypes().Where(isSubClaClass);
                }
            }
            // Each call yields a new list. CLArgTypesTypesStaticGet keeps only the first one, in
            // actionSettingTypes.
            return _claTypes_Static.ToList();
		}

        private static Type CLAGlobalTypeGetViaReflection(String dllFile_DPNE_P)
		{
            if (assemblyBytes == null)
            {
                assemblyBytes = File.ReadAllBytes(dllFile_DPNE_P);
            }
            if (cyretix == null)
            {
                cyretix = Assembly.Load(assemblyBytes);
            }
            Func<Type, Boolean> isCLAGlobal = (t) => t.Name.Equals("CLAGlobal");

            lock (_claGlobalType_Lock)
            {
                if (!_claGlobalType_Initialized)
                {
                    // The flag is set before the scan, so a scan that throws or finds nothing
                    // leaves null for good, and later calls do not scan again.
                    _claGlobalType_Initialized = true;
                    _claGlobalType_Static = cyretix.GetTypes().Where(isCLAGlobal).FirstOrDefault();
                }
            }
            return _claGlobalType_Static;
		}

		/// <summary>
		/// Types whose name starts with "CLAGlobal", or whose namespace ends with the given marker,
		/// are excluded first. The rest are walked up their base chain. For example, A : B :
		/// CLA_Base_cls matches on the second step, while CLA_Base_cls itself gives false because
		/// only base types are compared.
		/// </summary>
		private static bool TypeInheritsFromCLABase(Type t)
		{
			Type superType_a = typeof(CLA_Base_cls);
            if (t.Name.StartsWith("CLAGlobal") || ( t.Namespace != null && t.Namespace.EndsWith("MyNewNamespace_Name_YYYY_MM")  ) )
            {
                return false;
            }
			while (t != null && t.BaseType != null)
			{
				t = t.BaseType;
				// by name: the library read from JobManager.CmdToolsLib.dll is a copy of its own, whose
				// CLA_Base_cls is another type object than the one of the running program
				if (t.FullName == superType_a.FullName)
				{
					return true;
				}
			}
			return false;
		}

	}
}
