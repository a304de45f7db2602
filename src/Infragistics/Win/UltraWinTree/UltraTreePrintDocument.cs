/*
 * Prints an UltraTree by copying the assigned source tree into a second UltraTree that is handed
 * to OnTreeControlCreated, and laying that copy out on pages. OnBeginPrint requires a Tree, marks
 * a print as running and starts a lazily created PrintManager. OnTreeControlCreated copies layout,
 * data bindings and editor components from the source tree and applies print settings around the
 * InitializeTree event. The page-level overrides then pass each page's start, body and end to the
 * manager. The isPrintInProgress flag blocks changes to Tree and calls to Reset while a print
 * runs. When printing ends, the manager is disposed and cleared, so the next print gets a new one.
 */
#pragma warning disable 109
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.Printing;
using Infragistics.Win.UltraWinTree.Printing;
using Infragistics.Win.UltraMessageBox;
namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	///	This component will print the UltraTree control.
	/// </summary>
	[LicenseProvider(typeof(Infragistics.Shared.UltraLicenseProvider))]
	[Infragistics.InfragisticsFeature(FeatureName = "UltraTreePrintDocument")]
	[ToolboxBitmap(typeof(UltraTree), "ToolboxBitmaps.CLR2.UltraTreePrintDocument.png")]
	[Designer("Infragistics.Win.UltraWinTree.UltraTreePrintDocumentDesigner, Infragistics4.Win.v19.1.Design, Version=19.1.20191.150, Culture=neutral, PublicKeyToken=7dd5c3163f2cd0cb")]
	[LocalizedDescription("LD_UltraTreePrintDocument")]
 	public class UltraTreePrintDocument : UltraPrintDocument, IUltraLicensedComponent
    {       
        #region Infragistics Source Cleanup (Region)

		#region Member Variables

        /// <summary>
        /// Set by the constructor from license validation. It stays null if validation throws
        /// FileNotFoundException or returns something other than an UltraLicense. It is disposed in
        /// Dispose and returned by IUltraLicensedComponent.License.
        /// </summary>
        private UltraLicense license;

        /// <summary>
        /// Not applied to the source tree; OnTreeControlCreated assigns it to each print tree as
        /// that tree is created.
        /// </summary>
        private IUIElementCreationFilter creationFilter;

        /// <summary>
        /// Like creationFilter, this is only pushed onto the print tree in OnTreeControlCreated, so
        /// changing it affects trees created afterwards.
        /// </summary>
        private IUIElementDrawFilter drawFilter;

        /// <summary>
        /// The source tree whose content is copied for printing. Its Disposed event stays hooked
        /// for as long as it is assigned here.
        /// </summary>
        private UltraTree tree;

        /// <summary>
        /// Set in OnBeginPrint once a Tree is confirmed, and cleared in OnEndPrint or OnPrintEnded.
        /// While it is true, the Tree setter and Reset throw.
        /// </summary>
        private bool isPrintInProgress;

		/// <summary>
		/// Created only on demand by ComponentContainer and disposed with this component.
		/// </summary>
		private IContainer componentContainer;

        /// <summary>
        /// Backing field for the lazily created PrintManager. The page overrides read this field
        /// rather than the property, so they never create a manager after it has been disposed.
        /// </summary>
        private PrintManager printManager;

		#endregion // Member Variables

		#region Constructors

		// compound component constructor
		public UltraTreePrintDocument() : this(null)
		{
		}

		// container constructor
		public UltraTreePrintDocument(IContainer container) : base(container)
		{
			// Only FileNotFoundException is caught here, and in that case license stays null. Any
			// other validation exception propagates out of the constructor.
			try
			{
				this.license = LicenseManager.Validate(typeof(UltraTreePrintDocument), this) as UltraLicense;
			}
			catch(System.IO.FileNotFoundException)
			{
			}

			// Landscape is the starting page orientation; callers can still change
			// DefaultPageSettings afterwards.
			this.DefaultPageSettings.Landscape = true;
		}

		#endregion // Constructors
    
		#region Public Properties

		/// <summary>
		///	The IUIElementCreationFilter.
		/// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUIElementCreationFilter CreationFilter 
        {
            get { return creationFilter; }
            set
            {
                // The equality guard stops a notification from being raised when the same filter
                // is assigned again.
                if (value == this.creationFilter)
                    return;

                this.creationFilter = value;
                this.NotifyPropChange(PropertyIds.CreationFilter);
            }
        }

        /// <summary>
        /// The IUIElementDrawFilter. 
        /// </summary>
        [Browsable(false)]
        [DefaultValue(null)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUIElementDrawFilter DrawFilter 
        {
            get { return drawFilter; }
            set
            {
                // Same guard as CreationFilter: assigning the current filter again does nothing
                // and raises no notification.
                if (value == this.drawFilter)
                    return;

                this.drawFilter = value;
                this.NotifyPropChange(PropertyIds.DrawFilter);
            }
        }

		/// <summary>
		/// Read by InitializePrintSettings before InitializeTree is raised. With the default of
		/// true, every node is expanded before handlers see the print tree.
		/// </summary>
		private bool expandAllNodes = true;
		
		/// <summary>
		/// Gets or sets a value indicating whether all nodes will be expanded when printing.
		/// </summary>
		[LocalizedCategory("LC_Behaviour")]
		[LocalizedDescription("LD_UltraTreePrintDocument_P_ExpandAllNodes")]
		[DefaultValue(true)]
		public bool ExpandAllNodes
		{
			get { return expandAllNodes; }
			set
			{
				// Assigning the current value does nothing, so no property change is raised.
				if (expandAllNodes == value)
					return;

				this.expandAllNodes = value;
				this.NotifyPropChange(PropertyIds.ExpandAllNodes);
			}
		}
		
		/// <summary>
		/// Gets or sets the component that controls the source of the nodes to print.
		/// </summary>
		[LocalizedCategory("LC_Appearance")]
		[LocalizedDescription("LD_UltraTreePrintDocument_P_Tree")]
		[DefaultValue(null)]
		[TypeConverter(typeof(System.ComponentModel.ReferenceConverter))]
		public UltraTree Tree
		{
			get
			{
				return this.tree;
			}

			set
			{
				// The same-value check runs before VerifyNotInPrint, so assigning the tree that is
				// already set during a print returns quietly instead of throwing.
				if (this.tree == value)
					return;

				// Throws InvalidOperationException if a print is running, before any event hooks
				// change.
				this.VerifyNotInPrint("Tree");
                
                // Hook the tree's disposed event so we can null out our 
                // reference to it if it's disfranchised.
                //
                if (this.tree != null)
                    this.tree.Disposed -= new System.EventHandler(this.tree_Disposed);

				this.tree = value;

                if (this.tree != null)
                    this.tree.Disposed += new System.EventHandler(this.tree_Disposed);

				// Raised only after the old tree is unhooked and the new one hooked, so listeners
				// see a consistent state.
				this.NotifyPropChange(PropertyIds.Tree);
			}
		}
        #endregion //Public Properties 

		#region Private Properties
       
        internal bool ClipText
        {
            get
            {
                return false;
            }
        }

		private IContainer ComponentContainer
		{
			get
			{
				if (this.componentContainer == null)
					this.componentContainer = new Container();

				return this.componentContainer;
			}
		}

        /// <summary>
        /// Any access creates a manager if none exists, including calls from TotalNumberOfPages and
        /// GetFormattedHeaderFooterString outside a print run. DisposePrintManager clears the field
        /// again.
        /// </summary>
        internal PrintManager PrintManager
        {
            get
            {
                if (null == this.printManager)
                    this.printManager = new PrintManager(this);

                return this.printManager;
            }
        }
		#endregion // Private Properties

		#region Private Methods

		/// <summary>
		/// Guard used by the Tree setter; propertyName only fills in the exception message.
		/// </summary>
		private void VerifyNotInPrint(string propertyName)
		{
			if (this.isPrintInProgress)
				throw new InvalidOperationException(string.Format("The '{0}' property may not be changed while a print operation is in progress.", propertyName));
		}

		private void VerifyEnumPropertyIsValid(Type enumType, int value)
		{
			if (!Enum.IsDefined(enumType, value))
				throw new InvalidEnumArgumentException("value", value, enumType);
		}

		private void CreateAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (null == appearanceHolder)
			{
				appearanceHolder = new AppearanceHolder();
				appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}

		private void SetAppearanceHolder(ref AppearanceHolder appearanceHolder, AppearanceBase value)
		{
			if (appearanceHolder == null || appearanceHolder.HasAppearance == false || value != appearanceHolder.Appearance)
			{
				if (null == appearanceHolder)
					this.CreateAppearanceHolder(ref appearanceHolder);
				
				appearanceHolder.Appearance = value;
			}
		}

        /// <summary>
        /// Runs in two phases around InitializeTree. With beforeInitializeEvent true, it only
        /// expands nodes, so handlers can collapse them again. With false, it forces display
        /// settings after the handlers, so those values win over anything a handler sets.
        /// </summary>
        private void InitializePrintSettings(UltraTree control, bool beforeInitializeEvent)
        {
            if (beforeInitializeEvent)
            {
                // ExpandAllType.Always is passed, so nodes are expanded whether or not they have
                // children loaded.
                if (this.ExpandAllNodes)
                    control.ExpandAll(ExpandAllType.Always);

                return;
            }


            // Applied after the InitializeTree handlers have run, which overwrites any
            // ScrollBounds, flat mode or theme setting they chose.
            control.ScrollBounds = ScrollBounds.ScrollToLastItem;

#pragma warning disable 618
            control.UseFlatMode = DefaultableBoolean.True;
#pragma warning restore 618
            control.UseOsThemes = DefaultableBoolean.False;
        }

        /// <summary>
        /// Clones the source tree by saving it to an in-memory binary stream and loading that into
        /// destination. It then copies the references set below directly, rebuilds data bindings,
        /// copies editor components and finally asks for column sets to be generated.
        /// </summary>
        private static void CopyProperties(UltraTree source, UltraTree destination)
        {

            MemoryStream stream = new MemoryStream();
            source.SaveAsBinary(stream);
            // SaveAsBinary leaves the position at the end of the stream, so it must be rewound or
            // LoadFromBinary would start reading past the data.
            stream.Position = 0;
            try
            {
                // Sorting is suppressed only while loading, and the finally block turns it back on
                // even if LoadFromBinary throws.
                destination.preventSorting = true;
                destination.LoadFromBinary(stream);
            }
            finally
            {
                destination.preventSorting = false;
            }

            destination.ImageList = source.ImageList;
            destination.RightToLeft = source.RightToLeft;
            destination.BindingContext = source.BindingContext;
            // Binding runs after the binary load, so the destination's node collections already
            // mirror the source when the walk pairs them by index.
            CopyBindingProperties(source.Nodes, destination.Nodes);
            CopyEditorComponent(source, destination);

            // Runs last, after nodes, bindings and editor components are in place on the
            // destination.
            destination.EnsureTreeColumnSetsGenerated(true);
        }

        /// <summary>
        /// Walks both node trees in parallel. At the first collection, on each branch, whose source
        /// has a DataSource, it binds the destination collection to the same DataSource and
        /// DataMember and stops descending there. Example: if the root collection is unbound and
        /// Nodes[0].Nodes is bound to source X with member "Orders", only
        /// destination.Nodes[0].Nodes gets SetDataBinding(X, "Orders").
        /// </summary>
        private static void CopyBindingProperties(TreeNodesCollection sourceNodes, TreeNodesCollection destinationNodes)
        {
            if (sourceNodes.DataSource != null)
            {
                destinationNodes.SetDataBinding(sourceNodes.DataSource, sourceNodes.DataMember);
                return;
            }

            // Pairs nodes by position. This requires destinationNodes to hold at least as many
            // nodes in the same order, as produced by the binary copy in CopyProperties.
            for (int i = 0; i < sourceNodes.Count; i++)
            {
                UltraTreeNode sourceNode = sourceNodes[i];
                UltraTreeNode destinationNode = destinationNodes[i];
                CopyBindingProperties(sourceNode.Nodes, destinationNode.Nodes);
            }
        }

        private static void MergeAppearance(AppearanceBase source, AppearanceBase destination)
        {
            if (!source.HavePropertiesBeenSet(AppearancePropFlags.AllRender))
                return;

            Array flagsArray = Enum.GetValues(typeof(AppearancePropFlags));
            foreach (object flag in flagsArray)
                MergeAppearanceHelper(source, destination, (AppearancePropFlags)flag);
        }

        private static void MergeAppearanceHelper(AppearanceBase source, AppearanceBase target, AppearancePropFlags propId)
        {
            if (!source.HasPropertyBeenSet(propId))
                return;

            switch (propId)
            {
                case AppearancePropFlags.BackColor:
                    target.BackColor = source.BackColor;
                    break;
                case AppearancePropFlags.BackColorDisabled:
                    target.BackColorDisabled = source.BackColorDisabled;
                    break;
                case AppearancePropFlags.BackColor2:
                    target.BackColor2 = source.BackColor2;
                    break;
                case AppearancePropFlags.BackColorDisabled2:
                    target.BackColorDisabled2 = source.BackColorDisabled2;
                    break;
                case AppearancePropFlags.BackColorAlpha:
                    target.BackColorAlpha = source.BackColorAlpha;
                    break;
                case AppearancePropFlags.BackHatchStyle:
                    target.BackHatchStyle = source.BackHatchStyle;
                    break; 
                case AppearancePropFlags.BackGradientStyle:
                    target.BackGradientStyle = source.BackGradientStyle;
                    break;
                case AppearancePropFlags.BackGradientAlignment:
                    target.BackGradientAlignment = source.BackGradientAlignment;
                    break;
                case AppearancePropFlags.ForeColor:
                    target.ForeColor = source.ForeColor;
                    break;
                case AppearancePropFlags.ForeColorDisabled:
                    target.ForeColorDisabled = source.ForeColorDisabled;
                    break;
                case AppearancePropFlags.ForegroundAlpha:
                    target.ForegroundAlpha = source.ForegroundAlpha;
                    break;
                case AppearancePropFlags.BorderColor:
                    target.BorderColor = source.BorderColor;
                    break;
                case AppearancePropFlags.BorderColor3DBase:
                    target.BorderColor3DBase = source.BorderColor3DBase;
                    break;
                case AppearancePropFlags.BorderAlpha:
                    target.BorderAlpha = source.BorderAlpha;
                    break;
                case AppearancePropFlags.TextHAlign:
                    target.TextHAlign = source.TextHAlign;
                    break;
                case AppearancePropFlags.TextVAlign:
                    target.TextVAlign = source.TextVAlign;
                    break;
                case AppearancePropFlags.TextTrimming:
                    target.TextTrimming = source.TextTrimming;
                    break;
                case AppearancePropFlags.ImageHAlign:
                    target.ImageHAlign = source.ImageHAlign;
                    break;
                case AppearancePropFlags.ImageVAlign:
                    target.ImageVAlign = source.ImageVAlign;
                    break;
                case AppearancePropFlags.Image:
                    target.Image = source.Image;
                    break;
                case AppearancePropFlags.ImageAlpha:
                    target.ImageAlpha = source.ImageAlpha;
                    break;
                case AppearancePropFlags.ImageBackgroundAlpha:
                    target.ImageBackgroundAlpha = source.ImageBackgroundAlpha;
                    break;
                case AppearancePropFlags.ImageBackground:
                    target.ImageBackground = source.ImageBackground;
                    break;
                case AppearancePropFlags.ImageBackgroundOrigin:
                    target.ImageBackgroundOrigin = source.ImageBackgroundOrigin;
                    break;
                case AppearancePropFlags.ImageBackgroundStyle:
                    target.ImageBackgroundStyle = source.ImageBackgroundStyle;
                    break;
                case AppearancePropFlags.AlphaLevel:
                    target.AlphaLevel = source.AlphaLevel;
                    break;
                case AppearancePropFlags.Cursor:
                    target.Cursor = source.Cursor;
                    break;
                case AppearancePropFlags.FontName:
                    target.FontData.Name = source.FontData.Name;
                    break;
                case AppearancePropFlags.FontSize:
                    target.FontData.SizeInPoints = source.FontData.SizeInPoints;
                    break;
                case AppearancePropFlags.FontBold:
                    target.FontData.Bold = source.FontData.Bold;
                    break;
                case AppearancePropFlags.FontItalic:
                    target.FontData.Italic = source.FontData.Italic;
                    break;
                case AppearancePropFlags.FontStrikeout:
                    target.FontData.Strikeout = source.FontData.Strikeout;
                    break;
                case AppearancePropFlags.FontUnderline:
                    target.FontData.Underline = source.FontData.Underline;
                    break;
                case AppearancePropFlags.ThemedElementAlpha:
                    target.ThemedElementAlpha = source.ThemedElementAlpha;
                    break;
                case AppearancePropFlags.ImageBackgroundDisabled:
                    target.ImageBackgroundDisabled = source.ImageBackgroundDisabled;
                    break;
                case AppearancePropFlags.ImageBackgroundStretchMargins:
                    target.ImageBackgroundStretchMargins = source.ImageBackgroundStretchMargins;
                    break;
            }
        }

        /// <summary>
        /// Ends and disposes the manager, then clears the field. The null check lets OnPrintEnded
        /// and OnEndPrint both call this in one run without error.
        /// </summary>
        private void DisposePrintManager()
        {
            if (null != printManager)
            {
                printManager.EndPrint();
                printManager.Dispose();
                printManager = null;
            }
        }

        /// <summary>
        /// Editor components are shared by reference, not cloned. Tree-level, per-level and
        /// per-node overrides are visited, with levels and nodes matched by index.
        /// </summary>
        private static void CopyEditorComponent(UltraTree source, UltraTree destination)
        {
            // Checking HasOverride first avoids reading Override on a source that has none.
            if (source.HasOverride)
            {
                if (null != source.Override.EditorComponent)
                    destination.Override.EditorComponent = source.Override.EditorComponent;
            }

            // Level overrides are matched by position, so the destination needs at least as many
            // NodeLevelOverrides as the source. A null source editor leaves the destination's
            // value alone.
            for (int i = 0; i < source.NodeLevelOverrides.Count; i++)
            {
                if (null != source.NodeLevelOverrides[i].EditorComponent)
                    destination.NodeLevelOverrides[i].EditorComponent = source.NodeLevelOverrides[i].EditorComponent;
            }
            // Unlike the checks above, this copies the collection override's editor even when it
            // is null.
            if (source.Nodes.HasOverride)
                destination.Nodes.Override.EditorComponent = source.Nodes.Override.EditorComponent;

            // Each root node is paired with the destination node at the same index and handled by
            // the node overload.
            for (int i = 0; i < source.Nodes.Count; i++)
                CopyEditorComponent(source.Nodes[i], destination.Nodes[i]);
        }

        /// <summary>
        /// Node-level counterpart: it copies the node's own override editor, then its child
        /// collection's override, and recurses only when the node has children.
        /// </summary>
        private static void CopyEditorComponent(UltraTreeNode source, UltraTreeNode destination)
        {
            if (source.HasOverride)
                destination.Override.EditorComponent = source.Override.EditorComponent;

            if (source.HasNodes)
            {
                if (source.Nodes.HasOverride)
                    destination.Nodes.Override.EditorComponent = source.Nodes.Override.EditorComponent;

                for (int i = 0; i < source.Nodes.Count; i++)
                    CopyEditorComponent(source.Nodes[i], destination.Nodes[i]);
            }
        }
        #endregion // Private Methods

        #region Internal Methods

        /// <summary>
        /// Uses the PrintManager property, so a manager is created if none exists yet.
        /// </summary>
        internal Graphics GetMeasurementGraphics()
        {
            return this.PrintManager.GetMeasurementGraphics();
        }

		/// <summary>
		/// Returns the tree held by the print manager, creating the manager first if there is none.
		/// </summary>
		internal UltraTree GetPlaceHolderControl()
		{
			return this.PrintManager.Tree;
		}

		/// <summary>
		/// PageBody's appearance is merged before the document's own Appearance, and the same
		/// appearance and requestedProps are passed by reference to both calls. Either step is
		/// skipped when that appearance has not been created.
		/// </summary>
		internal void ResolvePageBodyAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
            if (this.PageBody.HasAppearance)
                this.PageBody.Appearance.MergeData(ref appearance, ref requestedProps);

            if (this.HasAppearance)
                this.Appearance.MergeData(ref appearance, ref requestedProps);
        }

		#endregion // Internal Methods
        
        #endregion // Infragistics Source Cleanup (Region)

        #region Event Handlers 

        /// <summary>
        /// Clearing the property goes through the Tree setter, which also unhooks this handler from
        /// the disposed tree.
        /// </summary>
        private void tree_Disposed(object sender, EventArgs e)
        {
            // If the UltraTree is disposed, and we hold a reference to it,
            // set our reference to null. Otherwise, our other logic may 
            // attempt to talk to the disposed control when printing.
            //
            this.Tree = null;
        }
        
        /// <summary>
        /// Handlers are looked up in the Events list under EVENT_ERROR. OnBeginPrint checks
        /// errorArgs.Cancel after this call to decide whether to show its message box.
        /// </summary>
        protected virtual void OnError(Infragistics.Win.UltraWinTree.Printing.ErrorEventArgs e)
		{
			Infragistics.Win.UltraWinTree.Printing.ErrorEventHandler handler = (Infragistics.Win.UltraWinTree.Printing.ErrorEventHandler)this.Events[UltraTreePrintDocument.EVENT_ERROR];
			
			if (handler != null)
				handler(this, e);
		}

        /// <summary>
        /// Handlers are registered under EVENT_INITIALIZEGANTTVIEW by the InitializeTree event
        /// accessors.
        /// </summary>
        protected virtual void OnInitializeTree(InitializeTreeEventArgs e)
        {
            InitializeTreeEventHandler handler = (InitializeTreeEventHandler)this.Events[UltraTreePrintDocument.EVENT_INITIALIZEGANTTVIEW];

            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Sets up a newly created print tree in a fixed order. It first links the tree to this
        /// document and its filters and turns off column set auto-generation. It then copies the
        /// source tree when one is assigned. Finally it expands nodes, raises InitializeTree and
        /// forces the print display settings.
        /// </summary>
        protected internal virtual void OnTreeControlCreated(UltraTree newTree)
        {
            newTree.PrintDocument = this;

            newTree.DrawFilter = this.DrawFilter;

            newTree.CreationFilter = this.CreationFilter;

            newTree.ColumnSettings.AutoGenerateColumnSets = false;
            
            // While copying, the print tree's data-population events are forwarded to the source
            // tree. This lets handlers attached to the source initialize data nodes that are
            // created during binding.
            if (this.Tree != null)
            {
                newTree.BeforeDataNodesCollectionPopulated += new BeforeDataNodesCollectionPopulatedEventHandler(this.newTree_BeforeDataNodesCollectionPopulated);
                newTree.InitializeDataNode += new InitializeDataNodeEventHandler(this.newTree_InitializeDataNode);
                newTree.AfterDataNodesCollectionPopulated += new AfterDataNodesCollectionPopulatedEventHandler(this.newTree_AfterDataNodesCollectionPopulated);

                try
                {
                    CopyProperties(this.Tree, newTree);
                }
                finally
                {
                    // The forwarding hooks are removed in finally, so later population on the
                    // print tree does not reach the source tree even if the copy throws.
                    newTree.BeforeDataNodesCollectionPopulated -= new BeforeDataNodesCollectionPopulatedEventHandler(this.newTree_BeforeDataNodesCollectionPopulated);
                    newTree.InitializeDataNode -= new InitializeDataNodeEventHandler(this.newTree_InitializeDataNode);
                    newTree.AfterDataNodesCollectionPopulated -= new AfterDataNodesCollectionPopulatedEventHandler(this.newTree_AfterDataNodesCollectionPopulated);
                }
            }

            // ExpandAllNodes is applied before handlers run; the display settings are applied
            // after them.
            this.InitializePrintSettings(newTree, true);
            InitializeTreeEventArgs args = new InitializeTreeEventArgs(newTree);
            this.OnInitializeTree(args);
            this.InitializePrintSettings(newTree, false);
        }

        /// <summary>
        /// Forwarding uses the tree field. The handlers are only attached while Tree is non-null
        /// inside OnTreeControlCreated.
        /// </summary>
        private void newTree_BeforeDataNodesCollectionPopulated(object sender, BeforeDataNodesCollectionPopulatedEventArgs e)
        {
            this.tree.FireEvent(TreeEventIds.BeforeDataNodesCollectionPopulated, e);
        }

        private void newTree_InitializeDataNode(object sender, InitializeDataNodeEventArgs e)
        {
            this.tree.FireEvent(TreeEventIds.InitializeDataNode, e);
        }

        private void newTree_AfterDataNodesCollectionPopulated(object sender, AfterDataNodesCollectionPopulatedEventArgs e)
        {
            this.tree.FireEvent(TreeEventIds.AfterDataNodesCollectionPopulated, e);
        }
        #endregion //Event Handlers

        #region Events

        /// <summary>
        /// Occurs when an error is encountered while starting a print operation.
        /// </summary>
        [LocalizedDescription("LD_UltraTreePrintDocument_E_Error")]
        [LocalizedCategory("LC_Format")]
        public event Infragistics.Win.UltraWinTree.Printing.ErrorEventHandler Error
        {
            // Stored in the inherited Events list under a private static key instead of a field.
            add { this.Events.AddHandler(UltraTreePrintDocument.EVENT_ERROR, value); }
            remove { this.Events.RemoveHandler(UltraTreePrintDocument.EVENT_ERROR, value); }
        }

        /// <summary>
        /// Occurs when the tree control used for printing has been created.
        /// </summary>
        [LocalizedDescription("LD_UltraTreePrintDocument_E_InitializeTree")]
        [LocalizedCategory("LC_Format")]
        public event InitializeTreeEventHandler InitializeTree
        {
            // Shares storage with OnInitializeTree through the EVENT_INITIALIZEGANTTVIEW key.
            add { this.Events.AddHandler(UltraTreePrintDocument.EVENT_INITIALIZEGANTTVIEW, value); }
            remove { this.Events.RemoveHandler(UltraTreePrintDocument.EVENT_INITIALIZEGANTTVIEW, value); }
        }

        #endregion // Events

        #region Infragistics Source Cleanup (Region)
        #region Other Methods

        private void DisposeAppearanceHolder(ref AppearanceHolder appearanceHolder)
		{
			if (null != appearanceHolder)
			{
				appearanceHolder.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				appearanceHolder.Reset();
				appearanceHolder = null;
			}
		}

		/// <summary>
		/// Releases the unmanaged resources used by the component and optionally releases the managed resources
		/// </summary>
		/// <param name="disposing">true to release both managed and unmanaged resources; false to releases only unmanaged resources.</param>
		protected override void Dispose(bool disposing)
		{
			// Only the license and the component container are released here; the print manager is
			// released by OnEndPrint or OnPrintEnded.
			if (disposing)
			{
                if (null != this.license)
				{
					this.license.Dispose();
					this.license = null;
				}

				if (null != this.componentContainer)
				{
					this.componentContainer.Dispose();
					this.componentContainer = null;
				}
			}

			base.Dispose(disposing);
		}

		/// <summary>
		/// Used for generating custom formatted header strings
		/// </summary>
		/// <param name="headerFooterPageSection">Used to determine the current sub-region of the HeaderFooterSection object.</param>
		/// <param name="text">Text string to be processed.</param>
		protected internal override string GetFormattedHeaderFooterString(HeaderFooterPageSection headerFooterPageSection, string text)
		{
			
			// Replaces this document's page tokens before base formatting, using values from the
			// print manager. Example: with horizontal page 2 and vertical page 3, "Page
			// [Horizontal Page #]-[Vertical Page #]" becomes "Page 2-3". A token whose page number
			// has no value is left in the text for base.
			StringBuilder textString = new StringBuilder(text);

			if (PrintManager.CurrentHorizontalPageNumber.HasValue)
				textString = textString.Replace(UltraTreePrintDocument.HorizontalPageNumberToken, PrintManager.CurrentHorizontalPageNumber.Value.ToString());

			if (PrintManager.CurrentVerticalPageNumber.HasValue)
				textString = textString.Replace(UltraTreePrintDocument.VerticalPageNumberToken, PrintManager.CurrentVerticalPageNumber.Value.ToString());
			
			// The base formatter processes whatever other tokens remain in the text after the page
			// numbers are substituted.
			return base.GetFormattedHeaderFooterString(headerFooterPageSection, textString.ToString());
		}

		/// <summary>
		/// Used for generating custom formatted header strings
		/// </summary>
		/// <param name="headerFooterPageSection">Used to determine the current sub-region of the HeaderFooterSection object.</param>
		/// <param name="text">Text string to be formatted.</param>
		internal string GetFormattedDetailsString(HeaderFooterPageSection headerFooterPageSection, string text)
		{
			// Uses the same substitution as headers and footers, including the horizontal and
			// vertical page tokens.
			return this.GetFormattedHeaderFooterString(headerFooterPageSection, text);
		}

		protected override void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			base.OnSubObjectPropChanged (propChangeInfo);
		
		}

        #endregion // Other Methods
        #endregion // Infragistics Source Cleanup (Region)
        
        	#region Constants
	
	/// <summary>
	/// Value that is used to obtain page number in the headers and footers. Formats the corresponding
	/// page number digits according to display specifics.
	/// </summary>
	public static readonly string VerticalPageNumberToken = "[Vertical Page #]";
	
	/// <summary>
	/// Value that is used to obtain page number in the headers and footers. Formats the corresponding
	/// page number digits <see cref="Infragistics.Win.UltraWinTree.UltraTreePrintDocument.VerticalPageNumberToken"/> according to display specifics.
	/// </summary>
	public static readonly string HorizontalPageNumberToken = "[Horizontal Page #]";

	/// <summary>
	/// Private identity keys for the Events list; comparison is by reference, so each object only
	/// needs to be unique.
	/// </summary>
	private static readonly object EVENT_INITIALIZEGANTTVIEW = new object();

	private static readonly object EVENT_ERROR = new object();

	#endregion // Constants

		#region Serialization/Deserialization Methods

		/// <summary>
		/// Serializes the properties of the component.
		/// </summary>
		protected override void GetObjectData(ObjectStreamer streamer)
		{
			base.GetObjectData(streamer);
		}

		/// <summary>
		/// Deserializes a single property of the component.
		/// </summary>
		protected override void DeserializeProperty(SerializationEntry entry)
		{
			base.DeserializeProperty(entry);
		}

		private void DeserializeAppearancePropertyHelper( SerializationEntry entry, ref AppearanceHolder appearanceHolder )
		{
			AppearanceHolder holder = (AppearanceHolder)Utils.DeserializeProperty( entry, typeof( AppearanceHolder ), appearanceHolder);

			if (null != appearanceHolder )
				appearanceHolder.InitializeFrom( holder );
			else
			{
				appearanceHolder = holder;

				if ( null != appearanceHolder )
					appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			}
		}
		#endregion // Serialization/Deserialization Methods

        #region Infragistics Source Cleanup (Region)

        /// <summary>
        /// Resets appearance and resets all the properties to their default values
        /// </summary>
        public override void Reset(bool deserializing)
        {
            // Checked before base.Reset, so nothing is reset when a print is running.
            if (this.isPrintInProgress)
                throw new NotSupportedException("The component cannot be reset nor can a layout be loaded while a print operation is in progress.");

            base.Reset(deserializing);

            // During deserialization the filters and the tree reference are kept. Otherwise
            // clearing Tree through its setter also unhooks its Disposed event.
            if (!deserializing)
            {
                this.CreationFilter = null;
                this.DrawFilter = null;
                this.Tree = null;
            }
        }

        #endregion //Infragistics Source Cleanup (Region) 
        
		#region UltraPrintDocument Overrides

        /// <summary>
        /// Reads the manager's count through the property, which creates a manager if none exists.
        /// </summary>
        internal protected override int? TotalNumberOfPages
        {
            get
            {
                return this.PrintManager.TotalNumberOfPages;
            }
        }

        /// <summary>
        /// Base runs first so its handlers can cancel. A missing Tree then throws before the print
        /// is marked as running.
        /// </summary>
        protected override void OnBeginPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            base.OnBeginPrint(e);

            if (e.Cancel)
                return;

            if (this.Tree == null)
                throw new InvalidOperationException(Infragistics.Shared.SR.GetString("LE_InvalidOperationExcepyion_TreeCannotBeNull"));

            // Set before BeginPrint, so the Tree setter and Reset are blocked for the rest of the
            // run, including the manager's setup.
            this.isPrintInProgress = true;

            string errorMessage;
            // When the manager cannot start, the print is cancelled. If an error message was
            // given, it is first offered to Error handlers and then shown in a message box.
            if (!this.PrintManager.BeginPrint(out errorMessage))
            {
                e.Cancel = true;

                // A null errorMessage cancels the print without raising Error or showing anything.
                if (errorMessage != null)
                {
                    Infragistics.Win.UltraWinTree.Printing.ErrorEventArgs errorArgs = new Infragistics.Win.UltraWinTree.Printing.ErrorEventArgs(Infragistics.Shared.SR.GetString("UltraTreePrintDocument_Error_Title"), errorMessage);
                    this.OnError(errorArgs);

                    // Error handlers can set Cancel to stop the message box, for example to report
                    // the error their own way.
                    if (!errorArgs.Cancel)
                        UltraMessageBoxManager.Show(errorArgs.ErrorDescription, errorArgs.ErrorTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }

                // Called here because a cancelled print may not reach OnEndPrint; it disposes the
                // manager and clears the in-progress flag.
                this.OnPrintEnded();
            }
        }

        protected override void OnEndPrint(System.Drawing.Printing.PrintEventArgs e)
        {
            // The flag is cleared and the manager disposed before base runs, so EndPrint handlers
            // can change Tree again.
            this.isPrintInProgress = false;
            this.DisposePrintManager();
            base.OnEndPrint(e);
        }

        protected override void OnPrintPageBody(System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Uses the field, so a page body requested after the manager was disposed does nothing
            // instead of creating a new manager.
            if (this.printManager != null)
                this.printManager.PrintPage(e);

            base.OnPrintPageBody(e);
        }

        protected override void OnPagePrinting(PagePrintingEventArgs e)
        {
            base.OnPagePrinting(e);

            // Base runs first so PagePrinting handlers can cancel the page; the manager only
            // starts pages that were not cancelled.
            if (!e.Cancel && this.printManager != null)
                this.printManager.PrintPageStart(e);
        }

        protected override void OnPagePrinted(PagePrintedEventArgs e)
        {
            base.OnPagePrinted(e);

            // Ends the page whenever a manager exists; there is no cancel check here.
            if (this.printManager != null)
                this.printManager.PrintPageEnd(e);
        }

        protected override void OnPrintEnded()
        {
            base.OnPrintEnded();
            // The flag is cleared after the manager is disposed. Repeating this in OnEndPrint is
            // harmless because DisposePrintManager checks for null.
            this.DisposePrintManager();
            this.isPrintInProgress = false;
        }
        #endregion // UltraPrintDocument Overrides

        #region IUltraLicensedComponent

        UltraLicense IUltraLicensedComponent.License
        {
            // Null when license validation threw FileNotFoundException or after Dispose.
            get { return this.license; }
        }

        #endregion // IUltraLicensedComponent
    }
}
