using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security;
using System.Security.Permissions;
using Infragistics.Shared;
using System.Drawing;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Layout;

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Settings used by the internal layout manager to position header and cell elements inside their owning columns.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class UltraTreeNodeLayoutInfo : SubObjectBase, ISerializable, IDeserializationCallback, ILayoutItem, IGridBagConstraint
    {
		#region Constants

		/// <summary>
		/// This is one shared instance returned to every caller as the grid-bag insets, so it must
		/// never be changed.
		/// </summary>
		internal new static readonly Infragistics.Win.Layout.Insets emptyInsets = new Infragistics.Win.Layout.Insets(0,0,0,0);

		/// <summary>
		/// Constant value that indicates that the component 
		/// is positioned after or above the previous component.
		/// </summary>        
		public const int Relative = -1;

		/// <summary>
		/// This attribute allows one layout to specify the length of the column.
		/// </summary>   
		public const int Remainder = 0;

		private const int defaultLabelSpan = 1;
		private const int defaultOrigin = -1;
		private const int defaultSpan = -2;
		private const float defaultWeight = 0f;
		
		#endregion //Constants

		#region Private Vars

		private UltraTreeNodeColumn owningColumn;
		private LayoutSizing allowCellSizing;
		private LayoutSizing allowLabelSizing;
		private Infragistics.Win.Layout.Insets cellInsets;
		private Infragistics.Win.Layout.Insets labelInsets;
		private int labelSpan = defaultLabelSpan;
        private NodeLayoutLabelPosition labelPosition;
		private System.Drawing.Size minimumCellSize = System.Drawing.Size.Empty;
		private System.Drawing.Size minimumLabelSize = System.Drawing.Size.Empty;
		private int originX = defaultOrigin;
		private int originY = defaultOrigin;
		private System.Drawing.Size preferredCellSize = System.Drawing.Size.Empty;
		private System.Drawing.Size preferredLabelSize = System.Drawing.Size.Empty;
		private int spanX = defaultSpan;
		private int spanY = defaultSpan;
		private float weightX = defaultWeight;
		private float weightY = defaultWeight;
		private LayoutPositionInfo cachedLayoutPositionInfo;
		private bool shouldPositionLabelElement;
		private bool shouldPositionCellElement;

		#endregion //Private Vars

		#region Construction/Disposal

		/// <summary>
		/// Constructor
		/// </summary>
		public UltraTreeNodeLayoutInfo() {}


		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="owningColumn"></param>
		internal UltraTreeNodeLayoutInfo( UltraTreeNodeColumn owningColumn )
		{
			this.owningColumn = owningColumn;
		}
		#endregion // Construction/Disposal

		#region Exposed ILayoutItem Members

		/// <summary>
		/// The item's own minimum and preferred sizes are empty; the real sizes come from the cell
		/// and header layout items.
		/// </summary>
		bool ILayoutItem.IsVisible
		{
			get { return this.Column.SettingsResolved.Visible; }
		}

		System.Drawing.Size ILayoutItem.MinimumSize
		{
			get { return System.Drawing.Size.Empty; }
		}

		System.Drawing.Size ILayoutItem.PreferredSize
		{
			get { return System.Drawing.Size.Empty; }
		}

		#endregion //Exposed ILayoutItem Members

		#region Exposed IGridBagConstraint Members

		AnchorType IGridBagConstraint.Anchor
		{
			get { return AnchorType.Center; }
		}

		FillType IGridBagConstraint.Fill
		{
			get  { return FillType.Both; }
		}

		Infragistics.Win.Layout.Insets IGridBagConstraint.Insets
		{
			get { return emptyInsets; }
		}

		int IGridBagConstraint.OriginX
		{
			get { return this.OriginX; }
		}

		int IGridBagConstraint.OriginY
		{
			get { return this.OriginY; }
		}

		int IGridBagConstraint.SpanX
		{
			get { return this.SpanX; }
		}

		int IGridBagConstraint.SpanY
		{
			get { return this.SpanY; }
		}

		float IGridBagConstraint.WeightX
		{
			get { return this.WeightX; }
		}

		float IGridBagConstraint.WeightY
		{
			get { return this.WeightY; }
		}

		#endregion //Exposed IGridBagConstraint Members

		#region Exposed Properties

		#region AllowCellSizing

		/// <summary>
		/// Specifies if and how the node cell elements in this <see cref="UltraTreeNodeColumn"/> can be resized. 
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_AllowCellSizing")]
		[LocalizedCategory("LC_Behavior")]
		public LayoutSizing AllowCellSizing
		{
			get
			{
				return this.allowCellSizing;
			}

			set
			{
				if ( value != this.allowCellSizing )
				{
					this.allowCellSizing = value;					

					this.NotifyPropChange( PropertyIds.AllowCellSizing );
				}
			}
		}

		/// <summary>
		/// Determines if the AllowCellSizing property needs to be persisted.
		/// </summary>
		/// <returns>True if the AllowCellSizing needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowCellSizing()
		{
			return LayoutSizing.Default != this.allowCellSizing;
		}

		/// <summary>
		/// Reset the AllowCellSizing property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowCellSizing()
		{
			this.AllowCellSizing = LayoutSizing.Default;
		}

		#endregion //AllowCellSizing

		#region AllowLabelSizing

		/// <summary>
		/// Specifies if and how the label elements in this <see cref="UltraTreeNodeColumn"/> can be resized. 
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_AllowLabelSizing")]
		[LocalizedCategory("LC_Behavior")]
		public LayoutSizing AllowLabelSizing
		{
			get
			{
				return this.allowLabelSizing;
			}

			set
			{
				if ( value != this.allowLabelSizing )
				{
					this.allowLabelSizing = value;
					
					this.NotifyPropChange( PropertyIds.AllowLabelSizing );
				}
			}
		}

		/// <summary>
		/// Determines if the AllowLabelSizing property needs to be persisted.
		/// </summary>
		/// <returns>True if the AllowLabelSizing needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeAllowLabelSizing()
		{
			return LayoutSizing.Default != this.allowLabelSizing;
		}

		/// <summary>
		/// Reset the AllowLabelSizing property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetAllowLabelSizing()
		{
			this.AllowLabelSizing = LayoutSizing.Default;
		}

		#endregion //AllowLabelSizing

		#region CellInsets

		/// <summary>
		/// Specifies the cell internal padding for each cell (in this <see cref="UltraTreeColumnSet"/>).
        /// </summary>
        /// <remarks>
        /// <para class="body">Internal padding adds space between an element's minimum size and its maximum size.</para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_CellInsets")]
		[LocalizedCategory("LC_Behavior")]
		public Infragistics.Win.Layout.Insets CellInsets
		{
			get
			{
				// Created lazily and hooked to the change handler, so that edits to individual
				// insets bubble up as a LayoutInfo change.
				if ( this.cellInsets == null )
				{
					this.cellInsets = new Infragistics.Win.Layout.Insets();
					this.cellInsets.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.cellInsets;
			}
		}

		/// <summary>
		/// Determines if the CellInsets property needs to be persisted.
		/// </summary>
		/// <returns>True if the CellInsets needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeCellInsets()
		{
			// A null field means the getter was never read, and so the insets were never changed.
			return null != this.cellInsets 
				&& this.cellInsets.ShouldSerialize();
		}

		/// <summary>
		/// Reset the CellInsets property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetCellInsets()
		{
			// The reset works on the existing object, keeping its event hook, instead of replacing
			// it.
			if ( this.cellInsets != null )
				this.cellInsets.Reset();
		}

		#endregion //CellInsets

		#region Column

        /// <summary>
        /// Returns the owning column (readonly) 
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public UltraTreeNodeColumn Column
		{
			get
			{
				return this.owningColumn;
			}
		}

		#endregion //Column

		#region LabelInsets
		
		/// <summary>
		/// Specifies the label internal padding for each cell (in this <see cref="UltraTreeColumnSet"/>).
        /// </summary>
        /// <remarks>
        /// <para class="body">Internal padding adds space between an element's minimum size and its maximum size.</para>
        /// </remarks>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_LabelInsets")]
		[LocalizedCategory("LC_Behavior")]
		public Infragistics.Win.Layout.Insets LabelInsets
		{
			get
			{
				// Created lazily and hooked like CellInsets, so that edits bubble up as a
				// LayoutInfo change.
				if ( this.labelInsets == null )
				{
					this.labelInsets = new Infragistics.Win.Layout.Insets();
					this.labelInsets.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
				}

				return this.labelInsets;
			}
		}

		/// <summary>
		/// Determines if the LabelInsets property needs to be persisted.
		/// </summary>
		/// <returns>True if the LabelInsets needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLabelInsets()
		{
			return null != this.labelInsets 
				&& this.labelInsets.ShouldSerialize();
		}

		/// <summary>
		/// Reset the LabelInsets property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLabelInsets()
		{
			if ( this.labelInsets != null )
				this.labelInsets.Reset();
		}

		#endregion //LabelInsets

		#region LabelPosition

		/// <summary>
		/// Specifies the position of the cell label within its cell element.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_LabelPosition")]
		[LocalizedCategory("LC_Behavior")]
        public NodeLayoutLabelPosition LabelPosition
		{
			get
			{
				return this.labelPosition;
			}

			set
			{
				if ( value != this.labelPosition )
				{
					this.labelPosition = value;
					
					this.NotifyPropChange( PropertyIds.LabelPosition );
				}
			}
		}

		/// <summary>
		/// Determines if the LabelPosition property needs to be persisted.
		/// </summary>
		/// <returns>True if the LabelPosition needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLabelPosition()
		{
            return NodeLayoutLabelPosition.Default != this.labelPosition;
		}

		/// <summary>
		/// Reset the LabelPosition property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLabelPosition()
		{
            this.LabelPosition = NodeLayoutLabelPosition.Default;
		}

		#endregion //LabelPosition

		#region LabelSpan

		/// <summary>
		/// Specifies the number of related components that use the label element in their display area.
		/// </summary>
		/// <remarks>
		/// <p class="body">Note that the <b>LabelSpan</b> property is only honored on the first item in the row or column and cannot alter the old style of label spans.</p>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_LabelSpan")]
		[LocalizedCategory("LC_Behavior")]
		public int LabelSpan
		{
			get
			{
				return this.labelSpan;
			}

			set
			{
				if ( value != this.labelSpan )
				{
					this.labelSpan = value;
					
					this.NotifyPropChange( PropertyIds.LabelSpan );
				}
			}
		}

		/// <summary>
		/// Determines if the LabelSpan property needs to be persisted.
		/// </summary>
		/// <returns>True if the LabelSpan needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeLabelSpan()
		{
			return defaultLabelSpan != this.labelSpan;
		}

		/// <summary>
		/// Reset the LabelSpan property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetLabelSpan()
		{
			this.LabelSpan = defaultLabelSpan;
		}

        /// <summary>
        ///
        /// <para class="body"> Returns the effective span of the label that is based on the LabelSpan and the label position setting of the column set </para>
        /// 
        /// <para class="body"> For example if the label position is 'Top' or 'Bottom' then the 
        /// span of the label will be the lesser of the <see cref="LabelSpan"/> and the <see cref="SpanY"/> property of the column;
        /// if it is 'Left' or 'Right' the <see cref="SpanX"/> property is used instead. </para>
        /// 
        /// <para class="body"> If the related span is smaller than 1 then the LabelSpan property is used. </para>
        /// 
        /// </summary>
		internal int LabelSpanResolved
		{
			get
			{
				// The position comes from the column set's resolved settings, not this instance's
				// own LabelPosition. For example, with Top, SpanY 3 and LabelSpan 5 the result is
				// 3. With Left and SpanX 0 the result is LabelSpan.
				NodeLayoutLabelPosition	labelPos	 = this.owningColumn.ColumnSet.SettingsResolved.LabelPosition;
				
				int spanRelatedToLabelPos = 0;

                if (labelPos == NodeLayoutLabelPosition.Left || labelPos == NodeLayoutLabelPosition.Right)
                    spanRelatedToLabelPos = this.SpanX;
                else if (labelPos == NodeLayoutLabelPosition.Top || labelPos == NodeLayoutLabelPosition.Bottom)
                    spanRelatedToLabelPos = this.SpanY;

				// Any other position leaves this at 0, so LabelSpan is returned unchanged. A
				// non-positive span also means there is no limit to apply.
				if ( spanRelatedToLabelPos <= 0 )
					return this.LabelSpan;

				return Math.Min( spanRelatedToLabelPos, this.LabelSpan );
			}
		}

		#endregion //LabelSpan

		#region MinimumCellSize

        /// <summary>
		/// Specifies the minimum size of the cell element.
        /// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_MinimumCellSize")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Size MinimumCellSize
		{
			get
			{
				return this.minimumCellSize;
			}

			set
			{
				if ( value != this.minimumCellSize )
				{
					this.minimumCellSize = value;
					
					this.NotifyPropChange( PropertyIds.MinimumCellSize );
				}
			}
		}

		/// <summary>
		/// Determines if the MinimumCellSize property needs to be persisted.
		/// </summary>
		/// <returns>True if the MinimumCellSize needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMinimumCellSize()
		{
			return this.minimumCellSize != System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Reset the MinimumCellSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinimumCellSize()
		{
			this.MinimumCellSize = System.Drawing.Size.Empty;
		}

		#endregion //MinimumCellSize

		#region MinimumLabelSize

        /// <summary>
		/// Specifies the minimum size of the label element.
		/// </summary>
		/// <remarks>
        /// <para class="body">A label element always has a width even if it is empty. Therefore setting 
		/// either the xor y components to 0 is the same as 1. Setting both dimensions to 0 will 
		/// completely hide the label (except for 1 pixel and any borders).</para>
		/// </remarks>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_MinimumLabelSize")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Size MinimumLabelSize
		{
			get
			{
				return this.minimumLabelSize;
			}

			set
			{
				if ( value != this.minimumLabelSize )
				{
					this.minimumLabelSize = value;
					
					this.NotifyPropChange( PropertyIds.MinimumLabelSize );
				}
			}
		}

		/// <summary>
		/// Determines if the MinimalLabelSize property needs to be persisted.
		/// </summary>
		/// <returns>True if the MinimalLabelSize needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeMinimumLabelSize()
		{
			return this.minimumLabelSize != System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Reset the MinimalLabelSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetMinimumLabelSize()
		{
			this.MinimumLabelSize = System.Drawing.Size.Empty;
		}

		#endregion //MinimumLabelSize

		#region OriginX

		/// <summary>
		/// Absolute X, or Relative location in the grid to place the component. 
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_OriginX")]
		[LocalizedCategory("LC_Behavior")]
		public int OriginX
		{
			get
			{
				return this.originX;
			}

			set
			{
				if ( value != this.originX )
				{
					this.originX = value;
					
					this.NotifyPropChange( PropertyIds.OriginX );
				}
			}
		}

		/// <summary>
		/// Determines if the OriginX property needs to be persisted.
		/// </summary>
		/// <returns>True if the OriginX needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeOriginX()
		{
			return defaultOrigin != this.originX;
		}

		/// <summary>
		/// Reset the OriginX property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetOriginX()
		{
			this.OriginX = defaultOrigin;
		}

		/// <summary>
		/// Absolute X, or Relative location in the grid to place the component. Returns the LayoutPostionInfo.OriginX if <b>OriginX</b> is equal to -1. (Read-Only)
		/// </summary>
		/// <remarks>
		/// <para class="body">This read-only property cannot be directly persisted.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public int OriginXResolved
		{
			get
			{
				// -1 is both the default and Relative. In that case the absolute position comes
				// from the cached layout position that the layout manager verifies.
				if ( -1 != this.originX )
					return this.originX;

				return this.LayoutPositionInfo.OriginX;
			}
		}

		#endregion //OriginX	
	
		#region OriginY

		/// <summary>
		/// Absolute Y, or Relative location in the grid to place the component. 
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_OriginY")]
		[LocalizedCategory("LC_Behavior")]
		public int OriginY
		{
			get
			{
				return this.originY;
			}

			set
			{
				if ( value != this.originY )
				{
					this.originY = value;
					
					this.NotifyPropChange( PropertyIds.OriginY );
				}
			}
		}

		/// <summary>
		/// Determines if the OriginY property needs to be persisted.
		/// </summary>
		/// <returns>True if the OriginY needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeOriginY()
		{
			return defaultOrigin != this.originY;
		}

		/// <summary>
		/// Reset the OriginY property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetOriginY()
		{
			this.OriginY = defaultOrigin;
		}

		/// <summary>
		/// Absolute Y, or Relative location in the grid to place the component. Returns the LayoutPostionInfo.OriginY if <b>OriginY</b> is equal to -1. (Read-Only)
		/// </summary>
		/// <remarks>
		/// <para class="body">This read-only property cannot be directly persisted.</para>
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable( false )]
		public int OriginYResolved
		{
			get
			{
				// -1 is both the default and Relative. In that case the absolute position comes
				// from the cached layout position.
				if ( -1 != this.originY )
					return this.originY;

				return this.LayoutPositionInfo.OriginY;
			}
		}

		#endregion //OriginY	
		
		#region PreferredCellSize

        /// <summary>
		/// Specifies the prefered size of a the cell element. 
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_PreferredCellSize")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Size PreferredCellSize
		{
			get
			{
				return this.preferredCellSize;
			}
			
			set
			{
                this.SetPreferredCellSizeHelper(value);				
			}
		}

        internal void SetPreferredCellSizeHelper(System.Drawing.Size value)
        {
            this.SetPreferredCellSizeHelper(value, false);
        }


        // autoSize forces the value to be applied and the change to be
        // notified even when the size is unchanged.
        //
        internal void SetPreferredCellSizeHelper(System.Drawing.Size value, bool autoSize)
        {
            // The equality check lets repeated sets of the same size skip the change notification.
            // autoSize bypasses it so that an auto-size pass always marks the column as last
            // resized.
            if (value != this.preferredCellSize || autoSize )
            {
                // validate the suze
                //
                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentException(SR.GetString("UltraTreeNodeLayoutInfo_Exception_InvalidSize"));

                this.preferredCellSize = value;

                UltraTreeNodeColumn nodeColumn = this.Column;

                // Set the LastResizedColumn on the owner's LayoutManager only if
                // LabelDeterminesWidth is false. If LabelDeterminesWidth is true then
                // the label size width is the defining factor for the width.
                //
                if (   nodeColumn != null
                    && nodeColumn.SettingsResolved.LabelDeterminesWidth == false 
                    && nodeColumn.ColumnSet != null )
                    nodeColumn.ColumnSet.LayoutManager.LastResizedColumn = nodeColumn;

                // Notified after LastResizedColumn is set, so listeners that relayout can already
                // see which column was resized.
                this.NotifyPropChange(PropertyIds.PreferredCellSize);
            }
        }


		/// <summary>
		/// Determines if the MaximumCellSize property needs to be persisted.
		/// </summary>
		/// <returns>True if the MaximumCellSize needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePreferredCellSize()
		{
			return this.preferredCellSize != System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Reset the MaximumCellSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPreferredCellSize()
		{
			this.PreferredCellSize = System.Drawing.Size.Empty;
		}

		#endregion //PreferredCellSize

		#region PreferredLabelSize

		/// <summary>
		/// Specifies the prefered size of the label element.
		/// </summary>
		/// <remarks>
        /// <para class="body">A label element always has a width even if it is empty. Therefore setting 
        /// either the xor y components to 0 is the same as 1. Setting both dimensions to 0 will 
        /// completely hide the label (except for 1 pixel and any borders).</para>
        /// </remarks>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_PreferredLabelSize")]
		[LocalizedCategory("LC_Behavior")]
		public System.Drawing.Size PreferredLabelSize
		{
			get
			{
				return this.preferredLabelSize;
			}
			
			set
			{
                this.SetPreferredLabelSizeHelper(value);
			}
		}

        internal void SetPreferredLabelSizeHelper(System.Drawing.Size value)
        {
            this.SetPreferredLabelSizeHelper(value, false);
        }


        // autoSize forces the value to be applied and the change to be
        // notified even when the size is unchanged.
        //
        internal void SetPreferredLabelSizeHelper(System.Drawing.Size value, bool autoSize)
        {
            if (value != this.preferredLabelSize || autoSize)
            {
                // validate the suze
                //
                if (value.Width < 0 || value.Height < 0)
                    throw new ArgumentException(SR.GetString("UltraTreeNodeLayoutInfo_Exception_InvalidSize"));

                this.preferredLabelSize = value;

				// The LastResizedColumn should only be set if the LabelDeterminesWidth is true
                //
                UltraTreeNodeColumn nodeColumn = this.Column;
                // This mirrors the cell-size helper: the label size is recorded as a resize only
                // when the label defines the width.
                if (nodeColumn != null && 
					nodeColumn.SettingsResolved.LabelDeterminesWidth == true && 
					nodeColumn.ColumnSet != null)
                    nodeColumn.ColumnSet.LayoutManager.LastResizedColumn = nodeColumn;

                this.NotifyPropChange(PropertyIds.PreferredLabelSize);
            }
        }


		/// <summary>
		/// Determines if the PreferredLabelSize property needs to be persisted.
		/// </summary>
		/// <returns>True if the PreferredLabelSize needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializePreferredLabelSize()
		{
			return this.preferredLabelSize != System.Drawing.Size.Empty;
		}

		/// <summary>
		/// Reset the PreferredLabelSize property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetPreferredLabelSize()
		{
			this.PreferredLabelSize = System.Drawing.Size.Empty;
		}

		#endregion //PreferredLabelSize

        #region ShouldPositionCellElement

        internal bool ShouldPositionCellElement
        {
            get { return this.shouldPositionCellElement; }
            set { this.shouldPositionCellElement = value; }
        }

        #endregion //ShouldPositionCellElement

        #region ShouldPositionLabelElement

        internal bool ShouldPositionLabelElement
        {
            get { return this.shouldPositionLabelElement;}
            set { this.shouldPositionLabelElement = value;}
        }

        #endregion //ShouldPositionLabelElement
        		
		#region SpanX

		/// <summary>
		/// Specifies the number of related components that use the cell element in their display area along its horizontal axis.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_SpanX")]
		[LocalizedCategory("LC_Behavior")]
		public int SpanX
		{
			get
			{
				// A stored -2 means unset and reads back as 2. SpanXResolved instead falls back to
				// the laid-out span, so the public getter and SpanXResolved can differ while the
				// value is unset.
				if ( defaultSpan == this.spanX )
					return 2;

				return this.spanX;
			}

			set
			{
				if ( value != this.spanX )
				{
					this.spanX = value;
					
					this.NotifyPropChange( PropertyIds.SpanX );
				}
			}
		}

		/// <summary>
		/// Determines if the SpanX property needs to be persisted.
		/// </summary>
		/// <returns>True if the SpanX needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSpanX()
		{
			return defaultSpan != this.spanX;
		}

		/// <summary>
		/// Reset the SpanX property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpanX()
		{
			this.SpanX = defaultSpan;
		}

		internal int SpanXResolved
		{
			get
			{
				// Compares against the raw field, not SpanX, so that an unset span defers to the
				// layout manager's computed span instead of the fixed 2.
				if ( defaultSpan != this.spanX )
					return this.spanX;

				return this.LayoutPositionInfo.SpanX;
			}
		}

		#endregion //SpanX	
	
		#region SpanY

		/// <summary>
		/// Specifies the number of related components that use the cell element in their display area along its vertical axis.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_SpanY")]
		[LocalizedCategory("LC_Behavior")]
		public int SpanY
		{
			get
			{
				// A stored -2 means unset and reads back as 2. SpanYResolved instead falls back to
				// the laid-out span.
				if ( defaultSpan == this.spanY )
					return 2;

				return this.spanY;
			}

			set
			{
				if ( value != this.spanY )
				{
					this.spanY = value;
					
					this.NotifyPropChange( PropertyIds.SpanY );
				}
			}
		}

		/// <summary>
		/// Determines if the SpanY property needs to be persisted.
		/// </summary>
		/// <returns>True if the SpanY needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeSpanY()
		{
			return defaultSpan != this.spanY;
		}

		/// <summary>
		/// Reset the SpanY property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetSpanY()
		{
			this.SpanY = defaultSpan;
		}

		internal int SpanYResolved
		{
			get
			{
				// Compares against the raw field, not SpanY, so that an unset span defers to the
				// layout manager's computed span.
				if ( defaultSpan != this.spanY )
					return this.spanY;

				return this.LayoutPositionInfo.SpanY;
			}
		}

        #endregion //SpanY
        		
		#region WeightX

		/// <summary>
		/// Specifies the relative X distribution of extra space in the grid.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_WeightX")]
		[LocalizedCategory("LC_Behavior")]
		public float WeightX
		{
			get
			{
				return this.weightX;
			}

			set
			{
				if ( value != this.weightX )
				{
					this.weightX = value;
					
					this.NotifyPropChange( PropertyIds.WeightX );
				}
			}
		}

		/// <summary>
		/// Determines if the WeightX property needs to be persisted.
		/// </summary>
		/// <returns>True if the WeightX needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeWeightX()
		{
			return defaultWeight != this.weightX;
		}

		/// <summary>
		/// Reset the WeightX property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWeightX()
		{
			this.WeightX = defaultWeight;
		}

		#endregion //WeightX	
	
		#region WeightY

		/// <summary>
		/// Specifies the relative Y distribution of extra space in the grid.
		/// </summary>
		[LocalizedDescription("LD_P_UltraTreeNodeLayoutInfo_WeightY")]
		[LocalizedCategory("LC_Behavior")]
		public float WeightY
		{
			get
			{
				return this.weightY;
			}

			set
			{
				if ( value != this.weightY )
				{
					this.weightY = value;
					
					this.NotifyPropChange( PropertyIds.WeightY );
				}
			}
		}

		/// <summary>
		/// Determines if the WeightY property needs to be persisted.
		/// </summary>
		/// <returns>True if the WeightY needs to be persisted.</returns>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		protected bool ShouldSerializeWeightY()
		{
			return defaultWeight != this.weightY;
		}

		/// <summary>
		/// Reset the WeightY property to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetWeightY()
		{
			this.WeightY = defaultWeight;
		}

		#endregion //WeightY	
	
		#endregion //Exposed Properties	
	
		#region Non-Exposed Properties

		#region LayoutPositionInfo

		internal LayoutPositionInfo LayoutPositionInfo
		{
			get
			{
				// Created lazily with default values of -1 origins and spans of 2, so that the
				// resolved getters have a value before any layout pass runs.
				if ( null == this.cachedLayoutPositionInfo )
					this.cachedLayoutPositionInfo = new LayoutPositionInfo( -1, -1, 2, 2 );

				// Dereferences Column without a null check, so this must only be read once an
				// owning column is set.
				UltraTreeColumnSet columnSet = this.Column.ColumnSet;

				// Asks the layout manager to bring the cached values up to date, which may call
				// SetLayoutPositionInfo, before they are returned. A column with no column set
				// gets the stale or default values.
				if ( columnSet != null )
					columnSet.LayoutManager.VerifyNodeLayoutPositionInfo();

				return this.cachedLayoutPositionInfo;
			}
		}

		/// <summary>
		/// Fills the cache in place and sends no change notification. Because this is computed
		/// layout output, raising a property change here could trigger another layout pass.
		/// </summary>
		internal void SetLayoutPositionInfo( int originX, int originY, int spanX, int spanY )
		{
			if ( null == this.cachedLayoutPositionInfo )
				this.cachedLayoutPositionInfo = new LayoutPositionInfo( -1, -1, 2, 2 );
			
			this.cachedLayoutPositionInfo.OriginX = originX;
			this.cachedLayoutPositionInfo.OriginY = originY;
			this.cachedLayoutPositionInfo.SpanX = spanX;
			this.cachedLayoutPositionInfo.SpanY = spanY;
		}


		#endregion //LayoutPositionInfo

		#endregion //Non-Exposed Properties

		#region Methods

        #region Reset

        /// <summary>
        ///  Used to reset this instance back to it's default values
        /// </summary>
        public void Reset()
        {
			// Each reset goes through its property setter, so every value that actually changes
			// raises its own notification.
			this.ResetAllowCellSizing();
			this.ResetAllowLabelSizing();
			this.ResetCellInsets();
			this.ResetLabelInsets();
			this.ResetLabelPosition();
			this.ResetLabelSpan();
			this.ResetMinimumCellSize();
			this.ResetMinimumLabelSize();
			this.ResetOriginX();
			this.ResetOriginY();
			this.ResetPreferredCellSize();
			this.ResetPreferredLabelSize();
			this.ResetSpanX();
			this.ResetSpanY();
			this.ResetWeightX();
			this.ResetWeightY();
            this.ResetTag();
        }
        #endregion Reset

        #region ShouldSerialize

        /// <summary>
        /// Returns true if one or more properties on this instance are dirty and need to be persisted.
        /// </summary>
        /// <returns>True if need to persist one or more properties.</returns>
        public bool ShouldSerialize()
        {
			if (  this.ShouldSerializeAllowCellSizing()
				  || this.ShouldSerializeAllowLabelSizing()
				  || this.ShouldSerializeCellInsets()
				  || this.ShouldSerializeLabelInsets()
				  || this.ShouldSerializeLabelPosition()
				  || this.ShouldSerializeLabelSpan()
				  || this.ShouldSerializeMinimumCellSize()
				  || this.ShouldSerializeMinimumLabelSize()
				  || this.ShouldSerializeOriginX()
				  || this.ShouldSerializeOriginY()
				  || this.ShouldSerializePreferredCellSize()
				  || this.ShouldSerializePreferredLabelSize()
				  || this.ShouldSerializeSpanX()
				  || this.ShouldSerializeSpanY()
				  || this.ShouldSerializeWeightX()
				  || this.ShouldSerializeWeightY()
                  || this.ShouldSerializeTag()
				)
				return true;

            return false;
        }
        #endregion //ShouldSerialize

		#region ToString

		/// <summary>
		/// String representation of this instance.
		/// </summary>
		/// <returns>Empty string.</returns>
		public override string ToString()
		{
			// An empty string keeps the expandable property grid row free of summary text.
			return string.Empty;
		}

		#endregion //ToString

		#endregion //Methods

		#region Internal Methods

		#region InitColumn

		internal void InitColumn( UltraTreeNodeColumn owningColumn )
		{
			this.owningColumn = owningColumn;
		}

		#endregion //InitColumn

		#region SetLabelSize

		internal void SetLabelSize( System.Drawing.Size newSize, LayoutItemResizeDirection resizeDirection )
		{
			// retrieve the existing settings.
			System.Drawing.Size currentLabelSize = this.owningColumn.SettingsResolved.PreferredLabelSize;

			// caclulate the new size
			System.Drawing.Size labelSize =	resizeDirection == LayoutItemResizeDirection.Diagnonal ?
				new System.Drawing.Size(	newSize.Width,
										newSize.Height )
				:
				resizeDirection == LayoutItemResizeDirection.Horizontal ?
				new System.Drawing.Size(	newSize.Width,
										currentLabelSize.Height )
				:
				new System.Drawing.Size(	currentLabelSize.Width,
										newSize.Height ); 
			
			// apply the new size.
			this.PreferredLabelSize = labelSize;

			// if this functionality was called as a result of being resized diagnonally or 
            // horiztonally, resize the cell element width to the width of the label element if the 
			// HeadersInSeparateArea property is set to true. the user would expect these two properties
			// to be cumulative.
			if ( resizeDirection == LayoutItemResizeDirection.Horizontal ||
				resizeDirection == LayoutItemResizeDirection.Diagnonal )
			{
                if (this.owningColumn.ColumnSet != null && this.owningColumn.ColumnSet.SettingsResolved.HeadersInSeparateArea == true)
                {
                    this.PreferredCellSize = new System.Drawing.Size(labelSize.Width, this.owningColumn.SettingsResolved.PreferredCellSize.Height);
                }
			}
		}

		#endregion //SetLabelSize

		#region SetCellSize

		internal void SetCellSize( System.Drawing.Size newSize, LayoutItemResizeDirection resizeDirection )
		{
			// retrieve the existing settings.
			System.Drawing.Size currentCellSize = this.owningColumn.SettingsResolved.PreferredCellSize;

			// caclulate the new size
			System.Drawing.Size cellSize =	resizeDirection == LayoutItemResizeDirection.Diagnonal ?
				new System.Drawing.Size(	newSize.Width,
										newSize.Height )
				:
				resizeDirection == LayoutItemResizeDirection.Horizontal ?
				new System.Drawing.Size(	newSize.Width,
										currentCellSize.Height )
				:
				new System.Drawing.Size(	currentCellSize.Width,
										newSize.Height ); 
			
			// apply the new size.
			this.PreferredCellSize = cellSize;

			// if this functionality was called as a result of being resized diagnonally or 
			// horiztonally, resize the label element width to be the same as the cell element if the 
			// HeadersInSeparateArea property is set to true. the user would expect these two properties
			// to be cumulative.
			if ( resizeDirection == LayoutItemResizeDirection.Horizontal ||
				resizeDirection == LayoutItemResizeDirection.Diagnonal )
			{
                if (this.owningColumn.ColumnSet != null && this.owningColumn.ColumnSet.SettingsResolved.HeadersInSeparateArea == true)
                {
                    this.PreferredLabelSize = new System.Drawing.Size(cellSize.Width, this.owningColumn.SettingsResolved.PreferredLabelSize.Height);
                }
			}
		}

		#endregion //SetCellSize

		#region GetAdjustmentRange

		/// <summary>
		/// Works out how far a drag of the element may go. Shrinking stops at the layout item's
		/// minimum size, and growing stops at the edge of the desktop work area that contains the
		/// tree.
		/// </summary>
		internal void GetAdjustmentRange( UIElement element, System.Drawing.Point point, LayoutItemResizeDirection resizeDirection, out UIElementAdjustmentRangeParams range )
		{
			// The range starts empty, and so stays empty when there is no column or column set,
			// which disables resizing.
			range = new UIElementAdjustmentRangeParams();

			if ( this.Column == null ||
				this.Column.ColumnSet == null )
				return;

			// Get the Control
		
			UltraTree tree = this.owningColumn.Control;
	
			// Figure out the rect that represents the client area of the tree
			System.Drawing.Rectangle viewArea = Utilities.GetRectangleForZoomFactor( tree.ClientRectangle, tree.ZoomFactor, true );

			// convert this rect to screen coordinates
			System.Drawing.Rectangle maxBounds = UIElement.GetDeskTopWorkArea( tree.RectangleToScreen( viewArea ) );

			// Get the Bounding rectangle
			System.Drawing.Rectangle elementRect = element.Rect;

			// convert it to screen coordinates
			System.Drawing.Rectangle elementScreenRect = tree.RectangleToScreen( elementRect );

			// shortcut to the column set
			UltraTreeColumnSet columnSet = this.Column.ColumnSet;

			// is this a seperate label style
			bool labelIsSeperate = columnSet.SettingsResolved.LabelStyle == NodeLayoutLabelStyle.Separate;

			// determine if we ned to compare against the label or cell element
			LayoutItemType layoutItemType =	element is UltraTreeNodeCellUIElement ?
				LayoutItemType.Cell 
				: 
				LayoutItemType.Header;
			
            ILayoutItem layoutItem = null;

            if (layoutItemType == LayoutItemType.Cell)
                layoutItem = this.owningColumn.CellLayoutItem;
            else
                layoutItem = this.owningColumn.HeaderLayoutItem;



			// determine the height and width of the element being resized.
			System.Drawing.Size	layoutAreaSize = ( layoutItemType == LayoutItemType.Header ) && labelIsSeperate ?
				columnSet.LayoutManager.HeaderAreaSize
				:
				columnSet.LayoutManager.PreferredNodeSize;

            // Both start at 0 and are filled by the layout manager. If it leaves them unchanged,
            // an element can shrink to zero.
            int minSizeX, minSizeY;
            minSizeX = minSizeY = 0;

            this.Column.ColumnSet.LayoutManager.GetLayoutItemResizeRange(
                            layoutItem,
            				layoutAreaSize, 
                            ref minSizeX, 
                            ref minSizeY );

            System.Drawing.Size effectiveMinSize = new System.Drawing.Size(minSizeX, minSizeY);

			bool isLeftRightResize = 
                resizeDirection == LayoutItemResizeDirection.Horizontal ||
                resizeDirection == LayoutItemResizeDirection.Diagnonal;

			bool isUpDownResize = 
                resizeDirection == LayoutItemResizeDirection.Vertical ||
                resizeDirection == LayoutItemResizeDirection.Diagnonal;
			
			if  ( isLeftRightResize == true )
			{
				// The bar is one pixel wide at the zoom-adjusted pointer X and runs the full
				// height of the view.
				range.leftRightAdjustmentBar = new System.Drawing.Rectangle(	Utilities.GetZoomedValue( point.X, tree.ZoomFactor, true ),
																			viewArea.Top, 
																			1, 
																			viewArea.Height );
			
				// The value is negative because shrinking is a move to the left. For example,
				// width 120 with minimum 20 gives -100.
				range.maxDeltaLeft = -1 * ( elementRect.Width - effectiveMinSize.Width);
			
				// Both edges are in screen coordinates. For example, work area right 1920 and
				// element right 1500 gives 420.
				range.maxDeltaRight =	maxBounds.Right - elementScreenRect.Right;

			}

			if	( isUpDownResize == true )
			{
				range.upDownAdjustmentBar = new System.Drawing.Rectangle(	viewArea.Left, 
                                                                            Utilities.GetZoomedValue( point.Y, tree.ZoomFactor, true ), 
																			viewArea.Width, 
																			1 );
			
				// The value is negative because shrinking is a move upward. For example, height 40
				// with minimum 18 gives -22.
				range.maxDeltaUp = -1 * ( elementRect.Height - effectiveMinSize.Height);

				range.maxDeltaDown = maxBounds.Bottom - elementScreenRect.Bottom;
			}
		}

		#endregion //GetAdjustmentRange

        #region GetResolvedMinimumSize
        
        /// <summary>
        /// Anything that is neither a header nor a cell item gets an empty size, meaning no
        /// minimum.
        /// </summary>
        internal static System.Drawing.Size GetResolvedMinimumSize(ILayoutItem layoutItem)
        {
            HeaderLayoutItem headerLayoutItem = layoutItem as HeaderLayoutItem;
            CellLayoutItem cellLayoutItem = layoutItem as CellLayoutItem;

            if (headerLayoutItem != null)
            {
                return headerLayoutItem.OwningColumn.SettingsResolved.MinimumLabelSize;
            }
            else if (cellLayoutItem != null)
            {
                return cellLayoutItem.OwningColumn.SettingsResolved.MinimumCellSize;
            }

            return System.Drawing.Size.Empty;
        }
        #endregion //GetResolvedMinimumSize

		#region GetResolvedInsets

		internal static Infragistics.Win.Layout.Insets GetResolvedInsets( ILayoutItem layoutItem )
		{
			// This assumes the item implements IGridBagConstraint; any other item causes a null
			// dereference below. A null Insets falls back to the shared empty insets.
			IGridBagConstraint gridbagConstraint = layoutItem as IGridBagConstraint;

			Infragistics.Win.Layout.Insets insets = emptyInsets;
								
			if ( gridbagConstraint.Insets != null )
				insets = gridbagConstraint.Insets;

			return insets;
		}

		#endregion //GetResolvedInsets

		#endregion //Internal Methods
	

        #region Base Class Overrides

        #region OnSubObjectPropChanged

        /// <summary>
        /// Called when a property has been changed on a secondary object that is contained by this object.
        /// </summary>
        /// <param name="propChangeInfo">Information about the change, including the source of the notifications, type of notifications and property descriptors of the properties that have been changed.</param>
        protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
        {
            // Changes to the owned insets are passed on tagged as LayoutInfo, with the original
            // change chained behind it.
            this.NotifyPropChange (PropertyIds.LayoutInfo, propChangeInfo);
        }
        #endregion //OnSubObjectPropChanged	

        #endregion // Base Class Overrides

        #region Serialization/Deserialization Code

        // Make this class serializable in accordance with the guidelines
        // set forth in the MSDN Library article titled 'Best Practices for 
        // Implementing Serializable Types'.

        #region ISerializable Members

        /// <summary>
        /// Adds the object extra serialization information to the provided serialization object model
        /// </summary>
        [SecurityPermissionAttribute( SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter )]
        void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context) 
        {
			#region Headers

            if ( this.ShouldSerializeAllowCellSizing() )
				Utils.SerializeProperty( info, "AllowCellSizing", this.AllowCellSizing );

            if ( this.ShouldSerializeAllowLabelSizing() )
				Utils.SerializeProperty( info, "AllowLabelSizing", this.AllowLabelSizing );

            if ( this.ShouldSerializeCellInsets() )
				Utils.SerializeProperty( info, "CellInsets", this.CellInsets );

            if ( this.ShouldSerializeLabelInsets() )
				Utils.SerializeProperty( info, "LabelInsets", this.LabelInsets );

			if ( this.ShouldSerializeLabelPosition() )
				Utils.SerializeProperty( info, "LabelPosition", this.LabelPosition );

			if ( this.ShouldSerializeLabelSpan() )
				Utils.SerializeProperty( info, "LabelSpan", this.LabelSpan );

			if ( this.ShouldSerializeMinimumCellSize() )
				Utils.SerializeProperty( info, "MinimumCellSize", this.MinimumCellSize );

			if ( this.ShouldSerializeMinimumLabelSize() )
				Utils.SerializeProperty( info, "MinimumLabelSize", this.MinimumLabelSize );

			if ( this.ShouldSerializeOriginX() )
				Utils.SerializeProperty( info, "OriginX", this.OriginX );

			if ( this.ShouldSerializeOriginY() )
				Utils.SerializeProperty( info, "OriginY", this.OriginY );

			if ( this.ShouldSerializePreferredCellSize() )
				Utils.SerializeProperty( info, "PreferredCellSize", this.PreferredCellSize );

			if ( this.ShouldSerializePreferredLabelSize() )
				Utils.SerializeProperty( info, "PreferredLabelSize", this.PreferredLabelSize );

			if ( this.ShouldSerializeSpanX() )
				Utils.SerializeProperty( info, "SpanX", this.SpanX );

			if ( this.ShouldSerializeSpanY() )
				Utils.SerializeProperty( info, "SpanY", this.SpanY );

			if ( this.ShouldSerializeWeightX() )
				Utils.SerializeProperty( info, "WeightX", this.WeightX );

			if ( this.ShouldSerializeWeightY() )
				Utils.SerializeProperty( info, "WeightY", this.WeightY );
			#endregion //Headers
			// The tag is written under the same name that the deserializing constructor switches
			// on.
			if ( this.ShouldSerializeTag() )
				this.SerializeTag( info, Infragistics.Win.UltraWinTree.UltraTreeNodeLayoutInfo.TagSerializationName );

            // Call GetObjectData to give derived classes a chance to
            // serialize their own state.
            //
            this.GetObjectData(info, context);
        }

        /// <summary>
        /// Used to restore the state of this object.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        protected UltraTreeNodeLayoutInfo(SerializationInfo info, StreamingContext context) 
        {
            // Reset runs first so that any entry missing from the stream keeps its default. Fields
            // are then written directly, so no change notifications are raised while loading.
            this.Reset();

            System.Runtime.Serialization.SerializationInfoEnumerator enumerator = 
                info.GetEnumerator();

            while ( enumerator.MoveNext() )
            {
                SerializationEntry entry = enumerator.Current;
				switch ( entry.Name )
				{

					#region Headers
					case "AllowCellSizing":
						this.allowCellSizing = (LayoutSizing) Utils.DeserializeProperty( entry, typeof(LayoutSizing), this.allowCellSizing );
						break;

					case "AllowLabelSizing":
						this.allowLabelSizing = (LayoutSizing) Utils.DeserializeProperty( entry, typeof(LayoutSizing), this.allowLabelSizing );
						break;

					case "CellInsets":
						// An inset loaded this way has no change handler attached until
						// OnDeserialization runs.
						this.cellInsets = (Infragistics.Win.Layout.Insets) Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Layout.Insets), this.cellInsets );
						break;

					case "LabelInsets":
						this.labelInsets = (Infragistics.Win.Layout.Insets) Utils.DeserializeProperty( entry, typeof(Infragistics.Win.Layout.Insets), this.labelInsets );
						break;

					case "LabelPosition":
						this.labelPosition = (NodeLayoutLabelPosition) Utils.DeserializeProperty( entry, typeof(NodeLayoutLabelPosition), this.labelPosition );
						break;

					case "LabelSpan":
						this.labelSpan = (int) Utils.DeserializeProperty( entry, typeof(int), this.labelSpan );
						break;

					case "MinimumCellSize":
						this.minimumCellSize = (System.Drawing.Size) Utils.DeserializeProperty( entry, typeof(System.Drawing.Size), this.minimumCellSize );
						break;

					case "MinimumLabelSize":
						this.minimumLabelSize = (System.Drawing.Size) Utils.DeserializeProperty( entry, typeof(System.Drawing.Size), this.minimumLabelSize );
						break;

					case "OriginX":
						this.originX = (int) Utils.DeserializeProperty( entry, typeof(int), this.originX );
						break;

					case "OriginY":
						this.originY = (int) Utils.DeserializeProperty( entry, typeof(int), this.originY );
						break;

					case "PreferredCellSize":
						this.preferredCellSize = (System.Drawing.Size) Utils.DeserializeProperty( entry, typeof(System.Drawing.Size), this.preferredCellSize );
						break;

					case "PreferredLabelSize":
						// Reads the stored preferred label size into preferredLabelSize; the
						// fallback passed in is this.preferredCellSize, so an entry that cannot be
						// read yields the cell size.
						this.preferredLabelSize = (System.Drawing.Size) Utils.DeserializeProperty( entry, typeof(System.Drawing.Size), this.preferredCellSize );
						break;

					case "SpanX":
						this.spanX = (int) Utils.DeserializeProperty( entry, typeof(int), this.spanX );
						break;

					case "SpanY":
						this.spanY = (int) Utils.DeserializeProperty( entry, typeof(int), this.spanY );
						break;

					case "WeightX":
						this.weightX = (float) Utils.DeserializeProperty( entry, typeof(float), this.weightX );
						break;

					case "WeightY":
						this.weightY = (float) Utils.DeserializeProperty( entry, typeof(float), this.weightY );
						break;

					#endregion //Headers
					case Infragistics.Win.UltraWinTree.UltraTreeNodeLayoutInfo.TagSerializationName :
						this.DeserializeTag( info, Infragistics.Win.UltraWinTree.UltraTreeNodeLayoutInfo.TagSerializationName );
						break;

				}
            }
        }

        /// <summary>
        /// Called when the object is serialized.
        /// </summary>
        [SecurityPermissionAttribute(SecurityAction.LinkDemand, SerializationFormatter = true)]
        protected virtual void GetObjectData(SerializationInfo info, StreamingContext context) 
        {
        }
        #endregion //ISerializable Members

        #region IDeserializationCallback Members

        void IDeserializationCallback.OnDeserialization(object sender)
        {
			// This attaches the change handlers to insets that the constructor assigned directly.
			// Without them, later inset edits would not bubble up.
			if ( this.cellInsets != null )
				this.cellInsets.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

			if ( this.labelInsets != null )
				this.labelInsets.SubObjectPropChanged += new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );

            this.OnDeserialization();
        }

        /// <summary>
        /// Called when object has been deserialized.
        /// </summary>
        protected virtual void OnDeserialization()
        {
        }
        #endregion //IDeserializationCallback Members

        #endregion //Serialization/Deserialization Code

		#region OnDispose

		/// <summary>
		/// Called just before object is disposed of.
        /// </summary>
        protected override void OnDispose()
        {
            // The handler is unhooked before Dispose, and the field is cleared, so a later getter
            // call builds a new, freshly hooked instance.
            if (this.cellInsets != null)
            {
                this.cellInsets.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                this.cellInsets.Dispose();
                this.cellInsets = null;
            }

            if (this.labelInsets != null)
            {
                this.labelInsets.SubObjectPropChanged -= new Infragistics.Shared.SubObjectPropChangeEventHandler( this.SubObjectPropChangeHandler );
                this.labelInsets.Dispose();
                this.labelInsets = null;
            }
        }
		#endregion //OnDispose

    }
}
