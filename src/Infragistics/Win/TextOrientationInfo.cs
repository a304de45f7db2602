using System;

namespace Infragistics.Win
{
	/// <summary>
	/// The orientation of a text: the angle it is rotated by and the direction its characters follow.
	/// </summary>
	[Serializable]
	public class TextOrientationInfo
	{
		/// <summary>
		/// Text that is not rotated.
		/// </summary>
		public static readonly TextOrientationInfo Horizontal = new TextOrientationInfo( 0, TextFlowDirection.Horizontal );

		private readonly int degrees;
		private readonly TextFlowDirection flowDirection;

		/// <summary>
		/// Creates an orientation of the angle and direction.
		/// </summary>
		public TextOrientationInfo( int degrees, TextFlowDirection flowDirection )
		{
			this.degrees = degrees;
			this.flowDirection = flowDirection;
		}

		/// <summary>
		/// The angle, in degrees, the text is rotated by.
		/// </summary>
		public int Degrees
		{
			get { return this.degrees; }
		}

		/// <summary>
		/// The direction the characters follow.
		/// </summary>
		public TextFlowDirection FlowDirection
		{
			get { return this.flowDirection; }
		}

		/// <summary>
		/// Whether the other orientation has the same angle and direction.
		/// </summary>
		public override bool Equals( object obj )
		{
			TextOrientationInfo other = obj as TextOrientationInfo;
			return null != other && other.degrees == this.degrees && other.flowDirection == this.flowDirection;
		}

		/// <summary>
		/// The hash of the angle and direction.
		/// </summary>
		public override int GetHashCode( )
		{
			return this.degrees ^ ( (int)this.flowDirection << 16 );
		}
	}
}
