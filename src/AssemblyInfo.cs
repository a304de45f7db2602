using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Threading;

// General Information about an assembly is controlled through the following 
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyVersion("3.14911.1501.2020")]
[assembly: ComVisible(false)]
