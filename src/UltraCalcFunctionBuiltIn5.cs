using System.Runtime.CompilerServices;
using Microsoft.VisualBasic;
