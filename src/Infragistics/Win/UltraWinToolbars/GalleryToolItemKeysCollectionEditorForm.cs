/*
 * Backs the gallery keys editor with a group's item keys: AvailableKeys offers the key of every
 * item of the collection's gallery, CurrentKeys gives the group's keys in their order, and
 * InsertKey and RemoveKeyAt apply each edit straight to the collection by index.
 */
using System;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
	/// <summary>
	/// Edits the items of a gallery group: which of the gallery's items it shows, and in which order.
	/// </summary>
	internal class GalleryToolItemKeysCollectionEditorForm : GalleryKeysEditorForm
	{
		private GalleryToolItemKeysCollection collection;

		internal GalleryToolItemKeysCollectionEditorForm( GalleryToolItemKeysCollection collection )
		{
			this.collection = collection;
			this.Text = typeof( GalleryToolItem ).Name;
		}

		protected override IEnumerable<string> AvailableKeys
		{
			get
			{
				PopupGalleryTool gallery = this.collection.GalleryTool;
				if ( gallery == null )
					yield break;

				foreach ( GalleryToolItem item in gallery.Items )
					yield return item.Key;
			}
		}

		protected override IList<string> CurrentKeys
		{
			get
			{
				// A new list is filled on each call, so it is a snapshot; later inserts and
				// removals do not show in it.
				List<string> keys = new List<string>( this.collection.Count );
				for ( int i = 0; i < this.collection.Count; i++ )
					keys.Add( this.collection[ i ].Key );

				return keys;
			}
		}

		protected override void InsertKey( int index, string key )
		{
			this.collection.Insert( index, key );
		}

		protected override void RemoveKeyAt( int index )
		{
			this.collection.RemoveAt( index );
		}
	}
}
