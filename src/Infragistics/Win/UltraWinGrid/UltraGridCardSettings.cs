/*
 * Holds a band's card-view settings as plain fields, writes only the ones that differ from their
 * defaults when serialized, and calls NotifyPropChange with the single id PropertyIds.CardSettings
 * whenever a public setter or Reset changes them. The defaults appear in four places that must
 * agree: the field initializers, GetObjectData, ShouldSerialize and Reset. If one of these changes
 * and the others do not, a setting could be left out of the stream, or Reset could restore a value
 * that ShouldSerialize treats as changed. The deserializing constructor matches entries by name,
 * so a setting missing from the stream keeps its initializer value.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The settings of a band shown as cards: the card style and width, the labels, the caption and the number of
	/// rows and columns of cards in the card area.
	/// </summary>
	[Serializable]
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class UltraGridCardSettings : SubObjectBase, ISerializable
	{
		/// <summary>
		/// The owning band. The deserializing constructor never assigns it, so it stays null there
		/// until InitBand sets it.
		/// </summary>
		private UltraGridBand band;

		/// <summary>
		/// These initializer values are the defaults; GetObjectData, ShouldSerialize and Reset
		/// compare against or restore the same values.
		/// </summary>
		private bool allowLabelSizing = true;
		private bool allowSizing = true;
		private bool autoFit = false;
		private string captionField = null;
		private int captionLines = 1;
		private int labelWidth = 0;
		private int maxCardAreaCols = 0;
		private int maxCardAreaRows = 0;
		private bool showCaption = true;
		private CardStyle style = CardStyle.StandardLabels;
		private int width = 0;
		private CardScrollbars cardScrollbars = CardScrollbars.Default;

		internal UltraGridCardSettings( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// Creates the settings from their serialized form.
		/// </summary>
		protected UltraGridCardSettings( SerializationInfo info, StreamingContext context )
		{
			// Walks every stored entry. The name picks the field, and the field's current value,
			// which is still its initializer default, is handed to DeserializeProperty with the
			// entry.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "AllowLabelSizing":
						this.allowLabelSizing = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.allowLabelSizing );
						break;
					case "AllowSizing":
						this.allowSizing = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.allowSizing );
						break;
					case "AutoFit":
						this.autoFit = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.autoFit );
						break;
					case "CaptionField":
						this.captionField = (string)Utils.DeserializeProperty( entry, typeof( string ), this.captionField );
						break;
					case "CaptionLines":
						this.captionLines = (int)Utils.DeserializeProperty( entry, typeof( int ), this.captionLines );
						break;
					case "LabelWidth":
						this.labelWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.labelWidth );
						break;
					case "MaxCardAreaCols":
						this.maxCardAreaCols = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxCardAreaCols );
						break;
					case "MaxCardAreaRows":
						this.maxCardAreaRows = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxCardAreaRows );
						break;
					case "ShowCaption":
						this.showCaption = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.showCaption );
						break;
					case "Style":
						this.style = (CardStyle)Utils.DeserializeProperty( entry, typeof( CardStyle ), this.style );
						break;
					case "Width":
						this.width = (int)Utils.DeserializeProperty( entry, typeof( int ), this.width );
						break;
					case "CardScrollbars":
						this.cardScrollbars = (CardScrollbars)Utils.DeserializeProperty( entry, typeof( CardScrollbars ), this.cardScrollbars );
						break;
					// Names not listed above are ignored, except the tag entry, which
					// DeserializeTag reads.
					default:
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the settings that differ from their defaults.
		/// </summary>
		public virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Each setting is written only when it differs from its default, so a stream holds
			// just the changes. For example, with only Width set to 200, the single entry written
			// is "Width" (plus whatever SerializeTag adds). The names written here must match the
			// case labels in the deserializing constructor.
			if ( !Equals( this.allowLabelSizing, true ) )
				Utils.SerializeProperty( info, "AllowLabelSizing", this.allowLabelSizing );
			if ( !Equals( this.allowSizing, true ) )
				Utils.SerializeProperty( info, "AllowSizing", this.allowSizing );
			if ( !Equals( this.autoFit, false ) )
				Utils.SerializeProperty( info, "AutoFit", this.autoFit );
			if ( !Equals( this.captionField, null ) )
				Utils.SerializeProperty( info, "CaptionField", this.captionField );
			if ( !Equals( this.captionLines, 1 ) )
				Utils.SerializeProperty( info, "CaptionLines", this.captionLines );
			if ( !Equals( this.labelWidth, 0 ) )
				Utils.SerializeProperty( info, "LabelWidth", this.labelWidth );
			if ( !Equals( this.maxCardAreaCols, 0 ) )
				Utils.SerializeProperty( info, "MaxCardAreaCols", this.maxCardAreaCols );
			if ( !Equals( this.maxCardAreaRows, 0 ) )
				Utils.SerializeProperty( info, "MaxCardAreaRows", this.maxCardAreaRows );
			if ( !Equals( this.showCaption, true ) )
				Utils.SerializeProperty( info, "ShowCaption", this.showCaption );
			if ( !Equals( this.style, CardStyle.StandardLabels ) )
				Utils.SerializeProperty( info, "Style", this.style );
			if ( !Equals( this.width, 0 ) )
				Utils.SerializeProperty( info, "Width", this.width );
			if ( !Equals( this.cardScrollbars, CardScrollbars.Default ) )
				Utils.SerializeProperty( info, "CardScrollbars", this.cardScrollbars );
			// The tag is handed to SerializeTag after the settings, whatever their values.
			this.SerializeTag( info );
		}

		/// <summary>
		/// Besides the internal constructor, this is the only place the band reference is set, and
		/// the deserializing constructor relies on it to attach the owning band.
		/// </summary>
		internal void InitBand( UltraGridBand band )
		{
			this.band = band;
		}

		/// <summary>
		/// The band the settings are of.
		/// </summary>
		[Browsable( false )]
		public UltraGridBand Band
		{
			get { return this.band; }
		}

		/// <summary>The card view's AllowLabelSizing setting.</summary>
		public bool AllowLabelSizing
		{
			get { return this.allowLabelSizing; }
			set
			{
				// The comparison comes first, so assigning the current value raises no
				// notification. Every setter reports the same PropertyIds.CardSettings, so a
				// listener learns only that some card setting changed, not which one.
				if ( !Equals( value, this.allowLabelSizing ) )
				{
					this.allowLabelSizing = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's AllowSizing setting.</summary>
		public bool AllowSizing
		{
			get { return this.allowSizing; }
			set
			{
				if ( !Equals( value, this.allowSizing ) )
				{
					this.allowSizing = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's AutoFit setting.</summary>
		public bool AutoFit
		{
			get { return this.autoFit; }
			set
			{
				if ( !Equals( value, this.autoFit ) )
				{
					this.autoFit = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's CaptionField setting.</summary>
		public string CaptionField
		{
			get { return this.captionField; }
			set
			{
				if ( !Equals( value, this.captionField ) )
				{
					this.captionField = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's CaptionLines setting.</summary>
		public int CaptionLines
		{
			get { return this.captionLines; }
			set
			{
				if ( !Equals( value, this.captionLines ) )
				{
					this.captionLines = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's LabelWidth setting.</summary>
		public int LabelWidth
		{
			get { return this.labelWidth; }
			set
			{
				if ( !Equals( value, this.labelWidth ) )
				{
					this.labelWidth = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's MaxCardAreaCols setting.</summary>
		public int MaxCardAreaCols
		{
			get { return this.maxCardAreaCols; }
			set
			{
				if ( !Equals( value, this.maxCardAreaCols ) )
				{
					this.maxCardAreaCols = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's MaxCardAreaRows setting.</summary>
		public int MaxCardAreaRows
		{
			get { return this.maxCardAreaRows; }
			set
			{
				if ( !Equals( value, this.maxCardAreaRows ) )
				{
					this.maxCardAreaRows = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's ShowCaption setting.</summary>
		public bool ShowCaption
		{
			get { return this.showCaption; }
			set
			{
				if ( !Equals( value, this.showCaption ) )
				{
					this.showCaption = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's Style setting.</summary>
		public CardStyle Style
		{
			get { return this.style; }
			set
			{
				if ( !Equals( value, this.style ) )
				{
					this.style = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's Width setting.</summary>
		public int Width
		{
			get { return this.width; }
			set
			{
				if ( !Equals( value, this.width ) )
				{
					this.width = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>The card view's CardScrollbars setting.</summary>
		public CardScrollbars CardScrollbars
		{
			get { return this.cardScrollbars; }
			set
			{
				if ( !Equals( value, this.cardScrollbars ) )
				{
					this.cardScrollbars = value;
					this.NotifyPropChange( PropertyIds.CardSettings );
				}
			}
		}

		/// <summary>
		/// The card style the cards are drawn with.
		/// </summary>
		internal CardStyle StyleResolved
		{
			// Returns the stored style as is; nothing else is consulted here to resolve it.
			get { return this.style; }
		}

		/// <summary>
		/// Takes the settings of another band's card settings.
		/// </summary>
		internal void InitializeFrom( UltraGridCardSettings source, PropertyCategories propertyCategories )
		{
			// Fields are copied directly instead of through the setters, so no change notification
			// is raised, and the band reference stays this object's own. Each of the twelve
			// settings is copied, so a new setting must be added here too.
			this.allowLabelSizing = source.allowLabelSizing;
			this.allowSizing = source.allowSizing;
			this.autoFit = source.autoFit;
			this.captionField = source.captionField;
			this.captionLines = source.captionLines;
			this.labelWidth = source.labelWidth;
			this.maxCardAreaCols = source.maxCardAreaCols;
			this.maxCardAreaRows = source.maxCardAreaRows;
			this.showCaption = source.showCaption;
			this.style = source.style;
			this.width = source.width;
			this.cardScrollbars = source.cardScrollbars;
		}

		/// <summary>
		/// Whether any setting differs from its default.
		/// </summary>
		public override bool ShouldSerialize( )
		{
			// True as soon as any setting differs from its default, or when the base reports
			// something to serialize. For example, with every card setting at its default and
			// nothing from the base, the result is false.
			return
				!Equals( this.allowLabelSizing, true ) ||
				!Equals( this.allowSizing, true ) ||
				!Equals( this.autoFit, false ) ||
				!Equals( this.captionField, null ) ||
				!Equals( this.captionLines, 1 ) ||
				!Equals( this.labelWidth, 0 ) ||
				!Equals( this.maxCardAreaCols, 0 ) ||
				!Equals( this.maxCardAreaRows, 0 ) ||
				!Equals( this.showCaption, true ) ||
				!Equals( this.style, CardStyle.StandardLabels ) ||
				!Equals( this.width, 0 ) ||
				!Equals( this.cardScrollbars, CardScrollbars.Default ) ||
				base.ShouldSerialize( );
		}

		/// <summary>
		/// Sets every setting back to its default.
		/// </summary>
		public override void Reset( )
		{
			// Fields are assigned directly, so the per-setting comparisons and notifications of
			// the setters are skipped. The values must be the same as the initializers and the
			// defaults checked in GetObjectData and ShouldSerialize.
			this.allowLabelSizing = true;
			this.allowSizing = true;
			this.autoFit = false;
			this.captionField = null;
			this.captionLines = 1;
			this.labelWidth = 0;
			this.maxCardAreaCols = 0;
			this.maxCardAreaRows = 0;
			this.showCaption = true;
			this.style = CardStyle.StandardLabels;
			this.width = 0;
			this.cardScrollbars = CardScrollbars.Default;
			// A single notification covers the whole reset, and it is raised even when every
			// setting was already at its default.
			this.NotifyPropChange( PropertyIds.CardSettings );
		}
	}
}
