using System.Runtime.CompilerServices;

// The UI control library's calc engine compares texts through this library's StringUtilities (Documents/Core).
[assembly: InternalsVisibleTo("Infragistics.Win")]
