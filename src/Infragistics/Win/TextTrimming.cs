using System;

namespace Infragistics.Win
{
	/// <summary>
	/// How text that does not fit is trimmed.
	/// </summary>
	public enum TextTrimming
	{
		Default,
		None,
		Character,
		Word,
		EllipsisCharacter,
		EllipsisWord,
		EllipsisPath,
		NoneWithLineLimit,
		CharacterWithLineLimit,
		WordWithLineLimit,
		EllipsisCharacterWithLineLimit,
		EllipsisWordWithLineLimit,
		EllipsisPathWithLineLimit
	}
}
