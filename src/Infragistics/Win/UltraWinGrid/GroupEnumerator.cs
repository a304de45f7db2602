using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// A type-safe enumerator of a groups collection.
	/// </summary>
	public class GroupEnumerator : DisposableObjectEnumeratorBase
	{
		/// <summary>
		/// Initializes a new <see cref="GroupEnumerator"/> over the groups.
		/// </summary>
		public GroupEnumerator( GroupsCollection groups ) : base( groups )
		{
		}

		/// <summary>
		/// Returns the current <see cref="UltraGridGroup"/>.
		/// </summary>
		public UltraGridGroup Current
		{
			get { return (UltraGridGroup)( (IEnumerator)this ).Current; }
		}
	}
}
