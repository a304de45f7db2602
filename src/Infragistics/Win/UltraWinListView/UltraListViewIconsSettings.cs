namespace Infragistics.Win.UltraWinListView
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Used to store properties for the Icons view style of <see cref="UltraListView"/>; it has no properties
	/// beyond those of the iconic views.
	/// </summary>
	[Serializable()]
	public class UltraListViewIconsSettings : UltraListViewIconicViewSettingsBase
	{
		/// <summary>
		/// Constructor. Initializes a new <see cref="UltraListViewIconsSettings"/> instance.
		/// </summary>
		public UltraListViewIconsSettings( ) : base( )
		{
		}

		internal UltraListViewIconsSettings( UltraListView control ) : base( control )
		{
		}

		/// <summary>
		/// Deserialization constructor.
		/// </summary>
		/// <param name="info">SerializationInfo</param>
		/// <param name="context">Streaming context</param>
		protected UltraListViewIconsSettings( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}
}
