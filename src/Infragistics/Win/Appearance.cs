using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.ComponentModel.Design.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Utils = Infragistics.Shared.Serialization.Utils;
using Infragistics.Win.AppStyling;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.Design;

namespace Infragistics.Win
{
	/// <summary>
	/// Appearance is used to format the visual characteristics of a UI element. 
	/// </summary>
	/// <remarks>
	/// <para class="body">Typical uses of Appearance objects include coloring, sizing, and positioning user interface objects.</para>
	/// </remarks>
	[Serializable]
	[TypeConverter(typeof(Appearance.AppearanceTypeConverter))]
	[DesignerSerializer("Infragistics.Win.Design.AppearanceCodeDomSerializer, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
	public class Appearance : AppearanceBase, ISerializable, IDeserializationCallback
	{
		/// <summary>
		/// This field should be considered as readonly and never modified in place. Any change to this should result in assigning a new AppearanceData structure.
		/// </summary>
		protected AppearanceData dataValue;
		private bool fontPropChangeHooked = false;
		private FontData hookedFontData;
		/// <summary>
		/// This holds the subclasses whose parameterless construction failed during Clone, so the
		/// exception is thrown once per type rather than on every copy. The list is per thread, so
		/// each thread learns the failures again, and no locking is needed.
		/// </summary>
		[ThreadStatic]
        static List<System.Type> appearanceTypesWhichFailedToClone;

		/// <summary>
		/// Appearance data structure
		/// </summary>
		/// <seealso cref="AppearanceData"/>
		/// <remarks>
		/// <para class="body">The property is read-only and intended for infrastructure purposes and should not be used by the application.</para>
		/// </remarks>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override AppearanceData Data
		{
			// This hands out a copy, so callers cannot change the stored structure through it. The
			// field rule above, of replacing rather than editing in place, depends on this.
			get { return dataValue.Clone(); }
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public Appearance()
		{
			// Every constructor links the data back to its owner, which is needed to route change
			// notifications to this instance.
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes a new <see cref="Appearance"/>
		/// </summary>
		/// <param name="sourceData">The instance of <see cref="AppearanceData"/> which are used to initialize <see cref="dataValue"/></param>
		public Appearance( ref AppearanceData sourceData )
		{
			// The source is cloned, so later changes to the caller's structure do not affect this
			// appearance.
			this.dataValue = sourceData.Clone();
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes a new <see cref="Appearance"/>
		/// </summary>
		/// <param name="key"></param>
		public Appearance( string key )
			: base( key )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes a new <see cref="Appearance"/>
		/// </summary>
		/// <param name="key"></param>
		/// <param name="id"></param>
		public Appearance( string key, int id )
			: base( key, id )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Initializes a new <see cref="Appearance"/>
		/// </summary>
		/// <param name="id"></param>
		public Appearance( int id )
			: base( id )
		{
			this.dataValue.Owner = this;
		}

		/// <summary>
		/// Indicates whether properties of the <see cref="Appearance"/> instance need to be serialized.
		/// </summary>
		/// <returns><b>True</b> if properties in the <see cref="Appearance"/> instance should be serialized. Returns <b>False</b> if no properties in the Appearance instance have been set.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerialize()
		{
			// The appearance needs saving if any local property flag is set, or font data exists,
			// or the style resource has names to save, or a tag exists. An appearance whose only
			// setting is a style library still serializes.
			return
				this.dataValue.NonDefaultSettings != AppearancePropFlags.None ||
				this.ShouldSerializeFontData() ||
				(this.resource != null && this.resource.ShouldSerialize()) ||
				ShouldSerializeTag();
		}

		/// <summary>
		/// This keeps exactly one SubObjectPropChanged subscription, always on the FontData
		/// instance the data currently holds. It must run whenever that instance can change, or
		/// font edits would either stop reaching listeners or arrive twice.
		/// </summary>
		internal void OnFontDataCreated()
		{
			if (this.fontPropChangeHooked)
			{
				bool unhook = false;

				// Unhook when the font data has been dropped, or when it was replaced by a
				// different instance. A stale subscription would forward changes from a font this
				// appearance no longer uses.
				if (this.dataValue.HasFontDataBeenCreated == false)
					unhook = true;
				else
					if (this.dataValue.HasFontDataBeenCreated &&
					(!object.ReferenceEquals(this.dataValue.FontData, this.hookedFontData)))
					unhook = true;

				if (unhook)
				{
					// Owner is cleared only if this appearance still owns the old font. If another
					// owner has since taken it, that link is left alone.
					if (object.ReferenceEquals(this.hookedFontData.Owner, this))
						this.hookedFontData.Owner = null;

					this.hookedFontData.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
					this.hookedFontData = null;
					this.fontPropChangeHooked = false;
				}
			}

			// This runs after any unhook, so a replaced font is re-hooked in the same call. Unhook
			// the old instance, then hook the new one.
			if (this.fontPropChangeHooked == false &&
				this.dataValue.HasFontDataBeenCreated)
			{
				this.fontPropChangeHooked = true;
				this.hookedFontData = this.dataValue.FontData;
				this.hookedFontData.Owner = this;

				this.dataValue.FontData.SubObjectPropChanged += new SubObjectPropChangeEventHandler(OnSubObjectPropChanged);
			}
		}

		/// <summary>
		/// Called when a SubObject PropChange notification is raised
		/// </summary>
		/// <param name="propChange">Describes the PropChange notification</param>
		/// <remarks>
		/// <p class="body">Derived classes can override this method to receive notifications about property changes on their contained objects that expose the <see cref="ISubObjectPropChangeSink"/> interface. The actual contained object can be obtained from the <see cref="PropChangeInfo.Source"/> property.</p>
		/// </remarks>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// This ignores notifications from any font other than the current one. One from an old
			// instance that was not yet unhooked is not reported as a change to this appearance.
			if (this.dataValue.HasFontDataBeenCreated &&
				propChange.Source == this.dataValue.FontData)
			{
				this.NotifyPropChange(AppearancePropIds.FontData, propChange);
			}
		}

		/// <summary>
		/// Creates a copy of this instance.
		/// </summary>
		/// <remarks>
		/// <para class="body">This method is used to create a copy of this appearance instance. The copy will not share any fonts, appearances, or other subobjects with the original instance.</para>
		/// </remarks>
		public override object Clone() { return this.Clone(false); }

		internal Appearance Clone(bool copyId)
		{
			System.Type appearanceType = this.GetType();

			Appearance newAppearance = null;

			// Only subclasses try to keep their own type in the copy. A plain Appearance and a
			// StyleAppearance always come back as a plain Appearance, because the fallback below
			// handles them.
			if (appearanceType != typeof(Appearance) && appearanceType != typeof(Infragistics.Win.AppStyling.Runtime.StyleAppearance))
			{
				// A null list means nothing has failed on this thread yet. The list is created
				// lazily in the catch block below.
				if (appearanceTypesWhichFailedToClone == null ||
                    !appearanceTypesWhichFailedToClone.Contains(appearanceType))
				{
					try
					{
						// This needs a public parameterless constructor on the subclass. Without
						// one, the runtime throws MissingMethodException, the type is remembered,
						// and the copy falls back to a plain Appearance with the same data.
						newAppearance = (Appearance)Activator.CreateInstance(appearanceType);
					}
					catch (MissingMethodException)
					{
						if (appearanceTypesWhichFailedToClone == null)
							appearanceTypesWhichFailedToClone = new List<System.Type>();

						appearanceTypesWhichFailedToClone.Add(appearanceType);
					}
				}
			}

			// This also covers a subclass that failed earlier. It gets a base Appearance, so the
			// copy keeps the values but not the derived type.
			if (newAppearance == null)
				newAppearance = new Appearance();

			newAppearance.InitializeFrom(this);

			// By default the copy gets a fresh id of zero. An id of zero lets the Collection
			// setter assign a new unique one when the copy joins a collection.
			if (copyId)
				newAppearance.internalIDValue = this.internalIDValue;

			return newAppearance;
		}

		/// <summary>
		/// Sets the owner and the font data of the underlying appearance data.
		/// </summary>
		/// <param name="owner"></param>
		/// <param name="fontData"></param>
		private void Initialize(Appearance owner, FontData fontData)
		{
			// The owner is set before the font data, so the font gets attached to the right
			// appearance.
			this.dataValue.InternalSetOwner(owner);
			this.dataValue.InitializeFontData(fontData);
		}

		#region ISerializable implementation

		/// <summary>
		/// Initializes a new <see cref="Appearance"/>
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		protected Appearance(SerializationInfo info, StreamingContext context)
		{
			// Owner is set before any property is assigned, so changes made during deserialization
			// are attributed to this instance.
			this.dataValue.Owner = this;

			// Reset the property by enumerating the Hashtable from SerializationInfo. 
			//
			SerializationInfoEnumerator infoEnum = info.GetEnumerator();

			// Entries are applied in stream order. Each setter receives the current value as the
			// default for entries that cannot be read.
			while (infoEnum.MoveNext())
			{
				SerializationEntry entry = infoEnum.Current;
				string propName = entry.Name;

				#region Switch by property name

				// Switch by property name
				//
				switch (propName)
				{
					case ("Key"):
						this.Key = (string)Utils.DeserializeProperty(entry, typeof(string), this.Key);
						break;
					case ("AlphaLevel"):
						this.AlphaLevel = (short)Utils.DeserializeProperty(entry, typeof(short), this.AlphaLevel);
						break;
					case ("BackColor"):
						this.BackColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BackColor);
						break;
					case ("BackColor2"):
						this.BackColor2 = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BackColor2);
						break;
					case ("BackColorDisabled"):
						this.BackColorDisabled = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BackColorDisabled);
						break;
					case ("BackColorDisabled2"):
						this.BackColorDisabled2 = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BackColorDisabled2);
						break;
					case ("BackColorAlpha"):
						this.BackColorAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.BackColorAlpha);
						break;
					case ("BackHatchStyle"):
						this.BackHatchStyle = (Infragistics.Win.BackHatchStyle)Utils.DeserializeProperty(entry, typeof(BackHatchStyle), this.BackHatchStyle);
						break;
					case ("BackGradientAlignment"):
						this.BackGradientAlignment = (GradientAlignment)Utils.DeserializeProperty(entry, typeof(GradientAlignment), this.BackGradientAlignment);
						break;
					case ("BackGradientStyle"):
						this.BackGradientStyle = (GradientStyle)Utils.DeserializeProperty(entry, typeof(GradientStyle), this.BackGradientStyle);
						break;
					case ("BorderAlpha"):
						this.BorderAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.BorderAlpha);
						break;
					case ("BorderColor"):
						this.BorderColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BorderColor);
						break;
					case ("BorderColor2"):
						this.BorderColor2 = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BorderColor2);

						break;
					case ("BorderColor3DBase"):
						this.BorderColor3DBase = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.BorderColor3DBase);
						break;
					case ("Cursor"):
						this.Cursor = (System.Windows.Forms.Cursor)Utils.DeserializeProperty(entry, typeof(System.Windows.Forms.Cursor), this.Cursor);
						break;
					case ("FontData"):
						// FontData gets a null default rather than the current font, and goes
						// through DeserializeFontData instead of a property setter because
						// FontData has only a getter.
						this.dataValue.DeserializeFontData((FontData)Utils.DeserializeProperty(entry, typeof(FontData), null));
						break;
					case ("ForeColor"):
						this.ForeColor = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.ForeColor);
						break;
					case ("ForeColorDisabled"):
						this.ForeColorDisabled = (Color)Utils.DeserializeProperty(entry, typeof(Color), this.ForeColorDisabled);
						break;
					case ("ForegroundAlpha"):
						this.ForegroundAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.ForegroundAlpha);
						break;
					case ("Id"):
						// The id is written straight to the field, bypassing the Collection
						// setter, so a restored id is never replaced with a new unique one.
						this.internalIDValue = (int)Utils.DeserializeProperty(entry, typeof(int), this.internalIDValue);
						break;
					case ("Image"):
						this.Image = Utils.DeserializeObjectProperty(entry);
						break;
					case ("ImageAlpha"):
						this.ImageAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.ImageAlpha);
						break;
					case ("ImageBackground"):
						this.ImageBackground = (Image)Utils.DeserializeProperty(entry, typeof(Image), this.ImageBackground);
						break;
					case ("ImageBackgroundDisabled"):
						this.ImageBackgroundDisabled = (Image)Utils.DeserializeProperty(entry, typeof(Image), this.ImageBackground);
						break;
					case ("ImageBackgroundAlpha"):
						this.ImageBackgroundAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.ImageBackgroundAlpha);
						break;
					case ("ImageBackgroundOrigin"):
						this.ImageBackgroundOrigin = (ImageBackgroundOrigin)Utils.DeserializeProperty(entry, typeof(ImageBackgroundOrigin), this.ImageBackgroundOrigin);
						break;
					case ("ImageBackgroundStyle"):
						this.ImageBackgroundStyle = (ImageBackgroundStyle)Utils.DeserializeProperty(entry, typeof(ImageBackgroundStyle), this.ImageBackgroundStyle);
						break;
					case ("ImageBackgroundStretchMargins"):
						this.ImageBackgroundStretchMargins = (ImageBackgroundStretchMargins)Utils.DeserializeProperty(entry, typeof(ImageBackgroundStretchMargins), this.ImageBackgroundStretchMargins);
						break;
					case ("ImageHAlign"):
						this.ImageHAlign = (HAlign)Utils.DeserializeProperty(entry, typeof(HAlign), this.ImageHAlign);
						break;
					case ("ImageVAlign"):
						this.ImageVAlign = (VAlign)Utils.DeserializeProperty(entry, typeof(VAlign), this.ImageVAlign);
						break;
					case ("TextTrimming"):
						this.TextTrimming = (TextTrimming)Utils.DeserializeProperty(entry, typeof(TextTrimming), this.TextTrimming);
						break;
					case ("TextHAlign"):
						this.TextHAlign = (HAlign)Utils.DeserializeProperty(entry, typeof(HAlign), this.TextHAlign);
						break;
					case ("TextVAlign"):
						this.TextVAlign = (VAlign)Utils.DeserializeProperty(entry, typeof(VAlign), this.TextVAlign);
						break;
					case (TagSerializationName):
						this.DeserializeTag(entry);
						break;
					case ("ThemedElementAlpha"):
						this.ThemedElementAlpha = (Alpha)Utils.DeserializeProperty(entry, typeof(Alpha), this.ThemedElementAlpha);
						break;
					case "StyleLibraryName":
						this.StyleLibraryName = (string)Utils.DeserializeProperty(entry, typeof(string), null);
						break;
					case "StyleResourceName":
						this.StyleResourceName = (string)Utils.DeserializeProperty(entry, typeof(string), null);
						break;

					// Entry names that are not recognised are skipped silently, so streams
					// carrying extra entries still load.
					default:
						break;
				}

				#endregion	//Switch by property name
			}
		}


		/// <summary>
		/// Serializes data into the SerializationInfo object
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		[SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			#region Serialize public Properties

			// Serialize properties and sub-object reference properties
			//

			#region Serialize _Appearance(Object)'s Properties

			// Serialize this.Key
			//				
			if (this.ShouldSerializeKey())
				Utils.SerializeProperty(info, "Key", this.Key);

			// Serialize this.AlphaLevel
			//				
			if (this.ShouldSerializeAlphaLevel())
				Utils.SerializeProperty(info, "AlphaLevel", this.AlphaLevel);

			// Serialize this.BackColor
			//				
			if (this.ShouldSerializeBackColor())
				Utils.SerializeProperty(info, "BackColor", this.BackColor);

			// Serialize this.BackColor2
			//				
			if (this.ShouldSerializeBackColor2())
				Utils.SerializeProperty(info, "BackColor2", this.BackColor2);

			// Serialize this.BackColorDisabled
			//				
			if (this.ShouldSerializeBackColorDisabled())
				Utils.SerializeProperty(info, "BackColorDisabled", this.BackColorDisabled);

			// Serialize this.BackColorDisabled2
			//				
			if (this.ShouldSerializeBackColorDisabled2())
				Utils.SerializeProperty(info, "BackColorDisabled2", this.BackColorDisabled2);

			// Serialize this.BackColorAlpha
			//				
			if (this.ShouldSerializeBackColorAlpha())
				Utils.SerializeProperty(info, "BackColorAlpha", this.BackColorAlpha);

			// Serialize this.BackHatchStyle
			// 
			if (this.ShouldSerializeBackHatchStyle())
				Utils.SerializeProperty( info, "BackHatchStyle", this.BackHatchStyle );

			// Serialize this.BackGradientAlignment
			//				
			if (this.ShouldSerializeBackGradientAlignment())
				Utils.SerializeProperty(info, "BackGradientAlignment", this.BackGradientAlignment);

			// Serialize this.BackGradientStyle
			//				
			if (this.ShouldSerializeBackGradientStyle())
				Utils.SerializeProperty(info, "BackGradientStyle", this.BackGradientStyle);

			// Serialize this.BorderAlpha
			//				
			if (this.ShouldSerializeBorderAlpha())
				Utils.SerializeProperty(info, "BorderAlpha", this.BorderAlpha);

			// Serialize this.BorderColor
			//				
			if (this.ShouldSerializeBorderColor())
				Utils.SerializeProperty(info, "BorderColor", this.BorderColor);

			// Serialize this.BorderColor2
			//				
			if (this.ShouldSerializeBorderColor2())
				Utils.SerializeProperty(info, "BorderColor2", this.BorderColor2);

			// Serialize this.BorderColor3DBase
			//				
			if (this.ShouldSerializeBorderColor3DBase())
				Utils.SerializeProperty(info, "BorderColor3DBase", this.BorderColor3DBase);


			// Serialize this.Cursor
			//				
			if (this.ShouldSerializeCursor())
				Utils.SerializeProperty(info, "Cursor", this.Cursor);

			// Serialize this.FontData [sub-object]
			//				
			if (this.ShouldSerializeFontData())
				Utils.SerializeProperty(info, "FontData", this.FontData);



			// Serialize this.ForeColor
			//				
			if (this.ShouldSerializeForeColor())
				Utils.SerializeProperty(info, "ForeColor", this.ForeColor);

			// Serialize this.ForeColorDisabled
			//				
			if (this.ShouldSerializeForeColorDisabled())
				Utils.SerializeProperty(info, "ForeColorDisabled", this.ForeColorDisabled);

			// Serialize this.ForegroundAlpha
			//				
			if (this.ShouldSerializeForegroundAlpha())
				Utils.SerializeProperty(info, "ForegroundAlpha", this.ForegroundAlpha);

			// Serialize this.Image
			//
			if (this.ShouldSerializeImage())
				Utils.SerializeObjectProperty(info, "Image", this.Image);


			// Serialize this.ImageAlpha
			//				
			if (this.ShouldSerializeImageAlpha())
				Utils.SerializeProperty(info, "ImageAlpha", this.ImageAlpha);

			// Serialize this.ImageBackground
			//				
			if (this.ShouldSerializeImageBackground())
				Utils.SerializeProperty(info, "ImageBackground", this.ImageBackground);

			// Serialize this.ImageBackgroundAlpha
			//				
			if (this.ShouldSerializeImageBackgroundAlpha())
				Utils.SerializeProperty(info, "ImageBackgroundAlpha", this.ImageBackgroundAlpha);

			// Serialize this.ImageBackgroundOrigin
			//				
			if (this.ShouldSerializeImageBackgroundOrigin())
				Utils.SerializeProperty(info, "ImageBackgroundOrigin", this.ImageBackgroundOrigin);

			// Serialize this.ImageBackgroundStyle
			//				
			if (this.ShouldSerializeImageBackgroundStyle())
				Utils.SerializeProperty(info, "ImageBackgroundStyle", this.ImageBackgroundStyle);

			// Serialize this.ImageBackgroundStretchMargins [sub-object]
			//				
			if (this.ShouldSerializeImageBackgroundStretchMargins())
				Utils.SerializeProperty(info, "ImageBackgroundStretchMargins", this.ImageBackgroundStretchMargins);

			// Serialize this.ImageBackgroundDisabled
			// 
			if (this.ShouldSerializeImageBackgroundDisabled())
				Utils.SerializeProperty(info, "ImageBackgroundDisabled", this.ImageBackgroundDisabled);

			// Serialize this.ImageHAlign
			//				
			if (this.ShouldSerializeImageHAlign())
				Utils.SerializeProperty(info, "ImageHAlign", this.ImageHAlign);

			// Serialize this.ImageVAlign
			//				
			if (this.ShouldSerializeImageVAlign())
				Utils.SerializeProperty(info, "ImageVAlign", this.ImageVAlign);

			// Serialize this.TextTrimming
			//				
			if (this.ShouldSerializeTextTrimming())
				Utils.SerializeProperty(info, "TextTrimming", this.TextTrimming);

			// Serialize this.TextHAlign
			//				
			if (this.ShouldSerializeTextHAlign())
				Utils.SerializeProperty(info, "TextHAlign", this.TextHAlign);

			// Serialize this.TextVAlign
			//				
			if (this.ShouldSerializeTextVAlign())
				Utils.SerializeProperty(info, "TextVAlign", this.TextVAlign);

			// Serialize this.tagValue
			//				
			this.SerializeTag(info);

			// Serialize this.ThemedElementAlpha
			//				
			if (this.ShouldSerializeThemedElementAlpha())
				Utils.SerializeProperty(info, "ThemedElementAlpha", this.ThemedElementAlpha);
			#endregion

			#region Serialize styling related properties

			// Style names are written only when a resource exists. Without one they are absent
			// from the stream and deserialize as never set.
			if (this.resource != null)
			{
				if (this.ShouldSerializeStyleLibraryName())
					Utils.SerializeProperty(info, "StyleLibraryName", this.resource.LibraryName);

				if (this.ShouldSerializeStyleResourceName())
					Utils.SerializeProperty(info, "StyleResourceName", this.resource.ResourceName);
			}

			#endregion Serialize styling related properties

			// Id is always written, even when it is zero, unlike the conditional properties above.
			Utils.SerializeProperty(info, "Id", this.internalIDValue);
			#endregion	//Serialize public Properties

			// The derived hook runs after all base entries have been added, so subclasses can add
			// their own entries but must use names that do not clash with them.
			this.GetObjectData(info, context);
		}

		/// <summary>
		/// Called by the object when deserialization has been completed.
		/// </summary>
		/// <param name="sender"></param>
		void IDeserializationCallback.OnDeserialization(Object sender)
		{
			//
			// Do other Derserialization stuff needed
			//
			if (this.HasFontData)
				this.OnFontDataCreated();

			// This runs after the font subscription is restored, so a subclass sees fully wired
			// font data.
			this.OnDeserialization(sender);
		}

		#endregion	//ISerializable implementation

		#region Utility Properties and Methods

		/// <summary>
		/// This returns -1 when the appearance belongs to no collection, either directly or through
		/// its holder. The direct collection is checked before the holder's.
		/// </summary>
		internal int IndexInCollection
		{
			get
			{
				if (this.Collection != null)
					return this.Collection.IndexOf(this);

				if (this.Holder != null &&
					this.Holder.Collection != null)
					return this.Holder.Collection.IndexOf(this);

				return -1;
			}
		}


		/// <summary>
		/// Returns a brief description of the values of properties.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();

			bool appendComma = false;

			string key = this.Key;

			int index = this.IndexInCollection;

			// The key part appears only for appearances in a collection. An empty key is shown as
			// Key: "" so the entry still marks it as keyed. For example, key "Header" produces
			// Key: "Header", then the count of non-default properties after a comma.
			if (index >= 0)
			{
				appendComma = true;

				if (key != null && key.Length > 0)
				{
					sb.Append("Key: \"");
					sb.Append(key);
					sb.Append("\"");
				}
				else
					sb.Append("Key: \"\"");                
			}

            // This appends a count of non-default properties. appendComma tells it whether a key
            // part came first and needs a separator.
            this.dataValue.AppendNonDefaultPropertyCount(sb, appendComma);

			return sb.ToString();
		}

		#endregion Utility Properties and Methods

		#region Internal Properties

		internal AppearancesCollection Collection
		{
			get { return this.PrimaryCollection as AppearancesCollection; }

			set
			{
				this.PrimaryCollection = value;

				// An id is assigned only while it is still zero, so an appearance that already has
				// an id, or one copied with copyId, keeps it when added to a collection.
				if (value != null &&
					this.internalIDValue == 0)
					this.internalIDValue = value.GetUniqueAppearanceID();
			}
		}		

		#endregion //Internal Properties		

		#region Base Class Overrides
		/// <summary>
		/// Merges the appearances properties into the supplied <see cref="AppearanceData"/> structure
		/// </summary>
		/// <param name="target">The <see cref="AppearanceData"/> structure to merge into</param>
		/// <param name="requestedProps">The set of properties to merge</param>
		/// <remarks>
		/// <para class="body">This method is used internally by the merging mechanism but can also called externally if the code needs to merge two appearences into a single appearance data structure.</para>
		/// <para class="body">Note that the data isn't merged on a per property basis but rather on a group basis so it is not possible to only merge a single property. The <paramref name="requestedProps"/> property is modified to indicate which properties were actually resolved.</para>
		/// </remarks>
		public override void MergeData( ref AppearanceData target, ref AppearancePropFlags requestedProps )
		{
			// Local data is merged first and the style resource second. As documented above,
			// requestedProps is narrowed to show what was resolved, so the resource supplies what
			// the local data left. Swapping the order would let style values override local
			// settings.
			AppearanceData.Merge( ref target, ref this.dataValue, ref requestedProps );

			if (this.resource != null)
				this.resource.MergeAppearance(ref target, ref requestedProps);
		}

		/// <summary>
		/// Merges all but the specified properties into the supplied <see cref="AppearanceData"/> structure
		/// </summary>
		/// <param name="target">The <see cref="AppearanceData"/> structure to merge into</param>
		/// <param name="requestedProps">The set of properties to merge</param>
		/// <param name="excludedProps">The properties to exclude</param>
		/// <remarks>
		/// <para class="body">This method is used internally by the merging mechanism but can also called externally if the code needs to merge two appearences into a single appearance data structure.</para>
		/// <para class="body">Note that the data isn't merged on a per property basis but rather on a group basis so it is not possible to only merge a single property. The <paramref name="requestedProps"/> property is modified to indicate which properties were actually resolved.</para>
		/// </remarks>
		public override void MergeDataExclude( ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags excludedProps )
		{
			// This follows the same order as MergeData, local data before the style resource, with
			// the exclusion set passed to both.
			AppearanceData.MergeExclude(ref target, ref this.dataValue, ref requestedProps, ref excludedProps);

			if (this.resource != null)
				this.resource.MergeAppearanceExclude(ref target, ref requestedProps, ref excludedProps);
		}

		/// <summary>
		/// Merges the specified properties only into the supplied <see cref="AppearanceData"/> structure
		/// </summary>
		/// <param name="target">The <see cref="AppearanceData"/> structure to merge into</param>
		/// <param name="requestedProps">The set of properties to merge</param>
		/// <param name="includedProps">The set of properties to merge</param>
		/// <remarks>
		/// <para class="body">This method is used internally by the merging mechanism but can also called externally if the code needs to merge two appearences into a single appearance data structure.</para>
		/// <para class="body">Note that the data isn't merged on a per property basis but rather on a group basis so it is not possible to only merge a single property. The <paramref name="requestedProps"/> property is modified to indicate which properties were actually resolved.</para>
		/// </remarks>
		public override void MergeDataInclude( ref AppearanceData target, ref AppearancePropFlags requestedProps, ref AppearancePropFlags includedProps )
		{
			// This follows the same order as MergeData, local data before the style resource, with
			// the inclusion set passed to both.
			AppearanceData.MergeInclude(ref target, ref this.dataValue, ref requestedProps, ref includedProps);

			if (this.resource != null)
				this.resource.MergeAppearanceInclude(ref target, ref requestedProps, ref includedProps);
		}

		/// <summary>
		/// Resets all properties on the <see cref="AppearanceBase"/> instance back to their default values.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			// This replaces the whole structure rather than clearing fields, so the data is never
			// edited in place. The owner link must be set again on the new structure.
			this.dataValue = new AppearanceData();
			this.dataValue.Owner = this;

			// The style resource is disposed and dropped, so after Reset no property falls back to
			// style values. ShouldSerialize can then return false.
			if (this.resource != null)
			{
				this.resource.Dispose();
				this.resource = null;
			}

			// One notification covers the whole appearance rather than one per property.
			this.NotifyPropChange(AppearancePropIds.Appearance);
		}

		#endregion //Base Class Overrides	

		#region Properties

		#region BackColor

		/// <summary>
		/// Returns or sets the BackColor property of the Appearance. NOTE: Use Alpha property for setting transparency information.
		/// </summary>
		/// <remarks>
		/// <p class="body">The background color determines the color of the user interface element's background.</p >
		/// <p class="body">When the BackColor value is set to <b>Color.Empty</b>, the user interface element assumes the background color of its parent.</p >
		/// <p class="body">If the user interface element's parent also has a BackColor value of <b>Color.Empty</b> then it uses its parent's parent's BackColor.For example, in the case of a <see cref="EditorWithText"/>, if none of the embeddable elements in the button area have their background colors set then they will assume the <see cref="UltraTextEditor"/>'s background color, which is obtained from BorderAppearance if one is present, otherwise from the UIElement hierarchy.</p>
		/// <p class="body">If the BackColor of an object remains <b>Color.Empty</b> throughout the control's parent hierarchy then the control returns the default background color of <see cref="Control.DefaultBackColor"/>.The <see cref="Control.DefaultBackColor"/> property is defined by the operating system.</p>
		/// </remarks>
		public override System.Drawing.Color BackColor
		{
			get
			{
				// A locally set value always wins. The style resource is asked only when this
				// property was never set here, and it receives the local default to return if it
				// has no value of its own. Every resource-backed getter below follows this rule.
				if (this.resource != null && !this.ShouldSerializeBackColor())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BackColor, this.dataValue.BackColor);

				return this.dataValue.BackColor;
			}
			set
			{
				this.dataValue.BackColor = value;
			}
		}

		#endregion //BackColor 

		#region BackColor2

		/// <summary>
		/// Returns or sets the BackColor2 property of the Appearance. NOTE: Use Alpha property for setting transparency information.
		/// </summary>
		/// <remarks>
		/// <p class="body">Gradient Style manipulates the two background colors of a user interface element in different ways.</p >
		/// <p class="body">If a user interface element does not have two background colors then the GradientStyle property has no effect.</p >
		/// <p class="body">For example, a UIElement will not use its GradientStyle property to render BackColor2 if an ForeColor, BackColor, or BackColor2 were not already set in the <see cref="Appearance"/> or Borders objects.</p >
		/// <p class="body">If an object's parent has two background colors, the object defers to its parent for the gradient style value. So, the <see cref="Appearance"/> used by a Button with a background gradient style will look gradiated -- unless that Button has its GradientStyle set to None.</p >
		/// <p class="body">In general, all <see cref="UltraGridRow"/>, <see cref="UltraGridCell"/>, and similar user interface elements support gradiation when its respective parent does; this allows for similar user interface objects to share the same gradient style.</p >
		/// </remarks>
		public override System.Drawing.Color BackColor2
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackColor2())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BackColor2, this.dataValue.BackColor2);

				return this.dataValue.BackColor2;
			}
			set
			{
				this.dataValue.BackColor2 = value;
			}
		}

		#endregion //BackColor2

		#region BackColorDisabled

		/// <summary>
		/// Returns or sets the BackColorDisabled property of the Appearance.
		/// </summary>
		public override System.Drawing.Color BackColorDisabled
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackColorDisabled())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BackColorDisabled, this.dataValue.BackColorDisabled);

				return this.dataValue.BackColorDisabled;
			}
			set
			{
				this.dataValue.BackColorDisabled = value;
			}
		}

		#endregion //BackColorDisabled

		#region BackColorDisabled2

		/// <summary>
		/// Returns or sets the BackColorDisabled2 property of the Appearance
		/// </summary>
		public override System.Drawing.Color BackColorDisabled2
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackColorDisabled2())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BackColorDisabled2, this.dataValue.BackColorDisabled2);

				return this.dataValue.BackColorDisabled2;
			}
			set
			{
				this.dataValue.BackColorDisabled2 = value;
			}
		}

		#endregion //BackColorDisabled2        

		#region BackColorAlpha

		/// <summary>
		/// Returns or sets the BackColorAlpha property of the Appearance. Values other than <see cref="Alpha.Opaque"/> have an effect when the element is drawn over another UI element whose colors should bleed through the transparent regions.
		/// </summary>				 
		public override Alpha BackColorAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackColorAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.BackColorAlpha, this.dataValue.BackColorAlpha);

				return this.dataValue.BackColorAlpha;
			}
			set
			{
				// Casting an undefined number to the enum is rejected here, so values outside the
				// declared members never reach the stored data. The other enum-typed setters apply
				// the same check.
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.BackColorAlpha = value;
			}
		}

		#endregion //BackColorAlpha

		#region BackHatchStyle

		/// <summary>
		/// Specifies how the interior of the element will be drawn.
		/// </summary>
		public override BackHatchStyle BackHatchStyle
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackHatchStyle())
					return (BackHatchStyle)this.resource.GetPropertyValue(AppearancePropFlags.BackHatchStyle, dataValue.BackHatchStyle);

				return dataValue.BackHatchStyle;
			}
			set
			{
				if (!Enum.IsDefined(typeof(BackHatchStyle), value))
					throw new System.ArgumentException();

				this.dataValue.BackHatchStyle = value;
			}
		}

		#endregion // BackHatchStyle

		#region BackGradientAlignment

		/// <summary>
		/// Returns or sets the BackGradientAlignment property of the Appearance.
		/// </summary>	
		/// <remarks>
		/// <p class="body">The direction of the gradient may be specified by setting the BackGradientAlignment and BackGradientStyle properties. Eleven gradient styles are available. The two values taken by the BackGradientAlignment property determine the direction of the gradient when separately paired with the three values taken by the BackGradientStyle property.</p >
		/// <p class="body">Setting the <see cref="BackGradientAlignment"/> property to Element combines with settings of the <see cref="BackGradientStyle"/> to produce any of these gradient styles: <b>None</b>, <b>VerticalLightTop</b>, <b>VerticalLight</b>, <b>VerticaLeftToRight</b>, <b>BackwardDiagonal</b>, <b>ForwardDiagonal</b>.</p >
		/// <p class="body">Setting the <see cref="BackGradientAlignment"/> property to Control for the GradientStyle options of VerticalLightTop,VerticalLight, and VerticaLeftToRight produces the <b>None</b> gradient style.The Control setting in combination with the GradientStyle setting of None also produces a None gradient style.The Control setting combines with the the BackwardDiagonal and ForwardDiagonal GradientStyle setting yield their respective gradient styles.</p >
		/// <p class="body">Creating a user interface with gradients requires a good understanding of the <see cref="BackGradientAlignment"/>, <see cref= "BackGradientStyle"/>, and <see cref="Appearance"/> properties. A good practice for mastering these properties is to design forms that show several different gradient styles side by side. The unit used in specifying a gradient is the element, which means that the actual definition of the gradient changes dynamically at run-time as the surface, proportion, and scale of elements in the user interface change. A common source of errors with gradients is to apply them inappropriately to small non-rectilinear elements, such as scrollbar thumbs, object rows, or irregularly sized images.</p >
		/// </remarks>
		public override GradientAlignment BackGradientAlignment
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackGradientAlignment())
					return (GradientAlignment)this.resource.GetPropertyValue(AppearancePropFlags.BackGradientAlignment, this.dataValue.BackGradientAlignment);

				return this.dataValue.BackGradientAlignment;
			}
			set
			{
				if (!Enum.IsDefined(typeof(GradientAlignment), value))
					throw new ArgumentException();

				this.dataValue.BackGradientAlignment = value;
			}
		}

		#endregion //BackGradientAlignment

		#region BackGradientStyle

		/// <summary>
		/// Returns or sets the BackGradientStyle property of the Appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">Change the BackGradientStyle property to make a gradient more subtle or pronounced.</p >
		/// </remarks>
		public override GradientStyle BackGradientStyle
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBackGradientStyle())
					return (GradientStyle)this.resource.GetPropertyValue(AppearancePropFlags.BackGradientStyle, this.dataValue.BackGradientStyle);

				return this.dataValue.BackGradientStyle;
			}
			set
			{
				if (!Enum.IsDefined(typeof(GradientStyle), value))
					throw new ArgumentException();

				this.dataValue.BackGradientStyle = value;
			}
		}

		#endregion //BackGradientStyle

		#region ForeColor

		/// <summary>
		/// Returns or sets the ForeColor property of the Appearance. This property determines the color of text drawn by the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The foreground color determines the color of text drawn by user interface elements that are responsible for rendering text. A display of a String of text is one example of many common uses of the ForeColor property.</p >
		/// <p class="body">When the ForeColor value is set to <b>Color.Empty</b> the user interface element assumes the foreground color of its parent.</p >
		/// <p class="body">If the user interface element's parent also has a ForeColor value of <b>Color.Empty</b> then the element uses its parent's parent's ForeColor.</p >
		/// <p class="body">If the ForeColor of an object remains <b>Color.Empty</b> throughout the control's parent hierarchy then the control returns the default background color of <see cref="Control.DefaultForeColor"/>. The <see cref="Control.DefaultForeColor"/>, property is defined by the operating system.</p >
		/// <p class="body">The foreground color applies to the area of the element that renders text only, except when the BackColor is <b>Color.Transparent.</b></p >
		/// </remarks>
		public override System.Drawing.Color ForeColor
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeForeColor())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.ForeColor, this.dataValue.ForeColor);

				return this.dataValue.ForeColor;
			}
			set
			{
				this.dataValue.ForeColor = value;
			}
		}

		#endregion //ForeColor

		#region ForeColorDisabled

		/// <summary>
		/// Returns or sets the ForeColorDisabled property of the Appearance.
		/// </summary>
		public override System.Drawing.Color ForeColorDisabled
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeForeColorDisabled())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.ForeColorDisabled, this.dataValue.ForeColorDisabled);

				return this.dataValue.ForeColorDisabled;
			}
			set
			{
				this.dataValue.ForeColorDisabled = value;
			}
		}

		#endregion //ForeColorDisabled

		#region ForegroundAlpha

		/// <summary>
		/// Returns or sets the ForegroundAlpha property of the Appearance. This property determines the transparency level of a text drawn by an UIElement.
		/// </summary>
		public override Alpha ForegroundAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeForegroundAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.ForegroundAlpha, this.dataValue.ForegroundAlpha);

				return this.dataValue.ForegroundAlpha;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.ForegroundAlpha = value;
			}
		}

		#endregion //ForegroundAlpha

		#region BorderColor

		/// <summary>
		/// Returns or sets the BorderColor property value of the Appearance. This property determines the color of any border decoration the element has.
		/// </summary>
		public override System.Drawing.Color BorderColor
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBorderColor())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BorderColor, this.dataValue.BorderColor);

				return this.dataValue.BorderColor;
			}
			set
			{
				this.dataValue.BorderColor = value;
			}
		}

		#endregion //BorderColor 

		#region BorderColor2

		/// <summary>
		/// Returns or sets the BorderColor2 property value of the Appearance. This property determines the color of any border decoration the element has.
		/// </summary>
		public override System.Drawing.Color BorderColor2
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBorderColor2())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BorderColor2, this.dataValue.BorderColor2);

				return this.dataValue.BorderColor2;
			}
			set
			{
				this.dataValue.BorderColor2 = value;
			}
		}

		#endregion //BorderColor2 

		#region BorderColor3DBase

		/// <summary>
		/// Gets or sets color used to calculate effective borders colors
		/// </summary>
		public override System.Drawing.Color BorderColor3DBase
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBorderColor3DBase())
					return (Color)this.resource.GetPropertyValue(AppearancePropFlags.BorderColor3DBase, this.dataValue.BorderColor3DBase);

				return this.dataValue.BorderColor3DBase;
			}
			set
			{
				this.dataValue.BorderColor3DBase = value;
			}
		}

		#endregion //BorderColor3DBase 

		#region BorderAlpha

		/// <summary>
		/// Returns or sets the BorderAlpha property of the Appearance. Values other than <see cref="Alpha.Opaque"/> have an effect when the element is drawn over another UI element whose colors should bleed through the transparent regions.
		/// </summary>		 
		public override Alpha BorderAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeBorderAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.BorderAlpha, this.dataValue.BorderAlpha);

				return this.dataValue.BorderAlpha;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.BorderAlpha = value;
			}
		}

		#endregion //BorderAlpha 

		#region TextTrimming

        /// <summary>
        /// The method of trimming text when it exceeds the formatting rectangle. Default is Character.
        /// </summary>
        /// <remarks>
        /// <para class="body">As a user interface element renders text it may overflow the element's formatting region. When setting <see cref="Appearance"/>'s TextTrimming property to Character the element that was responsible for rendering the text will ellipse the end of its text by adding a series of three periods indicating to the end user that not all of the text is visible. Most user interface elements know to use <see cref="Appearance"/>'s TextTrimming property when rendering text.</para>
        /// </remarks>
        public override TextTrimming TextTrimming
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeTextTrimming())
					return (TextTrimming)this.resource.GetPropertyValue(AppearancePropFlags.TextTrimming, this.dataValue.TextTrimming);

				return this.dataValue.TextTrimming;
			}
			set
			{
				if (!Enum.IsDefined(typeof(TextTrimming), value))
					throw new ArgumentException();

				this.dataValue.TextTrimming = value;
			}
		}

		#endregion //TextTrimming

		#region TextHAlign

		/// <summary>
		/// Gets or sets the alignment of text within the element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of this property is Left.</p >
		/// </remarks>
		/// <seealso cref="Appearance.TextVAlign"/>
		public override HAlign TextHAlign
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeTextHAlign())
					return (HAlign)this.resource.GetPropertyValue(AppearancePropFlags.TextHAlign, this.dataValue.TextHAlign);

				return this.dataValue.TextHAlign;
			}
			set
			{
				if (!Enum.IsDefined(typeof(HAlign), value))
					throw new ArgumentException();

				this.dataValue.TextHAlign = value;
			}
		}

		#endregion //TextHAlign

		#region TextVAlign

		/// <summary>
		/// Gets or sets the vertical alignment of text within a user interface element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of this property is Top.</p >
		/// </remarks>
		/// <seealso cref="Appearance.TextHAlign"/>
		public override VAlign TextVAlign
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeTextVAlign())
					return (VAlign)this.resource.GetPropertyValue(AppearancePropFlags.TextVAlign, this.dataValue.TextVAlign);

				return this.dataValue.TextVAlign;
			}
			set
			{
				if (!Enum.IsDefined(typeof(VAlign), value))
					throw new ArgumentException();

				this.dataValue.TextVAlign = value;
			}
		}

		#endregion //TextVAlign

		#region ImageHAlign

		/// <summary>
		/// Gets or sets the alignment of an image within its parent element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of this property is Left.</p >
		/// </remarks>
		/// <seealso cref="Appearance.ImageVAlign"/>
		public override HAlign ImageHAlign
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageHAlign())
					return (HAlign)this.resource.GetPropertyValue(AppearancePropFlags.ImageHAlign, this.dataValue.ImageHAlign);

				return this.dataValue.ImageHAlign;
			}
			set
			{
				if (!Enum.IsDefined(typeof(HAlign), value))
					throw new ArgumentException();

				this.dataValue.ImageHAlign = value;
			}
		}

		#endregion //ImageHAlign 

		#region ImageVAlign

		/// <summary>
		/// Returns or sets the alignment of an image within its parent user interface element.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of this property is Left.</p >
		/// </remarks>
		/// <seealso cref="Appearance.ImageHAlign"/>
		public override VAlign ImageVAlign
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageVAlign())
					return (VAlign)this.resource.GetPropertyValue(AppearancePropFlags.ImageVAlign, this.dataValue.ImageVAlign);

				return this.dataValue.ImageVAlign;
			}
			set
			{
				if (!Enum.IsDefined(typeof(VAlign), value))
					throw new ArgumentException();

				this.dataValue.ImageVAlign = value;
			}
		}

		#endregion //ImageVAlign

		#region FontData

		/// <summary>
		/// Returns or sets the FontData property of the Appearance.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public override FontData FontData
		{
			// Unlike the other properties, FontData has no style-resource fallback here. Font
			// values from a resource are applied through CreateFont and merging.
			get { return this.dataValue.FontData; }
		}

		/// <summary>
		/// Indicates whether the <see cref="FontData"/> has been set.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override bool ShouldSerializeFontData()
		{
			// This checks local font data only. HasFontData below also counts the resource.
			return this.dataValue.HasFontData;
		}

		/// <summary>
		/// Reset the <see cref="FontData"/> to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void ResetFontData()
		{
			this.dataValue.ResetFontData();
		}

		#endregion //FontData

		#region Cursor

		/// <summary>
		/// Returns or sets the windows cursor image used to display an area whose mouse events will be captured by a user interface element.
		/// </summary>
		public override System.Windows.Forms.Cursor Cursor
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeCursor())
					return (System.Windows.Forms.Cursor)this.resource.GetPropertyValue(AppearancePropFlags.Cursor, this.dataValue.Cursor);

				return this.dataValue.Cursor;
			}
			set
			{
				this.dataValue.Cursor = value;
			}
		}

		#endregion //Cursor

		#region Image

		/// <summary>
		/// Returns or sets the Image property of the Appearance.
		/// </summary>
		[TypeConverter(typeof(Appearance.AppearanceImageTypeConverter))]
		[Editor(typeof(Infragistics.Win.Design.AppearanceImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override Object Image
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImage())
					return this.resource.GetPropertyValue(AppearancePropFlags.Image, this.dataValue.Image);

				return this.dataValue.Image;
			}
			set
			{
				this.dataValue.Image = value;
			}
		}

		/// <summary>
		/// This gives the raw locally stored image, bypassing the style resource, unlike the Image
		/// getter.
		/// </summary>
		internal override object ImageInternal
		{
			get { return this.dataValue.Image; }
		}

		/// <summary>
		/// Gets the actual image based on the specified image value and image list.
		/// </summary>
		/// <param name="imageList">The image list if the image value is based on a index in an <b>ImageList</b></param>
		/// <returns>An <see cref="Image"/> object</returns>
		/// <seealso cref="Image"/>
		/// <seealso cref="ImageList"/>
		/// <seealso cref="Appearance.ImageBackground"/>
		public override System.Drawing.Image GetImage(ImageList imageList)
		{
			// This goes through the Image getter, so a style-supplied image is also resolved. An
			// int image value is treated as an index into imageList.
			return AppearanceData.GetImageFromImageList(this.Image, imageList);
		}

		#endregion //Image	

		#region ImageAlpha

		/// <summary>
		/// Returns or sets the ImageAlpha property of the Appearance. Values other than <see cref="Alpha.Opaque"/> have an effect when the element is drawn over another UI element whose colors should bleed through the transparent regions.
		/// </summary>
		public override Alpha ImageAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.ImageAlpha, this.dataValue.ImageAlpha);

				return this.dataValue.ImageAlpha;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.ImageAlpha = value;
			}
		}

		#endregion //ImageAlpha

		#region ImageBackground

		/// <summary>
		/// Returns or sets the image displayed on the background of an user interface element.
		/// </summary>
		/// <remarks>
		/// <p class="note">
		/// <b>Note:</b> The ImageBackground property does not accept integer assignments like <see cref="Image"/>.</p >
		/// </remarks>
		public override System.Drawing.Image ImageBackground
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackground())
					return (Image)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackground, this.dataValue.ImageBackground);

				return this.dataValue.ImageBackground;
			}
			set
			{
				this.dataValue.ImageBackground = value;
			}
		}

		#endregion //ImageBackground 

		#region ImageBackgroundAlpha

		/// <summary>
		/// Returns or sets the ImageBackgroundAlpha property of the Appearance. Values other than <see cref="Alpha.Opaque"/> have an effect when the element is drawn over another UI element whose colors should bleed through the transparent regions.
		/// </summary>
		public override Alpha ImageBackgroundAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackgroundAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackgroundAlpha, this.dataValue.ImageBackgroundAlpha);

				return this.dataValue.ImageBackgroundAlpha;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.ImageBackgroundAlpha = value;
			}
		}

		#endregion //ImageBackgroundAlpha

		#region ImageBackgroundOrigin

		/// <summary>
		/// Returns or sets the ImageBackgroundOrigin property of the Appearance.
		/// </summary>
		public override ImageBackgroundOrigin ImageBackgroundOrigin
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackgroundOrigin())
					return (ImageBackgroundOrigin)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackgroundOrigin, this.dataValue.ImageBackgroundOrigin);

				return this.dataValue.ImageBackgroundOrigin;
			}
			set
			{
				if (!Enum.IsDefined(typeof(ImageBackgroundOrigin), value))
					throw new ArgumentException();

				this.dataValue.ImageBackgroundOrigin = value;
			}
		}

		#endregion //ImageBackgroundOrigin 

		#region ImageBackgroundStyle

		/// <summary>
		/// Returns or sets the ImageBackgroundStyle property of the Appearance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The ImageBackgroundStyle determines the the look of the background image assigned to an Apperance object which is accessable through the <see cref="Appearance.ImageBackground"/> property.</p>
		/// <p class="note">
		/// <b>Note:</b> Certain elements will not distinguish a difference between ImageBackgroundStyle values of <b>Default</b> and <b>Normal</b>.</p>
		/// </remarks>
		public override ImageBackgroundStyle ImageBackgroundStyle
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackgroundStyle())
					return (ImageBackgroundStyle)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackgroundStyle, this.dataValue.ImageBackgroundStyle);

				return this.dataValue.ImageBackgroundStyle;
			}
			set
			{
				if (!Enum.IsDefined(typeof(ImageBackgroundStyle), value))
					throw new System.ArgumentException();

				this.dataValue.ImageBackgroundStyle = value;
			}
		}

		#endregion //ImageBackgroundStyle

		#region AlphaLevel

		/// <summary>
		/// Returns or sets the AlphaLevel property of the Appearance. Note: The alpha level is a byte value, and must be in the range of 0 and 255
		/// </summary>
		[Editor(typeof(Infragistics.Win.Design.AlphaLevelEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public override short AlphaLevel
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeAlphaLevel())
					return (short)this.resource.GetPropertyValue(AppearancePropFlags.AlphaLevel, this.dataValue.AlphaLevel);

				return this.dataValue.AlphaLevel;
			}
			set
			{
				this.dataValue.AlphaLevel = value;
			}
		}

		#endregion //AlphaLevel

		#region ThemedElementAlpha

		/// <summary>
		/// Returns or sets the ThemedElementAlpha property of the Appearance. This property determines the transparency of the UIElement's ThemedElement, which is responsible for implementing the themed settings.
		/// </summary>
		public override Alpha ThemedElementAlpha
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeThemedElementAlpha())
					return (Alpha)this.resource.GetPropertyValue(AppearancePropFlags.ThemedElementAlpha, this.dataValue.ThemedElementAlpha);

				return this.dataValue.ThemedElementAlpha;
			}
			set
			{
				if (!Enum.IsDefined(typeof(Alpha), value))
					throw new ArgumentException();

				this.dataValue.ThemedElementAlpha = value;
			}
		}

		#endregion //ThemedElementAlpha

		#endregion //Properties	

		#region Methods

		#region Base Overrides

		/// <summary>
		/// Called to release any resources
		/// </summary>
		protected override void OnDispose()
		{
			// The handler must be detached before the owner link is cleared, or the font would
			// keep calling into a disposed appearance.
			if (this.dataValue.HasFontDataBeenCreated)
				this.dataValue.FontData.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.OnSubObjectPropChanged);

			this.dataValue.Owner = null;
		}
		
		/// <summary>
		/// Returns true if this feature has an instance
		/// </summary>
		public override bool HasFontData
		{
			get
			{
				// This is true if either the local data or the style resource sets any font
				// property.
				return
					this.dataValue.HasFontData ||
					(this.resource != null && this.resource.HavePropertiesBeenSet(AppearancePropFlags.FontData));
			}
		}

		/// <summary>
		/// Returns a boolean value that indicates if the specified value for a <see cref="AppearancePropFlags"/>, which can be a combination of flags, has been set on this instance
		/// </summary>
		/// <param name="requestedProp">Represents the appearance property to check</param>
		/// <returns>true if the specified value for a <see cref="AppearancePropFlags"/>, which can be a combination of flags, has been set on this instance</returns>
		/// <remarks>
		/// <p class="body">This property returns true if it is determined that at least one of the specified flags have been set on this instance. 
		/// Appearances will only return a value from a property if the value for the property has been set. For example, if the BackColor was not set, 
		/// the BackColor property will still return a value, but it will not represent any property that has been set. It is simply the default value.</p>
		/// <p class="body">If multiple values have been assigned to the value <paramref name="requestedProp"/> and only some have been set, then the value of true 
		/// is still returned.</p>
		/// </remarks>
		public override bool HasPropertyBeenSet(AppearancePropFlags requestedProp)
		{
			return this.dataValue.HasPropertyBeenSet(requestedProp) ||
				(this.resource != null && this.resource.HavePropertiesBeenSet(requestedProp));
		}

		/// <summary>
		/// Returns true if any of the properties specified by the AppearancePropFlags are specified.
		/// </summary>
		/// <remarks>
		/// <para class="body">This will resolve the entire appearance collection if one is associated with this object and return true if that appearance instance or any of its instances contain any of the requested properties.</para>
		/// </remarks>
		public override bool HavePropertiesBeenSet(AppearancePropFlags propertiesToCheck)
		{
			return this.dataValue.HavePropertiesBeenSet(propertiesToCheck) ||
				(this.resource != null && this.resource.HavePropertiesBeenSet(propertiesToCheck));
		}

		/// <summary>
		/// Creates a <see cref="Font"/> object based on the appearance's font data.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used to create a primary font to be used for the element as well as attendant helper fonts are positioned into appropriate offsets.</p>
		/// </remarks>
		/// <param name="baseFont">The font from which to start. If null then the default font from <see cref="Control.DefaultFont"/> is used.</param>
		/// <param name="scalingFactor">The font scaling factor</param>
		public override System.Drawing.Font CreateFont(System.Drawing.Font baseFont, float scalingFactor)
		{
			// The resource builds the font only when it sets font properties itself. In every
			// other case the local font data alone is used.
			if (this.resource == null || this.resource.HavePropertiesBeenSet(AppearancePropFlags.FontData) == false)
				return this.dataValue.CreateFont(baseFont, scalingFactor);

			return this.resource.CreateFont(baseFont, scalingFactor, this);
		}

		/// <summary>
		/// Creates a <see cref="Font"/> object based on the appearance's font data.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is used to create a primary font to be used for the element as well as attendant helper fonts are positioned into appropriate offsets.</p>
		/// </remarks>
		public override System.Drawing.Font CreateFont(System.Drawing.Font baseFont)
		{
			if (this.resource == null || this.resource.HavePropertiesBeenSet(AppearancePropFlags.FontData) == false)
				return this.dataValue.CreateFont(baseFont);

			// The scale factor is 1.0, so this matches the two-argument overload with no scaling.
			return this.resource.CreateFont(baseFont, 1.0f, this);
		}

		#endregion //Base Overrides

		/// <summary>
		/// This method is used to implement the GetObjectData method of the ISerializable interface
		/// </summary>
		/// <param name="info">The serialization info used to serialize the object</param>
		/// <param name="context">Provides any streaming context information</param>
		/// <remarks>
		/// <p class="body">The object will derive from <see cref="ISerializable"/> and the overriden Getobject data method should call the base.</p>
		/// </remarks>
		[SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
		}

		/// <summary>
		/// This method is used to notify an object that it has been derialized
		/// </summary>
		/// <param name="sender">The object considered the source of the serialize event. Maybe null.</param>
		/// <remarks>
		/// <p class="body">The object will derive from <see cref="IDeserializationCallback"/> and the overriden OnDeserialization method should call the base.</p>
		/// </remarks>
		protected virtual void OnDeserialization(Object sender)
		{
		}

		#endregion // Methods

		#region ImageBackgroundStretchMargins Property

		/// <summary>
		/// Gets or sets the value of the <b>ImageBackgroundStretchMargins</b> property
		/// which indicates the margins, in pixels, that define the preserved regions when an image
		/// is stretched.
		/// </summary>
		public override ImageBackgroundStretchMargins ImageBackgroundStretchMargins
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackgroundStretchMargins())
					return (ImageBackgroundStretchMargins)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackgroundStretchMargins, this.dataValue.ImageBackgroundStretchMargins);

				return this.dataValue.ImageBackgroundStretchMargins;
			}
			set
			{
				this.dataValue.ImageBackgroundStretchMargins = value;
			}
		}

		#endregion // ImageBackgroundStretchMargins Property

		#region NonDefaultSettings Property

		/// <summary>
		/// Returns a flags enumeration of the properties that have been set on this appearance instance.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override AppearancePropFlags NonDefaultSettings
		{
			get { return this.dataValue.NonDefaultSettings; }
		} 

		#endregion //NonDefaultSettings Property

		#region ImageBackgroundDisabled

		/// <summary>
		/// Gets or sets the image of an UIElement when it is drawn in disabled state. Image could be assigned a bitmap or an icon object.
		/// </summary>
		public override Image ImageBackgroundDisabled
		{
			get
			{
				if (this.resource != null && !this.ShouldSerializeImageBackgroundDisabled())
					return (Image)this.resource.GetPropertyValue(AppearancePropFlags.ImageBackgroundDisabled, this.dataValue.ImageBackgroundDisabled);

				return this.dataValue.ImageBackgroundDisabled;
			}
			set
			{
				this.dataValue.ImageBackgroundDisabled = value;
			}
		}

		/// <summary>
		/// Gets an image based on the current enabled status.
		/// </summary>
		/// <param name="enabled">Indicates whether the element is enabled or not.</param>
		/// <returns>An image that corresponds to the enabled state.</returns>
		public override Image GetImageBackground(bool enabled)
		{
			// This uses the getters, so style-supplied images take part in choosing between the
			// enabled and disabled image.
			return AppearanceData.GetImageBackground(enabled, this.ImageBackground, this.ImageBackgroundDisabled);
		}

		#endregion // ImageBackgroundDisabled

		#region StyleLibraryName Property

		/// <summary>
		/// Gets or sets the name of the style library to be used for resolving styles.
		/// </summary>
		public override string StyleLibraryName
		{
			get
			{
				return this.resource == null ? null : this.resource.LibraryName;
			}
			set
			{
				// Assigning the current value does nothing and raises no notification. Assigning
				// null while there is no resource also does nothing, because the getter already
				// returns null, so no empty resource is created.
				if (value != this.StyleLibraryName)
				{
					if (this.resource == null)
						this.resource = new StyleResource();

					this.resource.LibraryName = value;

					this.NotifyPropChange(AppearancePropIds.StyleLibraryName);
				}
			}
		}

		#endregion // StyleLibraryName Property

		#region StyleResourceName Property

		/// <summary>
		/// Gets or sets the name of the resource within the style library.
		/// </summary>
		public override string StyleResourceName
		{
			get
			{
				return this.resource == null ? null : this.resource.ResourceName;
			}
			set
			{
				// This follows the same rule as StyleLibraryName. The resource is created lazily,
				// and only a real change notifies.
				if (value != this.StyleResourceName)
				{
					if (this.resource == null)
						this.resource = new StyleResource();

					this.resource.ResourceName = value;

					this.NotifyPropChange(AppearancePropIds.StyleResourceName);
				}
			}
		}

		#endregion // StyleResourceName Property		

		#region Resource

		private Infragistics.Win.AppStyling.StyleResource resource;

		internal Infragistics.Win.AppStyling.StyleResource Resource
		{
			get { return this.resource; }
		}

		/// <summary>
		/// Initializes a <see cref="Appearance"/> from another instance
		/// </summary>
		/// <param name="source">The <see cref="Appearance"/> which is used to initialize another instance</param>
		protected virtual void InitializeFrom(Appearance source)
		{
			// The source data is cloned, and never shared, to keep the rule that the structure is
			// replaced rather than modified.
			AppearanceData adsrc = source.dataValue;
            this.dataValue = adsrc.Clone();

			// The copy ends with the source's resource state. It gets a clone of the resource if
			// the source has one. Otherwise any resource it already held is disposed, so an old
			// style cannot survive into the copy.
			if (source.resource != null)
				this.resource = source.resource.Clone();
			else if (this.resource != null)
			{
				this.resource.Dispose();
				this.resource = null;
			}

			// The font is cloned so the two appearances never share a FontData instance. Owner is
			// set before the font, so the clone is attached to this instance.
			if (adsrc.HasFontData)
				this.Initialize(this, source.FontData.Clone());
			else
				this.Initialize(this, null);

			this.Key = source.Key;
			// The tag is copied by reference, not cloned.
			this.tagValue = source.Tag;

			// This runs last, so listeners observe the fully copied state.
			this.NotifyPropChange( AppearancePropIds.Appearance );
		}

		#endregion //Resource

		#region Compare

		/// <summary>
		/// Compares two appearances to determine if the properties are the same.
		/// </summary>
		/// <param name="app1">First appearance to compare.</param>
		/// <param name="app2">Second appearance to compare.</param>
		/// <param name="imageList1">Optional image list for the first appearance when its image has been set via an imagelist index</param>
		/// <param name="imageList2">Optional image list for the second appearance when its image has been set via an imagelist index</param>
		/// <returns>True if appearances are the same otherwise false.</returns>
		public static bool Compare(Appearance app1, Appearance app2, ImageList imageList1 = null, ImageList imageList2 = null)
		{
			// A null argument always gives false, even when both are null.
			if (app1 == null || app2 == null)
				return false;

			AppearancePropFlags propsSet1 = app1.NonDefaultSettings;
			AppearancePropFlags propsSet2 = app2.NonDefaultSettings;

			// Both appearances must have exactly the same set of locally set properties. After
			// that, only properties in that set are compared, so unset ones are ignored even if
			// style resources give them different values.
			if (propsSet1 != propsSet2)
				return false;

			AppearancePropFlags propsChecked = AppearancePropFlags.AllRenderAndCursor;

			if (propsSet1.HasFlag(AppearancePropFlags.BackColor))
			{
				// Colors are compared by ARGB value, so a named color and an unnamed one with the
				// same components count as equal. For example, Color.Red equals
				// Color.FromArgb(255, 255, 0, 0).
				if (app1.BackColor.ToArgb() != app2.BackColor.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BackColor;

			if (propsSet1.HasFlag(AppearancePropFlags.ForeColor))
			{
				if (app1.ForeColor.ToArgb() != app2.ForeColor.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.ForeColor;

			if (propsSet1.HasFlag(AppearancePropFlags.BackColor2))
			{
				if (app1.BackColor2.ToArgb() != app2.BackColor2.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BackColor2;

			if (propsSet1.HasFlag(AppearancePropFlags.FontName) &&
				app1.FontData.Name != app2.FontData.Name)
				return false;

			propsChecked &= ~AppearancePropFlags.FontName;

			if (propsSet1.HasFlag(AppearancePropFlags.FontBold) &&
				app1.FontData.Bold != app2.FontData.Bold)
				return false;

			propsChecked &= ~AppearancePropFlags.FontBold;

			if (propsSet1.HasFlag(AppearancePropFlags.FontItalic) &&
				app1.FontData.Italic != app2.FontData.Italic)
				return false;

			propsChecked &= ~AppearancePropFlags.FontItalic;

			if (propsSet1.HasFlag(AppearancePropFlags.FontUnderline) &&
				app1.FontData.Underline != app2.FontData.Underline)
				return false;

			propsChecked &= ~AppearancePropFlags.FontUnderline;

			if (propsSet1.HasFlag(AppearancePropFlags.FontStrikeout) &&
				app1.FontData.Strikeout != app2.FontData.Strikeout)
				return false;

			propsChecked &= ~AppearancePropFlags.FontStrikeout;

			// Font size is compared in points as stored.
			if (propsSet1.HasFlag(AppearancePropFlags.FontSize) &&
				app1.FontData.SizeInPoints != app2.FontData.SizeInPoints)
				return false;

			propsChecked &= ~AppearancePropFlags.FontSize;

			if (propsSet1.HasFlag(AppearancePropFlags.TextHAlign) &&
				app1.TextHAlign != app2.TextHAlign)
				return false;

			propsChecked &= ~AppearancePropFlags.TextHAlign;

			if (propsSet1.HasFlag(AppearancePropFlags.TextVAlign) &&
				app1.TextVAlign != app2.TextVAlign)
				return false;

			propsChecked &= ~AppearancePropFlags.TextVAlign;

			if (propsSet1.HasFlag(AppearancePropFlags.TextTrimming) &&
				app1.TextTrimming != app2.TextTrimming)
				return false;

			propsChecked &= ~AppearancePropFlags.TextTrimming;

			if (propsSet1.HasFlag(AppearancePropFlags.BackGradientStyle) &&
				app1.BackGradientStyle != app2.BackGradientStyle)
				return false;

			propsChecked &= ~AppearancePropFlags.BackGradientStyle;

			if (propsSet1.HasFlag(AppearancePropFlags.BackHatchStyle) &&
				app1.BackHatchStyle != app2.BackHatchStyle)
				return false;

			propsChecked &= ~AppearancePropFlags.BackHatchStyle;

			if (propsSet1.HasFlag(AppearancePropFlags.BackGradientAlignment) &&
				app1.BackGradientAlignment != app2.BackGradientAlignment)
				return false;

			propsChecked &= ~AppearancePropFlags.BackGradientAlignment;

			if (propsSet1.HasFlag(AppearancePropFlags.BorderColor))
			{
				if (app1.BorderColor.ToArgb() != app2.BorderColor.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BorderColor;

			if (propsSet1.HasFlag(AppearancePropFlags.BorderColor2))
			{
				if (app1.BorderColor2.ToArgb() != app2.BorderColor2.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BorderColor2;

			if (propsSet1.HasFlag(AppearancePropFlags.BorderColor3DBase))
			{
				if (app1.BorderColor3DBase.ToArgb() != app2.BorderColor3DBase.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BorderColor3DBase;

			if (propsSet1.HasFlag(AppearancePropFlags.BackColorDisabled))
			{
				if (app1.BackColorDisabled.ToArgb() != app2.BackColorDisabled.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BackColorDisabled;

			if (propsSet1.HasFlag(AppearancePropFlags.BackColorDisabled2))
			{
				if (app1.BackColorDisabled2.ToArgb() != app2.BackColorDisabled2.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.BackColorDisabled2;

			if (propsSet1.HasFlag(AppearancePropFlags.ForeColorDisabled))
			{
				if (app1.ForeColorDisabled.ToArgb() != app2.ForeColorDisabled.ToArgb())
					return false;
			}

			propsChecked &= ~AppearancePropFlags.ForeColorDisabled;

			if (propsSet1.HasFlag(AppearancePropFlags.AlphaLevel) &&
				app1.AlphaLevel != app2.AlphaLevel)
				return false;

			propsChecked &= ~AppearancePropFlags.AlphaLevel;

			if (propsSet1.HasFlag(AppearancePropFlags.BackColorAlpha) &&
				app1.BackColorAlpha != app2.BackColorAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.BackColorAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.ForegroundAlpha) &&
				app1.ForegroundAlpha != app2.ForegroundAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.ForegroundAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.BorderAlpha) &&
				app1.BorderAlpha != app2.BorderAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.BorderAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.ThemedElementAlpha) &&
				app1.ThemedElementAlpha != app2.ThemedElementAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.ThemedElementAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageAlpha) &&
				app1.ImageAlpha != app2.ImageAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackgroundAlpha) &&
				app1.ImageBackgroundAlpha != app2.ImageBackgroundAlpha)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageBackgroundAlpha;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageHAlign) &&
				app1.ImageHAlign != app2.ImageHAlign)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageHAlign;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageVAlign) &&
				app1.ImageVAlign != app2.ImageVAlign)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageVAlign;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackgroundStyle) &&
				app1.ImageBackgroundStyle != app2.ImageBackgroundStyle)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageBackgroundStyle;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackgroundOrigin) &&
				app1.ImageBackgroundOrigin != app2.ImageBackgroundOrigin)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageBackgroundOrigin;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackgroundStretchMargins))
			{
				// The margins are compared side by side. All four must match.
				if (app1.ImageBackgroundStretchMargins.Bottom != app2.ImageBackgroundStretchMargins.Bottom ||
					app1.ImageBackgroundStretchMargins.Left != app2.ImageBackgroundStretchMargins.Left ||
					app1.ImageBackgroundStretchMargins.Right != app2.ImageBackgroundStretchMargins.Right ||
					app1.ImageBackgroundStretchMargins.Top != app2.ImageBackgroundStretchMargins.Top)
					return false;
			}

			propsChecked &= ~AppearancePropFlags.ImageBackgroundStretchMargins;

			// Cursors are compared as objects, not by the image they show.
			if (propsSet1.HasFlag(AppearancePropFlags.Cursor) &&
				app1.Cursor != app2.Cursor)
				return false;

			propsChecked &= ~AppearancePropFlags.Cursor;

			if (propsSet1.HasFlag(AppearancePropFlags.Image))
			{
				// Each image is resolved through its own image list, so two index values pointing
				// at identical bitmaps in different lists count as equal.
				if (CompareImages(app1.GetImage(imageList1), app2.GetImage(imageList2)) == false)
					return false;
			}

			propsChecked &= ~AppearancePropFlags.Image;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackground))
			{
				if (CompareImages(app1.ImageBackground, app2.ImageBackground) == false)
					return false;	
			}

			propsChecked &= ~AppearancePropFlags.ImageBackground;

			if (propsSet1.HasFlag(AppearancePropFlags.ImageBackgroundDisabled) &&
				CompareImages(app1.ImageBackgroundDisabled, app2.ImageBackgroundDisabled) == false)
				return false;

			propsChecked &= ~AppearancePropFlags.ImageBackgroundDisabled;

			return true;
		}

		private static bool CompareImages(Image image1, Image image2)
		{
			// Images that are not Bitmaps become null here. Two such images therefore count as
			// equal, and one against a Bitmap counts as different.
			image1 = image1 as Bitmap;

			image2 = image2 as Bitmap;

			if (image1 == null && image2 == null)
				return true;

			if (image1 == null || image2 == null)
				return false;

			// convert each bitmap to a matrix of argb values and then
			// compare those values for the widths and heights of
			// each image
			int[,] bits1 = UltraImageEditor.UltraImageEditor.ConvertBitmapToIntMatrix((Bitmap)image1);
			int[,] bits2 = UltraImageEditor.UltraImageEditor.ConvertBitmapToIntMatrix((Bitmap)image2);

			// make sure we have the same number of items
			if (bits1.GetLength(0) != bits2.GetLength(0) ||
				bits1.GetLength(1) != bits2.GetLength(1))
				return false;

			int maxRow = bits1.GetLength(0);
			int maxCol = bits1.GetLength(1);

			// compare each value
			for (int row = 0; row < maxRow; row++)
			{
				for (int col = 0; col < maxCol; col++)
				{
					if (bits1[row, col] != bits2[row, col])
						return false;
				}
			}

			return true;
		}

		#endregion //Compare

		#region Embedded Types

		/// <summary>
		/// <see cref="ExpandableObjectConverter"/> used for the appearance
		/// </summary>
		public sealed class AppearanceTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns a value indicating whether this converter can convert the instance of the System.Type represented
			/// by the specified object to another type.
			/// </summary>
			/// <param name="context">An System.ComponentModel.ITypeDescriptorContext that provides a format context</param>
			/// <param name="destinationType">A System.Type that represents the type you want to convert to</param>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				// This lets the designer turn an appearance into constructor code.
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}


			/// <summary>
			/// Converts the specified object to another type.
			/// </summary>
			/// <param name="context">An System.ComponentModel.ITypeDescriptorContext that provides a format context</param>
			/// <param name="culture">A System.Globalization.CultureInfo object</param>
			/// <param name="value">The System.Object to convert</param>
			/// <param name="destinationType">The System.Type that value is converted to</param>
			public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_0"));

				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) &&
					value is Appearance)
				{
					Appearance app = (Appearance)value;

					// An empty key and an id of zero both count as absent, so the constructor with
					// the fewest arguments is chosen. Key "A" with id 3 uses (string, int). Id 3
					// alone uses (int).
					bool hasKey = app.Key != null && app.Key.Length > 0;
					bool hasId = app.internalIDValue != 0;

					System.Reflection.ConstructorInfo ci;

					if (hasId && hasKey)
						ci = value.GetType().GetConstructor(new Type[] { typeof(string), typeof(int) });
					else if (hasId)
						ci = value.GetType().GetConstructor(new Type[] { typeof(int) });
					else if (hasKey)
						ci = value.GetType().GetConstructor(new Type[] { typeof(string) });
					else
						ci = value.GetType().GetConstructor(new Type[0]);
      
					// A subclass may lack the matching constructor. In that case the base
					// converter handles the value.
					if (ci != null)
					{
						if (hasId && hasKey)
							return new InstanceDescriptor(ci, new object[] { app.Key, app.InternalID }, false);
						else if (hasId)
							return new InstanceDescriptor(ci, new object[] { app.InternalID }, false);
						else if (hasKey)
							return new InstanceDescriptor(ci, new object[] { app.Key }, false);
						else
							return new InstanceDescriptor(ci, new object[] { }, false);
					}
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		/// <summary>
		/// AppearanceImageTypeConverter
		/// </summary>
		public sealed class AppearanceImageTypeConverter : ImageConverter
		{
			/// <summary>
			/// Returns a value indicating whether this converter can convert an object in the given source type to the image type using the context.
			/// </summary>
			/// <param name="context">
			/// An System.ComponentModel.ITypeDescriptorContext that provides a format context that can be used to extract additional information about the environment this converter is being invoked from. This may be null
			/// , so you should always check.Also, properties on the context object may also return null.
			/// </param>
			/// <param name="destinationType">A System.Type that represents the type you want to convert to.</param>
			/// <returns>True if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Converts the given value object to the specified destination type.
			/// </summary>
			/// <param name="context">An ITypeDescriptorContext that provides a format context.</param>
			/// <param name="culture">A CultureInfo. If a null reference (Nothing in Visual Basic) is passed, the current culture is assumed.</param>
			/// <param name="value">The Object to convert.</param>
			/// <param name="destinationType">The Type to convert the value parameter to.</param>
			/// <returns>An Object that represents the converted value.</returns>
			/// <exception cref="ArgumentNullException">
			/// <p class="body">The destinationType parameter is null.</p>
			/// </exception>
			public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(Shared.SR.GetString("LE_ArgumentNullException_0"));

				if (destinationType == typeof(string))
				{
					// This gives the grid display text. Null shows the "none" text, an int shows
					// the image-list index text, an Image shows its type name, and a string passes
					// through. Anything else goes to the base converter.
					if (value == null)
						return Shared.SR.GetString("AppearanceImageConverter_None");
					else if (value is int)
						return Shared.SR.GetString("AppearanceImageConverter_ImagelistIndexLiteral", ((int)value).ToString());
					else if (value is Image)
						return value.GetType().Name;
					else if (value is string)
						return value as string;
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		/// <summary>
		/// AppearanceCursorConverter
		/// </summary>
		public class AppearanceCursorConverter : CursorConverter
		{
			/// <summary>
			/// Converts the given value object to the specified type, using the specified context and culture information.
			/// </summary>
			/// <param name="context">An System.ComponentModel.ITypeDescriptorContext that provides a format context that can be used to extract additional information about the environment from which this converter is being invoked. This may be a null reference (Nothing in Visual Basic), so you should always check. Also, properties on the context object may also return null. </param>
			/// <param name="culture">A System.Globalization.CultureInfo that specifies the culture to represent the color.</param>
			/// <param name="value">The object to convert.</param>
			/// <returns>the conversion</returns>
			public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
			{
				if (value is string)
				{
					// Text that is empty or whitespace only becomes a null cursor instead of
					// reaching the base parser.
					string text = ((string)value).Trim();
					if (text.Length == 0)
						return null;
				}
				return base.ConvertFrom(context, culture, value);
			}
		}

		#endregion //Embedded Types
	}}
