/*
 * Computes a file's SHA1 hash as a hyphen-separated hex string, such as "0A-1B-…", and returns an
 * empty string whenever hashing throws.
 */
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.MyAppl_Standards.Files
{
	public class Prop
	{
		public static string HashCode(string File_DPNE_p)
		{
			string returnWert;
			try
			{
				returnWert = BitConverter.ToString(JF_HashCodes_Rev2015_01.ComputeHashcode(File_DPNE_p, new JF_HashCodes_Rev2015_01.HashcodeAlgorithm?(JF_HashCodes_Rev2015_01.HashcodeAlgorithm.SHA1)));
			}
			catch (Exception exception1)
			{
				ProjectData.SetProjectError(exception1);
				// Callers get no exception here, so an empty result is the only sign that hashing
				// failed.
				returnWert = string.Empty;
				ProjectData.ClearProjectError();
			}
			return returnWert;
		}
	}
}
