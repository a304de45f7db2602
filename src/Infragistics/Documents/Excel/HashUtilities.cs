namespace Infragistics.Documents.Excel
{
	/// <summary>
	/// Utility for hashing.
	/// </summary>
	internal static class HashUtilities
	{
		#region ComputeStringHash

		/// <summary>
		/// Computes the hash of a string.
		/// </summary>
		/// <param name="s">String to compute</param>
		/// <returns>Hash value, or zero (default) if s is null</returns>
		internal static uint ComputeStringHash( string s )
		{
			uint hash = 0;

			// A null string returns zero, but an empty string returns the seed, so the two hash
			// differently.
			if ( null != s )
			{
				const uint FNV_Prime = 16777619;
				const uint FNV_Seed = 2166136261;

				// Fowler/Noll/Vo (FNV) hash
				hash = FNV_Seed;
				// XOR comes before the multiply; the multiply keeps only the low 32 bits.
				for ( int i = 0; i < s.Length; i++ )
					hash = ( s[ i ] ^ hash ) * FNV_Prime;
			}

			return hash;
		}
		#endregion //ComputeStringHash
	}
}
