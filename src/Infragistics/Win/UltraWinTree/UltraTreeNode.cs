/*
 * Represents one node of a tree control. The node holds its text, check state, images, child node
 * collection, override settings, bound cell values and cached layout and automation data. A node
 * is created by a public constructor, by the internal constructor that attaches it to a control,
 * or by the deserialization constructor. That constructor reads back only the named entries that
 * GetObjectData wrote. InternalSetOwningControl and InitControl then connect the node to its tree
 * and pass the control down to child nodes, the override and the cell collections. Changes raised
 * by sub-objects return through OnSubObjectPropChanged. There, DoesPropIdDirtySize decides whether
 * the node or its children must be measured again, and the change is passed upward under the
 * node's own property id. UI automation stubs are created only when asked for and are dropped when
 * the node's automation id no longer matches.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Drawing.Design;
using System.Runtime.Serialization;
using System.Security.Permissions;
using Infragistics.Win;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UIAutomation;
using Infragistics.Win.UIAutomation.Stubs;
using Infragistics.Win.Notifications;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using SerializationUtils = Infragistics.Shared.Serialization.Utils;
namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// This is one node in the tree. Each node has a collection of child nodes
	/// (accessible thru its Nodes property) as well as a reference to its parent
	/// node (can by a TreeNode or the TreeControl). 
	/// </summary>
	[ Serializable() ]
	[ TypeConverter( typeof( UltraTreeNode.UltraTreeNodeTypeConverter ) ) ]
	[ DesignerSerializer( "Infragistics.Win.Design.SubObjectCodeDomSerializer`1[Infragistics.Win.UltraWinTree.UltraTreeNode], Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", "System.ComponentModel.Design.Serialization.CodeDomSerializer, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a" ) ]
	public partial class UltraTreeNode : KeyedSubObjectBase, ISerializable, ICloneable, IComparable, ISelectableItem, System.Runtime.Serialization.IDeserializationCallback, INotificationBadgeProvider
	{
		#region NodeUiaProviderStub and ColumnHeaderAreaUiaProviderStub class members

		/// <summary>
		/// Cached automation provider for the node, created on first request;
		/// VerifyNodeUiaProviderStub throws it away when the node's automation id changes, and
		/// DisposeUiaProviderStub clears it outright.
		/// </summary>
		private NodeUiaProviderStub nodeUiaProviderStub;
		/// <summary>
		/// Cached automation provider for the column header area; it is only ever created while
		/// DisplaysHeaderArea is true.
		/// </summary>
		private ColumnHeaderAreaUiaProviderStub columnHeaderAreaUiaProviderStub;

		internal NodeUiaProviderStub GetUiaProviderStub()
		{
			// Convenience overload that always creates the stub if none is cached.
			return this.GetUiaProviderStub(true);
		}

		internal NodeUiaProviderStub GetUiaProviderStub(bool createIfNeeded)
		{
            // Verification runs before the null check so a stub whose automation id is stale is
            // discarded first; with createIfNeeded true a fresh stub is built in its place, with
            // false the caller gets null.
            this.VerifyNodeUiaProviderStub();

			if (this.nodeUiaProviderStub == null & createIfNeeded)
			{
				this.nodeUiaProviderStub = new NodeUiaProviderStub(this);
			}
			return this.nodeUiaProviderStub;
		}

		internal ColumnHeaderAreaUiaProviderStub GetColumnHeaderAreaUiaProviderStub()
		{
			return this.GetColumnHeaderAreaUiaProviderStub(true);
		}

		internal ColumnHeaderAreaUiaProviderStub GetColumnHeaderAreaUiaProviderStub(bool createIfNeeded)
		{
			// Returns null whenever the node shows no header area, even when createIfNeeded is
			// true, so callers must handle null in both overloads.
			if (this.DisplaysHeaderArea == false)
			{
				return null;
			}

			if (this.columnHeaderAreaUiaProviderStub == null & createIfNeeded)
			{
				this.columnHeaderAreaUiaProviderStub = new ColumnHeaderAreaUiaProviderStub(this);
			}

			return this.columnHeaderAreaUiaProviderStub;
		}

        private void VerifyNodeUiaProviderStub()
        {
            // With no cached stub there is nothing to compare, and no id is built.
            if (null == this.nodeUiaProviderStub)
                return;
            
            // Discard the cached stub when the node's automation id has changed.
            // 
            string automationId = NodeUiaProviderStub.BuildAutomationId(this);
            // String.Compare here is a case-sensitive, culture-sensitive comparison; any
            // difference discards both cached stubs, because DisposeUiaProviderStub clears the
            // header-area stub as well.
            if (0 != String.Compare(automationId, this.nodeUiaProviderStub.GetAutomationIDInternal()))
            {
                this.DisposeUiaProviderStub();
            }
        }

		internal FragmentUIAProviderStub GetHeaderUiaProviderStub(UltraTreeNodeColumn ultraTreeNodeColumn)
		{
			// Convenience overload that always asks the cell to create the header stub if needed.
			return this.GetHeaderUiaProviderStub(ultraTreeNodeColumn, true);
		}

		internal FragmentUIAProviderStub GetHeaderUiaProviderStub(UltraTreeNodeColumn ultraTreeNodeColumn, bool createIfNeeded)
		{
			// Header stubs belong to the node's cell for the given column, not to the node, so the
			// request is passed to that cell.
			UltraTreeNodeCell cell = this.Cells[ultraTreeNodeColumn];
			return cell.GetColumnHeaderUiaProviderStub(createIfNeeded);
		}

		internal ColumnHeaderAreaUIElement GetColumnHeaderAreaUIElement()
		{
			// Walks up from the node's UI element to the enclosing client-area element, then
			// searches down from there for the header area element that is tied to this node.
			Infragistics.Win.UIElement uiElement = this.UIElement;
			if (uiElement != null && this.DisplaysHeaderArea)
			{
				NodeClientAreaUIElement clientAreaUIElement = uiElement.GetAncestor(typeof(NodeClientAreaUIElement)) as NodeClientAreaUIElement;
				if (clientAreaUIElement != null)
				{
					ColumnHeaderAreaUIElement columnHeaderAreaUIElement = clientAreaUIElement.GetDescendant(typeof(ColumnHeaderAreaUIElement), this) as ColumnHeaderAreaUIElement;
					return columnHeaderAreaUIElement;
				}
			}

			// Reached when the node has no UI element, shows no header area, or has no client-area
			// ancestor.
			return null;
		}

        /// <summary>
        /// Clears both cached stubs; the next Get call builds new ones from the node's current
        /// state.
        /// </summary>
        private void DisposeUiaProviderStub()
        {
            this.nodeUiaProviderStub = null;
            this.columnHeaderAreaUiaProviderStub = null;
        }

		#endregion // NodeUiaProviderStub and ColumnHeaderAreaUiaProviderStub class members
		
		/// <summary>
		/// a string constant used to intialize Text property
		/// </summary>
		private const string defaultText = "Node";

		private const int largeArraySize = 1000;

		internal const int EXPANSION_INDICATOR_WIDTH = 9;

		internal const int CHECKBOX_PADDING = 3;

		#region Member Variables

		#region Private members

		/// <summary>
		/// Child collection, created on first access through the Nodes getter; it is written out
		/// through the custom "Nodes" entry in GetObjectData instead of by field serialization.
		/// </summary>
		[ NonSerialized() ]
		private TreeNodesCollection nodes;

		/// <summary>
		/// The owning tree; it stays null until InternalSetOwningControl runs, and the Text and
		/// Nodes getters check it.
		/// </summary>
		[ NonSerialized() ]
		private UltraTree		owningControl = null;

		// Initialize to an empty string so the user doesn't have to deal with null
		// strings.
		// 
		private string text = string.Empty;
		
		/// <summary>
		/// Per-node override settings; OnSubObjectPropChanged recognizes changes from it by
		/// comparing the source with the Override property.
		/// </summary>
		private Override		overrideObj;				

		private	Size	size;
		private CheckState		checkState	= CheckState.Unchecked;
		private IntPtr	handle = (IntPtr)0;

		/// <summary>
		/// Cached position among the siblings; the Index getter checks it against the parent
		/// collection on every read and searches again when it is stale.
		/// </summary>
		private  int index = 0;

		//supports Editing property
		private	bool	editing = false;

		//supports Enabled property
		private bool enabled = true;

		//supports Expanded property
		private bool expanded = false;

		//supports Selected property
		private bool selected = false;

		//supports Visible property
		private bool  visible = true;

		private UltraTreeNode parent = null;

		private Image image = null;
		private bool isImageFromImageList = false;

		private int imageHeight = 0;
		private int imageWidth = 0;
		private int textWidth = 0;

		private int textOffset = 0;

		private ImagesCollection	leftImages; 
		private ImagesCollection	rightImages;
		private VAlign				leftImagesAlignment = VAlign.Middle;
		private VAlign				rightImagesAlignment = VAlign.Middle;

		private Rectangle textRectangle = new Rectangle(0,0,0,0);

		private int level;

		// To be used to determine if the imagelist has changed
		//
		private int metricsVersion = 0;

		private object dataKey;

		// Not all nodes display the expansion indicators so we can store this bit
		// in the node.
		//
		private bool forceSuppresionOfExpansionIndicator = false;

		internal int cachedOverallTop = -1;

		// We cache the node's vertical position and it's version number so 
		// we know if the node's size was modified (which could affect the next nodes)
		//
		private uint verticalPositionVersion = 0;

		// We also cache the visible index for an expanded node so we don't have
		// to be constantly iterating across the sparse array.
		//
		private int visibleIndex = -1;

		/// <summary>
		/// Cached single-line form of the text; the Text setter clears it to null each time the
		/// text changes.
		/// </summary>
		private	string	singleLineText;

		private bool multilineCached = false;

		private Size	constrainedTextSize;

		private Size	unconstrainedTextSize;

		private object			editorContext = null;

		private AccessibleObject accessibilityObject = null;

		// Holds a non-null reference if the editor portion of this node has accessibility object.
		//
		[ NonSerialized( ) ]
		private AccessibleObject editorAccessibilityObject = null;

		[ NonSerialized() ]
		private TreeNodeCellsCollection cellsCollection;

		/// <summary>
		/// Bound data source row into the data source that this node is bound to. For unbound 
		/// nodes this property is not used.
		/// </summary>
		internal object listObject;

		private PropertyDescriptorInfo propertyDescriptorInfo;

		internal bool isBandNode = false;

		[ NonSerialized( ) ]
		private object sparseArrayOwnerData;

		[NonSerialized]
		private int boundRootDescendantCount;

		private ColumnSetLayoutManager.LayoutPositionCalculator layoutPositionCalculator = null;

		AllowCellEdit allowCellEdit;
				
		/// <summary>
		/// Cell values held by the node itself; when present at InitControl they are checked by
		/// VerifyCachedCellValues, and they are serialized under "CellValues".
		/// </summary>
		System.Collections.Hashtable cellValues;

		System.Collections.Hashtable pendingCellValues = null;

		int verifiedDataListVersion;

		System.Collections.Hashtable changedBoundCellsHash = null;

		#endregion // Private members

		// Instead of repeatedly resolving the columnset, cache the columns collection version
		// and resolved columns collection.
		//
		private int columnsCollectionVersion = int.MinValue;

		int canBeSelectedVersion;
		CanBeSelectedType cachedCanBeSelected = CanBeSelectedType.Extended;

		private int borderStyleVersion = int.MinValue;
		private UIElementBorderStyle cachedBorderStyle;

		// Cached data and display column sets along with the versions they were resolved for.
		//
		private UltraTreeColumnSet cachedDataColumnSet = null;
		private UltraTreeColumnSet cachedDisplayColumnSet = null;
		private int dataColumnSetVersion;
		private int displayColumnSetVersion;

		private System.Collections.Generic.Dictionary<string, object> clonedCellValues = null;

        // The last NodeStyle that was resolved.
        private NodeStyle lastNodeStyleResolved = NodeStyle.Standard; 

		private string notificationBadgeText;

		private NotificationBadgeSettingsResolved notificationBadgeSettingsResolved;

		#endregion // Member Variables

		#region Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		public UltraTreeNode()
		{
		}

		/// <summary>
		/// Constructor. The key is also used as the node's text.
		/// </summary>
		/// <param name="key">The key of the node.</param>
		public UltraTreeNode( string key ) : base( key )
		{
			// A null key leaves the text as the empty string set by the field initializer, so Text
			// never starts out as null.
			if ( null != key )
				this.text = key;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="key">The key of the node.</param>
		/// <param name="text">The display text of the node.</param>
		public UltraTreeNode( string key, string text ) : base( key )
		{
			// Only the text argument sets the text here; a null text leaves it empty even when a
			// key is given.
			if ( null != text )
				this.text = text;
		}

		/// <summary>
		/// Passes null key and text, so the text falls back to the control's default text.
		/// </summary>
		internal UltraTreeNode( UltraTree owningControl, UltraTreeNode parent ) : this( owningControl, parent, null, null )
		{
		}

		internal UltraTreeNode( UltraTree owningControl, UltraTreeNode parent, string key, string text ) : base( key )
		{
			// The text is set before InternalSetOwningControl so it is already in place when the
			// node is attached to its parent and control.
			if ( null != text )
				this.text = text;
			else
				this.text = UltraTreeNode.GetDefaultText( owningControl );

			this.InternalSetOwningControl( owningControl, parent );
		}

		/// <summary>
		/// Constructor used during deserialization to initialize a new node from the serialized property values.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		protected UltraTreeNode( SerializationInfo info, StreamingContext context )
		{
			// Walks every entry instead of asking for names one by one, so missing entries keep
			// their field initializer values; each read passes the current field as the fallback
			// value.
			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					// Entries named Active are accepted and have no effect.
					case "Active":
						// Ignored.
						break;
					case "CheckedState":
						this.checkState = (CheckState)SerializationUtils.DeserializeProperty( entry, typeof( CheckState ), this.checkState );
						break;
					case "Enabled":
						this.enabled = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), this.enabled );
						break;
					case "LeftImages":
						this.leftImages = (ImagesCollection)SerializationUtils.DeserializeProperty( entry, typeof( ImagesCollection ), this.leftImages );
						break;
					case "LeftImagesAlignment":
						this.leftImagesAlignment = (VAlign)SerializationUtils.DeserializeProperty( entry, typeof( VAlign ), this.leftImagesAlignment );
						break;
					case "RightImages":
						this.rightImages = (ImagesCollection)SerializationUtils.DeserializeProperty( entry, typeof( ImagesCollection ), this.rightImages );
						break;
					case "RightImagesAlignment":
						this.rightImagesAlignment = (VAlign)SerializationUtils.DeserializeProperty( entry, typeof( VAlign ), this.rightImagesAlignment );
						break;
					case "Key":
						this.Key = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.Key );
						break;
					case "Nodes":
						this.nodes = (TreeNodesCollection)SerializationUtils.DeserializeProperty( entry, typeof( TreeNodesCollection ), this.nodes );
						break;
					case "Override":
						this.overrideObj = (Override)SerializationUtils.DeserializeProperty( entry, typeof( Override ), this.Override );
						break;
					case "Text":
						this.text = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.text );
						break;
					case "DataKey":
						// DataKey is read back as a plain object with no target type, matching
						// SerializeObjectProperty in GetObjectData.
						this.dataKey = SerializationUtils.DeserializeObjectProperty( entry );
						break;
					case "Expanded":
						this.expanded = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), this.expanded );
						break;
					case "ForceSuppressionOfExpansionIndicator":
						this.forceSuppresionOfExpansionIndicator = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), this.forceSuppresionOfExpansionIndicator );
						break;
					case "Visible":
						this.visible = (bool)SerializationUtils.DeserializeProperty( entry, typeof( bool ), this.visible );
						break;
					case "AllowCellEdit":
						this.allowCellEdit = (AllowCellEdit)SerializationUtils.DeserializeProperty( entry, typeof( AllowCellEdit ), this.allowCellEdit );
						break;
					case "CellValues":
						this.cellValues = (System.Collections.Hashtable)SerializationUtils.DeserializeProperty( entry, typeof( System.Collections.Hashtable ), this.cellValues );
						break;
					case "Cells":
						this.cellsCollection = (TreeNodeCellsCollection)SerializationUtils.DeserializeProperty( entry, typeof( TreeNodeCellsCollection ), this.cellsCollection );
						break;
					case "NotificationBadgeText":
						this.notificationBadgeText = (string)SerializationUtils.DeserializeProperty( entry, typeof( string ), this.notificationBadgeText );
						break;
					default:
						// Any other entry is used only if its name matches TagSerializationName;
						// all remaining names are ignored.
						if ( entry.Name == TagSerializationName )
							this.DeserializeTag( entry );
						break;
				}
			}
		}

		#endregion // Constructors

		#region InternalSetOwningControl

		/// <summary>
		/// Sets the control and parent first; the rest of the wiring runs only for a non-null
		/// control, so passing null clears the field and the parent link but leaves children and
		/// the override with their previous control.
		/// </summary>
		internal void InternalSetOwningControl( UltraTree owningControl, UltraTreeNode parentNode )
		{
			this.owningControl = owningControl;
			this.SetParent( parentNode );

			if ( null != this.owningControl )
			{
				// Every node, root or child, takes the control's root Nodes collection as its
				// PrimaryCollection.
				this.PrimaryCollection = this.owningControl.Nodes;

				// Passes the control down to the existing child collection, which in turn reaches
				// the descendants; a collection that was never created is left alone.
				if ( null != this.nodes )
					this.nodes.InternalSetOwningControl( owningControl, this );

				if ( this.HasOverride )
					this.overrideObj.InternalSetOwningControl( owningControl );
			}
		}

		#endregion // InternalSetOwningControl

		#region IComparable

		int IComparable.CompareTo( object obj )
		{
			// Orders nodes by Text with a case-sensitive comparison in the current culture; a
			// non-node argument throws on the cast, and a null argument throws when its Text is
			// read.
			return string.Compare( this.Text, ((UltraTreeNode)obj).Text, false, CultureInfo.CurrentCulture );
		}

		#endregion // IComparable

		#region Serialization

		/// <summary>
		/// Adds the node's properties that need serializing to the serialization information.
		/// </summary>
		/// <param name="info">The serialization information.</param>
		/// <param name="context">The streaming context.</param>
		[ SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter = true ) ]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// Writes only values that differ from their defaults; entry names must match the case
			// labels in the deserialization constructor, or the values are silently dropped on
			// load.
			if ( this.ShouldSerializeCheckedState( ) )
				SerializationUtils.SerializeProperty( info, "CheckedState", this.CheckedState );

			if ( this.ShouldSerializeEnabled( ) )
				SerializationUtils.SerializeProperty( info, "Enabled", this.Enabled );

			if ( this.ShouldSerializeLeftImages( ) )
				SerializationUtils.SerializeProperty( info, "LeftImages", this.LeftImages );

			if ( this.ShouldSerializeLeftImagesAlignment( ) )
				SerializationUtils.SerializeProperty( info, "LeftImagesAlignment", this.LeftImagesAlignment );

			if ( this.ShouldSerializeRightImages( ) )
				SerializationUtils.SerializeProperty( info, "RightImages", this.RightImages );

			if ( this.ShouldSerializeRightImagesAlignment( ) )
				SerializationUtils.SerializeProperty( info, "RightImagesAlignment", this.RightImagesAlignment );

			// Writes the field, not the Nodes property, so serializing a leaf node does not create
			// an empty child collection.
			if ( this.ShouldSerializeNodes( ) )
				SerializationUtils.SerializeProperty( info, "Nodes", this.nodes );

			if ( this.ShouldSerializeKey( ) )
				SerializationUtils.SerializeProperty( info, "Key", this.Key );

			if ( this.ShouldSerializeOverride( ) )
				SerializationUtils.SerializeProperty( info, "Override", this.Override );

			this.SerializeTag( info );

			if ( this.ShouldSerializeDataKey( ) )
				SerializationUtils.SerializeObjectProperty( info, "DataKey", this.DataKey );

			if ( this.ShouldSerializeText( ) )
				SerializationUtils.SerializeProperty( info, "Text", this.Text );

			// Expanded, ForceSuppressionOfExpansionIndicator and Visible are written only when
			// they differ from their field initializers (false, false, true), which restore them
			// on load.
			if ( this.Expanded )
				SerializationUtils.SerializeProperty( info, "Expanded", this.Expanded );

			if ( this.forceSuppresionOfExpansionIndicator )
				SerializationUtils.SerializeProperty( info, "ForceSuppressionOfExpansionIndicator", this.forceSuppresionOfExpansionIndicator );

			if ( ! this.Visible )
				SerializationUtils.SerializeProperty( info, "Visible", this.Visible );

			if ( this.ShouldSerializeAllowCellEdit( ) )
				SerializationUtils.SerializeProperty( info, "AllowCellEdit", this.AllowCellEdit );

			if ( this.ShouldSerializeCellValues( ) )
				SerializationUtils.SerializeProperty( info, "CellValues", this.cellValues );

			if ( this.ShouldSerializeCells( ) )
				SerializationUtils.SerializeProperty( info, "Cells", this.cellsCollection );

			if ( this.ShouldSerializeNotificationBadgeText( ) )
				SerializationUtils.SerializeProperty( info, "NotificationBadgeText", this.notificationBadgeText );
		}

		[ SecurityPermission( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter ) ]
		void ISerializable.GetObjectData( SerializationInfo info, StreamingContext context )
		{
			// The explicit interface member only forwards, so derived classes extend serialization
			// by overriding the protected virtual method.
			this.GetObjectData( info, context );
		}

		#endregion // Serialization

		#region InitControl

		internal void InitControl( UltraTree control )
		{
			// Attaches the node as a root-level node, with no parent, before checking cell values
			// and cells that may depend on the control.
			this.InternalSetOwningControl( control, null );

			if ( null != this.cellValues )
				this.VerifyCachedCellValues( );

			// Cells are set up last, after cached cell values have been checked.
			this.InitCellsCollection( );
		}

		private void InitCellsCollection( )
		{
			// Gives the cell collection its owning node and routes its change notifications into
			// OnSubObjectPropChanged.
			if ( null != this.cellsCollection )
			{
				this.cellsCollection.InitNode( this );
				this.cellsCollection.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}

			// Recurses through all descendants, so one InitControl call on a root sets up cells
			// for the whole subtree.
			if ( this.HasNodes )
			{
				foreach ( UltraTreeNode node in this.Nodes )
					node.InitCellsCollection( );
			}
		}

		#endregion // InitControl

		#region ShouldSerialize / Reset

		internal bool ShouldSerialize( )
		{
			// Short-circuits at the first part that differs from its default; the node is worth
			// persisting if any one part needs it.
			return this.ShouldSerializeKey( ) ||
				this.ShouldSerializeText( ) ||
				this.ShouldSerializeNodes( ) ||
				this.ShouldSerializeCheckedState( ) ||
				this.ShouldSerializeEnabled( ) ||
				this.ShouldSerializeSelected( ) ||
				this.ShouldSerializeTag( ) ||
				this.ShouldSerializeDataKey( ) ||
				this.ShouldSerializeLeftImages( ) ||
				this.ShouldSerializeRightImages( ) ||
				this.ShouldSerializeOverride( ) ||
				this.ShouldSerializeLeftImagesAlignment( ) ||
				this.ShouldSerializeRightImagesAlignment( ) ||
				this.ShouldSerializeVisible( ) ||
				this.ShouldSerializeAllowCellEdit( ) ||
				this.ShouldSerializeNotificationBadgeText( );
		}

		internal void Reset( )
		{
			// Resets every persisted part in turn; ResetNodes drops the child collection and
			// raises a Nodes change notification.
			this.ResetText( );
			this.ResetCheckedState( );
			this.ResetEnabled( );
			this.ResetSelected( );
			this.ResetTag( );
			this.ResetDataKey( );
			this.ResetLeftImages( );
			this.ResetLeftImagesAlignment( );
			this.ResetRightImages( );
			this.ResetRightImagesAlignment( );
			this.ResetNodes( );
			this.ResetOverride( );
			this.ResetKey( );
			this.ResetVisible( );
			this.ResetAllowCellEdit( );
			this.ResetNotificationBadgeText( );
		}

		#endregion // ShouldSerialize / Reset

		#region OnDispose

		/// <summary>
		/// Called when the node is disposed. Unhooks from and releases the sub objects.
		/// </summary>
		protected override void OnDispose( )
		{
			// Removes this node's handler from each sub-object before dropping the reference, so
			// the released objects no longer call back into this node; only the child collection
			// is also disposed.
			if ( null != this.nodes )
			{
				this.nodes.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				this.nodes.Dispose( );
				this.nodes = null;
			}

			if ( null != this.overrideObj )
				this.overrideObj.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( null != this.leftImages )
				this.leftImages.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( null != this.rightImages )
				this.rightImages.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			if ( null != this.cellsCollection )
				this.cellsCollection.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.overrideObj = null;
			this.leftImages = null;
			this.rightImages = null;
			this.cellsCollection = null;
		}

		#endregion // OnDispose

		#region Public Properties

		#region Index

		/// <summary>
		/// Returns the index of this node in the collection of its siblings.
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[ LocalizedDescription("LD_UltraTreeNode_P_Index") ]
		[ LocalizedCategory( "LC_Data" ) ]
		public int Index
		{
			get
			{
				// A node with no parent collection reports index 0.
				TreeNodesCollection pnc = this.ParentNodesCollection;

				if ( null == pnc )
					return 0;

				// Example: a cached index of 3 is returned at once while the node is still at
				// position 3; after an earlier sibling is removed, position 3 holds another node
				// or lies out of range, so IndexOf searches again and the result is cached.
				if ( this.index < 0 || this.index >= pnc.Count || this != pnc.GetNodeWithoutVerification( this.index ) )
					this.index = pnc.IndexOf( this );

				return this.index;
			}
		}

		#endregion // Index

		#region Nodes

		/// <summary>
		/// A collection of child nodes. 
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Content ) ]
		[ Browsable( false ) ]
		[LocalizedDescription("LD_UltraTreeNode_P_Nodes")]
		[LocalizedCategory("LC_Data")]
		public TreeNodesCollection Nodes
		{
			get
			{
				// Initialize nodes only once.
				//
				if ( null == this.nodes )
				{
					// Created with whatever control is current, possibly null, and hooked so child
					// changes reach OnSubObjectPropChanged.
					this.nodes = new TreeNodesCollection( this.owningControl, this );
					this.nodes.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}

				// On each access, if the parent belongs to a different control than this node,
				// this node is attached again to the parent's control, which also passes it down
				// to its children and override.
				if ( null != this.parent && this.owningControl != this.parent.Control )
					this.InternalSetOwningControl( this.parent.Control, this.parent );

				return this.nodes;
			}
		}

		private bool ShouldSerializeNodes()
		{
			// Reads the field so a node whose children were never accessed reports nothing to
			// serialize without creating a collection.
			if ( null != this.nodes )
				return this.nodes.ShouldSerialize( );

			return false;
		}

		private void ResetNodes()
		{
			// Drops the child collection; the next Nodes access creates a new, empty one.
			this.nodes = null;
			this.NotifyPropChange( PropertyIds.Nodes );
		}

		#endregion // Nodes

		#endregion // Public Properties

		#region Base overrides

		/// <summary>
		/// Notification from a sub object that one of its properties has changed.
		/// </summary>
		/// <param name="propChangeInfo">The change notification that is being propagated</param>
		protected override void OnSubObjectPropChanged( PropChangeInfo propChangeInfo )
		{
			// Changes from the child collection are handled here and return early, so they never
			// reach the override or text branches below.
			if ( propChangeInfo.Source == this.nodes && null != this.nodes )
			{
				PropChangeInfo trigger = propChangeInfo.FindTrigger( null );

				// Example: if the originating change is FontData, a size-affecting id, every
				// direct child is marked for re-measuring, because parent settings can move where
				// the children are drawn; other ids only pass the notification upward.
				if ( null != trigger && trigger.PropId is PropertyIds && DoesPropIdDirtySize( (PropertyIds)trigger.PropId ) )
				{
					// Set this so we recalculate the layout positions of the child nodes in case
					// settings in the parent nodes effect where the child nodes are rendered.
					//
					foreach ( UltraTreeNode node in this.nodes )
					{						
						node.RecalcSize = true;
					}
				}

				// Passed upward under the Nodes id, with the original change kept as the inner
				// information.
				this.NotifyPropChange( PropertyIds.Nodes, propChangeInfo );

				return;
			}

			// Notifications whose property id is not a PropertyIds value are ignored below.
			if ( propChangeInfo.PropId is PropertyIds )
			{
				PropertyIds propId = (PropertyIds)propChangeInfo.PropId;

				// Override changes are handled on their own and return early: sort settings
				// reapply sorting to existing children, size-affecting ids mark this node for
				// re-measuring, and the change is passed up as Override.
				if ( this.HasOverride && propChangeInfo.Source == this.Override )
				{
					if ( PropertyIds.SortComparer == propId || PropertyIds.Sort == propId )
					{
						if ( null != this.nodes )
							this.nodes.ApplySort( );
					}

					if ( DoesPropIdDirtySize( propId ) )
						this.RecalcSize = true;

					this.NotifyPropChange( PropertyIds.Override, propChangeInfo );

					return;
				}

				// Image and text changes change the node's own measured size, so it is marked
				// before the notification is passed up under the same id.
				switch ( propId )
				{
					case PropertyIds.LeftImages:
					case PropertyIds.RightImages:
					case PropertyIds.Text:
						this.RecalcSize = true;
						this.NotifyPropChange( propId, propChangeInfo );
						return;
				}

				Type subPropType = typeof(UltraTreeNodeCell);
				// Any change whose chain passes through a cell is passed up under the Cells id;
				// all other changes end here with no notification.
				if ( null != propChangeInfo.FindSource( subPropType ) )
				{
					this.NotifyPropChange( PropertyIds.Cells, propChangeInfo );
				}
			}
		}

		#endregion // Base overrides

		/// <summary>
		/// Lists the property ids that change a node's measured size: fonts, image spacing and
		/// size, indentation, captions, expansion indicators, multi-line and fixed-height node
		/// style settings, editor buttons and glyph padding; every other id returns false.
		/// </summary>
		static private bool DoesPropIdDirtySize( PropertyIds id )
		{
			switch ( id )
			{
				case PropertyIds.FontData:
				case PropertyIds.ImageSpacing:
				case PropertyIds.ImageSize:

				// Indentation can change if the level indentation changes.
				// 
				case PropertyIds.LevelIndent:

				case PropertyIds.IndentationSummary:
				case PropertyIds.Caption:
				case PropertyIds.CaptionVisible:
				case PropertyIds.ShowExpansionIndicator:

				// Node style changes.
				//
				case PropertyIds.MultiLine:
				case PropertyIds.MinMultiLineLines:
				case PropertyIds.MaxMultiLineLines:
				case PropertyIds.FixedNodeHeight:

				case PropertyIds.ShowEditorButtons:

				case PropertyIds.GlyphPadding:
					return true;
			}

			return false;
		}

		#region Properties

		#region ParentControl

		/// <summary>
		/// The control (UltraTreeControl). This returns null if the node is a root
		/// node, i.e. its parent is an UltraTreeControl. In all other cases it will return
		/// the UltraTreeControl. 
		/// </summary>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) ]
		[LocalizedDescription("LD_UltraTreeNode_P_Control")]
		[LocalizedCategory("LC_Data")]
		public UltraTree Control
		{
			get
			{
				// Returns the owning tree for root and child nodes alike; it is null only while no
				// control has been set.
				return this.owningControl;
			}
		}

		#endregion // ParentControl

		#region Text

		/// <summary>
		/// The display text.
		/// </summary>
		[ Editor( typeof( Infragistics.Win.Design.MultiLineTextEditor ), typeof( UITypeEditor ) ) ]
		[LocalizedDescription("LD_UltraTreeNode_P_Text")]
		[LocalizedCategory("LC_Data")]
		[ Localizable( true ) ]
		public virtual string Text
		{
			get 
			{ 
				// Bound text applies only while the node is attached to a control; a detached node
				// always returns its stored text.
				if ( null != this.owningControl )
				{
					UltraTreeColumnSet cs = this.DataColumnSetResolved;
					UltraTreeNodeColumn col = null == cs ? null : cs.SettingsResolved.NodeTextColumn;

					// When ShouldUseTextProperty is false and the resolved data column set names a
					// node text column, the displayed text comes from that column's cell value
					// instead of the stored field.
					if ( false == this.ShouldUseTextProperty && 
						null != col )
					{
						object val = this.GetCellValue(col);
						string strVal = string.Empty;
						// A null or DBNull cell value shows the column's resolved NullText instead
						// of being converted.
						if ( null == val || DBNull.Value == val )
							return col.SettingsResolved.NullText;

                        // Use the editor's DataValueToText method instead of calling ToString on the cell value.
                        // 
                        EmbeddableEditorBase editor = col.SettingsResolved.Editor;
                        // Conversion goes through the column's editor so the text matches how the
                        // editor would show the value.
                        strVal = editor.DataValueToText( val, col.EditorOwner, col );

						return strVal;
					}
				}

				return this.text; 
			}
			set
			{
				// Compares against the Text getter, not the field, so on a bound node, setting a
				// value equal to the displayed cell text does nothing.
				if ( value != this.Text )
				{
					// A null value is stored as the empty string.
					this.text = null != value ? value : string.Empty;
					this.singleLineText = null;

					this.NotifyPropChange( PropertyIds.Text );

					// Sorting can depend on Text (CompareTo orders by it), so the sibling
					// collection is sorted again: the parent's for a child node, the control's
					// root collection for an attached root; a detached root is not sorted.
					if ( null != this.parent )
						this.parent.Nodes.ApplySort( );
					else if ( null != this.owningControl )
						this.owningControl.Nodes.ApplySort( );

					// The new text changes the node's measured size, and the resulting width
					// change can change whether the horizontal scrollbar is needed.
					this.RecalcSize = true;

					// vertical display of scrollbars may change
					this.VerifyHScrollbar();
				}
			}
		}
		#endregion // Text

		#endregion // Properties
	}
}
