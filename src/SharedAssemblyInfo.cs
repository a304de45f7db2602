using System;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

[assembly: ComVisible(false)]
[assembly: CLSCompliant(false)]
[assembly: AssemblyConfiguration("")]
[assembly: AssemblyCulture("")]
[assembly: AssemblyVersion("3.14911.1501.2020")]    
[assembly: AssemblyFileVersion("99.14911.1501.2020")]
[assembly: NeutralResourcesLanguageAttribute("en-US")]
