using System;

namespace Infragistics.Win.UltraWinGrid
{
	public partial class UltraGridColumn
	{
		#region Fields

		private string maskInputString;
		private char padChar = ' ';
		private char promptChar = '_';
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode maskClipMode;
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode maskDataMode;
		private Infragistics.Win.UltraWinMaskedEdit.MaskMode maskDisplayMode;
		private int maxLength;
		private int minLength;
		private object minValue;
		private object maxValue;
		private object minValueExclusive;
		private object maxValueExclusive;
		private string regexPattern;

		#endregion // Fields

		#region MaskInput

		/// <summary>
		/// The input mask of the column's cells; null or empty for none.
		/// </summary>
		public string MaskInput
		{
			get { return this.maskInputString; }
			set
			{
				if ( this.maskInputString != value )
				{
					this.maskInputString = value;
					this.NotifyPropChange( PropertyIds.MaskInput );
				}
			}
		}

		/// <summary>
		/// Resets MaskInput to its default value.
		/// </summary>
		public void ResetMaskInput( )
		{
			this.MaskInput = null;
		}

		/// <summary>
		/// Used by property browser to determine if MaskInput should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaskInput( )
		{
			return !string.IsNullOrEmpty( this.maskInputString );
		}

		#endregion // MaskInput

		#region PadChar

		/// <summary>
		/// The character a masked cell's value is padded with.
		/// </summary>
		public char PadChar
		{
			get { return this.padChar; }
			set
			{
				if ( this.padChar != value )
				{
					this.padChar = value;
					this.NotifyPropChange( PropertyIds.PadChar );
				}
			}
		}

		/// <summary>
		/// Resets PadChar to its default value.
		/// </summary>
		public void ResetPadChar( )
		{
			this.PadChar = ' ';
		}

		/// <summary>
		/// Used by property browser to determine if PadChar should be persisted.
		/// </summary>
		protected bool ShouldSerializePadChar( )
		{
			return ' ' != this.padChar;
		}

		#endregion // PadChar

		#region PromptChar

		/// <summary>
		/// The character a masked cell shows for a position still to be filled.
		/// </summary>
		public char PromptChar
		{
			get { return this.promptChar; }
			set
			{
				if ( this.promptChar != value )
				{
					this.promptChar = value;
					this.NotifyPropChange( PropertyIds.PromptChar );
				}
			}
		}

		/// <summary>
		/// Resets PromptChar to its default value.
		/// </summary>
		public void ResetPromptChar( )
		{
			this.PromptChar = '_';
		}

		/// <summary>
		/// Used by property browser to determine if PromptChar should be persisted.
		/// </summary>
		protected bool ShouldSerializePromptChar( )
		{
			return '_' != this.promptChar;
		}

		#endregion // PromptChar

		#region MaskClipMode

		/// <summary>
		/// What a masked cell's text copied to the clipboard includes.
		/// </summary>
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskClipMode
		{
			get { return this.maskClipMode; }
			set
			{
				if ( this.maskClipMode != value )
				{
					this.maskClipMode = value;
					this.NotifyPropChange( PropertyIds.MaskClipMode );
				}
			}
		}

		/// <summary>
		/// Resets MaskClipMode to its default value.
		/// </summary>
		public void ResetMaskClipMode( )
		{
			this.MaskClipMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
		}

		/// <summary>
		/// Used by property browser to determine if MaskClipMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaskClipMode( )
		{
			return Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw != this.maskClipMode;
		}

		#endregion // MaskClipMode

		#region MaskDataMode

		/// <summary>
		/// What a masked cell's value written to the data source includes.
		/// </summary>
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDataMode
		{
			get { return this.maskDataMode; }
			set
			{
				if ( this.maskDataMode != value )
				{
					this.maskDataMode = value;
					this.NotifyPropChange( PropertyIds.MaskDataMode );
				}
			}
		}

		/// <summary>
		/// Resets MaskDataMode to its default value.
		/// </summary>
		public void ResetMaskDataMode( )
		{
			this.MaskDataMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
		}

		/// <summary>
		/// Used by property browser to determine if MaskDataMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaskDataMode( )
		{
			return Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw != this.maskDataMode;
		}

		#endregion // MaskDataMode

		#region MaskDisplayMode

		/// <summary>
		/// What a masked cell shows when it is not in edit mode.
		/// </summary>
		public Infragistics.Win.UltraWinMaskedEdit.MaskMode MaskDisplayMode
		{
			get { return this.maskDisplayMode; }
			set
			{
				if ( this.maskDisplayMode != value )
				{
					this.maskDisplayMode = value;
					this.NotifyPropChange( PropertyIds.MaskDisplayMode );
				}
			}
		}

		/// <summary>
		/// Resets MaskDisplayMode to its default value.
		/// </summary>
		public void ResetMaskDisplayMode( )
		{
			this.MaskDisplayMode = Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw;
		}

		/// <summary>
		/// Used by property browser to determine if MaskDisplayMode should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaskDisplayMode( )
		{
			return Infragistics.Win.UltraWinMaskedEdit.MaskMode.Raw != this.maskDisplayMode;
		}

		#endregion // MaskDisplayMode

		#region MaxLength

		/// <summary>
		/// The most characters a cell of the column accepts; 0 sets no limit.
		/// </summary>
		public int MaxLength
		{
			get { return this.maxLength; }
			set
			{
				if ( this.maxLength != value )
				{
					this.maxLength = value;
					this.NotifyPropChange( PropertyIds.MaxLength );
				}
			}
		}

		/// <summary>
		/// Resets MaxLength to its default value.
		/// </summary>
		public void ResetMaxLength( )
		{
			this.MaxLength = 0;
		}

		/// <summary>
		/// Used by property browser to determine if MaxLength should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaxLength( )
		{
			return this.maxLength > 0;
		}

		#endregion // MaxLength

		#region MinLength

		/// <summary>
		/// The fewest characters a value of the column must have; 0 sets no minimum.
		/// </summary>
		public int MinLength
		{
			get { return this.minLength; }
			set
			{
				if ( this.minLength != value )
				{
					this.minLength = value;
					this.NotifyPropChange( PropertyIds.MinLength );
				}
			}
		}

		/// <summary>
		/// Resets MinLength to its default value.
		/// </summary>
		public void ResetMinLength( )
		{
			this.MinLength = 0;
		}

		/// <summary>
		/// Used by property browser to determine if MinLength should be persisted.
		/// </summary>
		protected bool ShouldSerializeMinLength( )
		{
			return this.minLength > 0;
		}

		#endregion // MinLength

		#region MinValue

		/// <summary>
		/// The smallest value a cell of the column accepts; null for none.
		/// </summary>
		public object MinValue
		{
			get { return this.minValue; }
			set
			{
				if ( !object.Equals( this.minValue, value ) )
				{
					this.minValue = value;
					this.NotifyPropChange( PropertyIds.MinValue );
				}
			}
		}

		/// <summary>
		/// Resets MinValue to its default value.
		/// </summary>
		public void ResetMinValue( )
		{
			this.MinValue = null;
		}

		/// <summary>
		/// Used by property browser to determine if MinValue should be persisted.
		/// </summary>
		internal bool ShouldSerializeMinValue( )
		{
			return null != this.minValue;
		}

		#endregion // MinValue

		#region MaxValue

		/// <summary>
		/// The largest value a cell of the column accepts; null for none.
		/// </summary>
		public object MaxValue
		{
			get { return this.maxValue; }
			set
			{
				if ( !object.Equals( this.maxValue, value ) )
				{
					this.maxValue = value;
					this.NotifyPropChange( PropertyIds.MaxValue );
				}
			}
		}

		/// <summary>
		/// Resets MaxValue to its default value.
		/// </summary>
		public void ResetMaxValue( )
		{
			this.MaxValue = null;
		}

		/// <summary>
		/// Used by property browser to determine if MaxValue should be persisted.
		/// </summary>
		internal bool ShouldSerializeMaxValue( )
		{
			return null != this.maxValue;
		}

		#endregion // MaxValue

		#region MinValueExclusive

		/// <summary>
		/// The value every value of the column must be greater than; null for none.
		/// </summary>
		public object MinValueExclusive
		{
			get { return this.minValueExclusive; }
			set
			{
				if ( !object.Equals( this.minValueExclusive, value ) )
				{
					this.minValueExclusive = value;
					this.NotifyPropChange( PropertyIds.MinValueExclusive );
				}
			}
		}

		/// <summary>
		/// Resets MinValueExclusive to its default value.
		/// </summary>
		public void ResetMinValueExclusive( )
		{
			this.MinValueExclusive = null;
		}

		/// <summary>
		/// Used by property browser to determine if MinValueExclusive should be persisted.
		/// </summary>
		protected bool ShouldSerializeMinValueExclusive( )
		{
			return null != this.minValueExclusive;
		}

		#endregion // MinValueExclusive

		#region MaxValueExclusive

		/// <summary>
		/// The value every value of the column must be less than; null for none.
		/// </summary>
		public object MaxValueExclusive
		{
			get { return this.maxValueExclusive; }
			set
			{
				if ( !object.Equals( this.maxValueExclusive, value ) )
				{
					this.maxValueExclusive = value;
					this.NotifyPropChange( PropertyIds.MaxValueExclusive );
				}
			}
		}

		/// <summary>
		/// Resets MaxValueExclusive to its default value.
		/// </summary>
		public void ResetMaxValueExclusive( )
		{
			this.MaxValueExclusive = null;
		}

		/// <summary>
		/// Used by property browser to determine if MaxValueExclusive should be persisted.
		/// </summary>
		protected bool ShouldSerializeMaxValueExclusive( )
		{
			return null != this.maxValueExclusive;
		}

		#endregion // MaxValueExclusive

		#region RegexPattern

		/// <summary>
		/// The regular expression every text value of the column must match; null for none.
		/// </summary>
		public string RegexPattern
		{
			get { return this.regexPattern; }
			set
			{
				if ( this.regexPattern != value )
				{
					this.regexPattern = value;
					this.NotifyPropChange( PropertyIds.RegexPattern );
				}
			}
		}

		/// <summary>
		/// Resets RegexPattern to its default value.
		/// </summary>
		public void ResetRegexPattern( )
		{
			this.RegexPattern = null;
		}

		/// <summary>
		/// Used by property browser to determine if RegexPattern should be persisted.
		/// </summary>
		protected bool ShouldSerializeRegexPattern( )
		{
			return !string.IsNullOrEmpty( this.regexPattern );
		}

		#endregion // RegexPattern

		#region HasMask

		/// <summary>
		/// Whether the column's cells edit through an input mask.
		/// </summary>
		internal bool HasMask
		{
			get { return !string.IsNullOrEmpty( this.maskInputString ); }
		}

		#endregion // HasMask
	}
}
