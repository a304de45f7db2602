namespace Infragistics.Win.UltraWinTree
{
    using Infragistics.Shared;
    using Infragistics.Shared.Serialization;
    using Infragistics.Win.AppStyling;
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Security.Permissions;
    using System.Drawing.Design;

    /// <summary>
    /// Works out a column set's effective settings. The column set's own non-Default value wins,
    /// then the shared ColumnSettings value, then a fixed fallback.
    /// </summary>
    internal class ColumnSetSettingsResolved
    {
        private UltraTreeColumnSet columnSet;
        private ColumnBorderStyleCache borderStyleCache;

        internal ColumnSetSettingsResolved(UltraTreeColumnSet columnSet)
        {
            this.columnSet = columnSet;
        }

        private ColumnBorderStyleCache BorderStyleCache
        {
            get 
            {
                // Created lazily and then kept. It is checked against ColumnSettings on every
                // access, before any cached value is read.
                if (this.borderStyleCache == null)
                    this.borderStyleCache = new ColumnBorderStyleCache();

                this.borderStyleCache.VerifyVersionNumber(this.ColumnSettings);

                return this.borderStyleCache; 
            }
        }

        internal UIElementBorderStyle BorderStyleCell
        {
            get
            {
                ColumnBorderStyleCache borderStyleCache = this.BorderStyleCache;
                // Default in the cache means "not yet resolved". Any other value is returned as is
                // until the cache is reset.
                if (borderStyleCache.borderStyleCell == UIElementBorderStyle.Default)
                {
                    UltraTree control = this.columnSet.Control;

                    // Without a control there is no app style or view style to consult. None is
                    // returned and nothing is cached, so the value is worked out again once a
                    // control is set.
                    if (control == null)
                        return UIElementBorderStyle.None;

                    UltraTreeRole role = control.ComponentRole as UltraTreeRole;

                    // Without an app-style role only the control's own settings take part.
                    ResolutionOrderInfo resolutionOrderInfo = role != null
                        ? role.GetResolutionOrderInfo()
                        : new ResolutionOrderInfo(ResolutionOrder.ControlOnly);

                    UIRole uiRole = role != null
                        ? role.GetRole(UltraTreeRoleInfo.ToInteger(UltraTreeApplicationStylingRole.TreeCell))
                        : null;

                    UIElementBorderStyle returnValue = UIElementBorderStyle.Default;
                    UIElementBorderStyle styleBefore = (uiRole == null ? UIElementBorderStyle.Default : uiRole.BorderStyle);
                    // The column set's own value is tried before the shared ColumnSettings value.
                    UIElementBorderStyle cs = (this.ColumnSet == null ? UIElementBorderStyle.Default : this.ColumnSet.BorderStyleCell);
                    UIElementBorderStyle styles = (this.ColumnSettings == null ? UIElementBorderStyle.Default : this.ColumnSettings.BorderStyleCell);

                    // Resolution order: app style (before), column set, shared settings, app style
                    // (after), view-style default. Each later step runs only while the result is
                    // still Default.
                    if (resolutionOrderInfo.UseStyleBefore)
                    {
                        returnValue = styleBefore;
                    }

                    if (returnValue == UIElementBorderStyle.Default && resolutionOrderInfo.UseControlInfo)
                    {
                        if (cs != UIElementBorderStyle.Default)
                            returnValue = cs;
                        else if (styles != UIElementBorderStyle.Default)
                            returnValue = styles;
                    }

                    if (returnValue == UIElementBorderStyle.Default && resolutionOrderInfo.UseStyleAfter)
                    {
                        // The same role value serves as the "after" style. It only matters when
                        // the "before" step was skipped.
                        returnValue = styleBefore;
                    }

                    if (returnValue == UIElementBorderStyle.Default)
                    {
                        // Final fallback depends on view style: no cell borders in OutlookExpress
                        // view, solid borders otherwise.
                        if (control.IsViewStyleOutlookExpress)
                            returnValue = UIElementBorderStyle.None;
                        else
                            returnValue = UIElementBorderStyle.Solid;
                    }

                    if (returnValue == UIElementBorderStyle.Default)
                    {
                        returnValue = UIElementBorderStyle.RaisedSoft;
                    }

                    borderStyleCache.borderStyleCell = returnValue;
                }

                return borderStyleCache.borderStyleCell;
            }
        }

        internal UltraTreeColumnSet ColumnSet
        {
            get 
            {
                return this.columnSet;
            }
        }

        internal UltraTreeColumnSettings ColumnSettings
        {
            get 
            {
                return this.columnSet.ColumnSettings;
            }
        }

        internal NodeLayoutLabelStyle LabelStyle
        {
            get
            {
                // With both levels at Default the style is Separate. That also makes
                // HeadersInSeparateArea true.
                NodeLayoutLabelStyle colsetStyle = this.columnSet.LabelStyle;
                NodeLayoutLabelStyle colsetsStyle = this.columnSet.ColumnSettings == null ? NodeLayoutLabelStyle.Default : this.columnSet.ColumnSettings.LabelStyle;

                if (colsetStyle != NodeLayoutLabelStyle.Default)
                    return colsetStyle;

                if (colsetsStyle != NodeLayoutLabelStyle.Default)
                    return colsetsStyle;

                return NodeLayoutLabelStyle.Separate;
            }
        }

        internal NodeLayoutLabelPosition LabelPosition
        {
            get
            {
                bool headersInSeparateArea = this.HeadersInSeparateArea;

                // Read after HeadersInSeparateArea, which the override below depends on.
                NodeLayoutLabelPosition colsetStyleLabelPosition = this.columnSet.LabelPosition;
                NodeLayoutLabelPosition colsetsStyleLabelPostion = this.ColumnSettings == null ? NodeLayoutLabelPosition.Default : this.ColumnSettings.LabelPosition;

                NodeLayoutLabelPosition returnValue = NodeLayoutLabelPosition.Default;

                if (colsetStyleLabelPosition != NodeLayoutLabelPosition.Default)
                    returnValue = colsetStyleLabelPosition;
                else if (colsetsStyleLabelPostion != NodeLayoutLabelPosition.Default)
                    returnValue = colsetsStyleLabelPostion;
                else
                    returnValue = NodeLayoutLabelPosition.Top;

                // we must override what the user has done if there is a seperate header area, 
                // since we cant have the the cell and labels in different areas (except when 
                // the position is none, thats handled in the embedding)
                //
                if (headersInSeparateArea && returnValue != NodeLayoutLabelPosition.None)
                    returnValue = NodeLayoutLabelPosition.Top;

                if (returnValue != NodeLayoutLabelPosition.Default)
                    return returnValue;

                return NodeLayoutLabelPosition.Top;
            }
        }

        internal bool HeadersInSeparateArea
        {
            get
            {
                // True also when neither level sets a label style, since LabelStyle then falls
                // back to Separate.
                return this.LabelStyle == NodeLayoutLabelStyle.Separate;
            }
        }

        internal  Infragistics.Win.Layout.GridBagLayoutAllowMoving AllowColMoving
        {
            get
            {
                // In design mode every kind of move is allowed, whatever the column set or shared
                // settings say.
                if (this.ColumnSettings != null && this.ColumnSettings.DesignMode)
                    return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;

                Infragistics.Win.Layout.GridBagLayoutAllowMoving colsetStyle = this.columnSet.AllowColMoving;
                Infragistics.Win.Layout.GridBagLayoutAllowMoving colsetsStyle = this.ColumnSettings == null ? Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default : this.ColumnSettings.AllowColMoving;

                if (colsetStyle != Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default)
                    return colsetStyle;

                if (colsetsStyle != Infragistics.Win.Layout.GridBagLayoutAllowMoving.Default)
                    return colsetsStyle;

                // Fallback when neither level sets a value.
                return Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowOriginXChange;
            }
        }

        internal Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowCellSpanSizing
        {
            get
            {
                // Design mode allows all span sizing regardless of the other settings.
                if (this.ColumnSettings != null && this.ColumnSettings.DesignMode)
                    return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll;

                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing colsetStyle = this.columnSet.AllowCellSpanSizing;
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing colsetsStyle = this.ColumnSettings == null ? Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default : this.ColumnSettings.AllowCellSpanSizing;

                if (colsetStyle != Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default)
                    return colsetStyle;

                if (colsetsStyle != Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default)
                    return colsetsStyle;

                // By default cell spans cannot be resized.
                return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            }
        }

        internal Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing AllowLabelSpanSizing
        {
            get
            {
                // Design mode allows all span sizing regardless of the other settings.
                if (this.ColumnSettings != null && this.ColumnSettings.DesignMode)
                    return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.AllowAll;

                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing colsetStyle = this.columnSet.AllowLabelSpanSizing;
                Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing colsetsStyle = this.ColumnSettings == null ? Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default : this.ColumnSettings.AllowLabelSpanSizing;

                if (colsetStyle != Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default)
                    return colsetStyle;

                if (colsetsStyle != Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.Default)
                    return colsetsStyle;

                return Infragistics.Win.Layout.GridBagLayoutAllowSpanSizing.None;
            }
        }

        /// <summary>
        /// Falls back to the first column when none is set explicitly. Returns null when there is
        /// no column set or it has no columns.
        /// </summary>
        internal UltraTreeNodeColumn NodeTextColumn
        {
            get
            {
                if (this.ColumnSet == null)
                    return null;

                if (this.ColumnSet.NodeTextColumn != null)
                    return this.ColumnSet.NodeTextColumn;

                if (this.ColumnSet.Columns.Count == 0)
                    return null;

                return this.ColumnSet.Columns[0];
            }
        }
        
    }

    /// <summary>
    /// Maps a column of this column set (the display set) to the matching column of another column
    /// set (a data set). Results are cached per data set.
    /// </summary>
    internal class DataColumnFromDisplayColumnCache
    {
        private UltraTreeColumnSet columnSet;
        private int version;
        private System.Collections.Generic.Dictionary<UltraTreeColumnSet, System.Collections.Generic.Dictionary<UltraTreeNodeColumn, UltraTreeNodeColumn>> dataColumnSets;

        internal DataColumnFromDisplayColumnCache(UltraTreeColumnSet columnSet)
        {
            this.columnSet = columnSet;
        }
        
        internal UltraTreeNodeColumn DataColumnFromDisplayColumn(UltraTreeColumnSet dataColumnSet, UltraTreeNodeColumn displayColumn)
        {
            UltraTreeColumnSet cs = this.columnSet;

            // A column set maps onto itself, so no lookup or caching is needed.
            if (cs == dataColumnSet)
                return displayColumn;

            if (dataColumnSets == null)
                dataColumnSets = new System.Collections.Generic.Dictionary<UltraTreeColumnSet, System.Collections.Generic.Dictionary<UltraTreeNodeColumn, UltraTreeNodeColumn>>();

            // Without a control the check equals the stored version, so the cache is never
            // cleared. With a control, any change to ColumnSetVersion drops every cached mapping.
            int check = columnSet.Control == null ? this.version : columnSet.Control.ColumnSetVersion;
            if (this.version != check)
            {
                this.version = check;
                this.dataColumnSets.Clear();
            }

            System.Collections.Generic.Dictionary<UltraTreeNodeColumn, UltraTreeNodeColumn> perColTypeMapping = null;
            
            if (!this.dataColumnSets.ContainsKey(dataColumnSet))
            {
                perColTypeMapping = new System.Collections.Generic.Dictionary<UltraTreeNodeColumn, UltraTreeNodeColumn>();
                this.dataColumnSets.Add(dataColumnSet, perColTypeMapping);
            }
            else
            {
                perColTypeMapping = this.dataColumnSets[dataColumnSet];
            }

            UltraTreeNodeColumn rv = null;

            // Cached results are returned before any search.
            if (perColTypeMapping.Count > 0)
            {
                if (perColTypeMapping.TryGetValue(displayColumn, out rv))
                {
                    return rv;
                }
            }
            
            VisibleColumnsCollection displayColumns = cs.VisibleColumns;
            TreeColumnsCollection dataColumns = dataColumnSet.Columns;

            string key = displayColumn.Key;

            // An empty or null key skips the MapToColumn search.
            if (key != null && key.Length > 0)
            {
                // First choice: the first non-chaptered data column whose MapToColumn equals the
                // display key, ignoring case. For example, display key "Size" matches a data
                // column with MapToColumn "SIZE".
                for (int i = 0; i < dataColumns.Count; i++)
                {
                    UltraTreeNodeColumn dc = dataColumns[i];

                    if (dc.IsChaptered)
                        continue;

                    string dccs = dc.MapToColumn;

                    if (dccs != null &&
                        dccs.Length > 0 &&
                        string.Equals(key, dccs, StringComparison.OrdinalIgnoreCase))
                    {
                        rv = dc;
                        break;
                    }
                }
            }
            
            // thid gets the next logical column as well.
            if (rv == null)
            {
                // Second choice: a non-chaptered data column with the same key. Third: the data
                // column at the same index. If that index is past the end, or the column there is
                // chaptered, the display column itself is used. For example, display index 2 with
                // only 2 data columns gives 2 > 1, so the display column is returned.
                if (key != null && key.Length > 0 && dataColumns.Exists(key) && !dataColumns[key].IsChaptered)
                {
                    rv = dataColumns[key];
                }
                else if (displayColumn.Index > dataColumns.Count - 1)
                {
                    rv = displayColumn;
                }
                else
                {
                    rv = dataColumns[displayColumn.Index];
                    rv = rv.IsChaptered ? displayColumn : rv;
                }
            }

            if (rv != null)
            {
                // Guarded so a mapping already present is never added twice.
                if (!perColTypeMapping.ContainsKey(displayColumn))
                    perColTypeMapping.Add(displayColumn, rv);
                return rv;
            }

            return displayColumn;
        }

    }

    /// <summary>
    /// Represents a collection of UltraTreeColumnSet objects
    /// </summary>
	[ ListBindable( false ),
	Serializable()]
    [Editor("Infragistics.Shared.KeyedSubObjectsCollectionEditor, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb", typeof(UITypeEditor))]      
    public class ColumnSetsCollection : KeyedSubObjectsCollectionBase, 
			System.Collections.IList, 
			System.Runtime.Serialization.ISerializable, 
			System.Runtime.Serialization.IDeserializationCallback
    {
		#region Private Vars

		private UltraTree owningControl = null;
		private int initialCapacity = 5;
		#endregion Private Vars

		#region Constructor
		internal ColumnSetsCollection( int initialCapacity ) : base()
		{
			this.initialCapacity = initialCapacity;
		}
		
		internal ColumnSetsCollection( UltraTree owningControl )
		{
			this.owningControl = owningControl;
		}

        /// <summary>
        /// We need this protected constructor to allow the developer to derive from
        /// the UltraTreeColumnSetCollection and guarantee that any user instatiations
        /// of columnsetscollections are of the new derived type.
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
		protected ColumnSetsCollection(SerializationInfo info, StreamingContext context)
		{
            // Column sets are picked out by value type rather than by entry name. They are added
            // in enumeration order straight to List, bypassing InsertHelper. Change handlers and
            // the control are hooked up later in OnDeserialization.
            SerializationInfoEnumerator enumerator = info.GetEnumerator();
            while (enumerator.MoveNext())
            {
                SerializationEntry entry = enumerator.Current;
                if (entry.Value is UltraTreeColumnSet)
                {
                    UltraTreeColumnSet columnSet = (UltraTreeColumnSet)Utils.DeserializeProperty(
                        entry, typeof(UltraTreeColumnSet), null);

                    if (columnSet != null)
                        this.List.Add(columnSet);
                }
                else
                {
                    switch (entry.Name)
                    {
                        case "Count":
                            // The stored count can only raise the initial capacity, never lower
                            // it.
                            this.initialCapacity = Math.Max(this.initialCapacity, (int)Utils.DeserializeProperty(
                                entry, typeof(int), this.initialCapacity));
                            break;

                        case TagSerializationName:
                            this.DeserializeTag(info, TagSerializationName);
                            break;
                    }
                }
            }
		}
		#endregion //Constructor

		#region ISerializable implementation

        [SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes "Count", then each column set under its index as the name, then the tag. The
			// deserialization constructor reads these back.
			Utils.SerializeProperty( info, "Count", this.Count );

			for ( int i = 0; i < this.Count; i++ )
				Utils.SerializeProperty( info, i.ToString(), this[ i ] );

			this.SerializeTag( info );
		}
		#endregion ISerializable implementation

		#region IList Impl

		/// <summary>
		/// Anything that is not an UltraTreeColumnSet, including null, is rejected with
		/// ArgumentException.
		/// </summary>
		int System.Collections.IList.Add(Object value)
		{
			UltraTreeColumnSet tempCS = value as UltraTreeColumnSet;
			if (tempCS == null) 
				throw new System.ArgumentException();

			return this.AddHelper(tempCS, true);
		}

		void System.Collections.IList.Insert(int index, Object value)
		{
			UltraTreeColumnSet tempCS = value as UltraTreeColumnSet;
			if (tempCS == null) 
				throw new System.ArgumentException();

			this.InsertHelper(index, tempCS, true);
		}

		void System.Collections.IList.Remove(Object value)
		{
			UltraTreeColumnSet tempCS = value as UltraTreeColumnSet;
			if (tempCS == null) 
				throw new System.ArgumentException();
            
			this.RemoveHelper(tempCS, true);
		}
        
		Object System.Collections.IList.this[int index]
		{
			get 
			{
				return this.GetItem(index);
			}
			set
			{						
				UltraTreeColumnSet tempCS = value as UltraTreeColumnSet;
				// Replacement is a remove followed by an insert at the same index. Each step
				// raises its own ColumnSets notification.
				this.RemoveAt( index );
				this.InsertHelper( index, tempCS, true );
			}
		}

		bool System.Collections.IList.Contains(Object value)
		{
			return this.Contains(value);
		}

		#endregion IList Impl

		#region Properties

		/// <summary>
		/// Returns the columnset at the specified position in the collection.
		/// </summary>
		public UltraTreeColumnSet this[ string key ]
		{
			get 
			{
				return this.GetItem( key ) as UltraTreeColumnSet;
			}
		}

		/// <summary>
		/// Returns the columnset at the specified position in the collection.
		/// </summary>
		public UltraTreeColumnSet this[ int index ]
		{
			get 
			{
				return this.GetItem( index ) as UltraTreeColumnSet;
			}
		}
		
		/// <summary>
		/// Returns a bool indicating if the items in this collection can be duplicated
		/// </summary>
		protected override bool AllowMultipleEmptyKeys
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns whether the collection can change in size by adding or removing elements
		/// </summary>
		public bool IsFixedSize
		{
			get
			 {
				 return false;
			 }
		}
		
		/// <summary>
		/// Returns the associated UltraTreeControl.
		/// </summary>
		public UltraTree Control
		{
			get
			{
				return this.owningControl;	
			}
		}

		/// <summary>
		/// Returns the initial capacity for the collection
		/// </summary>
		//We want to hide these properties from the end developer
		//as they are not useful and will just muddle the interface.
		[ Browsable ( false ),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		protected override int InitialCapacity
		{
			get
			{ 
				return this.initialCapacity; 
			}
		}
		
		/// <summary>
		/// Returns true if the collection is read-only
		/// </summary>
		//We want to hide these properties from the end developer
		//as they are not useful and will just muddle the interface.
		[ Browsable ( false ),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden) ]
		public override bool IsReadOnly
		{
			get
			{ 
				return false; 
			}
		}
		#endregion Properties

		#region Methods

		/// <summary>
		/// Adds an <b>UltraTreeColumnSet</b> to the collection.
		/// </summary>
		/// <param name="columnSet">The <b>UltraTreeColumnSet</b> to add to the control.</param>
		/// <returns>The index of the <b>UltraTreeColumnSet</b> in the collection.</returns>
		public int Add( UltraTreeColumnSet columnSet )
		{
			return this.AddHelper( columnSet, true );
		}

		/// <summary>
		/// Creates and adds an <b>UltraTreeColumnSet</b> to the collection
		/// </summary>
		/// <param name="key">The key of the <b>UltraTreeColumnSet</b>.</param>
		/// <returns>The <b>UltraTreeColumnSet</b> added to the control.</returns>
		public UltraTreeColumnSet Add( string key )
		{
			UltraTreeColumnSet cs = new UltraTreeColumnSet( this.owningControl, key );
			this.AddHelper( cs, true );
			return cs;
		}

		/// <summary>
		/// Inserts an <b>UltraTreeColumnSet</b> into the collection at the specified location.
		/// </summary>
		/// <param name="index">The zero-based index of the location at which to insert the value. </param>
		/// <param name="columnSet">The <b>UltraTreeColumnSet</b> to insert into the collection.</param>
		public void Insert( int index, UltraTreeColumnSet columnSet )
		{
			this.InsertHelper( index, columnSet, true );
		}

		/// <summary>
		/// Removes an <b>UltraTreeColumnSet</b> from the collection.
		/// </summary>
		/// <param name="value">The <b>UltraTreeColumnSet</b> to remove from the collection</param>
		public void Remove( UltraTreeColumnSet value )
		{
			// Unhooked before removal so later changes to the removed set no longer bubble up as
			// ColumnSets changes.
			value.SubObjectPropChanged -= base.SubObjectPropChangeHandler;
			base.InternalRemove(value);

			this.NotifyPropChange(PropertyIds.ColumnSets, null);
		}

		/// <summary>
		/// Removes the item in the collection at the specified index.
		/// </summary>
		/// <param name="index"></param>
		public void RemoveAt(int index)
		{
			this.Remove( this[ index ] );
		}
		
		/// <summary>
		/// Clears all items from the collection
		/// </summary>
		public void Clear()
		{
			if ( this.Count > 0 )
			{
				// Walks backwards so removing items does not shift the ones still to visit. Items
				// are removed without individual notifications, and a single notification follows.
				for ( int i = this.Count - 1; i >= 0; i-- )
					this.RemoveHelper( this[ i ], false );
			}

			this.NotifyPropChange( PropertyIds.ColumnSets );
		}

		/// <summary>
		/// The ToString function is overridden to display for code generation
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Returns an empty string for code generation.
			return String.Empty;
		}

		/// <summary>
		/// Returns the enumerator for this collection.
		/// </summary>
		public ColumnSetEnumerator GetEnumerator()
		{
			return new ColumnSetEnumerator( this );
		}
		/// <summary>
		/// Initializes the control
		/// </summary>
		/// <param name="control">The UltraTree reference</param>
		internal void InitControl( UltraTree control )
		{
			// The control is stored first so later inserts pass it to new column sets. Then it is
			// pushed to every existing set.
			this.owningControl = control;

			for ( int i = 0; i < this.Count; i ++ )
			{
				UltraTreeColumnSet cs = this[ i ];
				cs.InitControl( control );
			}
		}
		/// <summary>
		/// Appends at the end by inserting at Count.
		/// </summary>
		internal int AddHelper( UltraTreeColumnSet columnSet, bool notify )
		{
			this.InsertHelper( this.Count, columnSet, notify );

			return this.Count - 1;
		}


		void InsertHelper( int index, UltraTreeColumnSet columnSet, bool notify )
		{
			// Only inherited objects are allowed during Init
			//
			if ( this.owningControl != null &&
				this.owningControl.Initializing )
			{
				int ix = this.IndexOf( columnSet.Key );
				bool inherited = ix >= 0 ? this[ ix ].Inherited : false;
				if ( inherited )
					return;
			}

			// Order matters: insert, hook change handler, give the set its control, and only then
			// notify. Listeners therefore see a fully set-up column set.
			this.InternalInsert(index, columnSet);

			columnSet.SubObjectPropChanged += base.SubObjectPropChangeHandler;

			columnSet.InitControl( this.owningControl );

			if ( notify )
				this.NotifyPropChange( PropertyIds.ColumnSets );
		}

		void RemoveHelper( UltraTreeColumnSet columnSet, bool notify )
		{
			columnSet.SubObjectPropChanged -= this.SubObjectPropChangeHandler;

			this.InternalRemove(columnSet);

			if ( notify )
				this.NotifyPropChange( PropertyIds.ColumnSets );
		}

		internal bool ShouldSerialize()
		{
			// Serialized when there is at least one column set or a tag to keep.
			if ( this.Count > 0 )
				return true;

			return this.ShouldSerializeTag( );
		}

		#endregion Methods

		#region Overriden Callbacks

        /// <summary>
        /// Called when a property on a contained object is changed.
        /// </summary>
        /// <param name="propChangeInfo">The PropChangeInfo associated with the notification</param>
		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// Any change inside a contained column set is raised as a ColumnSets change, with the
			// inner change info passed along.
			this.NotifyPropChange(PropertyIds.ColumnSets, propChangeInfo );
		}
		#endregion Overriden Callbacks

		#region IDeserializationCallback implementation
        /// <summary>
        /// <see cref="IDeserializationCallback.OnDeserialization"/>
        /// </summary>
        /// <param name="sender">The sender</param>
		void IDeserializationCallback.OnDeserialization( object sender )
		{
			// Completes deserialization. Sets added by the deserialization constructor still need
			// their control and change handler. The handler is hooked here only, so this must run
			// once per deserialized instance.
			for ( int i = 0; i < this.Count; i ++ )
			{
				UltraTreeColumnSet cs = this[ i ];
				cs.InitControl( this.owningControl );
				cs.SubObjectPropChanged += base.SubObjectPropChangeHandler;
			}

			// Runs after every set is hooked up, so derived types see a ready collection.
			this.OnDeserialization();
		}

		/// <summary>
		/// Called after the item is deserialized
		/// </summary>
		protected virtual void OnDeserialization()
		{
		}
		#endregion IDeserializationCallback implementation

		#region ColumnSetEnumerator class

		/// <summary>
		/// An iterator for the <see cref="ColumnSetsCollection"/> collection. 
		/// This is a class that supports iterating through all <see cref="UltraTreeColumnSet"/> objects 
		/// in a <see cref="ColumnSetsCollection"/> collection. This enumerator iterates over all of 
		/// the <see cref="UltraTreeColumnSet"/> objects in an <see cref="ColumnSetsCollection"/> colleciton.
		/// </summary>
		public class ColumnSetEnumerator: DisposableObjectEnumeratorBase
		{
			internal ColumnSetEnumerator( ColumnSetsCollection columnSets ): base ( columnSets )
			{ }

			/// <summary>
			/// Gets the current <see cref="UltraTreeColumnSet"/> object in an <see cref="ColumnSetsCollection"/> 
			/// collection. Read-only.
			/// </summary>
			/// <returns>An <see cref="UltraTreeColumnSet"/> object.</returns>
			/// <remarks>
			/// <p class="body">The Current property is undefined if the enumerator does not point to an element. 
			/// An enumerator does not point to an element in any of the following cases:</P>
			/// <ol class="body">
			/// <li>The enumerator is positioned before the first item in the collection after it is created</li>
			/// <li>The enumerator is positioned after the last element in the collection 
			/// (after MoveNext returns <b>false="false"</b>)</li>
			/// </ol></remarks>
			public UltraTreeColumnSet Current 
			{ 
				get
				{ 
					// Typed view over the base enumerator's Current. It is only valid while the
					// enumerator is on an element.
					return (UltraTreeColumnSet)((System.Collections.IEnumerator)this).Current; 
				}
			}
		}
		#endregion ColumnSetEnumerator class
	}
}
