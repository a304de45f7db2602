using System;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	/// <summary>
	/// The states of a masked editor used by its key action mappings.
	/// </summary>
	[Flags]
	public enum MaskedEditState
	{
		UnInitialized = 0x1,
		Character = 0x2,
		AfterLastCharacter = 0x4,
		Selected = 0x8,
		FirstSection = 0x10,
		LastSection = 0x20,
		FirstEditSection = 0x40,
		LastEditSection = 0x80,
		FirstCharacter = 0x100,
		LastCharacter = 0x200,
		FirstCharacterInSection = 0x400,
		LastCharacterInSection = 0x800,
		NextSectionFraction = 0x1000
	}
}
