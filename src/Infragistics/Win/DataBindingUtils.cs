using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win
{
	/// <summary>
	/// Helpers of the bound lists: the properties of a data source's items, where items that are plain
	/// values (strings, numbers, dates, ...) have a single "Value" property made by the caller.
	/// </summary>
	internal static class DataBindingUtils
	{
		/// <summary>
		/// Makes the property descriptor of a list of plain values.
		/// </summary>
		internal delegate PropertyDescriptor ValuePropertyDescriptorCreator( Type type, string name );

		/// <summary>
		/// The name of the one property of plain value items.
		/// </summary>
		internal const string ValuePropertyName = "Value";

		/// <summary>
		/// The last part of a member path ("Orders.Customer.Name" gives "Name"); null stays null.
		/// </summary>
		internal static string StripMember( string member )
		{
			if ( null == member )
				return null;

			return member.Substring( member.LastIndexOf( '.' ) + 1 );
		}

		/// <summary>
		/// The item properties of the currency manager's list; for a list of plain values, the one
		/// "Value" property the creator makes for the item type.
		/// </summary>
		internal static PropertyDescriptorCollection GetItemProperties( CurrencyManager currencyManager, ValuePropertyDescriptorCreator valuePropertyCreator )
		{
			if ( null == currencyManager )
				return new PropertyDescriptorCollection( new PropertyDescriptor[0] );

			Type itemType = ListBindingHelper.GetListItemType( currencyManager.List );

			if ( null != itemType && IsKnownType( itemType ) && null != valuePropertyCreator )
				return new PropertyDescriptorCollection( new PropertyDescriptor[] { valuePropertyCreator( itemType, ValuePropertyName ) } );

			return currencyManager.GetItemProperties( );
		}

		/// <summary>
		/// The item properties of the binding manager's list, as for a currency manager; a binding manager of a
		/// single object gives the object's properties.
		/// </summary>
		internal static PropertyDescriptorCollection GetItemProperties( BindingManagerBase bindingManager, ValuePropertyDescriptorCreator valuePropertyCreator )
		{
			CurrencyManager currencyManager = bindingManager as CurrencyManager;
			if ( null != currencyManager || null == bindingManager )
				return GetItemProperties( currencyManager, valuePropertyCreator );

			return bindingManager.GetItemProperties( );
		}

		/// <summary>
		/// The currency manager of the data source and data member in the binding context, or null when the
		/// member gives no list.
		/// </summary>
		internal static CurrencyManager GetCurrencyManager( BindingContext bindingContext, object dataSource, string dataMember )
		{
			if ( null == bindingContext || null == dataSource )
				return null;

			return bindingContext[dataSource, dataMember ?? string.Empty] as CurrencyManager;
		}

		/// <summary>
		/// A value of the type shown at design time in place of data: a text for strings, today for dates, the
		/// default value for other value types, null otherwise.
		/// </summary>
		internal static object GetSampleDataForType( Type type )
		{
			Type underlyingType = Utilities.GetUnderlyingType( type ) ?? type;

			if ( null == underlyingType )
				return null;

			if ( typeof( string ) == underlyingType )
				return "Text";

			if ( typeof( DateTime ) == underlyingType )
				return DateTime.Today;

			return underlyingType.IsValueType ? Activator.CreateInstance( underlyingType ) : null;
		}

		/// <summary>
		/// True for the types a list holds as plain values: primitives, enums, strings, decimals, dates,
		/// time spans, guids and their nullable forms.
		/// </summary>
		internal static bool IsKnownType( Type type )
		{
			type = Utilities.GetUnderlyingType( type );

			if ( null == type )
				return false;

			return type.IsPrimitive || type.IsEnum || type == typeof( string ) || type == typeof( decimal )
				|| type == typeof( DateTime ) || type == typeof( TimeSpan ) || type == typeof( Guid );
		}

		/// <summary>
		/// A new value of a known type for a list of plain values: an empty string, the default value of a
		/// value type, null otherwise.
		/// </summary>
		internal static object CreateObjectOfKnownType( Type type )
		{
			Type underlyingType = Utilities.GetUnderlyingType( type ) ?? type;

			if ( typeof( string ) == underlyingType )
				return string.Empty;

			return null != underlyingType && underlyingType.IsValueType ? Activator.CreateInstance( underlyingType ) : null;
		}

		/// <summary>
		/// True when the type is or implements IEnumerable&lt;T&gt; (a string, an enumerable of characters, does not
		/// count).
		/// </summary>
		internal static bool ImplementsGenericIEnumerable( Type type )
		{
			Type enumeratedType;
			return ImplementsGenericIEnumerable( type, out enumeratedType );
		}

		/// <summary>
		/// True when the type is or implements IEnumerable&lt;T&gt; (a string, an enumerable of characters, does not
		/// count); <paramref name="enumeratedType"/> is then T.
		/// </summary>
		internal static bool ImplementsGenericIEnumerable( Type type, out Type enumeratedType )
		{
			enumeratedType = null;

			if ( null == type || typeof( string ) == type )
				return false;

			if ( type.IsInterface && type.IsGenericType && typeof( IEnumerable<> ) == type.GetGenericTypeDefinition( ) )
			{
				enumeratedType = type.GetGenericArguments( )[0];
				return true;
			}

			foreach ( Type interfaceType in type.GetInterfaces( ) )
			{
				if ( interfaceType.IsGenericType && typeof( IEnumerable<> ) == interfaceType.GetGenericTypeDefinition( ) )
				{
					enumeratedType = interfaceType.GetGenericArguments( )[0];
					return true;
				}
			}

			return false;
		}
	}
}
