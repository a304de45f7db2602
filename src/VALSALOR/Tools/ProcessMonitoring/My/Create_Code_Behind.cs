using System;
using System.Diagnostics;
using System.Configuration;

namespace VALSALOR.Tools.ProcessMonitoring.My
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0"),
	Microsoft.VisualBasic.HideModuleNameAttribute()]
	internal static class MyObjects
	{
		[System.ComponentModel.Design.HelpKeyword("My.Computer")]
		internal static ComputerHost Computer {
			[System.Diagnostics.DebuggerHidden()]
			get {
				return m_ComputerObjectProvider.GetInstance;
			}
		}

		[System.ComponentModel.Design.HelpKeyword("My.Application")]
		internal static ApplicationHost Application {
			[System.Diagnostics.DebuggerHidden()]
			get {
				return m_AppObjectProvider.GetInstance;
			}
		}

		[System.ComponentModel.Design.HelpKeyword("My.User")]
		internal static Microsoft.VisualBasic.ApplicationServices.User User {
			[System.Diagnostics.DebuggerHidden()]
			get {
				return m_UserObjectProvider.GetInstance;
			}
		}

		[System.ComponentModel.Design.HelpKeyword("My.WebServices")]
		internal static MyObjects.MyWebServices WebServices {
			[System.Diagnostics.DebuggerHidden()]
			get {
				return m_MyWebServicesObjectProvider.GetInstance;
			}
		}

		private static readonly ThreadSafeObjectProvider<ComputerHost> m_ComputerObjectProvider = new ThreadSafeObjectProvider<ComputerHost>();
		private static readonly ThreadSafeObjectProvider<ApplicationHost> m_AppObjectProvider = new ThreadSafeObjectProvider<ApplicationHost>();
		private static readonly ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new ThreadSafeObjectProvider<Microsoft.VisualBasic.ApplicationServices.User>();
		private static readonly ThreadSafeObjectProvider<MyObjects.MyWebServices> m_MyWebServicesObjectProvider = new ThreadSafeObjectProvider<MyObjects.MyWebServices>();

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		[Microsoft.VisualBasic.MyGroupCollection("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
		internal sealed class MyWebServices
		{
			[System.Diagnostics.DebuggerHidden()]
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			public override bool Equals(object o)
			{
				return base.Equals(o);
			}
			[System.Diagnostics.DebuggerHidden()]
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
			[System.Diagnostics.DebuggerHidden()]
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			internal new System.Type GetType()
			{
				return typeof(MyObjects.MyWebServices);
			}
			[System.Diagnostics.DebuggerHidden()]
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			public override string ToString()
			{
				return base.ToString();
			}
				
			[System.Diagnostics.DebuggerHidden()]
			private static T Create__Instance__<T>(T instance) where T : new()
			{
				if (instance == null)
				{
					return new T();
				}
				else
				{
					return instance;
				}
			}
			
			[System.Diagnostics.DebuggerHidden()]
			private void Dispose__Instance__<T>(ref T instance)
			{
				instance = default(T);
			}
			
			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			[System.Diagnostics.DebuggerHidden()]
			public MyWebServices()
			{
			}
		}

		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never),
		System.Runtime.InteropServices.ComVisibleAttribute(false)]
		internal sealed class ThreadSafeObjectProvider<T> where T : new()
		{
			private readonly Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context;

			internal T GetInstance {
				[System.Diagnostics.DebuggerHidden()]
				get {
					var value = m_Context.Value;
					if (value == null) {
						value = new T();
						m_Context.Value = value;
					}
					return value;
				}
			}

			[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
			[System.Diagnostics.DebuggerHidden()]
			public ThreadSafeObjectProvider()
			{
				m_Context = new Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
			}
		}
	}

	[System.Diagnostics.DebuggerNonUserCodeAttribute()]
	[Microsoft.VisualBasic.HideModuleName()]
	internal static class SettingsAccessor
	{
		[System.ComponentModel.Design.HelpKeyword("My.Settings")]
		internal static AppSettings Settings {
			get {
				return AppSettings.Default;
			}
		}
	}

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0"), 
	 global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	internal class ComputerHost : global::Microsoft.VisualBasic.Devices.Computer
	{
		[global::System.Diagnostics.DebuggerHiddenAttribute(), 
		 global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public ComputerHost() : base()
		{
		}
	}

	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "11.0.0.0"), 
	 global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
	internal class ApplicationHost : global::Microsoft.VisualBasic.ApplicationServices.ApplicationBase
	{
		public ApplicationHost() : base()
		{
		}
	}

	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0"),
	System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
	internal sealed class AppSettings : ApplicationSettingsBase
	{
		private static AppSettings defaultInstance = (AppSettings)SettingsBase.Synchronized(new AppSettings());

		public AppSettings()
		{
		}

		public static AppSettings Default {
			get {
				return defaultInstance;
			}
		}
	}
}

namespace VALSALOR.Tools.ProcessMonitoring.My.Resources {
    
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), 
     global::System.Diagnostics.DebuggerNonUserCodeAttribute(), 
     global::Microsoft.VisualBasic.HideModuleName()]
    internal static class ResourceStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("VALSALOR.Tools.ProcessMonitoring.Resources", typeof(ResourceStrings).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
    }
}
