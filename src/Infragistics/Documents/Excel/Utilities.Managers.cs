using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Infragistics.Documents.Excel
{
	internal static partial class Utilities
	{
		#region MergeObject

		/// <summary>
		/// Completes the target with what the source has and the target lacks: each settable property the target
		/// leaves null takes the source's value, and a property both have of the same object type is merged the same
		/// way. What the target sets (values, lists, text) stands. With no target the source is returned; a source of
		/// another type adds nothing.
		/// </summary>
		internal static T MergeObject<T>( T target, T source ) where T : class
		{
			if ( target == null )
				return source;

			if ( source == null || target.GetType() != source.GetType() )
				return target;

			Utilities.MergeObjectHelper( target, source, new HashSet<object>( ReferenceComparer.Instance ) );
			return target;
		}

		private static void MergeObjectHelper( object target, object source, HashSet<object> mergedTargets )
		{
			// An object reached twice (a shared or a parent reference) is merged once.
			if ( mergedTargets.Add( target ) == false )
				return;

			foreach ( PropertyInfo property in target.GetType().GetProperties( BindingFlags.Instance | BindingFlags.Public ) )
			{
				if ( property.CanRead == false || property.CanWrite == false || property.GetIndexParameters().Length != 0 )
					continue;

				// A value the model always has (a bool, a number, an enum) is the model's.
				Type propertyType = property.PropertyType;
				if ( propertyType.IsValueType && Nullable.GetUnderlyingType( propertyType ) == null )
					continue;

				object sourceValue = property.GetValue( source, null );
				if ( sourceValue == null )
					continue;

				object targetValue = property.GetValue( target, null );
				if ( targetValue == null )
				{
					property.SetValue( target, sourceValue, null );
					continue;
				}

				Type valueType = targetValue.GetType();
				if ( valueType.IsValueType || valueType == typeof( string ) || targetValue is IEnumerable || valueType != sourceValue.GetType() )
					continue;

				Utilities.MergeObjectHelper( targetValue, sourceValue, mergedTargets );
			}
		}

		// Objects compared by reference (the merge's record of the objects it reached).
		private sealed class ReferenceComparer : IEqualityComparer<object>
		{
			internal static readonly ReferenceComparer Instance = new ReferenceComparer();

			bool IEqualityComparer<object>.Equals( object x, object y )
			{
				return ReferenceEquals( x, y );
			}

			int IEqualityComparer<object>.GetHashCode( object obj )
			{
				return RuntimeHelpers.GetHashCode( obj );
			}
		}

		#endregion // MergeObject
	}
}
