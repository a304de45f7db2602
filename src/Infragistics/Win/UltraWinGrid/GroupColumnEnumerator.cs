using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A type-safe enumerator of the columns of a group.
	/// </summary>
	public class GroupColumnEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes a new <see cref="GroupColumnEnumerator"/> over the group's columns.
		/// </summary>
		public GroupColumnEnumerator( GroupColumnsCollection columns ) : base( columns )
		{
		}

		/// <summary>
		/// Returns the current <see cref="UltraGridColumn"/>.
		/// </summary>
		public UltraGridColumn Current
		{
			get { return (UltraGridColumn)( (IEnumerator)this ).Current; }
		}
	}
}
