using System;
using Infragistics.Win.UltraWinToolbars.Design;
using Infragistics.Win.Layout;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
	#region RibbonTabResizeHistory (private class)

	/// <summary>
	/// Holds the undo and redo history of resize steps for one ribbon tab. CurrentExtent and
	/// NextLargerExtent carry the last measured width and the next wider width between steps.
	/// </summary>
	internal class RibbonTabResizeHistory : ActionHistory
	{
		private RibbonTabPageLayoutItem tabLayout = null;
		/// <summary>
		/// -1 means not yet measured.
		/// </summary>
		private int currentCachedExtent = -1;
		private int nextLargerExtent = -1;


		/// <summary>
		/// Contexts are matched by reference, so each id must be a distinct object.
		/// </summary>
		internal static object UndoContextId = new object();
		internal static object RedoContextId = new object();
		internal static object NewOperationContextId = new object();

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonTabResizeHistory"/> class.
		/// </summary>
		/// <param name="tabLayout">The tab layout whose actions will be tracked.</param>
		internal RibbonTabResizeHistory(RibbonTabPageLayoutItem tabLayout) : base()
		{
			this.tabLayout = tabLayout;
		}

		/// <summary>
		/// Gets or sets the extent used to predict whether consecutive layout operations are the same.
		/// </summary>
		internal int CurrentExtent
		{
			get { return currentCachedExtent; }
			set { currentCachedExtent = value; }
		}

		/// <summary>
		/// Gets or sets the extent of the next larger.
		/// </summary>
		internal int NextLargerExtent
		{
			get { return nextLargerExtent; }
			set { nextLargerExtent = value; }
		}

		/// <summary>
		/// Gets the tab layout.
		/// </summary>
		internal RibbonTabPageLayoutItem TabLayout
		{
			get { return this.tabLayout; }
		}

		/// <summary>
		/// Gets the maximum depth of the undo.
		/// </summary>
		protected override int MaxUndoDepth
		{
			get { return 0; }
		}

		protected override object UndoContext
		{
			get { return RibbonTabResizeHistory.UndoContextId; }
		}

		protected override object RedoContext
		{
			get { return RibbonTabResizeHistory.RedoContextId; }
		}

	}

	#endregion //RibbonTabResizeHistory

	#region RibbonPhaseAction (private class)

	/// <summary>
	/// Base for actions that move a layout to a phase. The history must be a RibbonTabResizeHistory
	/// for the cast in TabActionHistory to succeed.
	/// </summary>
	internal abstract class RibbonPhaseAction : ActionHistory.ActionBase
	{
		private RibbonLayoutPhase phase;

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonPhaseAction"/> class.
		/// </summary>
		/// <param name="phase"></param>
		/// <param name="actionHistory"></param>
		internal RibbonPhaseAction(RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory)
			: base(actionHistory)
		{
			this.phase = phase;
		}

		/// <summary>
		/// Gets the phase change which occurred during this action.
		/// </summary>
		internal RibbonLayoutPhase Phase
		{
			get { return this.phase; }
		}

		/// <summary>
		/// Gets the ActionHistory cast to its specific type.
		/// </summary>
		protected RibbonTabResizeHistory TabActionHistory
		{
			get { return (RibbonTabResizeHistory)base.ActionHistory; }
		}
	}
	#endregion //RibbonPhaseAction

	#region RibbonTabPhaseChangeAction (private class)

	/// <summary>
	/// Changes the tab's phase. The undo captures the phase in effect before the change.
	/// </summary>
	internal class RibbonTabPhaseChangeAction : RibbonPhaseAction
	{
		private RibbonTabPageLayoutItem tabLayout;

		/// <summary>
		/// Initializes a new instance of the <see cref="RibbonTabPhaseChangeAction"/> class.
		/// </summary>
		/// <param name="layout"></param>
		/// <param name="phase"></param>
		/// <param name="actionHistory"></param>
		internal RibbonTabPhaseChangeAction(RibbonTabPageLayoutItem layout, RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory)
			: base(phase, actionHistory)
		{
			this.tabLayout = layout;
		}

		#region Base overrides

		/// <summary>
		/// Returns a value indicating whether this action can be performed.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal override bool CanPerform(object context)
		{
			return true;
		}

		/// <summary>
		/// Performs the action.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="undoAction"></param>
		/// <returns>True if the action was performed. False if the action cannot be performed. If there is an error an exception will be thrown.</returns>
		internal override bool Perform(object context, out ActionHistory.ActionBase undoAction)
		{
			if (this.CanPerform(context))
			{
				// Created before the assignment, so it holds the tab's current phase.
				undoAction = new RibbonTabPhaseChangeAction(this.tabLayout, this.tabLayout.LayoutPhase, this.TabActionHistory);
				this.tabLayout.LayoutPhase = base.Phase;
				return true;
			}

			undoAction = null;
			return false;
		}
		#endregion //Base overrides
	}

	#endregion //RibbonTabPhaseChangeAction

	#region GroupPhaseChangeAction (private class)

	/// <summary>
	/// Moves a group to a phase and updates the tab's cached extents. Subclasses change tool sizes
	/// through PerformAction and snapshot state through CreateUndoAction.
	/// </summary>
	internal class GroupPhaseChangeAction : RibbonPhaseAction
	{
		private RibbonGroupLayoutItem layout;
		private int extentAfter = -1;
		private int nextLargerExtent = -1;


		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="GroupPhaseChangeAction"/> class.
		/// </summary>
		/// <param name="layout"></param>
		/// <param name="phase"></param>
		/// <param name="actionHistory"></param>
		internal GroupPhaseChangeAction(RibbonGroupLayoutItem layout, RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory)
			: base(phase, actionHistory)
		{
			this.layout = layout;
		}
		#endregion //Constructor

		#region Properties

		/// <summary>
		/// Gets the corresponding group layout.
		/// </summary>
		internal RibbonGroupLayoutItem Layout
		{
			get { return this.layout; }
		}

		/// <summary>
		/// Gets the result of the operation.
		/// </summary>
		internal int ExtentAfter
		{
			get { return this.extentAfter; }
			set { this.extentAfter = value; }
		}

		/// <summary>
		/// Gets or sets the value that indictes the larger size for this group associated with this phase.
		/// </summary>
		internal int NextLargerExtent
		{
			get { return this.nextLargerExtent; }
			set { this.nextLargerExtent = value; }
		}
		#endregion //Properties

		#region Methods

		#region CreateUndoAction

		/// <summary>
		/// Returns an action to be used as an undo.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		protected virtual GroupPhaseChangeAction CreateUndoAction(object context)
		{
			return new GroupPhaseChangeAction(this.layout, this.layout.LayoutPhase, this.TabActionHistory);
		}
		#endregion //CreateUndoAction

		#region InvalidateLayoutIfNecessary

		/// <summary>
		/// Invalidates the layout if a later phase in the phase sequence did not invalidate it.
		/// </summary>
		internal void InvalidateLayoutIfNecessary(RibbonLayoutPhase previousPhase, object actionContext)
		{
			// This is the target phase of this action. previousPhase is the group's phase before
			// it.
			RibbonLayoutPhase phaseToUse = this.Phase;
			// The check is on the exact type, so subclasses always fall through to the switch
			// below. For a plain group phase change during a new operation, these phases skip
			// invalidation completely.
			if (actionContext == RibbonTabResizeHistory.NewOperationContextId && this.GetType() == typeof(GroupPhaseChangeAction))
			{
				switch (phaseToUse)
				{
					case RibbonLayoutPhase.CollapseRibbonGroup:
					case RibbonLayoutPhase.RemovingToolCaptions:
					case RibbonLayoutPhase.CollapsingExpandingGallery:
					case RibbonLayoutPhase.RemoveSeparators:
					case RibbonLayoutPhase.CollapsingExpandingLargeTools2:
					case RibbonLayoutPhase.ReducingPreviewItems:
					case RibbonLayoutPhase.IncreasingPreviewItems:
						return;
				}
			}


			switch (phaseToUse)
			{

					// These two intentionally (do nothing) will be handled by their own parent phase.
				case RibbonLayoutPhase.MinimumSize:
					break;

				case RibbonLayoutPhase.CollapseRibbonGroup:
				{
					// This relies on the declaration order of RibbonLayoutPhase. Collapsing only
					// invalidates when the group was already at or beyond the collapse phase.
					if (previousPhase < RibbonLayoutPhase.CollapseRibbonGroup)
						break;
                    
					this.layout.InvalidateLayoutItems(false);
                    this.TabActionHistory.TabLayout.InvalidateLayout();
				}
				break;


				// These cases will recalculate no matter what to the minimum extent and therefore must make sure
				// everything is cleared out.
				case RibbonLayoutPhase.RemovingToolCaptions:
				case RibbonLayoutPhase.CollapsingExpandingGallery:
				case RibbonLayoutPhase.RemoveSeparators:
				{
					
					this.layout.InvalidateLayoutItems(false);
                    this.TabActionHistory.TabLayout.InvalidateLayout();
				}
				break;



				case RibbonLayoutPhase.CollapsingExpandingLargeTools2:
				{
					this.layout.InvalidateLayoutItems(false);
                    this.TabActionHistory.TabLayout.InvalidateLayout();
				}
				break;

				case RibbonLayoutPhase.CollapsingExpandingLargeTools:
				{
					// Coming from CollapsingExpandingLargeTools2 or later, only the items are
					// invalidated. Otherwise the whole group layout is invalidated.
					if (previousPhase >= RibbonLayoutPhase.CollapsingExpandingLargeTools2)
					{
						this.layout.InvalidateLayoutItems(false);
					}
					else
						this.layout.InvalidateLayout(true);
                    
					this.TabActionHistory.TabLayout.InvalidateLayout();
				}
				break;

				case RibbonLayoutPhase.ReduceRowCount:

					// For Horizontal, anything further down will cause a size increase, which is what we want.
					if (this.layout.Group.LayoutDirection == RibbonGroupToolLayoutDirection.Horizontal)
					{
						this.layout.InvalidateLayoutItems(false);
                        this.TabActionHistory.TabLayout.InvalidateLayout();
					}
					else if (previousPhase < RibbonLayoutPhase.ReduceRowCount)
					{
						this.layout.InvalidateLayoutItems(false);
                        this.TabActionHistory.TabLayout.InvalidateLayout();
					}
					break;


				case RibbonLayoutPhase.ReducingPreviewItems:

					// Arriving from an earlier phase invalidates only the items. Otherwise the
					// whole group layout is invalidated.
					if (previousPhase < RibbonLayoutPhase.ReducingPreviewItems)
					{
						this.layout.InvalidateLayoutItems(false);
					}
					else
						this.layout.InvalidateLayout(true);
                    
					this.TabActionHistory.TabLayout.InvalidateLayout();
					
					break;

				case RibbonLayoutPhase.PreferredSize:

					this.layout.InvalidateLayout(true);
                    
					this.TabActionHistory.TabLayout.InvalidateLayout();
					
					break;

				case RibbonLayoutPhase.IncreasingPreviewItems:

					this.layout.InvalidateLayout(true);
                    
					this.TabActionHistory.TabLayout.InvalidateLayout();
					
					break;

				case RibbonLayoutPhase.MaximumSize:
					
					// These two intentionally (do nothing) will be handled by their own parent phase.
					break;
			}
		}
		#endregion // InvalidateLayoutIfNecessary

		#region PerformAction

		/// <summary>
		/// Performs the action.
		/// </summary>
		protected virtual void PerformAction(object context)
		{
		}
		#endregion // PerformAction
		#endregion //Methods

		#region Base overrides

		#region CanPerform
		/// <summary>
		/// Returns a value indicating whether this action can be performed.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal override bool CanPerform(object context)
		{
			return true;
		}
		#endregion //CanPerform

		#region Perform
		/// <summary>
		/// Performs the action.
		/// </summary>
		/// <param name="context"></param>
		/// <param name="undoAction"></param>
		/// <returns>True if the action was performed. False if the action cannot be performed. If there is an error an exception will be thrown.</returns>
		internal override bool Perform(object context, out ActionHistory.ActionBase undoAction)
		{
			if ( this.CanPerform(context) )
			{
				// Captured before the phase changes, so InvalidateLayoutIfNecessary can compare
				// the old phase with the target phase.
				RibbonLayoutPhase initialPhase = this.layout.LayoutPhase;
				// This must run before PerformAction and the phase assignment below, because the
				// undo snapshots the group's current phase and the tools' current sizes.
				GroupPhaseChangeAction undoGroupAction = this.CreateUndoAction(context);

				// The undo stores the extents from before this step. When it is replayed outside a
				// new operation, the else branch below restores them without measuring.
				undoGroupAction.ExtentAfter = this.TabActionHistory.CurrentExtent;
				// A negative NextLargerExtent means unset, as with the initial -1, so
				// CurrentExtent is used instead. The undo then never stores a negative value.
				undoGroupAction.NextLargerExtent = this.TabActionHistory.NextLargerExtent >= 0 ? this.TabActionHistory.NextLargerExtent : this.TabActionHistory.CurrentExtent;

				undoAction = undoGroupAction;

				this.PerformAction(context);
				// The phase is set after PerformAction, so subclasses see the group's old phase
				// while they apply sizes.
				this.layout.LayoutPhase = base.Phase;
				
				this.InvalidateLayoutIfNecessary(initialPhase, context);

				int finalExtent;
				int finalNextLargerExtent;

				// Only a new operation measures the tab. Its minimum width becomes the current
				// extent.
				if (context == RibbonTabResizeHistory.NewOperationContextId)
				{
					int minimum = ((ILayoutItem)this.TabActionHistory.TabLayout).MinimumSize.Width;

					finalExtent = minimum;

					// Example: with a minimum of 300 and CurrentExtent 300, this stays at
					// max(NextLargerExtent, 300), say 340. With a minimum of 280 and CurrentExtent
					// 300, it becomes 300, so the width the tab just shrank from is the next
					// larger extent.
					finalNextLargerExtent = minimum == this.TabActionHistory.CurrentExtent
						? Math.Max(this.TabActionHistory.NextLargerExtent, minimum)
						: Math.Max(minimum, this.TabActionHistory.CurrentExtent);

					// The undo's NextLargerExtent is only ever raised here, never lowered below
					// the value set before the step ran.
					if (undoGroupAction.NextLargerExtent < finalNextLargerExtent)
						undoGroupAction.NextLargerExtent = finalNextLargerExtent;
				}
				else
				{
					// For undo and redo the stored extents are reused as they are, so the tab's
					// minimum size is not measured again.
					finalExtent = this.ExtentAfter;
					finalNextLargerExtent = this.NextLargerExtent;
				}


				this.TabActionHistory.CurrentExtent = finalExtent;
				this.TabActionHistory.NextLargerExtent = finalNextLargerExtent;

				return true;
			}

			undoAction = null;
			return false;
		}
		#endregion //Perform

		#region ToString

		/// <summary>
		/// Returns a text representation of this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return "Group phase change. Group='" + this.layout.Group.ToString() + "' Phase=" + this.Phase.ToString();
		}
		#endregion //ToString 

		#endregion //Base overrides
	}
	#endregion //GroupPhaseChangeAction

	#region SingleToolSizeChangeAction (private class)

	/// <summary>
	/// Changes one tool's size as part of a group phase step.
	/// </summary>
	internal class SingleToolSizeChangeAction : GroupPhaseChangeAction
	{
		private RibbonToolLayoutItem tool;
		private ToolBase.ToolSizeInfo size;

		/// <summary>
		/// Initializes a new instance of the <see cref="SingleToolSizeChangeAction"/> class.
		/// </summary>
		/// <param name="tool"></param>
		/// <param name="size"></param>
		internal SingleToolSizeChangeAction(RibbonToolLayoutItem tool, ToolBase.ToolSizeInfo size, RibbonGroupLayoutItem layout, RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory) :
			base(layout, phase, actionHistory)
		{
			this.tool = tool;
			this.size = size;
		}

		#region Base overrides

		#region CanPerform

		/// <summary>
		/// Returns a value indicating whether this action can be performed.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal override bool CanPerform(object context)
		{
			return true;
		}
		#endregion //CanPerform

		#region CreateUndoAction

		/// <summary>
		/// Returns an action to be used as an undo.
		/// </summary>
		/// <returns></returns>
		protected override GroupPhaseChangeAction CreateUndoAction(object context)
		{
			// Snapshots the tool's current size and the group's current phase for undo.
			return new SingleToolSizeChangeAction(this.tool, this.tool.Tool.CurrentToolSizeInfo, this.Layout, this.Layout.LayoutPhase, this.TabActionHistory);
		}
		#endregion //CreateUndoAction

		#region PerformAction
		/// <summary>
		/// Performs the action
		/// </summary>
		protected override void PerformAction(object context)
		{
			bool specialProcessing = false;

			// Special processing applies only to CollapsingExpandingGallery during a new
			// operation. Undo and redo always apply the stored size directly.
			if (context == RibbonTabResizeHistory.NewOperationContextId)
			{
				switch (base.Phase)
				{
					case RibbonLayoutPhase.CollapsingExpandingGallery:
						specialProcessing = true;
						break;
				}
			}

			if (false == specialProcessing)
			{
				this.tool.Tool.SetCurrentToolSize(this.size);
				this.tool.ResetCachedSizes();
			}
			else
			{
				// The preferred size is read before the new size is applied, to serve as the
				// baseline width.
				Size sizeBefore = ((ILayoutItem)this.tool).PreferredSize;
				ToolBase.ToolSizeInfo previousSize = this.tool.Tool.CurrentToolSizeInfo;

				this.tool.Tool.SetCurrentToolSize(this.size);
				this.tool.ResetCachedSizes();

				Size sizeAfter = this.tool.Tool.CalculateLogicalSizeOfToolInstance();
				 
				// While a new operation is shrinking, a gallery size change that makes the tool
				// wider is reverted. This way the step never increases the width.
				if (sizeAfter.Width > sizeBefore.Width)
				{
					this.tool.Tool.SetCurrentToolSize(previousSize);
					this.tool.ResetCachedSizes();
				}
                
			}
		}
		#endregion //PerformAction

		#region ToString

		/// <summary>
		/// Returns a text representation of this object. 
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Concat(
				"Single Tool Size Change. Tool='",
				this.tool.ToString(),
				"' Phase=",
				base.Phase.ToString());
		}
		#endregion //ToString 

		#endregion //Base overrides
	}
	#endregion //SingleToolSizeChangeAction

	#region MultiToolSizeChangeAction (private class)

	/// <summary>
	/// Changes several tools' sizes together. tools[i] pairs with sizes[i].
	/// </summary>
	internal class MultiToolSizeChangeAction : GroupPhaseChangeAction
	{
		private RibbonToolLayoutItem[] tools;
		private ToolBase.ToolSizeInfo[] sizes;

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiToolSizeChangeAction"/> class.
		/// </summary>
		/// <param name="tools"></param>
		/// <param name="sizes"></param>
		/// <param name="layout"></param>
		/// <param name="phase"></param>
		/// <param name="actionHistory"></param>
		internal MultiToolSizeChangeAction(RibbonToolLayoutItem[] tools, ToolBase.ToolSizeInfo[] sizes, RibbonGroupLayoutItem layout, RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory) :
			base(layout, phase, actionHistory)
		{
			this.tools = tools;
			this.sizes = sizes;
		}

		/// <summary>
		/// Determines if this action can performed.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal override bool CanPerform(object context)
		{
			return true;
		}

        /// <summary>
		/// Returns an action to be used as an undo.
		/// </summary>
		/// <param name="context"></param>
		protected override GroupPhaseChangeAction CreateUndoAction(object context)
		{
			// The tools array must have at least as many entries as sizes, or indexing it throws.
			ToolBase.ToolSizeInfo[] sizes = new ToolBase.ToolSizeInfo[this.sizes.Length];

			for (int i = 0; i < sizes.Length; i++)
				sizes[i] = this.tools[i].Tool.CurrentToolSizeInfo;   

			return new MultiToolSizeChangeAction(this.tools, sizes, 
				this.Layout, this.Layout.LayoutPhase, 
				this.TabActionHistory);
		}

		/// <summary>
		/// Performs the action.
		/// </summary>
		/// <param name="context"></param>
		protected override void PerformAction(object context)
		{
			// The tools array must have at least as many entries as sizes, or indexing it throws.
			for (int i = 0; i < this.sizes.Length; i++)
			{
				RibbonToolLayoutItem tool = this.tools[i];
                
                tool.Tool.SetCurrentToolSize(this.sizes[i]);

				// The stored item may no longer be in the group's items after the layout was
				// rebuilt. In that case the item showing the same tool is found instead.
				if (this.Layout.Items.Contains(tool))
					tool.ResetCachedSizes();
				else
				{
					// The layout may have changed so look through the current layouts to see
					// if the tool exists and if so mark it dirty.
					foreach (ILayoutItem layoutItem in this.Layout.Items)
					{
						if (layoutItem is RibbonToolLayoutItem)
						{
							RibbonToolLayoutItem toolItem = (RibbonToolLayoutItem)layoutItem;

							if (toolItem.Tool != tool.Tool)
								continue;

							toolItem.ResetCachedSizes();

							break;
						}
						else if (layoutItem is RibbonContainerLayoutItem)
						{
							RibbonContainerLayoutItem container = (RibbonContainerLayoutItem)layoutItem;

							foreach (ILayoutItem containerItem in container.Items)
							{
								if (containerItem is RibbonToolLayoutItem)
								{
									RibbonToolLayoutItem toolItem = (RibbonToolLayoutItem)containerItem;

									if (toolItem.Tool != tool.Tool)
										continue;

									toolItem.ResetCachedSizes();
									break;
								}
							}
						}
					}
				}
			}
		}

		#region ToString

		/// <summary>
		/// Returns a text representation of this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Concat(
				"Multi Tool Size Change. Tool Count='",
				this.tools.Length.ToString(),
				"' Phase=",
				base.Phase.ToString());
		}
		#endregion //ToString 

		#region Protected Properties

		protected RibbonToolLayoutItem[] Tools
		{
			get { return this.tools; }
		}

		protected ToolBase.ToolSizeInfo[] Sizes
		{
			get { return this.sizes; }
		}

		#endregion //Properties

	}

	#endregion //MultiToolSizeChangeAction

	#region CollapsedGroupChangeAction (private class)

	/// <summary>
	/// Changes several tools' sizes and the group's collapsed state in one step.
	/// </summary>
	internal class CollapsedGroupChangeAction : MultiToolSizeChangeAction
	{
		private bool isCollapsed;

		/// <summary>
		/// Initializes a new instance of the <see cref="CollapsedGroupChangeAction"/> class.
		/// </summary>
		/// <param name="tools"></param>
		/// <param name="sizes"></param>
		internal CollapsedGroupChangeAction(RibbonToolLayoutItem[] tools, ToolBase.ToolSizeInfo[] sizes, RibbonGroupLayoutItem layout,
			RibbonLayoutPhase phase, RibbonTabResizeHistory actionHistory, bool isCollapsed) :
			base(tools, sizes, layout, phase, actionHistory)
		{
			this.isCollapsed = isCollapsed;
		}

		#region Base overrides

		#region CanPerform

		/// <summary>
		/// Returns a value indicating whether this action can be performed.
		/// </summary>
		/// <param name="context"></param>
		/// <returns></returns>
		internal override bool CanPerform(object context)
		{
			return true;
		}
		#endregion //CanPerform

		#region CreateUndoAction

		/// <summary>
		/// Returns an action to be used as an undo.
		/// </summary>
		/// <returns></returns>
		protected override GroupPhaseChangeAction CreateUndoAction(object context)
		{
			ToolBase.ToolSizeInfo[] sizes = new ToolBase.ToolSizeInfo[this.Sizes.Length];

			for (int i = 0; i < sizes.Length; i++)
				sizes[i] = this.Tools[i].Tool.CurrentToolSizeInfo;

			// The undo restores the current collapsed state along with the current tool sizes.
			return new CollapsedGroupChangeAction(this.Tools, sizes, this.Layout, this.Layout.LayoutPhase,
				this.TabActionHistory, this.Layout.IsCollapsed);
		}
		#endregion //CreateUndoAction

		#region PerformAction

		/// <summary>
		/// Performs the action.
		/// </summary>
		protected override void PerformAction(object context)
		{
			for (int i = 0; i < this.Sizes.Length; i++)
			{
				this.Tools[i].Tool.SetCurrentToolSize(this.Sizes[i]);
				this.Tools[i].ResetCachedSizes();
			}

			// Expanding is always applied. Collapsing is applied only when this layout is the
			// group's own layout.
			if (false == this.isCollapsed || 
				this.Layout == this.Layout.Group.Layout)
				this.Layout.SetIsCollapsed(this.isCollapsed);

			// Contained controls stay visible while the group's popup is open.
			if (this.isCollapsed && false == this.Layout.Group.IsGroupPopupOpen) 
				this.Layout.Group.HideContainedControls();
		}
		#endregion //PerformAction

		#region ToString

		/// <summary>
		/// Returns a text representation of this object.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return string.Concat(
				"Collapse Group Size Change. Tool Count='",
				this.Tools.Length.ToString(),
				"' Phase=",
				base.Phase.ToString());
		}
		#endregion //ToString 

		#endregion //Base overrides
	}

	#endregion //CollapsedGroupChangeAction
}
