#region Using directives
using System;
using System.Collections.Specialized;

using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Resources;
using System.ComponentModel;
using System.Drawing;

using Infragistics.Shared;
using Infragistics.Shared.Serialization;
#endregion // Using directives

namespace Infragistics.Win
{
	/// <summary>
	///    Represents the notable attributes of a font used to format text.
	/// </summary>
	/// <remarks>
	/// <p class="body">The <b>FontData</b> object contains information about characteristics of a <see cref="Infragistics.Win.Appearance"/> object's <see cref="Infragistics.Win.Appearance.FontData"/> style attribute property. For the complete font characteristics, you can also consider the <see cref="Infragistics.Win.Appearance.FontFromAppearance"/> property.</p>
	/// <p class="body">You can specify a font using its name, size, orientation, weight, and underline, strikeout, and italic attributes. Attributes for which a value has not been specified will assume their <b>Default</b> values, which are obtained from the font associated with the control.</p>
	/// <p class="body">Use the <b>FontData</b> object's Appearance property to access the <b>Appearance</b> object in which it is contained.</p>
	/// </remarks>
	/// <seealso cref="Infragistics.Win.Appearance.FontData"/>
	/// <seealso cref="Infragistics.Win.Appearance.FontFromAppearance"/>
	[ Serializable()]
	[TypeConverter( typeof(ExpandableObjectConverter) )]
    public sealed class FontData: Infragistics.Shared.SubObjectBase, ISerializable
    {
		#region Member Variables

		// Serialized properties
		private string				name;
		private float				sizeinpoints = 0.0f;
		private DefaultableBoolean	bold		= DefaultableBoolean.Default;
		private DefaultableBoolean	italic		= DefaultableBoolean.Default;
		private DefaultableBoolean	strikeout	= DefaultableBoolean.Default;
		private DefaultableBoolean	underline	= DefaultableBoolean.Default;
		private AppearancePropFlags nonDefaultSettings;

		/// <summary>
		/// ThreadStatic means each thread keeps its own list of failed family names; a name that
		/// fails on one thread is still tried on another. The list only grows and is never cleared.
		/// </summary>
		[ThreadStatic()]
		private static StringCollection invalidFontList;

		// non-serialized
		private Appearance owner;

		private const string TrueAsString = "True";
		private const string FalseAsString = "False";
		private const string DefaultAsString = "Default";
		#endregion //Member Variables

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="FontData"/> class.
		/// </summary>
		public FontData()
		{
		}

		/// <summary>
		/// Entries are matched by name, so missing entries keep the field initializers and unknown
		/// names are ignored. Each field's non-default flag is rebuilt as it is read, so
		/// nonDefaultSettings agrees with the restored values.
		/// </summary>
		private FontData( SerializationInfo info, StreamingContext context ) 
		{
			// We can retrieve the values of the serialized fields directly... 
			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while(enumerator.MoveNext())
			{
				SerializationEntry currentValue = enumerator.Current;
                
				switch ( currentValue.Name )
				{
					case "Name":
						this.name = (string)Utils.DeserializeProperty( currentValue, typeof(string), this.name );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontName, 
							null == this.name || 
							this.name.Length == 0);
						break;
					case "SizeInPoints":
						this.sizeinpoints = (float)Utils.DeserializeProperty( currentValue, typeof(float), this.sizeinpoints );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontSize, 
							this.sizeinpoints == 0f);
						break;
					case "Bold":
						this.bold = (DefaultableBoolean)Utils.DeserializeProperty( currentValue, typeof(DefaultableBoolean), this.bold );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontBold, 
							this.bold == DefaultableBoolean.Default);
						break;
					case "Italic":
						this.italic = (DefaultableBoolean)Utils.DeserializeProperty( currentValue, typeof(DefaultableBoolean), this.italic );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontItalic, 
							this.italic == DefaultableBoolean.Default);
						break;
					case "Strikeout":
						this.strikeout = (DefaultableBoolean)Utils.DeserializeProperty( currentValue, typeof(DefaultableBoolean), this.strikeout );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontStrikeout, 
							this.strikeout == DefaultableBoolean.Default);
						break;
					case "Underline":
						this.underline = (DefaultableBoolean)Utils.DeserializeProperty( currentValue, typeof(DefaultableBoolean), this.underline );

						this.MaintainNonDefaultFlags(AppearancePropFlags.FontUnderline, 
							this.underline == DefaultableBoolean.Default);
						break;
					case FontData.TagSerializationName:
						this.DeserializeTag(currentValue);
						break;
							
				}
			}
		}

		#endregion //Constructor

		#region ISerializable Members

		[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Only non-default values are written, which keeps the stream small; the deserializing
			// constructor falls back to defaults for any name it does not find.
			if ( this.name != null && this.name.Length > 0 )
				Utils.SerializeProperty( info, "Name", this.name );

			if ( this.sizeinpoints > 0 )
				Utils.SerializeProperty( info, "SizeInPoints", this.sizeinpoints );

			// Comparing with 0 relies on DefaultableBoolean.Default being the zero value; the
			// field initializers and VerifyDefaultableBoolean treat it as the default and lowest
			// value.
			if ( this.bold != 0 )
				Utils.SerializeProperty( info, "Bold", this.bold );

			if ( this.italic != 0 )
				Utils.SerializeProperty( info, "Italic", this.italic );

			if ( this.strikeout != 0 )
				Utils.SerializeProperty( info, "Strikeout", this.strikeout );

			if ( this.underline != 0 )
				Utils.SerializeProperty( info, "Underline", this.underline );

			this.SerializeTag(info);
		}

		#endregion //ISerializable Members

		#region Reset

		/// <summary>
		///    Resets the font properties to their default values.
		/// </summary>
		public void Reset()
		{
			this.name = null;
			this.sizeinpoints = 0f;
			this.bold = DefaultableBoolean.Default;
			this.italic = DefaultableBoolean.Default;
			this.strikeout = DefaultableBoolean.Default;
			this.underline = DefaultableBoolean.Default;
			this.nonDefaultSettings = 0;
			
			this.ResetTag();

			this.NotifyPropChange( AppearancePropIds.FontData );
		}

		#endregion //Reset

		#region ShouldSerialize

		/// <summary>
		/// A FontData with no non-default flags and no tag is left out entirely; ToString uses the
		/// same test to print "Default".
		/// </summary>
		internal bool ShouldSerialize()
		{
			if ( this.nonDefaultSettings != 0 )
				return true;

			return this.ShouldSerializeTag();
		}
		#endregion //ShouldSerialize

		#region CreateFont

		/// <summary>
		/// Returns null when nothing differs from the base font, or when building the Font fails.
		/// Callers must then use baseFont itself.
		/// </summary>
		internal Font CreateFont( Font baseFont )
		{
			return this.CreateFont( baseFont, 1.0f );
		}

		internal Font CreateFont( Font baseFont, float scalingFactor )
		{
			if (null == baseFont)
				throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_37"), SR.GetString("LE_ArgumentNullException_38"));

			// If you don't have any values set, then return null
			// to indicate to the caller to use the base font.
			if (!this.IsFontDifferentThanBase(baseFont, scalingFactor))
				return null;

			// Start with a  basic initial settings from the base font.
			FontStyle fontStyle = FontStyle.Regular;

			if ( this.bold == DefaultableBoolean.Default )
			{
				if ( baseFont.Bold )
					fontStyle |= FontStyle.Bold;
			}
			else if ( IsTrue( this.bold ) )
				fontStyle |= FontStyle.Bold;
			

			if ( this.italic == DefaultableBoolean.Default )
			{
				if ( baseFont.Italic )
					fontStyle |= FontStyle.Italic;
			}
			else if ( IsTrue( this.italic ) )
				fontStyle |= FontStyle.Italic;
			
			if ( this.strikeout == DefaultableBoolean.Default )
			{
				if ( baseFont.Strikeout )
					fontStyle |= FontStyle.Strikeout;
			}
			else if ( IsTrue( this.strikeout ) )
				fontStyle |= FontStyle.Strikeout;

			if ( this.underline == DefaultableBoolean.Default )
			{
				if ( baseFont.Underline )
					fontStyle |= FontStyle.Underline;
			}
			else if ( IsTrue( this.underline ) )
				fontStyle |= FontStyle.Underline;

			
			// An explicit size is multiplied by scalingFactor; the base font's size is used
			// unscaled. Example: a size of 10 with a factor of 1.5 gives 15pt. An explicit size
			// equal to the base size is scaled in the same way.
			float        fontSizeInPoints = baseFont.SizeInPoints;
			if(this.sizeinpoints > 0)
				fontSizeInPoints = this.sizeinpoints * scalingFactor;

			FontFamily fontFamily = baseFont.FontFamily;

			if (		this.name != null 
					&&	this.name.Length > 0 
					// And we shouldn't use the font if we had a previous error
					&&	!FontData.IsInvalidFontFamily(this.name))
			{
				string familyName = this.name;
				try
				{
					// Trap for bad font
					//
					try
					{
						// A family name that fails here is recorded in the per-thread invalid list
						// and then rethrown to the outer catch, which falls back to the base
						// font's family. Later calls on the same thread skip that name without
						// trying again.
						fontFamily = new FontFamily(familyName);
					}
					catch
					{
						FontData.AddInvalidFontFamily(familyName);
						throw;
					}

					if ( false == fontFamily.IsStyleAvailable( fontStyle ) )
					{
						// Only bold and italic are varied by the fallback chain; strikeout and
						// underline are split off into extraStyle and put back on at the end,
						// whatever style is finally picked.
						FontStyle attemptedStyle = fontStyle & ( FontStyle.Italic | FontStyle.Bold );

						// save off any non bold/italic styles
						FontStyle extraStyle	= (FontStyle)((int)fontStyle & ~(int)attemptedStyle);

						// first attempt is with italic/bold
						//
						if ( 0 != (attemptedStyle & FontStyle.Italic ) )
							attemptedStyle ^= FontStyle.Italic;

						// if the style is not there, then try to go just with force bold
						//
						if ( fontFamily.IsStyleAvailable( attemptedStyle ) == false )
						{
							if ( 0 != (fontStyle & FontStyle.Italic) )
								attemptedStyle |= FontStyle.Italic;

							if ( 0 != (attemptedStyle & FontStyle.Bold ) )
								attemptedStyle ^= FontStyle.Bold;

							if ( fontFamily.IsStyleAvailable( attemptedStyle ) == false )
							{
								if ( 0 != (fontStyle & (FontStyle.Bold | FontStyle.Italic)) )
									attemptedStyle = FontStyle.Italic;
							
								// if the style is not there try just regular given the family
								//
								if ( fontFamily.IsStyleAvailable( attemptedStyle ) == false )
								{
									attemptedStyle = FontStyle.Regular;
									if ( fontFamily.IsStyleAvailable( FontStyle.Bold ) )
										attemptedStyle = FontStyle.Bold;
									else if ( fontFamily.IsStyleAvailable( FontStyle.Italic ) )
										attemptedStyle = FontStyle.Italic;
								}
							}
						}

						// By this point attemptedStyle may be Regular, Bold or Italic even when
						// the caller asked for another mix, so the font can come back with a
						// different weight or slant than requested.
						fontStyle = attemptedStyle | extraStyle;
					}
				} 
				catch 
				{
					// well the Font Family Name does not exists. Ignore this
				}
			}

			Font font = null;

			try 
			{
				font = new Font(fontFamily, fontSizeInPoints, fontStyle, GraphicsUnit.Point);
				return font;
			} 
			catch (Exception) 
			{
				// attempt to use the font name failed. simply return null
			}
			finally
			{
				// Note: We also need to make sure that we don't dispose the font family
				// that we got from the baseFont however.
				//
				if (fontFamily != null && !object.ReferenceEquals(fontFamily, baseFont.FontFamily))
					fontFamily.Dispose();
			}

				
			return null;
		}

		#endregion //CreateFont

		#region IsSameFont

		/// <summary>
		/// Returns true if the properties hold by this instance represent the same font as the specified font data.
		/// </summary>
		/// <param name="fontData">The other it to test.</param>
		/// <returns>True if the font and font data represent the same font and false if they are different.</returns>
		internal bool IsSameFont(FontData fontData)
		{
			// A null argument is taken as all defaults, so it matches only when this instance has
			// nothing to serialize.
			if (fontData == null)
				return !this.ShouldSerialize();

			return this.bold == fontData.bold &&
				this.italic == fontData.italic &&
				this.sizeinpoints == fontData.sizeinpoints &&
				this.strikeout == fontData.strikeout &&
				this.underline == fontData.underline &&
				string.Compare(this.name, fontData.name, true, System.Globalization.CultureInfo.CurrentCulture) == 0;
		}

		/// <summary>
		/// Returns true if the properties hold by this and the specified font.
		/// </summary>
		/// <param name="baseFont">The font to use if any of the properties are default.</param>
		/// <param name="font">The font to compare.</param>
		/// <returns>True if the font and font data represent the same font and false if they are different.</returns>
		/// <remarks>
		/// <p class="body">Note, all of the specified fonts ancestors should be resolved such that the fonts
		/// are not inheriting from a parent UIElement.</p>
		/// </remarks>
		public bool IsSameFont(Font baseFont, Font font)
		{
			return this.IsSameFont(baseFont, font, 1);
		}

		/// <summary>
		/// Returns true if the properties hold by this and the specified font.
		/// </summary>
		/// <param name="baseFont">The font to use if any of the properties are default.</param>
		/// <param name="fontData">The font to compare.</param>
		/// <returns>True if the font and font data represent the same font and false if they are different.</returns>
		/// <remarks>
		/// <p class="body">Note, all of the specified fonts ancestors should be resolved such that the fonts
		/// are not inheriting from a parent UIElement.</p>
		/// </remarks>
		public bool IsSameFont(Font baseFont, FontData fontData)
		{
			// Settings that differ between the two FontData objects still match when each explicit
			// value agrees with the base font. For example, Default against True is the same when
			// baseFont.Bold is true.
			if (this.bold != fontData.bold)
			{
				if (this.bold != DefaultableBoolean.Default && FontData.IsTrue(this.bold) != baseFont.Bold)
					return false;

				if (fontData.bold != DefaultableBoolean.Default && FontData.IsTrue(fontData.bold) != baseFont.Bold)
					return false;
			}

			if (this.italic != fontData.italic)
			{
				if (this.italic != DefaultableBoolean.Default && FontData.IsTrue(this.italic) != baseFont.Italic)
					return false;

				if (fontData.italic != DefaultableBoolean.Default && FontData.IsTrue(fontData.italic) != baseFont.Italic)
					return false;
			}

			if (this.strikeout != fontData.strikeout)
			{
				if (this.strikeout != DefaultableBoolean.Default && FontData.IsTrue(this.strikeout) != baseFont.Strikeout)
					return false;

				if (fontData.strikeout != DefaultableBoolean.Default && FontData.IsTrue(fontData.strikeout) != baseFont.Strikeout)
					return false;
			}

			if (this.underline != fontData.underline)
			{
				if (this.underline != DefaultableBoolean.Default && FontData.IsTrue(this.underline) != baseFont.Underline)
					return false;

				if (fontData.underline != DefaultableBoolean.Default && FontData.IsTrue(fontData.underline) != baseFont.Underline)
					return false;
			}

			if (this.sizeinpoints != fontData.sizeinpoints)
			{
				if (this.sizeinpoints > 0 && this.sizeinpoints != baseFont.SizeInPoints)
					return false;

				if (fontData.sizeinpoints > 0 && fontData.sizeinpoints != baseFont.SizeInPoints)
					return false;
			}

			string name1 = this.name == null ? string.Empty : this.name;
			string name2 = fontData.name == null ? string.Empty : fontData.name;

			if (string.Compare(name1, name2, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
			{
				// the names are different but we may not be able to render the latter with
				// the former. if either name differs from the base font then they are different
				if (this.name != null && this.name.Length > 0 && string.Compare(this.name, baseFont.Name, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
					return false;

				if (fontData.name != null && fontData.name.Length > 0 && string.Compare(fontData.name, baseFont.Name, true, System.Globalization.CultureInfo.CurrentCulture) != 0)
					return false;
			}

			return true;
		}

		/// <summary>
		/// Every Default setting is resolved from baseFont and then compared with font. An explicit
		/// size is multiplied by scalingFactor and zoomFactor; the base size is used as it stands.
		/// </summary>
		internal bool IsSameFont(Font baseFont, Font font, float scalingFactor, float zoomFactor = 1)
		{
			if ((this.bold == DefaultableBoolean.Default 
				? baseFont.Bold == font.Bold : FontData.IsTrue(this.bold) == font.Bold) == false)
				return false;

			if ((this.italic == DefaultableBoolean.Default 
				? baseFont.Italic == font.Italic : FontData.IsTrue(this.italic) == font.Italic) == false)
				return false;

			if ((this.strikeout == DefaultableBoolean.Default 
				? baseFont.Strikeout == font.Strikeout : FontData.IsTrue(this.strikeout) == font.Strikeout) == false)
				return false;

			if ((this.underline == DefaultableBoolean.Default 
				? baseFont.Underline == font.Underline : FontData.IsTrue(this.underline) == font.Underline) == false)
				return false;

			if (this.sizeinpoints * scalingFactor > 0
				? (this.sizeinpoints * scalingFactor * zoomFactor) != font.SizeInPoints
				: baseFont.SizeInPoints != font.SizeInPoints)
				return false;

			string thisName = font.Name;

			// A name already known to be invalid is treated as unset, so font must carry the base
			// font's name. This matches what CreateFont falls back to.
			if (!string.IsNullOrEmpty(this.name) && !FontData.IsInvalidFontFamily(this.name))
			{
				if (this.name != thisName)
					return false;
			}
			else if (thisName != baseFont.Name)
				return false;

			return true;
		}

		#endregion // IsSameFont

		#region ToString

		/// <summary>
		/// Returns a text representation of the object.
		/// </summary>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			// if the FontData isn't serialized then return
			// the Default value.
			//
			if (!this.ShouldSerialize())
				return DefaultAsString;

			// A null name starts the builder empty, which is why the comma flag is tied only to a
			// non-empty name. Example output: "Arial, 9pt, Bold=True".
			System.Text.StringBuilder sb = new System.Text.StringBuilder(this.name, 100);
			bool needsTrailingComma = this.name != null && this.name.Length > 0;

			if ( this.sizeinpoints > 0 )
			{
				FontData.AppendSeparatorHelper(sb, ref needsTrailingComma);
				sb.Append( this.sizeinpoints );
				sb.Append( "pt" );

				needsTrailingComma = true;
			}

			if ( this.bold != 0 )
			{
				FontData.AppendSeparatorHelper (sb, ref needsTrailingComma);
				sb.Append( "Bold=" );
				sb.Append( IsTrue(this.bold).ToString() );

				needsTrailingComma = true;
			}

			if ( this.italic != 0 )
			{
				FontData.AppendSeparatorHelper (sb, ref needsTrailingComma);
				sb.Append( "Italic=" );
				sb.Append( IsTrue(this.italic).ToString() );

				needsTrailingComma = true;
			}

			if ( this.underline != 0 )
			{
				FontData.AppendSeparatorHelper (sb, ref needsTrailingComma);
				sb.Append( "Underline=" );
				sb.Append( IsTrue(this.underline).ToString() );

				needsTrailingComma = true;
			}

			if ( this.strikeout != 0 )
			{
				FontData.AppendSeparatorHelper (sb, ref needsTrailingComma);
				sb.Append( "Strikeout=" );
				sb.Append( IsTrue(this.strikeout).ToString() );

				needsTrailingComma = true;
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes ", " only when something came before it, then clears the flag; each caller sets
		/// the flag again after appending its part.
		/// </summary>
		private static void AppendSeparatorHelper ( System.Text.StringBuilder sb, ref bool needsTrailingComma )
		{
			if ( needsTrailingComma )
			{
				sb.Append( ", " );
				needsTrailingComma = false;
			}
		}
		#endregion //ToString

		#region IsFontDifferentThanBase

		/// <summary>
		/// Returns true if any of the settings are different than the base font.
		/// </summary>
		/// <param name="baseFont">Base font.</param>
		internal bool IsFontDifferentThanBase( Font baseFont )
		{
			return this.IsFontDifferentThanBase(baseFont, 1.0f);
		}

		/// <summary>
		/// The size is scaled before the test, while the base size is not. Example: 8 with a factor
		/// of 2 differs from an 8pt base font but equals a 16pt one.
		/// </summary>
		internal bool IsFontDifferentThanBase( Font baseFont, float scalingFactor )
		{
			if ( this.name != null 
				&& this.name.Length > 0
				// And we shouldn't use the font if we had a previous error
				&& !FontData.IsInvalidFontFamily(this.name)
				&& this.name != baseFont.Name)
				return true;
			
			if ( this.sizeinpoints * scalingFactor > 0
				&& this.sizeinpoints * scalingFactor != baseFont.SizeInPoints )
				return true;

			if ( this.bold != DefaultableBoolean.Default
				&& baseFont.Bold != IsTrue( this.bold ) )
				return true;

			if ( this.italic != DefaultableBoolean.Default
				&& baseFont.Italic != IsTrue( this.italic ) )
				return true;

			if ( this.strikeout != DefaultableBoolean.Default
				&& baseFont.Strikeout != IsTrue( this.strikeout ) )
				return true;

			if ( this.underline != DefaultableBoolean.Default
				&& baseFont.Underline != IsTrue( this.underline ) )
				return true;

			return false;
		}

		#endregion //IsFontDifferentThanBase

		#region IsTrue

		private static bool IsTrue( DefaultableBoolean value )
		{
			return value == DefaultableBoolean.True;
		}

		#endregion //IsTrue

		#region Merge
		
		/// <summary>
		/// Fills only this instance's unset values from source; values already set are kept. source
		/// must not be null. The non-default flags are updated for each filled value, but no change
		/// notification is raised.
		/// </summary>
		internal void Merge(FontData source)
		{
			if ( source.name != null && source.name.Length > 0 )
			{
				if( this.name == null || this.name.Length < 1 )
				{
					this.name = source.name.Clone() as string;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontName, false);
				}
			}

			// Copying an unset value from source is harmless; the flag is recomputed from the
			// value actually copied.
			if ( this.sizeinpoints == 0 )
			{
				this.sizeinpoints = source.sizeinpoints;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontSize, 
					this.sizeinpoints == 0f);
			}

			if ( this.bold == 0 )
			{
				this.bold = source.bold;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontBold, 
					this.bold == DefaultableBoolean.Default);
			}

			if ( this.italic == 0 )
			{
				this.italic = source.italic;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontItalic, 
					this.italic == DefaultableBoolean.Default);
			}

			if ( this.strikeout == 0 )
			{
				this.strikeout = source.strikeout;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontStrikeout, 
					this.strikeout == DefaultableBoolean.Default);
			}

			if ( this.underline == 0 )
			{
				this.underline = source.underline;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontUnderline, 
					this.underline == DefaultableBoolean.Default);
			}
		}
		#endregion //Merge

		#region Properties

		#region Name

		/// <summary>
		///    Gets or sets the name of the font.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Name</b> property to set or determine the font name. The font name can be stored in the font cache or it can be an absolute path to a file on your hard drive.</p>
		/// </remarks>
		[TypeConverter( typeof(FontConverter.FontNameConverter ) )]
		[Editor( "System.Drawing.Design.FontNameEditor, System.Drawing.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" , typeof( System.Drawing.Design.UITypeEditor ) )]
		[Localizable( true )]
		[LocalizedDescription("LD_FontData_P_Name")]
		public string Name
		{
			get 
			{
				if (null != this.owner && null != this.owner.Resource)
				{
					// && binds tighter than ||, so a null name always goes to the resource, while
					// an empty name only does so when the FontName flag is set.
					if (null == this.name || this.name.Length == 0 && (this.nonDefaultSettings & AppearancePropFlags.FontName) != 0)
						return (string)this.owner.Resource.GetPropertyValue(AppearancePropFlags.FontName, this.name);
				}

				return this.name; 
			}
			set 
			{
				this.name = value;

				this.MaintainNonDefaultFlags(AppearancePropFlags.FontName,
					null == value ||
					value.Length == 0);
				
				this.NotifyPropChange( FontDataPropIds.Name );
			}
		}

		internal bool ShouldSerializeName() 
		{
			return null != this.name;
		}

		/// <summary>
		///     Resets the Name property to its default value.
		/// </summary>
		public void ResetName()
		{
			this.Name = null;
		}
		
		#endregion //Name

		#region SizeInPoints

		/// <summary>
		///    Gets or sets the font size in points.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>SizeInPoints</b> property to set or determine the font size in points.</p>
		/// <p class="note"><b>Note:</b> A value of 0 denotes that the font is sized according to its associated <see cref="Infragistics.Win.Appearance"/> object's properties.</p>
		/// </remarks>
		[Localizable( true )]
		[LocalizedDescription("LD_FontData_P_SizeInPoints")]
		public float SizeInPoints 
		{
			get 
			{
				// Owner resource values are used only for properties left at their default;
				// explicit local values always win over the resource.
				if (null != this.owner && null != this.owner.Resource && this.sizeinpoints == 0.0f)
					return (float)owner.Resource.GetPropertyValue(AppearancePropFlags.FontSize, this.sizeinpoints);

				return this.sizeinpoints;
			}
			set 
			{
				// Setting the same value again does nothing and raises no change notification.
				if ( this.sizeinpoints != value )
				{
					this.sizeinpoints = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontSize, value == 0f);

					this.NotifyPropChange( FontDataPropIds.SizeInPoints );
				}
			}
		}

		/// <summary>
		///     Resets the SizeInPoints property to its default value.
		/// </summary>
		public void ResetSizeInPoints()
		{
			this.SizeInPoints = 0f;
		}

		internal bool ShouldSerializeSizeInPoints() 
		{ 
			return 0 != this.sizeinpoints;
		}
		#endregion //SizeInPoints

		#region Bold

		/// <summary>
		///    Gets or sets the bold style associated with the font.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Bold</b> property to set or determine if the font name is rendered in bold.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_FontData_P_Bold") ]
		public DefaultableBoolean Bold 
		{
			get 
			{
				if (null != this.owner && null != this.owner.Resource && this.bold == 0)
					return (DefaultableBoolean)this.owner.Resource.GetPropertyValue(AppearancePropFlags.FontBold, this.bold);

				return this.bold;
			}

			set 
			{
				if ( this.bold != value )
				{
					// Checked only when the value changes, so an out-of-range value equal to the
					// current one passes without an exception.
					FontData.VerifyDefaultableBoolean(value);

					this.bold = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontBold, value == DefaultableBoolean.Default);

					this.NotifyPropChange( FontDataPropIds.Bold );
				}
			}
		}

		/// <summary>
		///     Resets the Bold property to its default value.
		/// </summary>
		public void ResetBold()
		{
			this.Bold = DefaultableBoolean.Default;
		}

		internal bool ShouldSerializeBold() 
		{
			return DefaultableBoolean.Default != this.bold;
		}
		#endregion //Bold

		#region Italic

		/// <summary>
		///    Gets or sets the italic style associated with the font.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Italic</b> property to set or determine if the font name is rendered italicized.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_FontData_P_Italic") ]
		public DefaultableBoolean Italic 
		{
			get 
			{
				if (null != this.owner && null != this.owner.Resource && this.italic == 0)
					return (DefaultableBoolean)this.owner.Resource.GetPropertyValue(AppearancePropFlags.FontItalic, this.italic);

				return this.italic;
			}

			set 
			{
				if ( this.italic != value )
				{
					FontData.VerifyDefaultableBoolean(value);

					this.italic = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontItalic, value == DefaultableBoolean.Default);

					this.NotifyPropChange( FontDataPropIds.Italic );
				}
			}
		}

		/// <summary>
		///     Resets the Italic property to its default value.
		/// </summary>
		public void ResetItalic()
		{
			this.Italic = DefaultableBoolean.Default;
		}

		internal bool ShouldSerializeItalic() 
		{
			return DefaultableBoolean.Default != this.italic;
		}
		#endregion //Italic

		#region Strikeout

		/// <summary>
		///    Gets or sets a value indicating whether a strikeout line is drawn through the text.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Strikeout</b> property to set or determine if the font name is rendered with a line drawn through the characters.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_FontData_P_Strikeout") ]
		public DefaultableBoolean Strikeout 
		{
			get 
			{
				if (null != this.owner && null != this.owner.Resource && this.strikeout == 0)
					return (DefaultableBoolean)this.owner.Resource.GetPropertyValue(AppearancePropFlags.FontStrikeout, this.strikeout);

				return this.strikeout;
			}

			set 
			{
				if ( this.strikeout != value )
				{
					FontData.VerifyDefaultableBoolean(value);

					this.strikeout = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontStrikeout, value == DefaultableBoolean.Default);

					this.NotifyPropChange( FontDataPropIds.Strikeout );
				}
			}
		}

		/// <summary>
		///     Resets the Strikeout property to its default value.
		/// </summary>
		public void ResetStrikeout ()
		{
			this.Strikeout = DefaultableBoolean.Default;
		}

		internal bool ShouldSerializeStrikeout() 
		{
			return DefaultableBoolean.Default != this.strikeout;
		}

		#endregion //Strikeout

		#region Underline

		/// <summary>
		///    Gets or sets a value indicating whether a line is drawn under the text.
		/// </summary>
		/// <remarks>
		/// <p class="body">Use the <b>Underline</b> property to set or determine if the font name is rendered with a line drawn under the characters.</p>
		/// </remarks>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_FontData_P_Underline") ]
		public DefaultableBoolean Underline 
		{
			get 
			{
				if (null != this.owner && null != this.owner.Resource && this.underline == 0)
					return (DefaultableBoolean)this.owner.Resource.GetPropertyValue(AppearancePropFlags.FontUnderline, this.underline);

				return this.underline;
			}

			set 
			{
				if ( this.underline != value )
				{
					FontData.VerifyDefaultableBoolean(value);

					this.underline = value;

					this.MaintainNonDefaultFlags(AppearancePropFlags.FontUnderline, value == DefaultableBoolean.Default);

					this.NotifyPropChange( FontDataPropIds.Underline );
				}
			}
		}

		/// <summary>
		///     Resets the Underline property to its default value.
		/// </summary>
		public void ResetUnderline()
		{
			this.Underline = DefaultableBoolean.Default;
		}

		internal bool ShouldSerializeUnderline() 
		{
			return DefaultableBoolean.Default != this.underline;
		}
		#endregion //Underline

		#region BoldAsString

		/// <summary>
		/// Bold as string.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue(FontData.DefaultAsString)]
		[Browsable( false )]
		[Localizable( true )]
		public string BoldAsString
		{ 
			get 
			{ 
				return DefaultableBooleanToString( this.bold ); 
			} 
			set 
			{ 
				this.Bold = StringToDefaultableBoolean( value ); 
			}
		}

		#endregion //BoldAsString

		#region ItalicAsString

		/// <summary>
		/// Italic as string
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue(FontData.DefaultAsString)]
		[Browsable( false )]
		[Localizable( true )]
		public string ItalicAsString
		{ 
			get 
			{ 
				return DefaultableBooleanToString( this.italic ); 
			} 
			set 
			{ 
				this.Italic = StringToDefaultableBoolean( value ); 
			}
		}

		#endregion //ItalicAsString

		#region StrikeoutAsString

		/// <summary>
		/// Strikeout as string
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue(FontData.DefaultAsString)]
		[Browsable( false )]
		[Localizable( true )]
		public string StrikeoutAsString
		{ 
			get 
			{ 
				return DefaultableBooleanToString( this.strikeout ); 
			} 
			set 
			{ 
				this.Strikeout = StringToDefaultableBoolean( value ); 
			}
		}

		#endregion //StrikeoutAsString

		#region UnderlineAsString

		/// <summary>
		/// Underline as string.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		[DefaultValue(FontData.DefaultAsString)]
		[Browsable( false )]
		[Localizable( true )]
		public string UnderlineAsString
		{ 
			get 
			{ 
				return DefaultableBooleanToString( this.underline ); 
			} 
			set 
			{ 
				this.Underline = StringToDefaultableBoolean( value ); 
			}
		}

		#endregion //UnderlineAsString

		#region String Conversion Methods

		private static string DefaultableBooleanToString ( DefaultableBoolean value )
		{
			switch (value)
			{
				case DefaultableBoolean.True:
					return FontData.TrueAsString;
				case DefaultableBoolean.False:
					return FontData.FalseAsString;
				default: 
					return FontData.DefaultAsString;
			}
		}

		/// <summary>
		/// Only the first character after trimming matters, in either case: "t..." gives True,
		/// "f..." gives False. Null, empty or anything else gives Default.
		/// </summary>
		private static DefaultableBoolean StringToDefaultableBoolean ( string value )
		{
			if ( null != value )
			{
				// Parse is case sensitive. In order to preserve compatibility
				// we will handle case sensitivity.
				//
				string trimmedValue = value.Trim( );

				if ( trimmedValue.Length > 0 )
				{
					switch ( trimmedValue[0] )
					{
						case 't':
						case 'T':
							return DefaultableBoolean.True;
						case 'f':
						case 'F':
							return DefaultableBoolean.False;
					}
				}
			}

			return DefaultableBoolean.Default;
		}

		#endregion // String Conversion Methods

		#endregion //Properties

		#region Clone

		/// <summary>
		/// Tag and owner are not copied, so the clone belongs to no Appearance until one is
		/// assigned.
		/// </summary>
		internal FontData Clone()
		{
			FontData clonedFontData = new FontData();

			clonedFontData.bold = this.bold;
			clonedFontData.italic = this.italic;
			clonedFontData.name = this.name;
			clonedFontData.sizeinpoints = this.sizeinpoints;
			clonedFontData.strikeout = this.strikeout;
			clonedFontData.underline = this.underline;
			clonedFontData.nonDefaultSettings = this.nonDefaultSettings;

			return clonedFontData;
		}
		#endregion //Clone

		#region NonDefaultSettings

		/// <summary>
		/// Gets flags indicating which properties have non-default values.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ Browsable( false ) ]
		public AppearancePropFlags NonDefaultSettings
		{
			get
			{
				return this.nonDefaultSettings;
			}
		}

		#endregion NonDefaultSettings

		#region MaintainNonDefaultFlags

		/// <summary>
		/// Clears the flag for a default value and sets it otherwise. The cast through long clears
		/// only propFlag's bits.
		/// </summary>
		private void MaintainNonDefaultFlags(AppearancePropFlags propFlag, bool isDefault)
		{
			if ( isDefault ) 
				this.nonDefaultSettings = (AppearancePropFlags)((long)this.nonDefaultSettings & ~(long)propFlag);
			else
				this.nonDefaultSettings |= propFlag;
		}

		#endregion //MaintainNonDefaultFlags

		#region LoadReflectionInfo

		#region IsInvalidFontFamily

		private static bool IsInvalidFontFamily(string fontFamily)
		{
			return invalidFontList != null && invalidFontList.Contains(fontFamily);
		}

		#endregion //IsInvalidFontFamily

		#region AddInvalidFontFamily

		private static void AddInvalidFontFamily(string fontFamily)
		{
			if (invalidFontList == null)
				invalidFontList = new StringCollection();

			if (!invalidFontList.Contains(fontFamily))
				invalidFontList.Add( fontFamily);
		}

		#endregion //AddInvalidFontFamily

		#endregion //LoadReflectionInfo

		#region Owner

		internal Appearance Owner
		{
			get
			{ return this.owner; }
			set
			{ this.owner = value; }
		}

		#endregion //Owner

		#region VerifyDefaultableBoolean

		private static void VerifyDefaultableBoolean(DefaultableBoolean value)
		{
			// Throw an exception if the enum value isn't one of the defined values
			//
			if (value < DefaultableBoolean.Default || value > DefaultableBoolean.False)
				throw new System.ComponentModel.InvalidEnumArgumentException();
		}

		#endregion //VerifyDefaultableBoolean

		#region Font Merging

		#region MergeFont
		/// <summary>
		/// With overwrite false, only unset values are filled from font. Fields are written
		/// directly, so nonDefaultSettings and change notification are left as they were.
		/// </summary>
		internal void MergeFont(Font font, bool overwrite)
		{
			if (null == font)
				return;

			if (overwrite || this.bold == DefaultableBoolean.Default)
				this.bold = font.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;

			if (overwrite || this.italic == DefaultableBoolean.Default)
				this.italic = font.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;

			if (overwrite || string.IsNullOrEmpty(this.name))
				this.name = font.Name;

			if (overwrite || this.sizeinpoints == 0.0f)
				this.sizeinpoints = font.SizeInPoints;

			if (overwrite || this.strikeout == DefaultableBoolean.Default)
				this.strikeout = font.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;

			if (overwrite || this.underline == DefaultableBoolean.Default)
				this.underline = font.Underline ? DefaultableBoolean.True : DefaultableBoolean.False;
		}
		#endregion //MergeFont

		#region FromFont
		/// <summary>
		/// Every value is explicit afterwards, but nonDefaultSettings stays empty because MergeFont
		/// writes the fields directly.
		/// </summary>
		internal static FontData FromFont(Font font)
		{
			FontData newData = new FontData();

			newData.MergeFont(font, true);

			return newData;
		}
		#endregion //FromFont

		#region IsSameAs
		internal bool IsSameAs(Font font)
		{
			if (null == font)
				return false;

			// Default counts as false here, so a FontData with Default bold matches only a font
			// that is not bold. An unset name never matches.
			if (IsTrue(this.bold) != font.Bold)
				return false;

			if (IsTrue(this.italic) != font.Italic)
				return false;

			if (string.IsNullOrEmpty(this.name) || !string.Equals(this.name, font.Name, StringComparison.InvariantCultureIgnoreCase))
				return false;

			if (this.sizeinpoints != font.SizeInPoints)
				return false;

			if (IsTrue(this.strikeout) != font.Strikeout)
				return false;

			if (IsTrue(this.underline) != font.Underline)
				return false;

			return true;
		}
		#endregion //IsSameAs

		#endregion //Font Merging
	}
}
