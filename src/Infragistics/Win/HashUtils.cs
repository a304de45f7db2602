using System;
namespace Infragistics.Win
{
	/// <summary>
	/// An internal class providing a standard hashing method
	/// </summary>
	internal sealed class HashUtils
	{
		/// <summary>
		/// Returns standard hash for a string
		/// </summary>
		/// <param name="s">Input string</param>
		/// <returns>Standard String Hash</returns>
		internal static uint ComputeStringHash(string s)
		{
			// A null string hashes to 0, while an empty string hashes to the offset basis
			// 2166136261, so the two are distinguishable.
			uint hash = 0;
			if (s != null)
			{
				hash = 2166136261;
				for (int i = 0; i < s.Length; ++i)
					hash = unchecked((s[i] ^ hash) * 16777619);
			}
			return hash;
		}
	}
}
