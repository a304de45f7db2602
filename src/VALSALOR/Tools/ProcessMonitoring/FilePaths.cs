/*
 * Detects a backslash-dot-backslash segment, which FileMonitor uses to include subdirectories.
 */
namespace VALSALOR.Tools.ProcessMonitoring
{
	using Microsoft.VisualBasic;
	using System;

	public sealed class FilePaths
	{
		public static bool ContainsSubdirPattern(string path_p)
		{
			return path_p.Contains(@"\.\");
		}
	}
}
