using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The base of the grid's items (rows, cells and headers): an item belongs to a band, may be selected, dragged
	/// and activated, and is drawn by a UI element of a scroll region intersection.
	/// </summary>
	public abstract class GridItemBase : SubObjectBase, ISelectableItem
	{
		/// <summary>
		/// Constructor
		/// </summary>
		protected GridItemBase( )
		{
		}

		/// <summary>
		/// The band the item belongs to.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public abstract UltraGridBand Band { get; }

		/// <summary>
		/// Whether the item is selected.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual bool Selected
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Whether the item is the active item of the grid.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public virtual bool Activated
		{
			get { return false; }
			set { }
		}

		/// <summary>
		/// Whether the item may be selected.
		/// </summary>
		protected internal virtual bool Selectable
		{
			get { return !this.IsDisabled; }
		}

		/// <summary>
		/// Whether the item may be dragged.
		/// </summary>
		protected internal virtual bool Draggable
		{
			get { return false; }
		}

		/// <summary>
		/// Whether the Tab key stops on the item.
		/// </summary>
		[Browsable( false )]
		public virtual bool IsTabStop
		{
			get { return true; }
		}

		internal virtual bool IsDisabled
		{
			get { return false; }
		}

		internal virtual Activation ActivationResolvedInternal
		{
			get { return this.IsDisabled ? Activation.Disabled : Activation.AllowEdit; }
		}

		/// <summary>
		/// The UI element that draws the item in the intersection of the scroll regions, null when it is not shown there.
		/// </summary>
		public abstract UIElement GetUIElement( RowScrollRegion rsr, ColScrollRegion csr, bool verifyElements );

		/// <summary>
		/// The UI element that draws the item in the intersection of the scroll regions, the elements verified first.
		/// </summary>
		public UIElement GetUIElement( RowScrollRegion rsr, ColScrollRegion csr )
		{
			return this.GetUIElement( rsr, csr, true );
		}

		/// <summary>
		/// The UI element that draws the item in the active scroll regions.
		/// </summary>
		public UIElement GetUIElement( bool verifyElements = true )
		{
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout )
				return null;

			return this.GetUIElement( band.Layout.ActiveRowScrollRegion, band.Layout.GetActiveColScrollRegion( false ), verifyElements );
		}

		internal virtual UltraGridRow GetRow( )
		{
			return null;
		}

		internal virtual UltraGridColumn GetColumn( )
		{
			return null;
		}

		#region Selection

		internal virtual SelectChange SelectChangeType
		{
			get { return SelectChange.Row; }
		}

		internal virtual ISelectionStrategy SelectionStrategyDefault
		{
			get { return null; }
		}

		internal virtual bool PivotOnRowScrollRegion
		{
			get { return true; }
		}

		internal virtual bool PivotOnColScrollRegion
		{
			get { return false; }
		}

		internal virtual void InternalSelect( bool value )
		{
		}

		/// <summary>
		/// Sets the selected state as InternalSelect does; an item that can leave its redraw to the caller does so when
		/// invalidate is false.
		/// </summary>
		internal virtual void InternalSelect( bool value, bool invalidate )
		{
			this.InternalSelect( value );
		}

		internal virtual void AddToCollection( Selected selected )
		{
		}

		internal virtual void RemoveFromCollection( Selected selected )
		{
		}

		internal virtual void CalcSelectionRange( Selected newSelection, bool clearExistingSelection, bool select, Selected initialSelection )
		{
		}

		internal virtual void SetInitialSelection( Selected currentSelection, Selected initialSelection )
		{
		}

		internal virtual bool SetFocusAndActivate( bool byMouse, bool enterEditMode, bool byTabKey, UIElement element )
		{
			return false;
		}

		internal bool SetFocusAndActivate( bool byMouse, bool enterEditMode )
		{
			return this.SetFocusAndActivate( byMouse, enterEditMode, false, null );
		}

		internal bool SetFocusAndActivate( bool byMouse, bool enterEditMode, bool byTabKey )
		{
			return this.SetFocusAndActivate( byMouse, enterEditMode, byTabKey, null );
		}

		#endregion // Selection

		#region InvalidateItem

		/// <summary>
		/// Redraws the item in the active scroll regions.
		/// </summary>
		internal void InvalidateItem( )
		{
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout )
				return;

			this.InvalidateItem( band.Layout.ActiveRowScrollRegion, band.Layout.GetActiveColScrollRegion( false ), false );
		}

		/// <summary>
		/// Redraws the item in the intersection of the scroll regions.
		/// </summary>
		internal void InvalidateItem( RowScrollRegion rsr, ColScrollRegion csr, bool verifyElements )
		{
			if ( null == rsr || null == csr )
				return;

			UIElement element = this.GetUIElement( rsr, csr, verifyElements );
			if ( null != element )
				element.Invalidate( );
		}

		/// <summary>
		/// Redraws the item in each column scroll region of the row scroll region.
		/// </summary>
		internal void InvalidateItem( RowScrollRegion rsr, bool verifyElements )
		{
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout || null == rsr )
				return;

			foreach ( ColScrollRegion csr in band.Layout.ColScrollRegions )
				this.InvalidateItem( rsr, csr, verifyElements );
		}

		/// <summary>
		/// Redraws the item in every scroll region; with verifyElements the elements are verified first.
		/// </summary>
		internal void InvalidateItemAllRegions( bool verifyElements = false )
		{
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout )
				return;

			foreach ( RowScrollRegion rsr in band.Layout.RowScrollRegions )
				this.InvalidateItem( rsr, verifyElements );
		}

		/// <summary>
		/// Redraws the item in every scroll region; with dirtyChildElements its elements' children are
		/// positioned again before they are drawn.
		/// </summary>
		internal void InvalidateItemAllRegions( bool verifyElements, bool dirtyChildElements )
		{
			UltraGridBand band = this.Band;
			if ( null == band || null == band.Layout )
				return;

			foreach ( RowScrollRegion rsr in band.Layout.RowScrollRegions )
			{
				foreach ( ColScrollRegion csr in band.Layout.ColScrollRegions )
				{
					UIElement element = this.GetUIElement( rsr, csr, verifyElements );
					if ( null == element )
						continue;

					if ( dirtyChildElements )
						element.DirtyChildElements( );

					element.Invalidate( );
				}
			}
		}

		#endregion // InvalidateItem

		#region ISelectableItem

		bool ISelectableItem.IsDraggable
		{
			get { return this.Draggable; }
		}

		bool ISelectableItem.IsSelectable
		{
			get { return this.Selectable; }
		}

		bool ISelectableItem.IsSelected
		{
			get { return this.Selected; }
		}

		bool ISelectableItem.IsTabStop
		{
			get { return this.IsTabStop; }
		}

		#endregion // ISelectableItem
	}
}
