using System.ComponentModel;
using Infragistics.Win.UltraWinDataSource;
namespace Infragistics.Win.UltraWinDataSource
{
	/// <summary>
	/// Provides data for list change notifications of the data source.
	/// </summary>
	public class UltraDataSourceListChangedEventArgs : ListChangedEventArgs
	{

		/// <summary>
		/// Initializes a new instance of UltraDataSourceListChangedEventArgs class
		/// </summary>
		/// <param name="listChangedType"></param>
		/// <param name="newIndex"></param>
		/// <param name="oldIndex"></param>
		public UltraDataSourceListChangedEventArgs( ListChangedType listChangedType, int newIndex, int oldIndex ) : base( listChangedType, newIndex, oldIndex )
		{
		}

		/// <summary>
		/// Initializes a new instance of UltraDataSourceListChangedEventArgs class
		/// </summary>
		/// <param name="listChangedType"></param>
		/// <param name="propDesc"></param>
		public UltraDataSourceListChangedEventArgs( ListChangedType listChangedType, PropertyDescriptor propDesc ) : base( listChangedType, propDesc )
		{
		}

		/// <summary>
		/// Initializes a new instance of UltraDataSourceListChangedEventArgs class
		/// </summary>
		/// <param name="listChangedType"></param>
		/// <param name="newIndex"></param>
		public UltraDataSourceListChangedEventArgs( ListChangedType listChangedType, int newIndex ) : base( listChangedType, newIndex )
		{
		}

		/// <summary>
		/// Initializes a new instance of UltraDataSourceListChangedEventArgs class
		/// </summary>
		/// <param name="listChangedType"></param>
		/// <param name="newIndex"></param>
		/// <param name="propertyDescriptor"></param>
		public UltraDataSourceListChangedEventArgs( ListChangedType listChangedType, int newIndex, PropertyDescriptor propertyDescriptor ) : base( listChangedType, newIndex, propertyDescriptor )
		{
		}
	}
}
