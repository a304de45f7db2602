using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Security;
using System.Security.Permissions;
using System.Globalization;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Drawing.Design;

using Infragistics;
using Infragistics.Win;
namespace Infragistics.Win
{
	/// <summary>
	/// Determines how much a background image can 'stretch' without distorting
	/// any non-stretchable areas of the image.
	/// </summary>
	[Serializable]
	[TypeConverter(typeof(ImageBackgroundStretchMargins.ImageBackgroundStretchMarginsConverter))]
	[Editor(typeof(ImageBackgroundStretchMarginsTypeEditor), typeof(UITypeEditor))]
	public class ImageBackgroundStretchMargins : ISerializable
	{
		/// <summary>
		/// Initializes a new <see cref="ImageBackgroundStretchMargins"/> instance.
		/// </summary>
		/// <param name="left">The inset where the horizontal springy area begins</param>
		/// <param name="top">The inset where the vertical springy area begins</param>
		/// <param name="right">The inset where the horizontal springy area ends</param>
		/// <param name="bottom">the inset where the vertical springy area ends</param>
		public ImageBackgroundStretchMargins(int left, int top, int right, int bottom)
		{
			// Every margin must be zero or more. Zero is allowed and means no fixed edge on that
			// side.
			if ( left < 0 )
				throw new ArgumentOutOfRangeException("left", left.ToString());
			if ( top < 0 )
				throw new ArgumentOutOfRangeException("top", top.ToString());
			if ( right < 0 )
				throw new ArgumentOutOfRangeException("right", right.ToString());
			if ( bottom < 0 )
				throw new ArgumentOutOfRangeException("bottom", bottom.ToString());

			this.left = left;
			this.top = top;
			this.right = right;
			this.bottom = bottom;
		}


		#region ISerializable Members
		/// <summary>
		/// Initializes a new instance of <see cref="ImageBackgroundStretchMargins"/> from serialized data.
		/// </summary>
		/// <param name="info">Serialized data</param>
		/// <param name="context">Serialization context</param>
		protected ImageBackgroundStretchMargins(SerializationInfo info, StreamingContext context ) 
		{
			// Entries that are absent keep the field at 0, which matches GetObjectData writing
			// only nonzero values. Names other than the four are skipped.
			SerializationInfoEnumerator enumerator = info.GetEnumerator();
			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry = enumerator.Current;

				switch ( entry.Name )
				{
					case "Left": 
						left = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.left );
						break;
					case "Top": 
						top = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.top );
						break;
					case "Right": 
						right = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.right );
						break;
					case "Bottom": 
						bottom = (int)Infragistics.Shared.Serialization.Utils.DeserializeProperty( entry, typeof(int), this.bottom );
						break;
					default:
						break;
				}
			}
		}
		#endregion // ISerializable Members

		/// <summary>
		/// Returns the left position where the horizontal springy area begins.
		/// </summary>
		public int Left
		{
			get
			{
				return this.left;
			}
		}

		/// <summary>
		/// Determines whether the Left value should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLeft()
		{
			// Zero is treated as the default value, so designer code and serialized data omit it.
			return this.left != 0;
		}

		/// <summary>
		/// Returns the top position where the vertical springy area begins.
		/// </summary>
		public int Top
		{
			get
			{
				return this.top;
			}
		}

		/// <summary>
		/// Determines whether the Top value should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeTop()
		{
			return this.top != 0;
		}

		/// <summary>
		/// Returns the inset where the horizontal springy area ends.
		/// </summary>
		public int Right
		{
			get
			{
				return this.right;
			}
		}

		/// <summary>
		/// Determines whether the Right value should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeRight()
		{
			return this.right != 0;
		}

		/// <summary>
		/// Returns the inset where the vertical springy area ends.
		/// </summary>
		public int Bottom
		{
			get
			{
				return this.bottom;
			}
		}

		/// <summary>
		/// Determines whether the Bottom value should be serialized.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeBottom()
		{
			return this.bottom != 0;
		}

		/// <summary>
		/// Returns true if all values are set to 0.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return this.left == 0 &&
					this.top == 0 &&
					this.right == 0 &&
					this.bottom == 0;
			}
		}

		/// <summary>
		/// Returns an empty instance of <see cref="ImageBackgroundStretchMargins"/>.
		/// </summary>
		public static ImageBackgroundStretchMargins Empty
		{
			get
			{
				return empty;
			}
		}

		///<summary>
		///Returns a <see cref="String"/> representation of this
		///<see cref="ImageBackgroundStretchMargins"/> instance.
		///</summary>
		public override string ToString()
		{
			// With a comma list separator, margins 1, 2, 3, 4 format as "1, 2, 3, 4". The order is
			// left, top, right, bottom.
			const string PATTERN = "{0}{4} {1}{4} {2}{4} {3}";
			string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			return string.Format( PATTERN, this.left, this.top, this.right, this.bottom, separator );
		}

		///<summary>
		/// Determines whether two instances are equal.
		///</summary>
		///<param name="obj">The instance to compare with this instance</param>
		///<returns>True if the instances are logically equal</returns>
		public override bool Equals( object obj )
		{
			// Identical references are equal without comparing the fields.
			if ( this == obj )
				return true;

			ImageBackgroundStretchMargins that = obj as ImageBackgroundStretchMargins;
			// Null and objects of other types are never equal to an instance.
			if ( that == null )
				return false;

			return that.left == this.left &&
				that.right == this.right &&
				that.bottom == this.bottom &&
				that.top == this.top;
		}

		///<summary>
		///Gets the hashcode for this instance.
		///</summary>
		///<returns>Hashcode</returns>
		public override int GetHashCode()
		{
			// Each value is shifted by a different amount and OR-ed, so the bits of values above
			// 255 overlap. For example, left 1, top 0, right 2, bottom 0 gives 1 | (2 << 8) = 513.
			// Equal instances still hash alike because Equals compares the same four fields.
			return this.left.GetHashCode() | 
				this.right.GetHashCode() << 8 | 
				this.bottom.GetHashCode() << 16 | 
				this.top.GetHashCode() << 24;
		}

		#region ISerializable.GetObjectData
		///<summary>
		///Implements <see cref="ISerializable.GetObjectData"/>
		///</summary>
		///<param name="info">The <see cref="SerializationInfo"/></param>
		///<param name="context">The <see cref="StreamingContext"/></param>
		[SecurityPermissionAttribute( SecurityAction.Demand, Flags = SecurityPermissionFlag.SerializationFormatter )]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Zero values are left out, so an all-zero instance writes no entries at all and is
			// read back as all zeros by the serialization constructor.
			if ( this.ShouldSerializeLeft() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Left", this.left );
			if ( this.ShouldSerializeTop() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Top", this.Top );
			if ( this.ShouldSerializeRight() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Right", this.right );
			if ( this.ShouldSerializeBottom() )
				Infragistics.Shared.Serialization.Utils.SerializeProperty( info, "Bottom", this.bottom );
		}
		#endregion // ISerializable.GetObjectData

		/// <summary>
		/// <see cref="TypeConverter"/> for the <see cref="ImageBackgroundStretchMargins"/> type.
		/// </summary>
		public sealed class ImageBackgroundStretchMarginsConverter : ExpandableObjectConverter
		{
			///<summary>
			///Indicates whether conversion is possible to the destination type.
			///</summary>
			///<param name="context">The <see cref="ITypeDescriptorContext"/></param>
			///<param name="destinationType">The <see cref="Type"/> of the destination.</param>
			///<returns>True if this converter can convert an
			///<see cref="ImageBackgroundStretchMargins"/> to the specified type
			///</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;

				// Converting to an InstanceDescriptor is what lets the designer generate
				// constructor code for this type.
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo(context, destinationType);
			}

			///<summary>
			///Converts an <see cref="ImageBackgroundStretchMargins"/> to the destination type.
			///</summary>
			///<param name="context">The <see cref="ITypeDescriptorContext"/></param>
			///<param name="culture">The application culture</param>
			///<param name="value">The source being converted.</param>
			///<param name="destinationType">The type being converted to.</param>
			///<returns>The converted object</returns>
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				if( destinationType == typeof(InstanceDescriptor) && value is ImageBackgroundStretchMargins ) 
				{
					ImageBackgroundStretchMargins margins = (ImageBackgroundStretchMargins)value;
					// The arguments must stay in the public constructor's order (left, top, right,
					// bottom). Passing true marks the description as complete, so generated
					// designer code is just this constructor call.
					InstanceDescriptor id = new InstanceDescriptor(
						value.GetType().GetConstructor( new Type[] { typeof(int), typeof(int), typeof(int), typeof(int) } ),
						new object[] { margins.left, margins.top, margins.right, margins.bottom },
						true );

					if ( id != null ) 
						return id;
				}
				else if( destinationType == typeof(string) && value is ImageBackgroundStretchMargins )
				{
					// A null culture falls back to the current culture, the same one ToString
					// always uses.
					if ( culture == null )
						culture = CultureInfo.CurrentCulture;

					string separator = culture.TextInfo.ListSeparator;

					ImageBackgroundStretchMargins margins = (ImageBackgroundStretchMargins)value;

					const string PATTERN = "{0}{4} {1}{4} {2}{4} {3}";
					return string.Format(PATTERN, margins.Left, margins.Top, margins.Right, margins.Bottom, separator);
				}
				return base.ConvertTo( context, culture, value, destinationType );
			}

			///<summary>
			///Indicates whether conversion is possible from source type.
			///</summary>
			///<param name="context">The <see cref="ITypeDescriptorContext"/></param>
			///<param name="sourceType">The <see cref="Type"/> of the source.</param>
			///<returns>True if this converter can convert from the specified type to 
			///<see cref="ImageBackgroundStretchMargins"/>
			///</returns>
			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if ( sourceType == typeof( string ) )
					return true;

				return base.CanConvertFrom( context, sourceType );
			}

			///<summary>
			///Converts from source type to <see cref="ImageBackgroundStretchMargins"/> type.
			///</summary>
			///<param name="context">The <see cref="ITypeDescriptorContext"/></param>
			///<param name="culture">The application culture</param>
			///<param name="value">The source being converted.</param>
			///<returns>The converted object</returns>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if ( value is string )
				{
					if ( culture == null )
						culture = CultureInfo.CurrentCulture;

					// Only the first character of the list separator is used for splitting, while
					// ConvertTo writes the whole separator followed by a space.
					char separator = culture.TextInfo.ListSeparator[ 0 ];

					string source = ((string)value).Trim();

					// Blank or whitespace-only text yields the shared Empty instance instead of an
					// error.
					if ( source.Length == 0 )
						return ImageBackgroundStretchMargins.Empty;

					string[] components = source.Split( separator );

					// Anything other than exactly four parts is rejected, for example "1, 2, 3"
					// with a comma separator.
					if ( components.Length != 4 )
						throw new ArgumentException( Infragistics.Shared.SR.GetString( "LE_ArgumentException_188", source, separator ) );

					TypeConverter intConverter = TypeDescriptor.GetConverter( typeof(int) );
					int[] values = new int[ 4 ];
					// Components are read in the order ConvertTo writes them, so text from
					// ConvertTo with the same culture reads back to equal margins. A non-numeric
					// part makes the int converter throw.
					for ( int i = 0; i < values.Length; i++ )
						values[ i ] = (int)intConverter.ConvertFromString( components[ i ] );

					// Negative values are rejected here by the constructor's range checks.
					return new ImageBackgroundStretchMargins( values[ 0 ], values[ 1 ], values[ 2 ], values[ 3 ] );
				}
				return base.ConvertFrom( context, culture, value );
			}
		}
		/// <summary>
		/// The fields are assigned only in constructors, so this single instance can be shared by
		/// every caller of Empty.
		/// </summary>
		private static readonly ImageBackgroundStretchMargins empty = new ImageBackgroundStretchMargins( 0, 0, 0, 0 );

		/// <summary>
		/// The public constructor keeps these non-negative, and nothing after construction changes
		/// them.
		/// </summary>
		private int left;
		private int top;
		private int right;
		private int bottom;
	}
}
