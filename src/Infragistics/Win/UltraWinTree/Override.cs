using System;
using System.Reflection;
using System.Globalization;
using System.Collections;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Security;
using System.Security.Permissions;

using System.Text;
using System.Windows.Forms;

using System.Drawing;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;

using Infragistics.Win;
using Infragistics.Win.Notifications;
using System.Drawing.Design;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Encapsulates an override setting and it's associated appearance(s).
	/// </summary>
	[ Serializable()
		, TypeConverter(typeof(OverrideTypeConverter))
	]	
	public class Override : SubObjectBase, ISerializable, IDeserializationCallback, INotificationBadgeSettingsOwner
	{
		#region TypeConverter

		/// <summary>
		/// Provides custom type conversion for the <see cref="Override"/> class
		/// </summary>
		public sealed class OverrideTypeConverter : ExpandableObjectConverter
		{
			/// <summary>
			/// Returns whether or not this instance can convert the specified value to the target type.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext for this instance.</param>
			/// <param name="destinationType">The destination type converstion.</param>
			/// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				// Converions to an InstanceDescriptor
				//
				if (destinationType == typeof(InstanceDescriptor))
					return true;

				return base.CanConvertTo (context, destinationType);
			}

			/// <summary>
			/// Converts the specified Value to the specified Destination Type.
			/// </summary>
			/// <param name="context">The ITypeDescriptorContext for this instance.</param>
			/// <param name="culture">An instance of CultureInfo. The CultureInfo will be null if a null reference is passed, 
			/// in which case the invariant culture is assumed.</param>
			/// <param name="value">The Value to convert</param>
			/// <param name="destinationType">The Type to Convert the Value to</param>
			/// <returns>An object that represents the converted value.</returns>
			public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
			{
				if (destinationType == null)
					throw new ArgumentNullException(SR.GetString("LE_ArgumentNullException_12"));

				// Convert to an InstanceDescriptor
				//
				if (destinationType == typeof(InstanceDescriptor) && value is Override)
				{
					Override ov = (Override)value;

					// The runtime type is used, so a derived override is recreated as that derived
					// type, provided it has a public parameterless constructor.
					ConstructorInfo ci = value.GetType().GetConstructor(new Type[] { });
					if ( ci != null )
						return new InstanceDescriptor(ci, new Object[] { }, false);
				}

				return base.ConvertTo(context, culture, value, destinationType);
			}
		}
		#endregion TypeConverter

		private AppearanceHolder[] appearanceHolders = null;
		private UltraTree treeControl = null;

		private Size imageSize = new Size(-1,-1);
		private UIElementBorderStyle borderStyleNode = UIElementBorderStyle.Default;
		private int itemHeight = -1;

		private DefaultableBoolean labelEdit = DefaultableBoolean.Default;

		private DefaultableBoolean reserveCheckBoxSpace = DefaultableBoolean.Default;
		private DefaultableBoolean reserveImageSpace = DefaultableBoolean.Default;

		private SortType sort = SortType.Default;

		private NodeStyle nodeStyle = NodeStyle.Default;

		private SelectType selectType = SelectType.Default;

		private IComparer sortComparer = null;

		private ShowExpansionIndicator showExpansionIndicator = ShowExpansionIndicator.Default;
		private DefaultableBoolean hotTracking = DefaultableBoolean.Default;

		/// <summary>
		/// Must equal the last OverrideAppearanceIndex value (LabelEdit, which is 5). It sizes the
		/// holder array and NumOfAppearances.
		/// </summary>
		private const int LastOverrideAppearanceIndex = 5;

		private NodeDoubleClickAction nodeDoubleClickAction = NodeDoubleClickAction.Default;

		private DefaultableBoolean allowDelete = DefaultableBoolean.Default;
		private AllowAutoDragExpand allowAutoDragExpand = AllowAutoDragExpand.Default;
		private TipStyleNode tipStyleNode = TipStyleNode.Default;
		private DefaultableBoolean drawImageBackground = DefaultableBoolean.Default;

		// Embeddable editors.
		// 
		private EmbeddableEditorBase editor = null;
		private System.Windows.Forms.Control editorControl = null;
		private string editorControlName = null;
		private int nodeSpacingAfter = -1, nodeSpacingBefore = -1;
		private int maxLabelWidth = -1, maxLabelHeight = -1;

		private DefaultableBoolean multiline = DefaultableBoolean.Default;

		private DefaultableBoolean useEditor = DefaultableBoolean.Default;
		private ShowEditorButtons showEditorButtons = Win.UltraWinTree.ShowEditorButtons.Default;

		private int columnSetIndex = -1;
		private UltraTreeColumnSet columnSet;
		private DefaultableBoolean showColumns = DefaultableBoolean.Default;
		
		private DefaultableBoolean allowCopy = DefaultableBoolean.Default;
		private DefaultableBoolean allowCut = DefaultableBoolean.Default;
		private DefaultableBoolean allowPaste = DefaultableBoolean.Default;			

		private CellClickAction cellClickAction = CellClickAction.Default;

		private int glyphPadding = -1;

		private System.ComponentModel.Component editorComponent = null;
		private string editorComponentName = null;

		private NotificationBadgeSettings notificationBadgeSettings;

		/// <summary>
		/// Public constructor.
		/// </summary>
		public Override () 
		{
			// Reset sets every field to its default. Some of the reset methods used here raise
			// change notices while the object is being constructed.
			this.Reset();
		}

		/// <summary>
		/// Public constructor.
		/// </summary>
		public Override ( UltraTree treeControl ) 
		{
			// The tree is stored before Reset, so any appearance holder touched during the reset
			// can already see the tree.
			this.treeControl = treeControl;
			this.Reset();
		}

		/// <summary>
		/// Returns or sets a <see cref="Infragistics.Win.UIElementBorderStyle"/> that determines how the borders of the individual Nodes will be drawn.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>BorderStyleNode</b> setting determines whether to show borders around individual nodes, and what kind of borders to use if they are shown.</p>
		/// </remarks>
		[LocalizedDescription("LD_Override_P_BorderStyleNode")]
		[LocalizedCategory("LC_Appearance")]
		public UIElementBorderStyle BorderStyleNode 
		{
			get
			{
				return this.borderStyleNode;
			}

			set
			{
				// Verify the new setting.
				//
				if ( value != this.borderStyleNode )
				{
					// The value is validated only when it changes, so assigning the current value
					// never throws.
					if ( ! System.Enum.IsDefined( typeof(UIElementBorderStyle), value ) )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_9") );
		
					this.borderStyleNode = value;
					this.NotifyPropChange( PropertyIds.BorderStyleNode );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.BorderStyleNode"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeBorderStyleNode()
		{
			return ( this.borderStyleNode != UIElementBorderStyle.Default );
		}

		/// <summary>
		/// Restores <see cref="Infragistics.Win.UltraWinTree.Override.BorderStyleNode"/> to it's default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetBorderStyleNode()
		{
			this.BorderStyleNode = UIElementBorderStyle.Default;
		}

		/// <summary>
		/// Returns or sets the height of the tree nodes.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_ItemHeight")
			, LocalizedCategory("LC_Appearance")
		]
		public int ItemHeight
		{
			get 
			{
				return this.itemHeight;
			}

			set 
			{
				if ( value != this.itemHeight ) 
				{
					this.itemHeight = value;
					this.NotifyPropChange( PropertyIds.ItemHeight );
				}
			}
		}

		/// <summary>
		/// Returns true if any setting in the Override object differs from the default value.
		/// </summary>
		public bool ShouldSerialize ()
		{
			// This is true when any single setting differs from its default. The appearance checks
			// here do not allocate holders.
			if ( this.ShouldSerializeActiveNodeAppearance () == true
				|| this.ShouldSerializeAllowAutoDragExpand () == true
				|| this.ShouldSerializeAllowDelete () == true
				|| this.ShouldSerializeAllowCopy () == true
				|| this.ShouldSerializeAllowCut () == true
				|| this.ShouldSerializeAllowPaste () == true
				|| this.ShouldSerializeBorderStyleNode () == true
				|| this.ShouldSerializeEditorControl()
				|| this.ShouldSerializeEditorComponent()
				|| this.ShouldSerializeExpandedNodeAppearance () == true
				|| this.ShouldSerializeHotTracking () == true
				|| this.ShouldSerializeHotTrackingNodeAppearance () == true
				|| this.ShouldSerializeImageSize () == true
				|| this.ShouldSerializeItemHeight () == true
				|| this.ShouldSerializeLabelEdit () == true
				|| this.ShouldSerializeNodeAppearance () == true
				|| this.ShouldSerializeNodeDoubleClickAction () == true
				|| this.ShouldSerializeNodeSpacingAfter() == true
				|| this.ShouldSerializeNodeSpacingBefore() == true
				|| this.ShouldSerializeMaxLabelWidth() == true
				|| this.ShouldSerializeMaxLabelHeight() == true
				|| this.ShouldSerializeMultiline() == true
				|| this.ShouldSerializeShowEditorButtons() == true
				|| this.ShouldSerializeUseEditor() == true
				|| this.ShouldSerializeNodeStyle () == true
				|| this.ShouldSerializeReserveCheckBoxSpace () == true
				|| this.ShouldSerializeReserveImageSpace () == true
				|| this.ShouldSerializeSelectedNodeAppearance () == true
				|| this.ShouldSerializeSelectionType () == true
				|| this.ShouldSerializeShowExpansionIndicator () == true
				|| this.ShouldSerializeSort () == true
				|| this.ShouldSerializeSortComparer () == true
				|| this.ShouldSerializeTag () == true
				|| this.ShouldSerializeTipStyleNode () == true
				|| this.ShouldSerializeNotificationBadgeSettings()
				|| this.ShouldSerializeColumnSet() == true
				|| this.ShouldSerializeShowColumns() == true 
				|| this.ShouldSerializeCellClickAction() == true  
				|| this.ShouldSerializeLabelEditAppearance() == true
				|| this.ShouldSerializeDrawImageBackground() == true
				|| this.ShouldSerializeGlyphPadding() == true
				)
				return true;

			return false;
		}

		/// <summary>
		/// Restores all Override settings to their default values.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void Reset ()
		{
			// The explicit appearance resets run before ResetAppearances and
			// ResetAppearanceHolders. All three paths do nothing while the holder array has not
			// been created.
			this.ResetItemHeight ();

			this.ResetActiveNodeAppearance();
			this.ResetExpandedNodeAppearance();
			this.ResetHotTrackingNodeAppearance();
			this.ResetNodeAppearance();
			this.ResetSelectedNodeAppearance();
			this.ResetAppearances();

			this.ResetAppearanceHolders ();
			this.ResetSelectionType ();
			this.ResetNodeStyle ();
			this.ResetBorderStyleNode ();
			this.ResetImageSize ();
			this.ResetLabelEdit ();
			this.ResetReserveCheckBoxSpace ();
			this.ResetReserveImageSpace ();
			this.ResetSortComparer ();
			this.ResetShowExpansionIndicator ();
			this.ResetHotTracking ();
			this.ResetNodeDoubleClickAction ();
			this.ResetSort ();
			this.ResetAllowAutoDragExpand ();
			this.ResetTipStyleNode ();
			this.ResetDrawImageBackground ();
			this.ResetAllowDelete ();

			this.ResetAllowCopy();
			this.ResetAllowCut();
			this.ResetAllowPaste();	

			// Embeddable editor settings.
			//
			this.ResetEditor ();
			// Resetting EditorControl sets EditorComponent to null, which also clears any editor
			// name waiting to be resolved.
			this.ResetEditorControl ();
			this.ResetEditorComponent ();
			this.ResetNodeSpacingAfter ();
			this.ResetNodeSpacingBefore ();
			this.ResetMaxLabelWidth ();
			this.ResetMaxLabelHeight ();
			this.ResetMultiline ();
			this.ResetShowEditorButtons ();
			this.ResetUseEditor ();

			// The badge settings are set to null, not cleared. The getter creates a new, empty
			// instance on the next read.
			this.ResetNotificationBadgeSettings();

			// Reset columnset and showcolumns
			this.ResetColumnSet();
			// The column set goes through its setter, which unhooks the old set and clears any
			// pending column set index.
			this.ResetShowColumns();

			this.ResetCellClickAction ();
		}

		/// <summary>
		/// Overridden. Called when the object is disposed.
		/// </summary>
		protected override void OnDispose()
		{
			// If we own the appearances then dispose and reset them here
			//
			if ( this.appearanceHolders != null )
			{
				for ( int i=0; i<appearanceHolders.Length; i++ )
				{
					if ( appearanceHolders[i] != null )
					{
						appearanceHolders[i].SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
						this.appearanceHolders[i].Reset();
						this.appearanceHolders[i] = null;
					}
				}
			}

			if (null != this.columnSet)
			{
				// The column set is only unhooked, not disposed, because it may belong to the
				// tree's collection of column sets.
				this.columnSet.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.columnSet = null;
			}
			if ( this.notificationBadgeSettings != null )
			{
				// The badge settings are disposed and unhooked, then released.
				this.notificationBadgeSettings.Dispose();
				this.notificationBadgeSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				this.notificationBadgeSettings = null;
			}

			base.OnDispose();
		}

		/// <summary>
		/// Returns a string describing the owner of this delegate.
		/// </summary>
		/// <returns>A string describing the object delegated</returns>
		public override string ToString()
		{
			return string.Empty;
		}

		/// <summary>
		/// Each value is a slot in the holder array, the number written for that holder when
		/// serializing, and an index into AppearancePropIds. Reordering the values changes all
		/// three.
		/// </summary>
		internal enum OverrideAppearanceIndex : int 
		{ 
			ActiveNode, 	
			ExpandedNode, 	
			HotTrackingNode,
			Node, 	
			SelectedNode,
			LabelEdit 
		};	
	
		/// <summary>
		/// Returns true if any of the Appearance settings in this <b>Override</b> object differ from the default value.
		/// </summary>
		protected bool ShouldSerializeAppearanceHolders()
		{
			if ( this.appearanceHolders == null )
				return false;

			for ( int i=0; i < this.appearanceHolders.Length; i++)
			{
				if ( appearanceHolders[i] != null )
					if (appearanceHolders[i].ShouldSerialize () == true)
						return true;
			}

			return false;
		}

		/// <summary>
		/// Restores the appearance settings in this <b>Override</b> to default values.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearanceHolders()
		{
			if ( this.appearanceHolders == null )
				return;

			for ( int i=0; i < this.appearanceHolders.Length; i++)
			{
				if ( appearanceHolders[i] != null )
					appearanceHolders[i].Reset ();
			}
		}

		/// <summary>
		/// Restores the appearance settings in this <b>Override</b> to default values.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAppearances()
		{
			if ( appearanceHolders == null )
				return;

			for ( int i = 0; i < this.appearanceHolders.Length; i++ )
			{
				if ( appearanceHolders[i] != null )
					this.ResetAppearance( (OverrideAppearanceIndex) i );
			}
		}

		/// <summary>
		/// Returns the AppearanceHolders array.
		/// </summary>
		/// <remarks>
		/// <p class="body">The array is created on demand.</p>
		/// </remarks>
		[ Browsable( false )
			, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ) 
		]
		private AppearanceHolder[] AppearanceHolders
		{
			get
			{
				// The holder array is created on first use with one slot per
				// OverrideAppearanceIndex value. For example, LastOverrideAppearanceIndex 5 gives
				// six slots.
				if ( this.appearanceHolders == null )
					this.appearanceHolders = new AppearanceHolder[ LastOverrideAppearanceIndex + 1 ];

				return this.appearanceHolders;
			}
		}

		internal Override Clone( )
		{
			// MemberwiseClone copies every field, including references such as the editor,
			// comparer, column set and badge settings. Only the holder array is then given new,
			// cloned holders.
			Override ov = (Override)this.MemberwiseClone( );
			ov.itemHeight = this.itemHeight;
			ov.selectType = this.selectType;

			if ( null != this.appearanceHolders )
			{
				// The clone gets its own array of cloned holders, so changing an appearance on the
				// clone leaves this override's appearances unchanged. The cloned holders are not
				// subscribed to the clone's handler here.
				ov.appearanceHolders = new AppearanceHolder[this.appearanceHolders.Length];
				for (int i = 0; i < this.appearanceHolders.Length; i++)
				{
					if ( null != this.appearanceHolders[i] )
						ov.appearanceHolders[i] = this.appearanceHolders[i].Clone();
					else
						ov.appearanceHolders[i] = null;
				}
			}

			return ov;
		}
		
		// Copies all the settings from the override they are inherited from.
		//
		internal void CloneFrom( Override cloneOverride )
		{
			// Most values are copied through the property setters, so each change raises a notice
			// on this override.
			this.AllowDelete = cloneOverride.AllowDelete;
			this.BorderStyleNode = cloneOverride.BorderStyleNode;
			this.HotTracking = cloneOverride.HotTracking;
			this.ImageSize = cloneOverride.ImageSize;
			this.ItemHeight = cloneOverride.ItemHeight;
			this.LabelEdit = cloneOverride.LabelEdit;
			this.NodeDoubleClickAction = cloneOverride.NodeDoubleClickAction;
			this.NodeStyle = cloneOverride.NodeStyle;
			this.ReserveCheckBoxSpace = cloneOverride.ReserveCheckBoxSpace;
			this.ReserveImageSpace = cloneOverride.ReserveImageSpace;
			this.SelectionType = cloneOverride.SelectionType;
			this.ShowExpansionIndicator = cloneOverride.ShowExpansionIndicator;
			this.Sort = cloneOverride.Sort;
			this.Tag = cloneOverride.Tag;
			this.AllowAutoDragExpand = cloneOverride.AllowAutoDragExpand;
			this.DrawImageBackground = cloneOverride.DrawImageBackground;
			
			this.TipStyleNode = cloneOverride.TipStyleNode;
			// The editor fields are copied directly. This avoids the setter's type check and
			// notice, and it also carries over a name that has not been resolved yet.
			this.editor = cloneOverride.editor;
			this.editorControl = cloneOverride.editorControl;
			this.editorControlName = cloneOverride.editorControlName;

			this.editorComponent = cloneOverride.editorComponent;
			this.editorComponentName = cloneOverride.editorComponentName;

			this.nodeSpacingAfter = cloneOverride.nodeSpacingAfter;
			this.nodeSpacingBefore = cloneOverride.nodeSpacingBefore;

			this.glyphPadding = cloneOverride.glyphPadding;

			this.maxLabelWidth= cloneOverride.maxLabelWidth;
			this.maxLabelHeight = cloneOverride.maxLabelHeight;
			this.multiline = cloneOverride.multiline;
			this.showEditorButtons = cloneOverride.showEditorButtons;
			this.useEditor = cloneOverride.useEditor;

			this.allowCopy = cloneOverride.allowCopy;
			this.allowCut = cloneOverride.allowCut;
			this.allowPaste = cloneOverride.allowPaste;	

			// The badge settings are cloned, not shared, and only when the source has them. If the
			// source has none, this override keeps its own settings.
			if (cloneOverride.HasNotificationBadgeSettings)
				this.notificationBadgeSettings = cloneOverride.notificationBadgeSettings.Clone() as NotificationBadgeSettings;

			// Now clone the appearances from cloneOverride to this.
			// 
			if ( null == cloneOverride.appearanceHolders )
				return;

			// Allocate the appearance holder array.
			this.appearanceHolders = new AppearanceHolder[cloneOverride.appearanceHolders.Length];
			for (int i = 0; i < cloneOverride.appearanceHolders.Length; i++)
			{
				if ( null != cloneOverride.appearanceHolders[i] )
					this.appearanceHolders[i] = cloneOverride.appearanceHolders[i].Clone();
				else
					this.appearanceHolders[i] = null;
			}
		}

		/// <summary>
		/// Returns true if the specified appearance holder has an appearance object allocated for it.
		/// </summary>
		/// <param name="index">An AppearanceIndex value that identifies the appearance to check for</param>
		internal bool HasAppearance( OverrideAppearanceIndex index )
		{
			// Returns false without allocating when the array or the slot is empty.
			if ( appearanceHolders != null && appearanceHolders[ (int) index ] != null )
				return appearanceHolders[ (int) index ].HasAppearance;

			return false;
		}

	
		/// <summary>
		/// Returns true if settings in the appearance object that the specified appearance holder
		/// holds differ from the default value.
		/// </summary>
		/// <param name="index">An AppearanceIndex value that identifies the appearance to check for</param>
		internal bool ShouldSerializeAppearance( OverrideAppearanceIndex index )
		{
			// The check goes through HasAppearance first, so asking whether to serialize never
			// allocates an appearance.
			if ( this.HasAppearance( index ) )
				return this.GetAppearance(index).ShouldSerialize();

			return false;
		}

		/// <summary>
		/// Restores settings in the appearance object that the specified appearance holder
		/// holds to default values.
		/// </summary>
		/// <param name="index">An AppearanceIndex value that identifies the appearance to check for</param>
		internal void ResetAppearance( OverrideAppearanceIndex index )
		{
			// Resetting clears the holder's settings but keeps the holder and its subscription.
			// The notice is raised only when a holder exists.
			if ( appearanceHolders != null && appearanceHolders[ (int) index ] != null )
			{
				appearanceHolders[(int) index].Reset ();
				this.NotifyPropChange( PropertyIds.Appearance );
			}
		}

		/// <summary>
		/// Returns the appearance object the specified appearance holder holds,
		/// allocating one if it doesn't already exist.
		/// </summary>
		/// <param name="index">An AppearanceIndex value that identifies the appearance to return</param>
		internal AppearanceBase GetAppearance( OverrideAppearanceIndex index ) 
		{
			// Reading an appearance property always creates its holder and appearance. Use the
			// matching Has… property to test for one without allocating it.
			if ( AppearanceHolders[ (int) index ] == null ) 
			{
				AppearanceHolders[ (int) index ] = new AppearanceHolder();
				// Hook up the PropChange to our handler
				this.appearanceHolders[ (int) index ].SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
			}

			// get from the treeControl collection if there is one
			if ( treeControl != null )
				AppearanceHolders[ (int) index ].Collection = treeControl.Appearances; 

			return AppearanceHolders[ (int) index ].Appearance;
		}

		private void SetAppearance( OverrideAppearanceIndex index, AppearanceBase appearance) 
		{	
			// The holder is updated only when it is missing, holds no appearance, or holds a
			// different one. Setting the same appearance again does not raise a notice.
			if (AppearanceHolders[(int)index] == null || !AppearanceHolders[(int)index].HasAppearance ||
				appearance != AppearanceHolders[(int)index].Appearance)
			{

				if (AppearanceHolders[(int)index] == null)
				{
					AppearanceHolders[(int) index] = new AppearanceHolder();
					// Hook up the PropChange to our handler
					this.appearanceHolders[(int) index].SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

				}				
			
				// get from the treeControl collection if there is one
				if (treeControl != null)
					AppearanceHolders[(int) index].Collection = treeControl.Appearances; 

				AppearanceHolders[(int)index].Appearance = appearance;
			
				// The notice uses the property id for this slot, taken from AppearancePropIds by
				// the same index. Adding a slot therefore needs a matching entry there.
				this.NotifyPropChange(AppearancePropIds[(int)index], null);
			}			
		}
		
		/// <summary>
		/// Returns or sets an Appearance object that will be used to format the a node when it is the active node.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ActiveNodeAppearance</b> is used to format a <see cref="UltraTreeNode"/> when it is the active node.</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_ActiveNodeAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase ActiveNodeAppearance
		{
			get 
			{
				return this.GetAppearance(OverrideAppearanceIndex.ActiveNode);
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance(OverrideAppearanceIndex.ActiveNode, value);
			}
		}

		/// <summary>
		/// Returns true if an active node appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasActiveNodeAppearance</b> property returns true if an <see cref="ActiveNodeAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_Override_P_HasActiveNodeAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasActiveNodeAppearance
		{
			get { return this.HasAppearance(OverrideAppearanceIndex.ActiveNode); }		
		}

		/// <summary>
		/// Returns true if an active node appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeActiveNodeAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.ActiveNode );
		}

		/// <summary>
		/// Restores the active node appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetActiveNodeAppearance</b> method restores the active node appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		/// <seealso cref="ActiveNodeAppearance"/>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetActiveNodeAppearance()
		{
			this.ResetAppearance( OverrideAppearanceIndex.ActiveNode );
		}
		
		
		/// <summary>
		/// Returns or sets an Appearance object that will be used to format a node when it is expanded.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ExpandedNodeAppearance</b> is used to format a <see cref="UltraTreeNode"/> when it is in an expanded state.</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_ExpandedNodeAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase ExpandedNodeAppearance
		{
			get 
			{
				return this.GetAppearance(OverrideAppearanceIndex.ExpandedNode);
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance(OverrideAppearanceIndex.ExpandedNode, value);
			}
		}

		/// <summary>
		/// Returns true if an expanded node appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasExpandedNodeAppearance</b> property returns true if an <see cref="ExpandedNodeAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_Override_P_HasExpandedNodeAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasExpandedNodeAppearance
		{
			get { return this.HasAppearance(OverrideAppearanceIndex.ExpandedNode); }		
		}

		/// <summary>
		/// Returns true if an expanded node appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeExpandedNodeAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.ExpandedNode );
		}

		/// <summary>
		/// Restores the expanded node appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetExpandedNodeAppearance</b> method restores the expanded node appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetExpandedNodeAppearance()
		{
			this.ResetAppearance(OverrideAppearanceIndex.ExpandedNode);
		}
	
		/// <summary>
		/// Returns or sets an Appearance object that will be used to format a node when the mouse is over the node.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HotTrackingNodeAppearance</b> is used to format a <see cref="UltraTreeNode"/> when the mouse is over the node.</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_HotTrackingNodeAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase HotTrackingNodeAppearance
		{
			get 
			{
				return this.GetAppearance(OverrideAppearanceIndex.HotTrackingNode);
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance(OverrideAppearanceIndex.HotTrackingNode, value);
			}
		}

		/// <summary>
		/// Returns true if a hot tracking node appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasHotTrackingNodeAppearance</b> property returns true if an <see cref="HotTrackingNodeAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden)
		,	LocalizedDescription("LD_Override_P_HasHotTrackingNodeAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasHotTrackingNodeAppearance
		{
			get { return this.HasAppearance(OverrideAppearanceIndex.HotTrackingNode); }		
		}

		/// <summary>
		/// Returns true if an hot tracking node appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeHotTrackingNodeAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.HotTrackingNode );
		}

		/// <summary>
		/// Restores the hot tracking node appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetHotTrackingNodeAppearance</b> method restores the hot tracking node appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetHotTrackingNodeAppearance()
		{
			this.ResetAppearance(OverrideAppearanceIndex.HotTrackingNode);
		}
		
		/// <summary>
		/// Returns or sets an Appearance object that will be used to format the <see cref="UltraTreeNode"/> when it is selcted.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>SelectedNodeAppearance</b> is used to format a <see cref="UltraTreeNode"/> when it is in a selected state.</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_SelectedNodeAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase SelectedNodeAppearance
		{
			get 
			{
				return this.GetAppearance(OverrideAppearanceIndex.SelectedNode);
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance(OverrideAppearanceIndex.SelectedNode, value);
			}
		}

		/// <summary>
		/// Returns true if a selected node appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasSelectedNodeAppearance</b> property returns true if an <see cref="SelectedNodeAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_Override_P_HasSelectedNodeAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasSelectedNodeAppearance
		{
			get { return this.HasAppearance(OverrideAppearanceIndex.SelectedNode); }		
		}

		/// <summary>
		/// Returns true if an selected node appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeSelectedNodeAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.SelectedNode );
		}

		/// <summary>
		/// Restores the selected node appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetSelectedNodeAppearance</b> method restores the selected node appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSelectedNodeAppearance()
		{
			this.ResetAppearance(OverrideAppearanceIndex.SelectedNode);
		}

			
		/// <summary>
		/// Returns or sets an Appearance object that will be used to format the <see cref="UltraTreeNode"/> object when it is displayed.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>NodeAppearance</b> is used to format a <see cref="UltraTreeNode"/> when it is displayed.</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_NodeAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase NodeAppearance
		{
			get 
			{
				return this.GetAppearance(OverrideAppearanceIndex.Node);
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance(OverrideAppearanceIndex.Node, value);
			}
		}

		/// <summary>
		/// Returns true if a node appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasNodeAppearance</b> property returns true if an <see cref="NodeAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_Override_P_HasNodeAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasNodeAppearance
		{
			get { return this.HasAppearance(OverrideAppearanceIndex.Node); }		
		}

		/// <summary>
		/// Returns true if an node appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeNodeAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.Node );
		}

		/// <summary>
		/// Restores the node appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetNodeAppearance</b> method restores the node appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetNodeAppearance()
		{
			this.ResetAppearance(OverrideAppearanceIndex.Node);
		}

		/// <summary>
		/// Returns or sets an Appearance object that will be used to format the <see cref="UltraTreeNode"/> label when it is being edited.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>LabelEditAppearance</b> is used to format a label portion of the <see cref="UltraTreeNode"/> when it it being edited .</p>
		/// </remarks>
		[ 
			DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		,	LocalizedDescription("LD_Override_P_LabelEditAppearance")
		,	LocalizedCategory("LC_Appearance")
		]
		public AppearanceBase LabelEditAppearance
		{
			get 
			{
				return this.GetAppearance( OverrideAppearanceIndex.LabelEdit );
			}

			set 
			{
				// Call generic SetAppearance method
				//
				this.SetAppearance( OverrideAppearanceIndex.LabelEdit, value );
			}
		}

		/// <summary>
		/// Returns true if a label edit appearance object is allocated for this <b>Override</b> instance.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>HasLabelEditAppearance</b> property returns true if an <see cref="LabelEditAppearance"/> object has been instantiated
		/// for this <b>Override</b> instance.</p>
		/// </remarks>
		[ 
			Browsable( false )
		,	DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_Override_P_HasLabelEditAppearance")
		,	LocalizedCategory("LC_Data")
		]
		public bool HasLabelEditAppearance
		{
			get { return this.HasAppearance( OverrideAppearanceIndex.LabelEdit ); }		
		}

		/// <summary>
		/// Returns true if a label edit appearance object has been allocated and its settings differ from the default value.
		/// </summary>
		public bool ShouldSerializeLabelEditAppearance()
		{
			return this.ShouldSerializeAppearance( OverrideAppearanceIndex.LabelEdit );
		}

		/// <summary>
		/// Restores the label edit appearance settings to their default values.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>ResetLabelEditAppearance</b> method restores the label edit appearance settings to their default values.</p>
		/// <p class="note"><b>Note:</b> Restoring a setting to its default value does not delete the appearance object used to store the setting.</p>
		/// </remarks>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetLabelEditAppearance()
		{
			this.ResetAppearance( OverrideAppearanceIndex.LabelEdit );
		}

			
		/// <summary>
		/// Returns true if the <see cref="ItemHeight"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeItemHeight ()
		{
			// -1 marks an unset height. Any other value, including 0, is serialized.
			return this.itemHeight != -1;
		}

		/// <summary>
		/// Restores the <see cref="ItemHeight"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetItemHeight() 
		{
			this.ItemHeight = -1;
		}

		/// <summary>
		/// Determines how the nodes will be selected.
		/// </summary>
		/// <remarks>
		/// <p class="body">The <b>SelectionType</b> property determines how 
		/// nodes will be selected. It is of type <see cref="Infragistics.Win.UltraWinTree.SelectType"/> .
		/// </p>
		/// </remarks>
		[ LocalizedDescription("LD_Override_P_SelectionType")
		,	LocalizedCategory("LC_Behavior")
		]
		public SelectType SelectionType
		{
			get 
			{
				return this.selectType;
			}

			set 
			{
				// Verify the new setting.
				//
				if ( value != this.selectType )
				{
					// An undefined SelectType value is rejected, but only when the value differs
					// from the current one.
					if ( ! System.Enum.IsDefined( typeof(SelectType), value ) )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_10") );
		
					this.selectType = value;
					this.NotifyPropChange( PropertyIds.SelectType );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="SelectionType"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeSelectionType()
		{
			return ( this.selectType != SelectType.Default );
		}

		/// <summary>
		/// Restores the <see cref="SelectionType"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSelectionType ()
		{
			// This writes the field directly, so resetting raises no change notice. The same holds
			// for the other Reset methods that assign a field.
			this.selectType = SelectType.Default;
		}


		/// <summary>
		/// Returns a fully configured SerializationInfo (can be passed to a call to GetObjectData).
		/// </summary>
		/// <param name="info">The SerializationInfo to fill with data.</param>
		/// <param name="context">The destination context of the serialization.</param>
		[ SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter=true) ]
		void ISerializable.GetObjectData (SerializationInfo info, StreamingContext context)
		{
			if ( this.ShouldSerializeBorderStyleNode() )
				Utils.SerializeProperty( info, "BorderStyleNode", this.BorderStyleNode );

			if ( this.ShouldSerializeImageSize() )
				Utils.SerializeProperty( info, "ImageSize", this.ImageSize );

			if ( this.ShouldSerializeItemHeight() )
				Utils.SerializeProperty( info, "ItemHeight", this.itemHeight );

			if ( this.ShouldSerializeLabelEdit() )
				Utils.SerializeProperty( info, "LabelEdit", this.LabelEdit );

			if ( this.ShouldSerializeNodeStyle() )
				Utils.SerializeProperty( info, "NodeStyle", this.NodeStyle );

			if ( this.ShouldSerializeReserveCheckBoxSpace() )
				Utils.SerializeProperty( info, "ReserveCheckBoxSpace", this.ReserveCheckBoxSpace );

			if ( this.ShouldSerializeReserveImageSpace() )
				Utils.SerializeProperty( info, "ReserveImageSpace", this.ReserveImageSpace );

			if ( this.ShouldSerializeSelectionType() )
				Utils.SerializeProperty( info, "SelectionType", this.SelectionType );

			if ( this.ShouldSerializeSort() )
				Utils.SerializeProperty( info, "Sort", this.Sort );

			// The tag writes itself through the base class helper, using the same
			// TagSerializationName key that the constructor matches on.
			this.SerializeTag( info );
		
			if ( this.ShouldSerializeHotTracking() )
				Utils.SerializeProperty( info, "HotTracking", this.HotTracking );

			if ( this.ShouldSerializeAllowDelete() )
				Utils.SerializeProperty( info, "AllowDelete", this.AllowDelete );

			if ( this.ShouldSerializeAllowCopy() )
				Utils.SerializeProperty( info, "AllowCopy", this.allowCopy );

			if ( this.ShouldSerializeAllowCut() )
				Utils.SerializeProperty( info, "AllowCut", this.allowCut );

			if ( this.ShouldSerializeAllowPaste() )
				Utils.SerializeProperty( info, "AllowPaste", this.allowPaste );

			// serialize the appearances if one of them differ from the
			// default settings
			if ( this.appearanceHolders != null )
			{
				for ( int i = 0; i < this.appearanceHolders.Length; i++ )
				{
					// checks the spot in the array for null and 
					// for default settings
					if ( this.appearanceHolders[i] != null && this.appearanceHolders[i].ShouldSerialize() )
					{
						// The slot number becomes the entry name. The deserializing constructor
						// reads it back with Int32.Parse, so these names must stay plain integers
						// that no other property name can take.
						string indexString = i.ToString();

						// Note that the AppearanceHolder itself serializes the appearance object
						// referenced, the Appearance property doesn't need to be serialized
						// directly.
					
						Utils.SerializeProperty( info, indexString, this.appearanceHolders[i] );
					}
				}
			}

			if ( this.ShouldSerializeAllowAutoDragExpand() )
				Utils.SerializeProperty( info, "AllowAutoDragExpand", this.AllowAutoDragExpand );

			if ( this.ShouldSerializeDrawImageBackground () )
				Utils.SerializeProperty( info, "DrawImageBackground", this.DrawImageBackground );

			if ( this.ShouldSerializeNodeDoubleClickAction() )
				Utils.SerializeProperty( info, "NodeDoubleClickAction", this.NodeDoubleClickAction );

			if ( this.ShouldSerializeShowExpansionIndicator() )
				Utils.SerializeProperty( info, "ShowExpansionIndicator", this.ShowExpansionIndicator );

			if ( this.ShouldSerializeTipStyleNode() )
				Utils.SerializeProperty( info, "TipStyleNode", this.TipStyleNode );

			// The obsolete EditorControl path writes under the same "EditorControlName" key as the
			// unresolved name. When no control has been resolved yet, a pending name that is still
			// non-empty is written out again, so a later load can try to resolve it.
			if ( this.ShouldSerializeEditorControl() )
				Utils.SerializeProperty( info, "EditorControlName", this.EditorControl.Name );
			else if ( null != this.editorControlName && this.editorControlName.Length > 0 )
				Utils.SerializeProperty( info, "EditorControlName", this.editorControlName );

			// Reading EditorComponent here may resolve a pending name against the tree's editor
			// container. A component found by name is then written under its own Name.
			System.ComponentModel.Component tempEditorComponent = this.EditorComponent;
			INamedComponent tempEditorAsINamed = tempEditorComponent as INamedComponent;
			System.Windows.Forms.Control tempEditorAsControl = tempEditorComponent as System.Windows.Forms.Control;

			// A Control is checked before INamedComponent, so a control's Name property is used
			// even if it also implements that interface. If neither matches, the unresolved name
			// from deserialization is written instead.
			if ( tempEditorAsControl != null )
				Utils.SerializeProperty( info, "EditorComponentName", tempEditorAsControl.Name );
			else if ( tempEditorAsINamed != null )
				Utils.SerializeProperty( info, "EditorComponentName", tempEditorAsINamed.Name );
			else if ( this.editorComponentName != null )
				Utils.SerializeProperty( info, "EditorComponentName", this.editorComponentName );

			if ( this.ShouldSerializeNodeSpacingBefore() )
				Utils.SerializeProperty( info, "NodeSpacingBefore", this.nodeSpacingBefore );
		
			if ( this.ShouldSerializeNodeSpacingAfter() )
				Utils.SerializeProperty( info, "NodeSpacingAfter", this.nodeSpacingAfter );

			if ( this.ShouldSerializeGlyphPadding() )
				Utils.SerializeProperty( info, "GlyphPadding", this.glyphPadding );

			if ( this.ShouldSerializeMaxLabelWidth() )
				Utils.SerializeProperty( info, "MaxLabelWidth", this.maxLabelWidth );

			if ( this.ShouldSerializeMaxLabelHeight() )
				Utils.SerializeProperty( info, "MaxLabelHeight", this.maxLabelHeight );

			if ( this.ShouldSerializeMultiline() )
				Utils.SerializeProperty( info, "Multiline", this.multiline );

			if ( this.ShouldSerializeShowEditorButtons() )
				Utils.SerializeProperty( info, "ShowEditorButtons", this.showEditorButtons );

			if ( this.ShouldSerializeUseEditor() )
				Utils.SerializeProperty( info, "UseEditor", this.useEditor );

			if ( this.ShouldSerializeColumnSet() )
				Utils.SerializeProperty( info, "ColumnSet", this.columnSet);

			if ( this.ShouldSerializeShowColumns() )
				Utils.SerializeProperty( info, "ShowColumns", this.showColumns );

			if ( this.ShouldSerializeCellClickAction() )
				Utils.SerializeProperty( info, "CellClickAction", this.cellClickAction );

			// Serialize the settings for the NotificationBadgeSettings object.
			if (this.ShouldSerializeNotificationBadgeSettings())
				Utils.SerializeProperty(info, "NotificationBadgeSettings", this.notificationBadgeSettings);

			// The protected virtual GetObjectData runs last, so a derived class adds its own
			// entries after all base entries are written.
			this.GetObjectData( info, context );
		}

		/// <summary>
		/// Initializes a new, deserialized instance of the Override class.
		/// </summary>
		/// <param name="info">The SerializationInfo to fill with data.</param>
		/// <param name="context">The destination context of the serialization.</param>
		protected Override ( SerializationInfo info, StreamingContext context ) 
		{
			// Set defaults first
			// 
			this.Reset();

			SerializationInfoEnumerator enumerator = info.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				SerializationEntry entry;
				entry = enumerator.Current;

				// Derserialize appearance holders and put them in the desired slot.
				// Since we serialized each appearance holder's index as that holder's
				// name, we'll parse the index out of that string here and use it
				// to put the holder where we want it.
				// 
				if ( entry.ObjectType == typeof(AppearanceHolder) )
				{
					string s = entry.Name;

					// Appearance holders are stored under their slot number rather than a property
					// name, so the entry name is parsed back into an index. For example, an entry
					// named "3" goes to the Node slot.
					int index = Int32.Parse(s);

					AppearanceHolder ah = (AppearanceHolder)Utils.DeserializeProperty( entry,
						typeof(AppearanceHolder), null );

					// Null holders and indexes outside the slot array are dropped, not stored, so
					// the array keeps its fixed length of LastOverrideAppearanceIndex + 1 (six
					// slots).
					if ( ah != null && index >= 0 && index < this.AppearanceHolders.Length )
					{
						// The holder is stored without subscribing to its change event here.
						// Subscription happens in IDeserializationCallback.OnDeserialization, once
						// the whole object graph has been rebuilt.
						this.AppearanceHolders[index] = ah;
					}
				}
				else
				{
					// Match the property names with the individual properties
					// and deserialize the value of each one
					switch (entry.Name)
					{
						case "BorderStyleNode":
							// Fields are assigned directly rather than through the property
							// setters. This skips the enum validation and the change
							// notifications, which have no listener yet during construction.
							this.borderStyleNode = (UIElementBorderStyle)
								Utils.DeserializeProperty( entry, typeof(UIElementBorderStyle), this.borderStyleNode ) ;
							break;

						case "ImageSize":
							this.imageSize = (Size)Utils.DeserializeProperty( entry, typeof(Size), this.imageSize );
							break;

						case "ItemHeight":	
							this.itemHeight = (int)Utils.DeserializeProperty( entry, typeof(int), this.itemHeight );
							break;

						case "LabelEdit":	
							this.labelEdit = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.labelEdit );
							break;

						case "NodeStyle":
							this.nodeStyle = (NodeStyle)Utils.DeserializeProperty( entry, typeof(NodeStyle), this.nodeStyle );
							break;

						case "ReserveCheckBoxSpace":	
							this.reserveCheckBoxSpace = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.reserveCheckBoxSpace );
							break;

						case "ReserveImageSpace":	
							this.reserveImageSpace = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.reserveImageSpace );
							break;

						case "SelectionType":
							this.selectType = (SelectType)Utils.DeserializeProperty( entry, typeof(SelectType), this.selectType );
							break;

						case "Sort":
							this.sort = (SortType)Utils.DeserializeProperty( entry, typeof(SortType), this.sort );
							break;
						
						case TagSerializationName:
							this.DeserializeTag( entry );
							break;

						case "HotTracking":
							this.hotTracking = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.hotTracking );
							break;

						case "AllowDelete":
							this.allowDelete = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.allowDelete );
							break;

						case "AllowCopy":
							this.allowCopy = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.allowCopy );
							break;

						case "AllowCut":
							this.allowCut = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.allowCut );
							break;

						case "AllowPaste":
							this.allowPaste = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.allowPaste );
							break;

						case "AllowAutoDragExpand":
							this.allowAutoDragExpand = (AllowAutoDragExpand)
								Utils.DeserializeProperty( entry, typeof(AllowAutoDragExpand),
								this.allowAutoDragExpand );
							break;

						case "DrawImageBackground":
							this.drawImageBackground = (DefaultableBoolean)
								Utils.DeserializeProperty( entry, typeof(DefaultableBoolean),
								this.drawImageBackground );
							break;

						case "NodeDoubleClickAction":
							this.nodeDoubleClickAction = (NodeDoubleClickAction)Utils.DeserializeProperty( entry, 
								typeof(NodeDoubleClickAction), this.nodeDoubleClickAction );
							break;

						case "ShowExpansionIndicator":
							this.showExpansionIndicator = (ShowExpansionIndicator)Utils.DeserializeProperty( entry,
								typeof(ShowExpansionIndicator), this.showExpansionIndicator );
							break;

						case "TipStyleNode":
							this.tipStyleNode = (TipStyleNode)Utils.DeserializeProperty( entry, typeof(TipStyleNode), this.tipStyleNode );
							break;
						
						// Use values serialized as part of editor resolution.
						// 
						case "EditorControlName": this.editorControlName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.editorControlName ); break;
						case "EditorComponentName": this.editorComponentName = (string)Utils.DeserializeProperty( entry, typeof( string ), this.editorComponentName ); break;
						case "ShowEditorButtons": this.showEditorButtons = (ShowEditorButtons)Utils.DeserializeProperty( entry, typeof(ShowEditorButtons), this.showEditorButtons); break;
						case "UseEditor": this.useEditor = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.useEditor); break;
						case "MaxLabelWidth": this.maxLabelWidth = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxLabelWidth ); break;
						case "MaxLabelHeight": this.maxLabelHeight = (int)Utils.DeserializeProperty( entry, typeof( int ), this.maxLabelHeight ); break;
						case "Multiline": this.multiline = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.multiline ); break;
						case "NodeSpacingBefore": this.nodeSpacingBefore = (int)Utils.DeserializeProperty( entry, typeof( int ), this.nodeSpacingBefore); break;
						case "NodeSpacingAfter": this.nodeSpacingAfter = (int)Utils.DeserializeProperty( entry, typeof( int ), this.nodeSpacingAfter); break;
 
						// The column set is assigned to the field only. Its change handler and
						// control are attached later, in OnDeserialization.
						case "ColumnSet": this.columnSet = (UltraTreeColumnSet)Utils.DeserializeProperty( entry, typeof( UltraTreeColumnSet ), this.columnSet); break;

						case "ShowColumns": this.showColumns = (DefaultableBoolean)Utils.DeserializeProperty( entry, typeof(DefaultableBoolean), this.showColumns); break;
			
						case "CellClickAction": this.cellClickAction = (CellClickAction)Utils.DeserializeProperty( entry, typeof(CellClickAction), this.cellClickAction); break;

						case "GlyphPadding": this.glyphPadding = (int)Utils.DeserializeProperty( entry, typeof(int), this.glyphPadding ); break;
					
						case "NotificationBadgeSettings":
							// This entry goes through the property setter, not the field, so the
							// restored settings object is hooked to this override's change handler
							// at once.
							this.NotificationBadgeSettings = (Infragistics.Win.Notifications.NotificationBadgeSettings)
								Utils.DeserializeProperty(entry, typeof(Infragistics.Win.Notifications.NotificationBadgeSettings), this.notificationBadgeSettings);
							break;

					}
				}	
			}

			// If no editor component name was serialized, fall back to the
			// editor control name.
			if ( this.editorComponentName == null || this.editorComponentName.Length == 0 )
			{
				this.editorComponentName = this.editorControlName;
				// The control name is cleared after being moved, so the same name is never held in
				// both fields.
				this.editorControlName = null;
			}
		}

		/// <summary>
		/// Returns or sets a value that determines the look and behavior of the node.
		/// </summary>
		/// <seealso cref="Override.TipStyleNode"/>
		[ LocalizedDescription("LD_Override_P_NodeStyle")
			, LocalizedCategory("LC_Behavior")
		]
		public NodeStyle NodeStyle
		{
			get
			{
				return this.nodeStyle;
			}

			set
			{
				if ( this.nodeStyle != value )
				{
					this.nodeStyle = value;
					this.NotifyPropChange( PropertyIds.NodeStyle );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NodeStyle"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeNodeStyle()
		{
			return ( this.nodeStyle != NodeStyle.Default );
		}

		/// <summary>
		/// Restores the <see cref="NodeStyle"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetNodeStyle()
		{
			this.nodeStyle = NodeStyle.Default;
		}

		
		/// <summary>
		/// Returns or sets the size of the node images.
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of (-1,-1) means that the size is not set.</p>
		/// </remarks>
		[ LocalizedDescription("LD_Override_P_ImageSize")
		,	LocalizedCategory("LC_Appearance")
		]
		public Size ImageSize
		{
			get 
			{
				return this.imageSize;
			}

			set 
			{ 
				if ( this.imageSize != value ) 
				{
					this.imageSize = value;
					this.NotifyPropChange( PropertyIds.ImageSize );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ImageSize"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeImageSize()
		{
			// The size counts as set when either dimension differs from -1. For example, (16,-1)
			// is still serialized.
			return this.imageSize.Height != -1 || this.imageSize.Width != -1;
		}

		/// <summary>
		/// Restores the <see cref="ImageSize"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetImageSize () 
		{
			this.imageSize = new Size(-1,-1);
		}

		/// <summary>
		/// Returns or sets a value which determines whether a <see cref="UltraTreeNode"/>'s label can be edited.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_LabelEdit")
		,	LocalizedCategory("LC_Behavior")
		]
		public DefaultableBoolean LabelEdit 
		{
			get 
			{
				return this.labelEdit;
			}

			set 
			{
				if ( this.labelEdit != value ) 
				{
					this.labelEdit = value;
					this.NotifyPropChange( PropertyIds.LabelEdit );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.LabelEdit"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeLabelEdit()
		{
			return this.labelEdit != Infragistics.Win.DefaultableBoolean.Default;
		}		

		/// <summary>
		/// Restores the <see cref="Override.LabelEdit"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetLabelEdit() 
		{
			this.labelEdit = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns or sets a value that determines whether to reserve space for the CheckBox.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_ReserveCheckBoxSpace")
		,	LocalizedCategory("LC_Appearance")
		]
		public DefaultableBoolean ReserveCheckBoxSpace
		{
			get 
			{ 
				return this.reserveCheckBoxSpace; 
			}

			set 
			{ 
				if ( this.reserveCheckBoxSpace != value ) 
				{
					this.reserveCheckBoxSpace = value;
					this.NotifyPropChange( PropertyIds.ReserveCheckBoxSpace );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.ReserveCheckBoxSpace"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool  ShouldSerializeReserveCheckBoxSpace()
		{
			return this.reserveCheckBoxSpace != Infragistics.Win.DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.ReserveCheckBoxSpace"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetReserveCheckBoxSpace ()
		{
			this.reserveCheckBoxSpace = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns or sets whether the background around the node image is drawn.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_DrawImageBackground")
		,	LocalizedCategory("LC_Behavior")
		]
		public DefaultableBoolean DrawImageBackground
		{
			get 
			{ 
				return this.drawImageBackground; 
			}

			set 
			{ 
				if ( this.drawImageBackground != value ) 
				{
					this.drawImageBackground = value;
					this.NotifyPropChange( PropertyIds.DrawImageBackground );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.DrawImageBackground"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeDrawImageBackground ()
		{
			return this.drawImageBackground != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.DrawImageBackground"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetDrawImageBackground()
		{
			this.drawImageBackground = DefaultableBoolean.Default;
		}

		
		/// <summary>
		/// Returns or sets a value that controls whether to reserve space for the node image.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_ReserveImageSpace")
		,	LocalizedCategory("LC_Appearance")
		]
		public DefaultableBoolean ReserveImageSpace
		{
			get 
			{ 
				return this.reserveImageSpace; 
			}

			set 
			{ 
				if ( this.reserveImageSpace != value ) 
				{
					this.reserveImageSpace = value;
					this.NotifyPropChange( PropertyIds.ReserveImageSpace );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.ReserveImageSpace"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeReserveImageSpace()
		{
			return this.reserveImageSpace != Infragistics.Win.DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.ReserveImageSpace"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetReserveImageSpace()
		{
			this.reserveImageSpace = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Retrieves or sets a value which determines how the children of a <see cref="UltraTreeNode"/> are sorted.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_Sort")
		,	LocalizedCategory("LC_Behavior")
		]
		public SortType Sort 
		{
			get 
			{
				return this.sort;
			}

			set 
			{
				if ( this.sort != value ) 
				{
					this.sort = value;
					this.NotifyPropChange( PropertyIds.Sort );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.Sort"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeSort ()
		{
			return this.Sort != SortType.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.Sort"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSort() 
		{
			this.sort = SortType.Default;
		}

		
		/// <summary>
		/// Returns or sets the comparison method used when sorting nodes.
		/// </summary>
		/// <remarks>
		/// <p class="body">You can use the <b>SortComparer</b> property to implement your own comparison by creating a class that implements IComparer and assign the new comparison implementation to the <b>SortComparer</b> property.</p>
		/// </remarks>
		[ LocalizedDescription("LD_Override_P_SortComparer")
		,	LocalizedCategory("LC_Behavior")
		]
		public IComparer SortComparer 
		{
			get 
			{
				return this.sortComparer;
			}

			set 
			{
				if ( this.sortComparer != value ) 
				{
					this.sortComparer = value;
					this.NotifyPropChange( PropertyIds.SortComparer );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.SortComparer"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeSortComparer()
		{
			return this.sortComparer != null;
		}

		/// <summary>
		/// Restores the <see cref="Override.SortComparer"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetSortComparer()
		{
			this.sortComparer = null;
		}

		/// <summary>
		/// Only the reference is replaced. The holders and the column set are not re-bound, unlike
		/// InitControl.
		/// </summary>
		internal void InternalSetOwningControl(UltraTree owningControl)
		{
			this.treeControl = owningControl;
		}


		/// <summary>
		/// Called when a sub object property changes.
		/// </summary>
		/// <param name="propChange"></param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChange)
		{
			// check the appearanceholders array
			if ( this.appearanceHolders != null )
			{
				for ( int i = 0; i < this.appearanceHolders.Length; i++ )
				{
					if ( this.appearanceHolders[i] != null &&
						this.appearanceHolders[i].HasAppearance &&
						propChange.Source == this.appearanceHolders[i].RootAppearance )
					{
						this.NotifyPropChange(AppearancePropIds[i], propChange);
						// The method returns after the first match, so a single change is reported
						// for only one source.
						return;
					}

				}

			}

			// check to see if it is the column set
			if ( propChange.Source == this.columnSet )
			{
				this.NotifyPropChange( Infragistics.Win.UltraWinTree.PropertyIds.ColumnSet, propChange );
				return;
			}

			// A change from the badge settings is reported under their own id. Changes from any
			// other source are not passed on.
			if (this.notificationBadgeSettings != null && propChange.Source == this.notificationBadgeSettings)
			{
				// Raise the PropertyChanged event for the notification badge settings.
				this.NotifyPropChange(PropertyIds.NotificationBadgeSettings, propChange);
			}
		}

		/// <summary>
		/// The tree is set before the holders are synced, because they take their collection from
		/// it.
		/// </summary>
		internal void InitControl( UltraTree treeControl )
		{
			this.treeControl = treeControl;
			this.InitAppearanceHolders();

			// Check if the column set has an associate control (we need to have one).
			//
			if ( this.HasColumnSet && null == this.ColumnSet.Control )
				this.ColumnSet.InitControl( this.treeControl );
		}

		// Synchronizes the appearance holders' collection setting
		// after initialization
		//
		internal void InitAppearanceHolders()
		{
			// Nothing happens until both the holder array and a tree exist. Holders created
			// earlier get the collection here.
			if ( this.appearanceHolders != null && this.treeControl != null )
			{
				for ( int i = 0; i < this.appearanceHolders.Length; i++ )
				{
					if ( appearanceHolders[i] != null )
						appearanceHolders[i].Collection = treeControl.Appearances;
				}

			}
		}

		/// <summary>
		/// Returns or sets a <see cref="Win.UltraWinTree.ShowExpansionIndicator"/> property indicating whether an expansion
		/// indicator is shown for each node.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_ShowExpansionIndicator")
		,	LocalizedCategory("LC_Behavior")
		]
		public ShowExpansionIndicator ShowExpansionIndicator
		{
			get 
			{
				return this.showExpansionIndicator;
			}

			set 
			{
				if ( this.showExpansionIndicator != value ) 
				{
					this.showExpansionIndicator = value;
					this.NotifyPropChange( PropertyIds.ShowExpansionIndicator );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.ShowExpansionIndicator"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeShowExpansionIndicator()
		{
			return this.ShowExpansionIndicator != ShowExpansionIndicator.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.ShowExpansionIndicator"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetShowExpansionIndicator ()
		{
			this.showExpansionIndicator = Win.UltraWinTree.ShowExpansionIndicator.Default;
		}

		/// <summary>
		/// Returns or sets a value that controls whether a tree node is hot tracked.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_HotTracking")
		,	LocalizedCategory("LC_Behavior")
		]
		public DefaultableBoolean HotTracking 
		{
			get 
			{
				return this.hotTracking;
			}

			set 
			{
				if ( this.hotTracking != value ) 
				{
					this.hotTracking = value;
					this.NotifyPropChange( PropertyIds.HotTracking );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.HotTracking"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool  ShouldSerializeHotTracking ()
		{
			return this.HotTracking != Infragistics.Win.DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.HotTracking"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void  ResetHotTracking ()
		{
			this.hotTracking = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Returns or sets a value that determines what happens when a <see cref="UltraTreeNode"/> is 
		/// double-clicked by the mouse.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_NodeDoubleClickAction")
		,	LocalizedCategory("LC_Behavior")
		]
		public NodeDoubleClickAction NodeDoubleClickAction
		{
			get
			{
				return this.nodeDoubleClickAction;
			}
			set
			{
				if ( this.nodeDoubleClickAction != value )
				{
					this.nodeDoubleClickAction =value;
					this.NotifyPropChange( PropertyIds.NodeDoubleClickAction );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.NodeDoubleClickAction"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeNodeDoubleClickAction()
		{
			return this.NodeDoubleClickAction != NodeDoubleClickAction.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.NodeDoubleClickAction"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetNodeDoubleClickAction ()
		{
			this.nodeDoubleClickAction = Win.UltraWinTree.NodeDoubleClickAction.Default;
		}

		/// <summary>
		/// Determines whether a node is allowed to be deleted using the delete key.
		///	</summary>
		[ LocalizedDescription("LD_Override_P_AllowDelete")
		,	LocalizedCategory("LC_Behavior")
		]
		public DefaultableBoolean AllowDelete
		{
			get
			{
				return this.allowDelete;
			}
			set
			{
				// Set the new setting and notify of a change.
				//
				if ( this.allowDelete != value )
				{
					this.allowDelete = value;
					this.NotifyPropChange( PropertyIds.AllowDelete );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.AllowDelete"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeAllowDelete()
		{
			return this.AllowDelete != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.AllowDelete"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowDelete()
		{
			this.allowDelete = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Determines whether nodes are expanded automatically when the mouse pointer hovers over them during a drag operation.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_AllowAutoDragExpand")
		,	LocalizedCategory("LC_Behavior")
		]
		public AllowAutoDragExpand AllowAutoDragExpand
		{
			get
			{
				return this.allowAutoDragExpand;
			}
			set
			{
				// Set the new setting and notify of a change.
				//
				if ( this.allowAutoDragExpand != value )
				{
					this.allowAutoDragExpand = value;
					this.NotifyPropChange( PropertyIds.AllowAutoDragExpand );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.AllowAutoDragExpand"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public bool ShouldSerializeAllowAutoDragExpand()
		{
			return this.AllowAutoDragExpand != AllowAutoDragExpand.Default;
		}

		/// <summary>
		/// Restores the <see cref="Override.AllowAutoDragExpand"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetAllowAutoDragExpand ()
		{
			this.allowAutoDragExpand = Win.UltraWinTree.AllowAutoDragExpand.Default;
		}

		
		/// <summary>
		/// Determines how tooltips are displayed for tree nodes.
		/// </summary>
		[ LocalizedDescription("LD_Override_P_TipStyleNode")
		,	LocalizedCategory("LC_Behavior")
		]
		public TipStyleNode TipStyleNode
		{
			get
			{
				return this.tipStyleNode;
			}
			set
			{
				if ( this.tipStyleNode != value )
				{
					// An undefined TipStyleNode value is rejected before it is stored.
					if ( ! System.Enum.IsDefined( typeof(TipStyleNode), value ) )
						throw new ArgumentException( SR.GetString("LE_ArgumentException_11") );

					this.tipStyleNode = value;
					this.NotifyPropChange( PropertyIds.TipStyleNode );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Override.TipStyleNode"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeTipStyleNode()
		{
			return ( this.TipStyleNode != TipStyleNode.Default );
		}

		/// <summary>
		/// Restores the <see cref="Override.TipStyleNode"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetTipStyleNode ()
		{
			this.tipStyleNode = Win.UltraWinTree.TipStyleNode.Default;
		}

		/// <summary>
		/// Returns the number of appearance objects that are associated with this object.
		/// </summary>
		internal int NumOfAppearances
		{
			get
			{
				// One more than the last index, because the indexes start at 0. For example, 5 + 1
				// gives 6 appearances.
				return LastOverrideAppearanceIndex + 1;
			}
		}

		/// <summary>
		/// This runs after the whole graph is deserialized. The holders and the column set only now
		/// get their change handler, because they were stored without one.
		/// </summary>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			if ( null != this.appearanceHolders )
			{
				// Assume control the lifetimes of the appearance holders when deserializing.
				// 
				foreach ( AppearanceHolder holder in this.appearanceHolders )
				{
					if ( null != holder )
						holder.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}
			}

			// Since we serialize column set, we should hook up the SubObjectPropChangeHandler
			// on it after deserializing it.
			// 
			if ( null != this.columnSet )
			{
				this.columnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				// The column set is bound to treeControl here. That field may still be null if the
				// override has not been attached to a tree yet. InitControl and the ColumnSet
				// getter bind it again later.
				this.columnSet.InitControl( this.treeControl );
			}

			// Call OnDeserialization.
			// 
			this.OnDeserialization( sender );
		}

		/// <summary>
		/// Returns or sets an instance of <see cref="EmbeddableEditorBase"/> object that 
		/// provides the editor (editing user interface element) that allows for editing and 
		/// displaying values of nodes that are assigned to this Override.
		/// </summary>
		[ Browsable( false )
			, DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		]
		public EmbeddableEditorBase Editor
		{
			get
			{
				return this.editor;
			}
			set
			{
				if ( value != this.editor )
				{
					this.editor = value;
					this.NotifyPropChange( PropertyIds.Editor );
				}
			}
		}

		/// <summary>
		/// Returns or sets the control whose type implements <see cref="IProvidesEmbeddableEditor"/> interface and provides an instance of <see cref="EmbeddableEditorBase"/> used for activating and rendering nodes that belong to this Override.
		/// </summary>
		/// <seealso cref="Editor">Editor Property</seealso>
		/// <seealso cref="EmbeddableEditorBase">EmbeddableEditorBase</seealso>
		/// <seealso cref="EditorComponent">EditorComponent</seealso>
		[Obsolete( "This property has been deprecated; use the EditorComponent property instead." )]
		[TypeConverter( typeof( EmbeddableEditorBase.EmbeddableEditorControlConverter ) ),
		Browsable(false),
		EditorBrowsable( EditorBrowsableState.Never ),
		DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		,	LocalizedDescription("LD_OverrideTypeConverter_P_EditorControl")
		,	LocalizedCategory("LC_Behavior")
		]
		public Control EditorControl
		{
			get
			{
				// The obsolete control property is a view of EditorComponent. It returns null when
				// the component is not a Control, and setting it sets EditorComponent.
				return this.EditorComponent as System.Windows.Forms.Control;
			}
			set
			{
				this.EditorComponent = value;
			}
		}

		/// <summary>
		/// Returns true if Override's EditorControl property has been set to a non-null value.
		/// </summary>
		public bool ShouldSerializeEditorControl()
		{
			return null != this.EditorControl;
		}

		/// <summary>
		/// Resets Override's Editor property.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetEditor()
		{
			this.Editor = null;
		}

		/// <summary>
		/// Resets Override's EditorControl property.
		/// </summary>
		[ EditorBrowsable(EditorBrowsableState.Advanced) ]
		public void ResetEditorControl()
		{
			this.EditorControl = null;
		}

		/// <summary>
		/// Returns the editor assigned through the <b>Editor</b> property, or else the editor provided by the <b>EditorComponent</b> if it implements IProvidesEmbeddableEditor.
		/// </summary>
		internal EmbeddableEditorBase EditorResolved
		{
			get
			{
				// An editor assigned directly always wins over one supplied by EditorComponent.
				if ( null != this.editor )
					return this.editor;

				// Reading EditorComponent can trigger the lazy lookup by name described on that
				// property.
				IProvidesEmbeddableEditor tempEditorComponent = this.EditorComponent as IProvidesEmbeddableEditor;
				if ( tempEditorComponent != null )
					return tempEditorComponent.Editor;

				return null;
			}
		}

		#region NodeSpacingBefore

		/// <summary>
		/// <p class="body">Returns or sets a value specifying the number of pixels to add
		/// above a node in pixels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of -1 adds a default amount of spacing. </p>
		/// </remarks>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_NodeSpacingBefore" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public int NodeSpacingBefore
		{
			get
			{
				return this.nodeSpacingBefore;
			}

			set
			{
				if ( value != this.nodeSpacingBefore )
				{
					// -1 is the default marker, and 0 or more is a pixel count. Values below -1
					// are rejected.
					if ( value < -1 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V3_Exception_34"), value, SR.GetString("LE_V3_Exception_35") );

					this.nodeSpacingBefore = value;

					this.NotifyPropChange( PropertyIds.NodeSpacingBefore );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NodeSpacingBefore"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeNodeSpacingBefore()
		{
			// Only values of 0 or more are serialized, so the -1 default is never written.
			return this.NodeSpacingBefore >= 0;
		}

		/// <summary>
		/// Restores the <see cref="NodeSpacingBefore"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNodeSpacingBefore()
		{
			this.NodeSpacingBefore = -1;
		}

		#endregion // NodeSpacingBefore

		#region NodeSpacingAfter

		/// <summary>
		/// <p class="body">Returns or sets a value specifying the number of pixels to add
		/// after a node in pixels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of -1 adds a default amount of spacing. </p>
		/// </remarks>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_NodeSpacingAfter" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public int NodeSpacingAfter
		{
			get
			{
				return this.nodeSpacingAfter;
			}

			set
			{
				if ( value != nodeSpacingAfter )
				{
					// Same range rule: -1 is the default, 0 or more is a pixel count, and values
					// below -1 throw.
					if ( value < -1 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V3_Exception_36"), value, SR.GetString("LE_V3_Exception_35") );

					this.nodeSpacingAfter = value;

					this.NotifyPropChange( PropertyIds.NodeSpacingAfter );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="NodeSpacingAfter"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeNodeSpacingAfter()
		{
			return this.NodeSpacingAfter >= 0;
		}

		/// <summary>
		/// Restores the <see cref="NodeSpacingAfter"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetNodeSpacingAfter()
		{
			this.NodeSpacingAfter = -1;
		}

		#endregion // NodeSpacingAfter

		#region MaxLabelHeight

		/// <summary>
		/// <p class="body">Returns or sets a value specifying the maximum height of the label area of the node
		/// in pixels. </p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of -1 means that no maximum is set. </p>
		/// </remarks>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_MaxLabelHeight" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public int MaxLabelHeight
		{
			get
			{
				return this.maxLabelHeight;
			}

			set
			{
				if ( value != this.maxLabelHeight )
				{
					// -1 means there is no maximum. Values below -1 are rejected.
					if ( value < -1 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V3_Exception_37"), value, SR.GetString("LE_V3_Exception_35") );

					this.maxLabelHeight = value;

					this.NotifyPropChange( PropertyIds.MaxLabelHeight );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="MaxLabelHeight"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeMaxLabelHeight()
		{
			return this.MaxLabelHeight >= 0;
		}

		/// <summary>
		/// Restores the <see cref="MaxLabelHeight"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxLabelHeight()
		{
			this.MaxLabelHeight = -1;
		}

		#endregion // MaxLabelHeight

		#region MaxLabelWidth

		/// <summary>
		/// <p class="body">Returns or sets a value specifying the maximum width of the label area of the node
		/// in pixels.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">The default value of -1 means that no maximum is set. </p>
		/// </remarks>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_MaxLabelWidth" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public int MaxLabelWidth
		{
			get
			{
				return this.maxLabelWidth;
			}

			set
			{
				if ( value != this.maxLabelWidth )
				{
					// -1 means there is no maximum. Values below -1 are rejected.
					if ( value < -1 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V3_Exception_38"), value, SR.GetString("LE_V3_Exception_35") );

					this.maxLabelWidth = value;

					this.NotifyPropChange( PropertyIds.MaxLabelWidth );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="MaxLabelWidth"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeMaxLabelWidth()
		{
			return this.MaxLabelWidth >= 0;
		}

		/// <summary>
		/// Restores the <see cref="MaxLabelWidth"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMaxLabelWidth()
		{
			this.MaxLabelWidth = -1;
		}

		#endregion // MaxLabelWidth

		#region Multiline

		/// <summary>
		/// <p class="body">Determines whether the label area of a node should be
		/// allowed to be multi-line or if it should be single-line.</p>
		/// </summary>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_Multiline" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public DefaultableBoolean Multiline
		{
			get
			{
				return this.multiline;
			}

			set
			{
				if ( value != this.multiline )
				{
					// Only defined DefaultableBoolean values are accepted.
					if ( ! System.Enum.IsDefined( typeof( DefaultableBoolean), value ) )
						throw new ArgumentException( SR.GetString("LE_V3_Exception_39") );

					this.multiline = value;

					this.NotifyPropChange( PropertyIds.Multiline );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="Multiline"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeMultiline()
		{
			return this.Multiline != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="Multiline"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetMultiline()
		{
			this.Multiline = DefaultableBoolean.Default;
		}

		#endregion // Multiline

		#region ShowEditorButtons

		/// <summary>
		/// Determines whether editor buttons are shown.
		/// </summary>
		[ LocalizedDescription("LD_OverrideTypeConverter_P_ShowEditorButtons")
			,LocalizedCategory("LC_Behavior")
		]
		public Infragistics.Win.UltraWinTree.ShowEditorButtons ShowEditorButtons 
		{
			get
			{
				return this.showEditorButtons;
			}

			set
			{
				if ( value != this.showEditorButtons )
				{
					if ( ! System.Enum.IsDefined( typeof( Infragistics.Win.UltraWinTree.ShowEditorButtons ), value ) )
						throw new ArgumentException( SR.GetString("LE_V3_Exception_40") );
				
					this.showEditorButtons = value;
					this.NotifyPropChange( PropertyIds.ShowEditorButtons );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ShowEditorButtons"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeShowEditorButtons()
		{
			return this.ShowEditorButtons != ShowEditorButtons.Default;
		}

		/// <summary>
		/// Restores the <see cref="ShowEditorButtons"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowEditorButtons()
		{
			this.ShowEditorButtons = Win.UltraWinTree.ShowEditorButtons.Default;
		}

		#endregion // ShowEditorButtons

		#region UseEditor

		/// <summary>
		/// Returns or sets the value indicating whether to use the editor associated 
		/// with the tree node.
		/// </summary>
		[ LocalizedDescription("LD_OverrideTypeConverter_P_UseEditor")
			,LocalizedCategory("LC_Behavior")
		]
		public Infragistics.Win.DefaultableBoolean UseEditor 
		{
			get
			{
				return this.useEditor;
			}

			set
			{
				if ( value != this.useEditor )
				{
					if ( ! System.Enum.IsDefined( typeof( Infragistics.Win.DefaultableBoolean ), value ) )
						throw new ArgumentException( SR.GetString("LE_V3_Exception_41") );
					
					this.useEditor = value;
					this.NotifyPropChange( PropertyIds.UseEditor );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="UseEditor"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeUseEditor()
		{
			return this.UseEditor != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="UseEditor"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetUseEditor()
		{
			this.UseEditor = DefaultableBoolean.Default;
		}

		#endregion // UseEditor

		#region AllowCopy

		/// <summary>
		/// Returns or sets a value indicating whether the node can be copied.
		/// </summary>
		[ LocalizedDescription("LD_OverrideTypeConverter_P_AllowCopy")
			,LocalizedCategory("LC_Behavior")
		]
		public Infragistics.Win.DefaultableBoolean AllowCopy 
		{
			get
			{
				return this.allowCopy;
			}

			set
			{
				if ( this.allowCopy != value )
				{
					this.allowCopy = value;
					this.NotifyPropChange( PropertyIds.AllowCopy );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="AllowCopy"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeAllowCopy()
		{
			return this.AllowCopy != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="AllowCopy"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCopy()
		{
			this.allowCopy = DefaultableBoolean.Default;
		}

		#endregion // AllowCopy

		#region AllowCut

		/// <summary>
		/// Returns or sets a value indicating whether the node can be cut.
		/// </summary>
		[ LocalizedDescription("LD_OverrideTypeConverter_P_AllowCut")
			,LocalizedCategory("LC_Behavior")
		]
		public Infragistics.Win.DefaultableBoolean AllowCut 
		{
			get
			{
				return this.allowCut;
			}

			set
			{
				if ( this.allowCut != value )
				{
					this.allowCut = value;
					this.NotifyPropChange( PropertyIds.AllowCut );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="AllowCut"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeAllowCut()
		{
			return this.AllowCut != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="AllowCut"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowCut()
		{
			this.allowCut = DefaultableBoolean.Default;
		}

		#endregion // AllowCut

		#region AllowPaste

		/// <summary>
		/// Returns or sets a value indicating whether the node can be pasted.
		/// </summary>
		[ LocalizedDescription("LD_OverrideTypeConverter_P_AllowPaste")
			,LocalizedCategory("LC_Behavior")
		]
		public Infragistics.Win.DefaultableBoolean AllowPaste 
		{
			get
			{
				return this.allowPaste;
			}

			set
			{
				if ( this.allowPaste != value )
				{
					this.allowPaste = value;
					this.NotifyPropChange( PropertyIds.AllowPaste );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="AllowPaste"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeAllowPaste()
		{
			return this.AllowPaste != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="AllowPaste"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetAllowPaste()
		{
			this.allowPaste = DefaultableBoolean.Default;
		}

		#endregion // AllowPaste

		/// <summary>
		/// Serializes the data to the stream. Clients should derive from this class and override this method in order to add their own data.
		/// </summary>
		/// <param name="info">The SerializationInfo to fill with data.</param>
		/// <param name="context"></param>
		[ SecurityPermission( SecurityAction.LinkDemand, SerializationFormatter=true) ]
		protected virtual void GetObjectData( SerializationInfo info, StreamingContext context )
		{
		}

		/// <summary>
		/// Deserialization callback.
		/// </summary>
		/// <param name="sender">Deserialization source object.</param>
		protected virtual void OnDeserialization( object sender )
		{
		}

		#region Control

		internal UltraTree Control
		{
			get
			{
				return this.treeControl;
			}
		}

		#endregion // Control

		#region ColumnSet

		/// <summary>
		/// Returns or sets the <see cref="UltraTreeColumnSet"/> object that would be used for the column specific settings for the nodes with this Override.
		/// </summary>
		[ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )
		, Editor( typeof(Infragistics.Win.UltraWinTree.Design.UltraTreeColumnSetTypeEditor), typeof(System.Drawing.Design.UITypeEditor) ) 
		,LocalizedDescription("LD_Override_P_ColumnSet")
		,LocalizedCategory("LC_Behavior")
		]
		public UltraTreeColumnSet ColumnSet
		{
			get
			{
				// get from the treeControl collection if there is one
				if ( this.columnSetIndex != -1 && null != this.treeControl )
				{
					ColumnSetsCollection columnSets = null != this.treeControl && this.treeControl.ColumnSettings.HasColumnSets
						? this.treeControl.ColumnSettings.ColumnSets : null;

					if ( null != columnSets )
					{
						// An index outside the collection leaves the current column set unchanged.
						// The index is still cleared below, so the lookup is not repeated.
						if ( this.columnSetIndex >= 0 && this.columnSetIndex < columnSets.Count )
							this.columnSet = columnSets[ this.columnSetIndex ];

						// After one lookup against an existing collection, the index is cleared to
						// -1. The field is the only source from then on.
						this.columnSetIndex = -1;
					}
				}

				// A column set obtained without a control, for example by deserialization, is
				// bound to this tree when it is first read.
				if ( null != this.columnSet && null == this.columnSet.Control )
					this.columnSet.InitControl( this.treeControl );

				return this.columnSet;
			}

			set
			{
				if ( this.columnSet != value )
				{
					// The handler is removed from the old column set before the replacement.
					// Otherwise changes to a column set that is no longer used would still reach
					// this override.
					if ( null != this.columnSet )
						this.columnSet.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);

					this.columnSet = value;

					if ( null != this.columnSet )
					{
						if ( null != this.treeControl )
							this.columnSet.InitControl( this.treeControl );

						this.columnSet.SubObjectPropChanged += new SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
					}

					// An explicit assignment overrides any pending index, so the getter will not
					// replace the new value with an older index.
					this.columnSetIndex = -1;
					this.NotifyPropChange( PropertyIds.ColumnSet );
				}
			}
		}

		internal bool HasColumnSet
		{
			get
			{
				// Need to get the columnSet from the collection.
				// 
				if ( this.columnSetIndex >= 0 )
				{
					if ( null != this.ColumnSet )
						return this.ShouldSerializeColumnSet();

					return false;
				}

				if ( null != this.columnSet )
					return this.ShouldSerializeColumnSet();

				return false;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ColumnSet"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		protected bool ShouldSerializeColumnSet()
		{
			if ( null != this.columnSet )
				return this.columnSet.ShouldSerialize( );
			
			return false;
		}

		/// <summary>
		/// Restores the <see cref="ColumnSet"/> setting to the default value.
		/// </summary>
		public void ResetColumnSet()
		{
			this.ColumnSet = null;
		}

		/// <summary>
		/// <p class="body">Returns or sets the position of the the column set which will be used to format the node on this layout.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">For internal use only. Used to serialize the index of the an ultratreecolumnset object from the columnsetscollection.</p>
		/// </remarks>
		[ EditorBrowsable( EditorBrowsableState.Never )
			, Browsable( false ) 
			, DesignerSerializationVisibility( DesignerSerializationVisibility.Visible )
		]
		public int ColumnSetIndex
		{
			get
			{
				// With both a column set and a tree, the index is worked out live from the tree's
				// collection. It is not taken from the stored field, so it follows reordering.
				// IndexOf returns -1 if the set is not in the collection.
				if ( this.columnSet != null && null != this.treeControl )
					return this.treeControl.ColumnSettings.ColumnSets.IndexOf( this.columnSet );

				return this.columnSetIndex;
			}
			set
			{
				this.columnSetIndex = value;
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ColumnSetIndex"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Never )
			, Browsable( false ) 
		]
		protected bool ShouldSerializeColumnSetIndex()
		{
			// The index is written only when it is 0 or greater, so -1 means there is no column
			// set to write.
			return ColumnSetIndex >= 0;
		}

		#endregion // ColumnSet 

		#region ShowColumns

		/// <summary>
		/// <b>ShowColumns</b> determines whether the columns will be shown with the specified <see cref="ColumnSet"/>.
		/// </summary>
		[ LocalizedDescription("LD_P_Override_ShowColumns")
			,LocalizedCategory("LC_Behavior")
		]
		public DefaultableBoolean ShowColumns
		{
			get 
			{
				return this.showColumns;
			}

			set
			{
				if ( this.showColumns != value )
				{
					this.showColumns = value;
					this.NotifyPropChange( PropertyIds.ShowColumns );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="ShowColumns"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeShowColumns()
		{
			return this.showColumns != DefaultableBoolean.Default;
		}

		/// <summary>
		/// Restores the <see cref="ShowColumns"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetShowColumns( )
		{
			this.showColumns = DefaultableBoolean.Default;
		}

		#endregion // ShowColumns 

		#region CellClickAction

		/// <summary>
		/// <p class="body">This property determines what happens when the user clicks the 
		/// mouse button within a cell of a <see cref="UltraTreeNode"/>.</p>
		/// </summary>
		/// <seealso cref="Override.Editor"/> 
		/// <seealso cref="EmbeddableEditorBase"/>
		[ LocalizedDescription("LD_P_Override_CellClickAction")
			,LocalizedCategory("LC_Behavior")
		]
		public CellClickAction CellClickAction
		{
			get
			{
				return this.cellClickAction;
			}
			set
			{
				if ( this.cellClickAction != value )
				{
					this.cellClickAction = value;
					this.NotifyPropChange( PropertyIds.CellClickAction );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="CellClickAction"/> setting is not the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public bool ShouldSerializeCellClickAction()
		{
			return this.cellClickAction != CellClickAction.Default;
		}

		/// <summary>
		/// Restores the <see cref="CellClickAction"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetCellClickAction()
		{
			this.cellClickAction = CellClickAction.Default;
		}

		#endregion // CellClickAction 

		#region GlyphPadding

		/// <summary>
		/// <p class="body">Gets or sets the amount of padding (in pixels) to the left of the 
		/// expansion indicator glyph.</p>
		/// </summary>
		/// <remarks>
		/// <p class="body">
		/// The default value is -1 which specifies that a default value is to be used.
		/// </p>
		/// </remarks>
		/// <seealso cref="Override.NodeSpacingBefore"/>
		/// <seealso cref="Override.ShowExpansionIndicator"/>
		[ LocalizedDescription( "LD_OverrideTypeConverter_P_GlyphPadding" )
			, LocalizedCategory( "LC_Appearance" )
		]
		public int GlyphPadding
		{
			get
			{
				return this.glyphPadding;
			}

			set
			{
				if ( value != this.glyphPadding )
				{
					// -1 selects the default padding. Values below -1 are rejected.
					if ( value < -1 )
						throw new ArgumentOutOfRangeException( SR.GetString("LE_V3_Exception_34"), value, SR.GetString("LE_V3_Exception_35") );

					this.glyphPadding = value;

					this.NotifyPropChange( PropertyIds.GlyphPadding );
				}
			}
		}

		/// <summary>
		/// Returns true if the <see cref="GlyphPadding"/> setting is not the default value.
		/// </summary>
		public bool ShouldSerializeGlyphPadding()
		{
			return this.GlyphPadding >= 0;
		}

		/// <summary>
		/// Restores the <see cref="GlyphPadding"/> setting to the default value.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetGlyphPadding()
		{
			this.GlyphPadding = -1;
		}

		#endregion // GlyphPadding 

		#region EditorComponent

		/// <summary>
		/// Returns or sets the component that provides the editor (editing user interface element) that allows for editing and 
		/// displaying values of nodes that are assigned to this Override.
		/// </summary>
		/// <remarks>
		/// <p class="body">The component must implement <see cref="IProvidesEmbeddableEditor"/>.</p>
		/// </remarks>
		/// <seealso cref="Editor">Editor</seealso>
		/// <seealso cref="EmbeddableEditorBase">EmbeddableEditorBase</seealso>
		[ TypeConverter( typeof( EmbeddableEditorBase.EmbeddableEditorComponentConverter ) ),
			LocalizedDescription("LD_OverrideTypeConverter_P_EditorComponent"),
			LocalizedCategory("LC_Behavior")
		]
		public System.ComponentModel.Component EditorComponent
		{
			get
			{
				// The editor component is resolved lazily from its stored name. This happens only
				// when a tree is attached and is neither initialising, disposing nor disposed,
				// because the named component may not exist yet during initialisation.
				if ( this.editorComponent == null && this.editorComponentName != null
					&& null != this.treeControl
					&& ! this.treeControl.Initializing && ! this.treeControl.Disposing
					&& ! this.treeControl.IsDisposed )
				{
					try
					{
						// Searching the container for a named component may require UI permission.
						// It is asserted only when the platform reports that asserting is
						// possible.
						UIPermission uiPermission = new UIPermission ( UIPermissionWindow.AllWindows );

						// Assert if we can
						if ( Utilities.CanAssert )
							uiPermission.Assert( );

						Control containerControl = this.treeControl.EditorControlContainer;

						System.ComponentModel.Component resolvedControl = null;

						if ( null != containerControl )
							resolvedControl = Utilities.FindContainedComponentByName( containerControl, this.editorComponentName );

						// A found component is kept only if it implements
						// IProvidesEmbeddableEditor. This matches the rule that the setter
						// enforces.
						if ( resolvedControl is IProvidesEmbeddableEditor )
							this.editorComponent = resolvedControl;

						// The name is cleared even when nothing matching was found. The lookup is
						// therefore attempted only once, and a missing component leaves
						// EditorComponent null from then on.
						this.editorComponentName = null;
					}
					catch ( SecurityException )
					{
					}
				}

				return this.editorComponent;
			}
			set
			{
				if ( value != this.editorComponent )
				{
					// Null is allowed and clears the editor. Any other value must implement
					// IProvidesEmbeddableEditor, or an ArgumentException is thrown.
					if ( null != value && ! ( value is IProvidesEmbeddableEditor ) )
						throw new ArgumentException( SR.GetString( "LER_Exception_ComponentMustImplementIProvidesEmbeddableEditor" ) );

					this.editorComponent = value;

					// An explicit assignment replaces any name still waiting to be resolved.
					// Otherwise a later read could overwrite the assigned value.
					this.editorComponentName = null;
					this.NotifyPropChange( PropertyIds.EditorComponent );
				}
			}
		}

		/// <summary>
		/// Returns true if Override's EditorComponent property has been set to a non-null value.
		/// </summary>
		public bool ShouldSerializeEditorComponent()
		{
			// Reading the property may resolve a pending editor name, so this result can change
			// once the tree finishes initialising.
			return this.EditorComponent != null;
		}

		/// <summary>
		/// Resets Override's EditorComponent property.
		/// </summary>
		[ EditorBrowsable( EditorBrowsableState.Advanced ) ]
		public void ResetEditorComponent()
		{
			this.EditorComponent = null;
		}

		#endregion // EditorComponent

		#region NotificationBadgeSettings

		/// <summary>
		/// Object which determines the appearance of the notification badges.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_Override_P_NotificationBadgeSettings")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public NotificationBadgeSettings NotificationBadgeSettings
		{
			get
			{
				// The getter always creates an empty instance and subscribes to it when none
				// exists. Use HasNotificationBadgeSettings to test for one without creating it.
				if (this.notificationBadgeSettings == null)
				{
					this.notificationBadgeSettings = new NotificationBadgeSettings();
					this.notificationBadgeSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
				}

				return this.notificationBadgeSettings;
			}
			set
			{
				// Allow removing the settings.
				if (this.notificationBadgeSettings != value)
				{
					if (this.notificationBadgeSettings != null)
					{
						this.notificationBadgeSettings.SubObjectPropChanged -= new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.notificationBadgeSettings = value;

					if (this.notificationBadgeSettings != null)
					{
						this.notificationBadgeSettings.SubObjectPropChanged += new SubObjectPropChangeEventHandler(this.SubObjectPropChangeHandler);
					}

					this.NotifyPropChange(PropertyIds.NotificationBadgeSettings);
				}
			}
		}

		/// <summary>
		/// Returns true if the NotificationBadgeSettings object has been instantiated; otherwise, false.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool HasNotificationBadgeSettings
		{
			get
			{
				return this.notificationBadgeSettings != null;
			}
		}

		/// <summary>
		/// Returns true if the NotificationBadgeSettings object has been instantiated and the object needs to be serialized; otherwise, false.
		/// </summary>
		public bool ShouldSerializeNotificationBadgeSettings()
		{
			// Checks the field, not the property, so asking whether to serialize never creates the
			// settings object.
			return this.notificationBadgeSettings != null && this.notificationBadgeSettings.ShouldSerialize();
		}

		/// <summary>
		/// Resets the NotificationBadgeSettings property to null.
		/// </summary>
		public void ResetNotificationBadgeSettings()
		{
			this.NotificationBadgeSettings = null;
		}

		#region INotificationBadgeSettingsOwner interface implementation

		NotificationBadgeSettings INotificationBadgeSettingsOwner.NotificationBadgeSettings
		{
			// Returns the field without the lazy creation done by the public getter, so this can
			// be null.
			get { return this.notificationBadgeSettings; }
		}

		INotificationBadgeSettingsOwner INotificationBadgeSettingsOwner.Parent
		{
			// An override reports no parent badge-settings owner.
			get { return null; }
		}

		bool INotificationBadgeSettingsOwner.HasNotificationBadgeSettings
		{
			get { return this.HasNotificationBadgeSettings; }
		}

		#endregion //INotificationBadgeSettingsOwner interface implementation

		#endregion //NotificationBadgeSettings

		#region Private Static Readonly Data

		// Property ids of the appearances, indexed by OverrideAppearanceIndex
		//
		private static readonly PropertyIds[] AppearancePropIds = {
			PropertyIds.ActiveNodeAppearance,
			PropertyIds.ExpandedNodeAppearance,
			PropertyIds.HotTrackingNodeAppearance,
			PropertyIds.NodeAppearance,
			PropertyIds.SelectedNodeAppearance,
			PropertyIds.LabelEditAppearance
		};

		#endregion // Private Static Readonly Data
	}
}
