using System;

/// <summary>
/// String Hash Function. The function is based on FNV Hash.
/// </summary>
internal sealed class StringHashing
{
	internal static UInt32 ComputeStringHash( String s )
	{
		// Null hashes to 0; an empty string to the offset basis.
		UInt32 hash =0;
		if ( null != s )
		{
			// FNV Hash.
			//
			// 2166136261 is the 32 bit offset basis for the FNV Hash.
			//
			hash =  2166136261;
			for ( int i = 0; i < s.Length; i++ )
			{
				// FNV-1a step over each whole UTF-16 unit; the product wraps modulo 2^32.
				hash = ( s[i] ^ hash )  * 16777619;
			}
		}
		return hash;
	}
    
}
