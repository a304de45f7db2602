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

		private UIElementUIAProviderStub GetStub( object key, UIElement element, Func<UIElement, UIElementUIAProviderStub> create )
		{
			if ( null == this.uiaStubs )
				this.uiaStubs = new Dictionary<object, UIElementUIAProviderStub>();

			UIElementUIAProviderStub stub;

			if ( !this.uiaStubs.TryGetValue( key, out stub ) || stub.UIElement != element )
			{
				stub = create( null == element ? this : element );
				this.uiaStubs[ key ] = stub;
			}

			return stub;
		}

		/// <summary>
		/// The UI Automation provider stub of the row's element (of the footer's element for a summary row).
		/// </summary>
		internal UIElementUIAProviderStub GetRowUiaProviderStub( UltraGridRow row )
		{
			if ( row is UltraGridSummaryRow )
				return this.GetStub( row, this.GetDescendant( typeof( SummaryFooterUIElement ), row.ParentCollection ), e => new SummaryRowUiaProviderStub( e ) );

			return this.GetStub( row, this.GetDescendant( typeof( RowUIElementBase ), row ), e => new RowUiaProviderStub( e ) );
		}

		/// <summary>
		/// The UI Automation provider stub of the band headers of the rows.
		/// </summary>
		internal BandHeadersUiaProviderStub GetBandHeadersUiaProviderStub( RowsCollection rows )
		{
			return (BandHeadersUiaProviderStub)this.GetStub( new KeyValuePair<Type, object>( typeof( BandHeadersUIElement ), rows ),
				this.GetDescendant( typeof( BandHeadersUIElement ), rows ), e => new BandHeadersUiaProviderStub( e ) );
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

		private static HeaderUiaProviderStub GetHeaderUiaProviderStub( UIElement area, HeaderBase header )
		{
			UIElement element = area.GetDescendant( typeof( HeaderUIElement ), header );
			return new HeaderUiaProviderStub( null == element ? area : element );
		}

		/// <summary>
		/// The UI Automation provider stub of a header's element.
		/// </summary>
		internal class HeaderUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			internal HeaderUiaProviderStub( UIElement headerElement ) : base( headerElement )
			{
			}
		}

		/// <summary>
		/// The UI Automation provider stub of the band headers above rows: its headers' stubs.
		/// </summary>
		internal class BandHeadersUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			internal BandHeadersUiaProviderStub( UIElement bandHeaders ) : base( bandHeaders )
			{
			}

			/// <summary>
			/// The stub of the header's element among the band headers.
			/// </summary>
			internal HeaderUiaProviderStub GetHeaderUiaProviderStub( HeaderBase header )
			{
				return RowColRegionIntersectionUIElement.GetHeaderUiaProviderStub( this.UIElement, header );
			}
		}

		/// <summary>
		/// The UI Automation provider stub of the label area of a card: its headers' stubs.
		/// </summary>
		internal class CardLabelAreaUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			internal CardLabelAreaUiaProviderStub( UIElement labelArea ) : base( labelArea )
			{
			}

			/// <summary>
			/// The stub of the header's element in the label area.
			/// </summary>
			internal HeaderUiaProviderStub GetHeaderUiaProviderStub( HeaderBase header )
			{
				return RowColRegionIntersectionUIElement.GetHeaderUiaProviderStub( this.UIElement, header );
			}
		}

		/// <summary>
		/// The UI Automation provider stub of the label area that the cards of a card view share.
		/// </summary>
		internal class CardMergedLabelAreaUiaProviderStub : CardLabelAreaUiaProviderStub
		{
			internal CardMergedLabelAreaUiaProviderStub( UIElement labelArea ) : base( labelArea )
			{
			}
		}

		/// <summary>
		/// The UI Automation provider stub of a row's element: the stubs of its card label area and of the
		/// headers and cells of its row layout.
		/// </summary>
		internal class RowUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			internal RowUiaProviderStub( UIElement rowElement ) : base( rowElement )
			{
			}

			/// <summary>
			/// The stub of the card's label area; null when the row is not shown as a card with labels.
			/// </summary>
			internal CardLabelAreaUiaProviderStub GetCardLabelAreaUiaProviderStub()
			{
				UIElement labelArea = this.UIElement.GetDescendant( typeof( CardLabelAreaUIElement ) );
				return null == labelArea ? null : new CardLabelAreaUiaProviderStub( labelArea );
			}

			/// <summary>
			/// The stub of the element of a row layout item of the row: a header's element, or the cell of a column.
			/// </summary>
			internal UIElementUIAProviderStub GetLayoutItemUiaProviderStub( Infragistics.Win.Layout.ILayoutItem item )
			{
				HeaderBase header = item as HeaderBase;
				if ( null != header )
					return RowColRegionIntersectionUIElement.GetHeaderUiaProviderStub( this.UIElement, header );

				UIElement cellElement = this.UIElement.GetDescendant( typeof( CellUIElementBase ), item );
				return null == cellElement ? new UIElementUIAProviderStubNavigateChildrenWrapper( this.UIElement ) : new CellUiaProviderStub( cellElement );
			}
		}

		/// <summary>
		/// The UI Automation provider stub of a summary row's footer: the stubs of its summary values.
		/// </summary>
		internal class SummaryRowUiaProviderStub : RowUiaProviderStub
		{
			internal SummaryRowUiaProviderStub( UIElement footerElement ) : base( footerElement )
			{
			}

			/// <summary>
			/// The stub of the summary value's element in the footer.
			/// </summary>
			internal UIElementUIAProviderStub GetSummaryValueUiaProviderStub( SummaryValue summaryValue )
			{
				UIElement element = this.UIElement.GetDescendant( typeof( SummaryValueUIElement ), summaryValue );
				return new UIElementUIAProviderStubNavigateChildrenWrapper( null == element ? this.UIElement : element );
			}
		}

		/// <summary>
		/// The UI Automation provider stub of a cell's element, with the stub of the editor that shows the cell.
		/// </summary>
		internal class CellUiaProviderStub : UIElementUIAProviderStubNavigateChildrenWrapper
		{
			private EmbeddableEditorBase.EmbeddableEditorUIAProviderStub editorUIAProviderStub;

			internal CellUiaProviderStub( UIElement cellElement ) : base( cellElement )
			{
			}

			/// <summary>
			/// The stub of the editor element in the cell, made again when the editor, the cell or the fragment root
			/// changes; null when the cell shows no editor element.
			/// </summary>
			internal EmbeddableEditorBase.EmbeddableEditorUIAProviderStub EditorUIAProviderStub
			{
				get
				{
					EmbeddableUIElementBase editorElement = this.UIElement.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;
					if ( null == editorElement || null == editorElement.Editor )
						return null;

					System.Windows.Automation.Provider.IRawElementProviderFragmentRoot fragmentRoot = this.GetFragmentRoot();
					EmbeddableEditorBase.EmbeddableEditorUIAProviderStub stub = this.editorUIAProviderStub;

					if ( null == stub || stub.Editor != editorElement.Editor || stub.EditorOwnerContext != editorElement.OwnerContext ||
						stub.GetFragmentRoot() != fragmentRoot )
					{
						Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub rootStub =
							Infragistics.Win.UIAutomation.Utilities.GetStub( fragmentRoot ) as Infragistics.Win.UIAutomation.Stubs.FragmentRootUIAProviderStub;
						this.editorUIAProviderStub = editorElement.Editor.CreateUIAutomationProvider( this, rootStub, editorElement.Owner, editorElement.OwnerContext );
					}

					return this.editorUIAProviderStub;
				}
			}
		}

		/// <summary>
		/// The accessible object of the element: a table of the rows and columns the two regions show, at the
		/// element's bounds.
		/// </summary>
		public class RowColRegionAccessibleObject : AccessibleObjectWrapper
		{
			private RowColRegionIntersectionUIElement element;

			/// <summary>
			/// Creates the accessible object of the element.
			/// </summary>
			public RowColRegionAccessibleObject( RowColRegionIntersectionUIElement element )
			{
				this.element = element;
			}

			/// <summary>
			/// The element's rectangle on the screen.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					System.Windows.Forms.Control control = this.element.Control;
					return null == control ? Rectangle.Empty : control.RectangleToScreen( this.element.Rect );
				}
			}

			/// <summary>
			/// A table.
			/// </summary>
			public override System.Windows.Forms.AccessibleRole Role
			{
				get { return System.Windows.Forms.AccessibleRole.Table; }
			}
		}

		#endregion // UI Automation
	}
}
