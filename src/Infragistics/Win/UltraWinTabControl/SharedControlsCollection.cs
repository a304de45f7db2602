using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTabControl
{
	/// <summary>
	/// The controls that every tab page of a tab control shows, or that one tab leaves out.
	/// </summary>
	[ListBindable(false)]
	public class SharedControlsCollection : SubObjectsCollectionBase
	{
		private UltraTabControlBase tabControl;

		internal SharedControlsCollection( UltraTabControlBase tabControl )
		{
			this.tabControl = tabControl;
		}

		/// <summary>
		/// Returns the tab control the controls belong to.
		/// </summary>
		public UltraTabControlBase TabControl
		{
			get { return this.tabControl; }
		}

		/// <summary>
		/// Returns the control at the index.
		/// </summary>
		public Control this[ int index ]
		{
			get { return (Control)this.GetItem( index ); }
		}

		/// <summary>
		/// Returns false: controls are added and removed.
		/// </summary>
		public override bool IsReadOnly
		{
			get { return false; }
		}

		/// <summary>
		/// Returns the initial capacity of the list.
		/// </summary>
		protected override int InitialCapacity
		{
			get { return 5; }
		}

		/// <summary>
		/// Adds the control, once.
		/// </summary>
		public int Add( Control control )
		{
			if ( control == null )
				throw new ArgumentNullException( "control" );

			int index = this.List.IndexOf( control );
			if ( index >= 0 )
				return index;

			index = this.InternalAdd( control );
			this.NotifyPropChange( UltraTabControlPropertyId.SharedControls );
			return index;
		}

		/// <summary>
		/// Adds the controls in their order.
		/// </summary>
		public void AddRange( Control[] controls )
		{
			foreach ( Control control in controls )
				this.Add( control );
		}

		/// <summary>
		/// Removes the control.
		/// </summary>
		public void Remove( Control control )
		{
			if ( !this.List.Contains( control ) )
				return;

			this.InternalRemove( control );
			this.NotifyPropChange( UltraTabControlPropertyId.SharedControls );
		}

		/// <summary>
		/// Removes every control.
		/// </summary>
		public void Clear()
		{
			this.InternalClear();
			this.NotifyPropChange( UltraTabControlPropertyId.SharedControls );
		}

		/// <summary>
		/// Returns whether the control is in the collection.
		/// </summary>
		public bool Contains( Control control )
		{
			return this.List.Contains( control );
		}

		/// <summary>
		/// Returns the index of the control, or -1.
		/// </summary>
		public int IndexOf( Control control )
		{
			return this.List.IndexOf( control );
		}

		internal ArrayList CloneList()
		{
			return (ArrayList)this.List.Clone();
		}

		/// <summary>
		/// Orders the list as the controls stand in the z-order of the page that holds them; controls without a
		/// parent keep their place after the others.
		/// </summary>
		internal void RefreshZorder()
		{
			ArrayList ordered = new ArrayList( this.List.Count );
			ArrayList withoutParent = new ArrayList();

			foreach ( Control control in this.List )
			{
				if ( control.Parent == null )
					withoutParent.Add( control );
				else
					ordered.Add( control );
			}

			ordered.Sort( new ZorderComparer() );
			ordered.AddRange( withoutParent );

			this.List.Clear();
			this.List.AddRange( ordered );
		}

		private class ZorderComparer : IComparer
		{
			int IComparer.Compare( object x, object y )
			{
				Control a = (Control)x;
				Control b = (Control)y;

				return a.Parent.Controls.GetChildIndex( a ).CompareTo( b.Parent.Controls.GetChildIndex( b ) );
			}
		}
	}
}
