/// <summary>
/// Computes a 32-bit FNV-1a hash: XOR each char, multiply by the prime; null returns the starting
/// value.
/// </summary>
internal sealed class StringHash
{
	internal static uint ComputeStringHash(string s)
	{
		uint num = 2166136261u;
		if (s != null)
		{
			for (int i = 0; i < s.Length; i++)
			{
				num = (s[i] ^ num) * 16777619u;
			}
		}
		return num;
	}
}
