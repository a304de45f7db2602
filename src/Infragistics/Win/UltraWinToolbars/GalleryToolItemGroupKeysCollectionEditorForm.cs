/*
 * Backs the gallery keys editor with a filter's group keys: AvailableKeys offers the key of every
 * group of the collection's gallery, CurrentKeys gives the filter's keys in their order, and
 * InsertKey and RemoveKeyAt apply each edit straight to the collection by index.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Edits the groups of a gallery filter: which of the gallery's groups it shows, and in which order.
	/// </summary>
	internal class GalleryToolItemGroupKeysCollectionEditorForm : GalleryKeysEditorForm
	{
		private GalleryToolItemGroupKeysCollection groups;

		internal GalleryToolItemGroupKeysCollectionEditorForm( GalleryToolItemGroupKeysCollection groups )
		{
			this.groups = groups;
			this.Text = typeof( GalleryToolItemGroup ).Name;
		}

		protected override IEnumerable<string> AvailableKeys
		{
			get
			{
				PopupGalleryTool gallery = this.groups.GalleryTool;
				// Without a gallery nothing is offered, so the editor's list of available groups
				// is empty.
				if ( gallery == null )
					yield break;

				foreach ( GalleryToolItemGroup group in gallery.Groups )
					yield return group.Key;
			}
		}

		protected override IList<string> CurrentKeys
		{
			get
			{
				List<string> keys = new List<string>( this.groups.Count );
				for ( int i = 0; i < this.groups.Count; i++ )
					keys.Add( this.groups[ i ].Key );

				return keys;
			}
		}

		protected override void InsertKey( int index, string key )
		{
			this.groups.Insert( index, key );
		}

		protected override void RemoveKeyAt( int index )
		{
			this.groups.RemoveAt( index );
		}
	}
}
