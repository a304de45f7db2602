using System;
using System.Drawing;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.Printing
{
	/// <summary>
	/// Represents a preview of a printed page.
	/// </summary>
	/// <seealso cref="UltraPreviewPageInfoCollection"/>
	/// <seealso cref="Printing.UltraDocumentPrintEventArgs.PreviewPages"/>
	public class UltraPreviewPageInfo : SubObjectBase
    {
        #region Member Variables

        /// <summary>
        /// The image and physical size stay empty until InitializePreviewPageInfo is called. The
        /// page number and margins are fixed when the page is built.
        /// </summary>
        private System.Drawing.Image        image           = null;
        private int                         pageNumber      = 0;
        private System.Drawing.Size         physicalSize    = System.Drawing.Size.Empty;
        private System.Drawing.Rectangle    marginBounds    = System.Drawing.Rectangle.Empty;

        #endregion  // Member Variables


        #region Constructor

        internal UltraPreviewPageInfo( int pageNumber, System.Drawing.Rectangle marginBounds )
        {
            this.pageNumber         = pageNumber;
            this.marginBounds       = marginBounds;
        }

        #endregion  // Constructor

        #region Properties

        #region Image
        /// <summary>
        /// Gets the image of the preview page.
        /// </summary>
        public System.Drawing.Image Image
        {
            get{ return this.image; }
        }
        #endregion  // Image

        #region PhysicalSize

        /// <summary>
        /// Gets the physical size of the page.
        /// </summary>
        public Size PhysicalSize
        {
            get{ return this.physicalSize; }
        }

        #endregion  // PhysicalSize

        #region MarginBounds

        /// <summary>
        /// Gets the margin bounds for the page.
        /// </summary>
        public Rectangle MarginBounds
        {
            get{ return this.marginBounds; }
        }

        #endregion  // MarginBounds

        #region PageNumber

        /// <summary>
        /// Returns the associated zero based page number.
        /// </summary>
        public int PageNumber
        {
            get{ return this.pageNumber; }
        }

        #endregion  // PageNumber

        #endregion  // Properties


        #region InitializePreviewPageInfo (Internal Method)

        /// <summary>
        /// Page info takes ownership of the image it is given. The image is disposed with this
        /// object, so a caller must not dispose it or share it elsewhere.
        /// </summary>
        internal void InitializePreviewPageInfo( System.Drawing.Image image, Size physicalSize )
        {
            this.image          = image;
            this.physicalSize   = physicalSize;
        }

        #endregion  // InitializePreviewPageInfo (Internal Method)        
    
        #region OnDispose

        /// <summary>
        /// Called when the instance is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            if ( this.image != null )
            {
                // The reference is cleared after disposal so Image never returns a disposed image.
                this.image.Dispose();
                this.image = null;
            }

            base.OnDispose();
        }

        #endregion  // OnDispose
    }

        

    /// <summary>
	/// Collection of <see cref="UltraPreviewPageInfo"/> objects.
	/// </summary>
	/// <remarks>
	///  <p class="body">Provides access to a collection of <see cref="UltraPreviewPageInfo"/> objects, and provides the ability to add, remove, and access these objects.</p>
	/// </remarks>
    public class UltraPreviewPageInfoCollection : SubObjectsCollectionBase, System.Collections.IEnumerable
	{
		#region Private Variables

        private bool allPagesHaveSameSize       = true;
        private bool allPagesHaveSameMargins    = true;

		#endregion  // Private Variables
		#region Constructor

        internal UltraPreviewPageInfoCollection() 
		{
		}

		#endregion	// Constructor

		#region Indexer

		/// <summary>
		/// Returns the <see cref="UltraPreviewPageInfo"/> at the specified index.
		/// </summary>
		public UltraPreviewPageInfo this[ int index ] 
		{
			get 
			{
				return this.GetItem( index ) as UltraPreviewPageInfo;
			}
		}

		#endregion // Indexer

		#region Internal Properties

        internal bool AllPagesHaveSameSize
        {
            get{ return this.allPagesHaveSameSize;}
        }

        internal bool AllPagesHaveSameMargins
        {
            get{ return this.allPagesHaveSameMargins;}
        }

		#endregion // Internal Properties

		#region Internal Methods

        internal UltraPreviewPageInfo Add( int pageNumber, System.Drawing.Rectangle marginBounds )
        {
            UltraPreviewPageInfo item = new UltraPreviewPageInfo( pageNumber, marginBounds );
            this.InternalAdd( item );

            return item;
        }

        internal void CheckForEqualPageSize()
        {
            // Both flags reset to true on each call, so with zero or one page they stay true. With
            // more pages each page is compared against the first.
            this.allPagesHaveSameSize       = true;
            this.allPagesHaveSameMargins    = true;

            if ( this.Count > 1 )
            {
                Size        pageSize    = this[0].PhysicalSize;
                Rectangle   margins     = this[0].MarginBounds;

                for ( int i = 1 ; i < this.Count ; i ++ )
                {
                    if ( this.allPagesHaveSameSize && pageSize != this[i].PhysicalSize )
                        this.allPagesHaveSameSize = false;

                    if ( this.allPagesHaveSameMargins && margins != this[i].MarginBounds )
                        this.allPagesHaveSameMargins = false;

                    // The scan stops early once both flags are false, because neither can change
                    // back.
                    if ( this.allPagesHaveSameSize == false && this.allPagesHaveSameMargins == false )
                        break;
                }
            }
        }

		#endregion  // Internal Methods

		#region Base Overrides

        #region CreateArray

            protected override object[] CreateArray()
            {
                return new UltraPreviewPageInfo[ this.Count ];
            }

        #endregion  // CreateArray

        #region All

            /// <summary>
            /// Returns or sets an array containing all the elements of the collection.
            /// </summary>
            public override object[] All
            {
                get{ return base.All;}
                // The collection is read-only from outside. Items come only through the internal
                // Add.
                set{ throw new NotSupportedException(); }
            }

        #endregion	// All

        #region InitialCapacity

		/// <summary>
		/// Gets the initial capacity of the collection.
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 50;
			}
		}

		#endregion	// InitialCapacity

        #region IsReadOnly

		/// <summary>
		/// Returns true if the collection is read-only.
		/// </summary>
		public override bool IsReadOnly
		{
			get
			{
				return true;
			}
		}

		#endregion // IsReadOnly

        #region OnDispose

        /// <summary>
        /// Called when the instance is being disposed.
        /// </summary>
        protected override void OnDispose()
        {
            // The items are disposed with the collection, and with them the page images they own.
            this.DisposeCollectionItems();

            base.OnDispose();
        }

        #endregion  // OnDispose

        #endregion	// Base Overrides

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return new UltraPreviewPageInfoCollectionEnumerator(this);
        }
        #endregion


        /// <summary>
		/// Enumerator for <see cref="UltraPreviewPageInfoCollection"/> object.
		/// </summary>
		public class UltraPreviewPageInfoCollectionEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
		{
			#region Private Variables

			private UltraPreviewPageInfoCollection collection;

			#endregion // Private Variables

			#region Constructor

            /// <summary>
            /// Initializes a new <see cref="UltraPreviewPageInfoCollectionEnumerator"/>
            /// </summary>
            /// <param name="collection">The collection to be enumerated</param>
            public UltraPreviewPageInfoCollectionEnumerator(UltraPreviewPageInfoCollection collection)
                : base(collection)
            {
                this.collection = collection;
            }
            #endregion // Constructor

			#region Current

			/// <summary>
			/// Returns the current <see cref="UltraPreviewPageInfo"/> in the iteration.
			/// </summary>
			public UltraPreviewPageInfo Current
			{
				get
				{
					return ((System.Collections.IEnumerator)this).Current as UltraPreviewPageInfo;
				}
			}

			#endregion	// Current
		}

    }
}
