using System;
using System.Collections.Generic;
using System.Drawing;
using Infragistics.Win;
using Infragistics.Win.UIAutomation;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// The part of the data area where a row scroll region and a column scroll region meet: it
	/// lays out the band headers and the rows the row scroll region shows, scrolled by the column
	/// scroll region.
	/// </summary>
	public class RowColRegionIntersectionUIElement : UIElement
	{
		#region Member Variables

		private RowScrollRegion rowScrollRegion;
		private ColScrollRegion colScrollRegion;
		private Dictionary<object, UIElementUIAProviderStub> uiaStubs;

		#endregion // Member Variables

		internal RowColRegionIntersectionUIElement( UIElement parent ) : base( parent )
		{
		}

		#region Regions

		/// <summary>
		/// Ties the element to the row and column scroll regions it shows.
		/// </summary>
		internal void Initialize( RowScrollRegion rsr, ColScrollRegion csr )
		{
			if ( rsr != this.rowScrollRegion || csr != this.colScrollRegion )
			{
				this.rowScrollRegion = rsr;
				this.colScrollRegion = csr;
				this.DirtyChildElements();
			}
		}

		/// <summary>
		/// The row scroll region the element shows.
		/// </summary>
		public RowScrollRegion RowScrollRegion
		{
			get { return this.rowScrollRegion; }
		}

		/// <summary>
		/// The column scroll region the element shows.
		/// </summary>
		public ColScrollRegion ColScrollRegion
		{
			get { return this.colScrollRegion; }
		}

		/// <summary>
		/// The two scroll regions, for the element and its children; a search for the element by
		/// both regions finds it through them.
		/// </summary>
		public override object GetContext( Type type, bool checkParentElements )
		{
			if ( typeof( RowScrollRegion ) == type )
				return this.rowScrollRegion;

			if ( typeof( ColScrollRegion ) == type )
				return this.colScrollRegion;

			return base.GetContext( type, checkParentElements );
		}

		/// <summary>
		/// The rows are clipped to the element.
		/// </summary>
		protected override bool ClipChildren
		{
			get { return true; }
		}

		#endregion // Regions

		#region Positioning

		/// <summary>
		/// Lays out, for each row the row scroll region shows, its band's headers when the row
		/// comes with them, then the row.
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection oldElems = this.childElementsCollection;
			this.childElementsCollection = null;

			RowScrollRegion rsr = this.rowScrollRegion;
			ColScrollRegion csr = this.colScrollRegion;

			if ( null == rsr || null == csr || null == rsr.Layout )
			{
				this.DisposeOldElements( oldElems );
				return;
			}

			bool reuseCachedChildren = false;

			foreach ( VisibleRow vr in rsr.VisibleRows )
			{
				if ( null == vr.Row )
					continue;

				Rectangle rowRect = vr.GetDimensions( csr, VisibleRowDimensions.OutsideRow, DimOriginBase.OnScreen );

				if ( vr.HasHeader )
				{
					int headerHeight = vr.GetTopOfRow() - vr.GetTop();

					if ( headerHeight > 0 )
					{
						BandHeadersUIElement headersElem = ExtractExistingElement( oldElems, typeof( BandHeadersUIElement ), true ) as BandHeadersUIElement;

						if ( null == headersElem )
							headersElem = new BandHeadersUIElement( this );

						headersElem.InitializeBand( vr.Band, false, vr.Row.ParentCollection, vr.Row );
						headersElem.Rect = new Rectangle( rowRect.X, rowRect.Y - headerHeight, rowRect.Width, headerHeight );
						this.ChildElements.Add( headersElem );
					}
				}

				this.AddRowHelper( this, oldElems, ref rowRect, vr, vr.SkipDblTopBorderDisplay(), reuseCachedChildren );
			}

			this.DisposeOldElements( oldElems );
		}

		private void DisposeOldElements( UIElementsCollection oldElems )
		{
			if ( null == oldElems )
				return;

			foreach ( UIElement element in oldElems )
				element.Dispose();

			oldElems.Clear();
		}

		/// <summary>
		/// Adds the row element of the visible row to the parent, reusing one of oldElems when
		/// one shows the row.
		/// </summary>
		/// <returns>The row element.</returns>
		internal UIElement AddRowHelper( UIElement parent, UIElementsCollection oldElems, ref Rectangle rect, VisibleRow vr,
			bool skipDblTopBorderDisplay, bool reuseCachedChildren )
		{
			UltraGridRow row = vr.Row;
			RowUIElementBase rowElement = ExtractRowElement( parent, oldElems, row ) as RowUIElementBase;

			if ( null == rowElement )
				rowElement = row.CreateRowUIElement( parent ) as RowUIElementBase;

			if ( null == rowElement )
				return null;

			row.InitializeUIElement( rowElement );
			rowElement.Rect = rect;

			if ( !reuseCachedChildren )
				rowElement.DirtyChildElements();

			parent.ChildElements.Add( rowElement );
			return rowElement;
		}

		/// <summary>
		/// Takes out of elements the row element that shows the row, or else the first row element
		/// of the kind the row uses; null when there is none.
		/// </summary>
		internal static UIElement ExtractRowElement( UIElement parent, UIElementsCollection elements, UltraGridRow row )
		{
			if ( null == elements || null == row )
				return null;

			for ( int i = 0; i < elements.Count; i++ )
			{
				RowUIElementBase rowElement = elements[ i ] as RowUIElementBase;

				if ( null != rowElement && rowElement.Row == row )
				{
					elements.RemoveAt( i );
					return rowElement;
				}
			}

			return null;
		}

		#endregion // Positioning

		#region UI Automation

		private UIElementUIAProviderStub GetStub( object key, UIElement element )
		{
			if ( null == this.uiaStubs )
				this.uiaStubs = new Dictionary<object, UIElementUIAProviderStub>();

			UIElementUIAProviderStub stub;

			if ( !this.uiaStubs.TryGetValue( key, out stub ) || stub.UIElement != element )
			{
				stub = new UIElementUIAProviderStubNavigateChildrenWrapper( null == element ? this : element );
				this.uiaStubs[ key ] = stub;
			}

			return stub;
		}

		/// <summary>
		/// The UI Automation provider stub of the row's element.
		/// </summary>
		internal UIElementUIAProviderStub GetRowUiaProviderStub( UltraGridRow row )
		{
			return this.GetStub( row, this.GetDescendant( typeof( RowUIElementBase ), row ) );
		}

		/// <summary>
		/// The UI Automation provider stub of the band headers of the rows.
		/// </summary>
		internal UIElementUIAProviderStub GetBandHeadersUiaProviderStub( RowsCollection rows )
		{
			return this.GetStub( new KeyValuePair<Type, object>( typeof( BandHeadersUIElement ), rows ), this.GetDescendant( typeof( BandHeadersUIElement ), rows ) );
		}

		/// <summary>
		/// The UI Automation provider stub of the merged label area of the rows' cards.
		/// </summary>
		internal CardMergedLabelAreaUiaProviderStub GetCardMergedLabelAreaUiaProviderStub( RowsCollection rows )
		{
			UIElement labelArea = this.GetDescendant( typeof( CardLabelAreaUIElement ), rows );
			return null == labelArea ? null : new CardMergedLabelAreaUiaProviderStub( labelArea );
		}

		/// <summary>
		/// Drops the provider stubs of the row.
		/// </summary>
		internal void DisposeUIAProviders( UltraGridRow row )
		{
			if ( null != this.uiaStubs )
				this.uiaStubs.Remove( row );
		}

		/// <summary>
		/// Raises a UI Automation event for the element.
		/// </summary>
		internal void RaiseUIAutomationEventInternal( AutomationEventIds automationEventId )
		{
			this.RaiseUIAutomationEvent( automationEventId );
		}

		/// <summary>
		/// Raises a UI Automation property change for the element.
		/// </summary>
		internal void RaiseUIAutomationPropertyChangedEventInternal( AutomationPropertyIds propertyId, object oldValue, object newValue )
		{
			this.RaiseUIAutomationPropertyChangedEvent( propertyId, oldValue, newValue );
		}

		/// <summary>
		/// The UI Automation provider stub of the label area of a card view: its headers'
		/// stubs.
		/// </summary>
		internal class CardMergedLabelAreaUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			internal CardMergedLabelAreaUiaProviderStub( UIElement labelArea ) : base( labelArea )
			{
			}

			/// <summary>
			/// The stub of the header's element in the label area.
			/// </summary>
			internal UIElementUIAProviderStub GetHeaderUiaProviderStub( HeaderBase header )
			{
				UIElement element = this.UIElement.GetDescendant( typeof( HeaderUIElement ), header );
				return new UIElementUIAProviderStubNavigateChildrenWrapper( null == element ? this.UIElement : element );
			}
		}

		#endregion // UI Automation
	}
}
