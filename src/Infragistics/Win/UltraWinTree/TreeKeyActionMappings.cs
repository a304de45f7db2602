/*
 * Holds the tree control's keyboard table, in which each TreeKeyActionMapping ties a key to an
 * UltraTreeAction under conditions on UltraTreeState flags and modifier keys. LoadDefaultMappings
 * fills the collection with the stock table in one pass. The typed indexer, GetEnumerator and
 * CopyTo each call VerifyMappingsAreLoaded before they touch the stored items, so those paths
 * always run that check first. CreateActionStateMappingsCollection hands the base class a second
 * table that pairs actions with two state masks. The nested enumerator narrows Current to
 * TreeKeyActionMapping.
 */
#region Using directives

using Infragistics.Shared;
using System.Windows.Forms;
using Infragistics.Shared.Serialization;
using System;
using System.Collections;
using Infragistics.Win;
using System.Drawing.Design;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// A collection for <see cref="TreeKeyActionMapping"/> instances that define the <see cref="UltraTreeAction">actions</see> that should be performed when the specified key is pressed.
	/// </summary>
	public class TreeKeyActionMappings : KeyActionMappingsBase
	{	
		#region Constructor
		/// <summary>
		/// Initializes a new <see cref="TreeKeyActionMappings"/> collection.
		/// </summary>
        public TreeKeyActionMappings() : base(75)  
		{
		}
		#endregion // Constructor

		#region LoadDefaultMappings
        /// <summary>
        /// Loads the default mappings into the collection if they have not already been loaded.
        /// </summary>
        public override void LoadDefaultMappings()
        {
            // Going by the rows, each entry takes six arguments in this order: the key, the
            // action, UltraTreeState flags that block the row, flags the state must include,
            // SpecialKeys that block it, and SpecialKeys that must be held. The Escape rows bear
            // this out: ExitEditMode requires InEdit and is blocked by CellInEditMode, while
            // UndoCellEdit blocks nothing and requires ActiveCell|CellInEditMode. Shift+Tab works
            // the same way: Shift is required, and Alt and Ctrl are blocked. A zero in either
            // state slot means no condition on that side.
            TreeKeyActionMapping[] defaultMappings = new TreeKeyActionMapping[]
				{
					//Traveling in the tree
					new TreeKeyActionMapping(Keys.Right, 	UltraTreeAction.NextNode,		UltraTreeState.InEdit | UltraTreeState.NodeExpandable | UltraTreeState.ActiveCell,					UltraTreeState.NodeHasChildren,		SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.ParentNode,		UltraTreeState.InEdit | UltraTreeState.NodeExpanded | UltraTreeState.ActiveCell,					UltraTreeState.NodeChild,			SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Up, 	UltraTreeAction.PrevNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Down, 	UltraTreeAction.NextNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Home, 	UltraTreeAction.FirstNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.End, 	UltraTreeAction.LastNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Right, 	UltraTreeAction.ExpandNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				UltraTreeState.NodeExpandable,							SpecialKeys.Alt, 0),
					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.CollapseNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				UltraTreeState.NodeExpanded,								SpecialKeys.Alt, 0),
					new TreeKeyActionMapping(Keys.Prior, 	UltraTreeAction.PageUp,			UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Next, 	UltraTreeAction.PageDown,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,													SpecialKeys.AltCtrl, 0),

					//Popping in and out of editmode
					new TreeKeyActionMapping( Keys.Escape, UltraTreeAction.ExitEditMode,		UltraTreeState.CellInEditMode,										UltraTreeState.InEdit,								SpecialKeys.Alt,  0),
					new TreeKeyActionMapping( Keys.Return, UltraTreeAction.ExitEditModeAndSave,	UltraTreeState.CellInEditMode,										UltraTreeState.InEdit,								SpecialKeys.AltCtrl,  0),
					new TreeKeyActionMapping( Keys.F2,	  UltraTreeAction.EnterEditMode,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,			0,														SpecialKeys.Alt,  0),
					new TreeKeyActionMapping( Keys.F2,	  UltraTreeAction.ExitEditModeAndSave,	UltraTreeState.CellInEditMode,										UltraTreeState.InEdit,								SpecialKeys.Alt,  0),

					//Expand/Collapse
					new TreeKeyActionMapping(Keys.Multiply,	UltraTreeAction.ExpandAllNode,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,				0,														SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Add, 		UltraTreeAction.ExpandNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				UltraTreeState.NodeExpandable,							SpecialKeys.Alt,  0),
					new TreeKeyActionMapping(Keys.Subtract, 	UltraTreeAction.CollapseNode,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,			UltraTreeState.NodeExpanded,								SpecialKeys.Alt,  0),
					new TreeKeyActionMapping(Keys.Back,		UltraTreeAction.ParentNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,			UltraTreeState.NodeChild,								SpecialKeys.AltCtrl,  0),

					//Selection including ctrl-space and space
					new TreeKeyActionMapping(Keys.Space,	UltraTreeAction.ToggleSelection,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,		0,							SpecialKeys.Alt,	   SpecialKeys.Ctrl),
                    new TreeKeyActionMapping(Keys.Space,    UltraTreeAction.ClearAllSelectedNodes,   UltraTreeState.InEdit | UltraTreeState.ActiveCell,      0,                                                      SpecialKeys.AltCtrl,  0),
					new TreeKeyActionMapping(Keys.Space,	UltraTreeAction.SelectActiveNode,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,		0,														SpecialKeys.AltCtrl,  0),
					new TreeKeyActionMapping(Keys.Space,	UltraTreeAction.ToggleCheckbox,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,									UltraTreeState.IsCheckbox,							SpecialKeys.AltCtrl,  0),
					new TreeKeyActionMapping(Keys.Space,	UltraTreeAction.CheckOptionButton,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,										UltraTreeState.IsOptionButton,							SpecialKeys.AltCtrl,  0),

					//Deleting nodes
					new TreeKeyActionMapping(Keys.Delete,		UltraTreeAction.DeleteNodes, UltraTreeState.InEdit | UltraTreeState.ActiveCell,	0,	SpecialKeys.All,  0),
					
					//Expand with ctrl modifier
					new TreeKeyActionMapping(Keys.Right, 	UltraTreeAction.ExpandNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				UltraTreeState.NodeExpandable,							SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.CollapseNode,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,				UltraTreeState.NodeExpanded,			SpecialKeys.Alt, SpecialKeys.Ctrl),

					//Traveling in the tree without selecting nodes
					new TreeKeyActionMapping(Keys.Up, 	UltraTreeAction.PrevNodeNoSelect, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,				SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Down, 	UltraTreeAction.NextNodeNoSelect, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,				SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Home, 	UltraTreeAction.FirstNodeNoSelect, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,				SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.End, 	UltraTreeAction.LastNodeNoSelect, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,					SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Prior, 	UltraTreeAction.PageUpNoSelect, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,				SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Next, 	UltraTreeAction.PageDownNoSelect,	UltraTreeState.InEdit | UltraTreeState.ActiveCell | UltraTreeState.NoFocusRect, 0,				SpecialKeys.Alt, SpecialKeys.Ctrl),

					//Scrolling in the tree
					new TreeKeyActionMapping(Keys.Up, 		UltraTreeAction.ScrollUp, 		UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Down, 	UltraTreeAction.ScrollDown, 		UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Home,		UltraTreeAction.ScrollTop, 		UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.End, 		UltraTreeAction.ScrollBottom, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Prior, 	UltraTreeAction.ScrollPageUp, 	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Next, 	UltraTreeAction.ScrollPageDown,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.NoFocusRect,	SpecialKeys.Alt, SpecialKeys.Ctrl),

					//Cut-n-paste stuffs
					new TreeKeyActionMapping(Keys.X,	   UltraTreeAction.Cut,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowCut,	SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.C,	   UltraTreeAction.Copy,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowCopy,	SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.V,	   UltraTreeAction.Paste,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowPaste,	SpecialKeys.AltShift,  SpecialKeys.Ctrl),

					//Cut-n-paste stuffs
					new TreeKeyActionMapping(Keys.Delete,	   UltraTreeAction.Cut,		UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowCut,	SpecialKeys.AltCtrl,  SpecialKeys.Shift),
					new TreeKeyActionMapping(Keys.Insert,	   UltraTreeAction.Copy,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowCopy,	SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.Insert,	   UltraTreeAction.Paste,	UltraTreeState.InEdit | UltraTreeState.ActiveCell,	UltraTreeState.AllowPaste,	SpecialKeys.AltCtrl,  SpecialKeys.Shift),

					//Expand/Collapse
					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.NoAction,		UltraTreeState.InEdit | UltraTreeState.NodeChild | UltraTreeState.NodeExpanded | UltraTreeState.ActiveCell,				0,												SpecialKeys.AltCtrl, 0),
					new TreeKeyActionMapping(Keys.Right, 	UltraTreeAction.NoAction,		UltraTreeState.InEdit | UltraTreeState.NodeHasChildren | UltraTreeState.ActiveCell,				0,			SpecialKeys.AltCtrl, 0),

					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.ParentNode,		UltraTreeState.InEdit | UltraTreeState.NodeHasChildren | UltraTreeState.ActiveCell,	UltraTreeState.NodeChild | UltraTreeState.NodeExpanded,	SpecialKeys.AltCtrl, 0),
	
					// When InEditMode, and navigating cells from control to control, navigate to node and move into edit mode in the correct cell
					new TreeKeyActionMapping(Keys.Right, 	UltraTreeAction.NextNode,		UltraTreeState.CellInEditMode | UltraTreeState.NextNodeDisplaysCells,				UltraTreeState.ActiveCell | UltraTreeState.ActiveCellIsInLastLogicalColumn,															SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Down, 	UltraTreeAction.NextNode,		UltraTreeState.CellInEditMode | UltraTreeState.NextNodeDisplaysCells,				UltraTreeState.ActiveCell | UltraTreeState.ActiveCellIsOnLastLogicalRow,															SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Left, 	UltraTreeAction.PrevNode,		UltraTreeState.CellInEditMode | UltraTreeState.PreviousNodeDisplaysCells,			UltraTreeState.ActiveCell | UltraTreeState.ActiveCellIsInFirstLogicalColumn,															SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Up, 	UltraTreeAction.PrevNode,		UltraTreeState.CellInEditMode | UltraTreeState.PreviousNodeDisplaysCells,			UltraTreeState.ActiveCell | UltraTreeState.ActiveCellIsOnFirstLogicalRow,														SpecialKeys.All, 0),

					// Cell navigation
					new TreeKeyActionMapping(Keys.Home,		UltraTreeAction.FirstCellInNode,					UltraTreeState.CellInEditMode | UltraTreeState.FirstCellActive,		UltraTreeState.ActiveCell,												SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.End,		UltraTreeAction.LastCellInNode,					UltraTreeState.CellInEditMode | UltraTreeState.LastCellActive,		UltraTreeState.ActiveCell,												SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Home,		UltraTreeAction.FirstCellInNodesCollection,		UltraTreeState.CellInEditMode,										UltraTreeState.FirstCellActive,											SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.End,		UltraTreeAction.LastCellInNodesCollection,		UltraTreeState.CellInEditMode,										UltraTreeState.LastCellActive,											SpecialKeys.All,  0),

					new TreeKeyActionMapping(Keys.Home,		UltraTreeAction.FirstCellInTree,					UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.End,		UltraTreeAction.LastCellInTree,					UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping(Keys.End,		UltraTreeAction.LastCellInTree,					UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.AltShift,  SpecialKeys.Ctrl),

					new TreeKeyActionMapping(Keys.Right,	UltraTreeAction.NextCell,						UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Left,		UltraTreeAction.PreviousCell,					UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Up,		UltraTreeAction.AboveCell,						UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.All,  0),
					new TreeKeyActionMapping(Keys.Down,		UltraTreeAction.BelowCell,						UltraTreeState.CellInEditMode,										UltraTreeState.ActiveCell,												SpecialKeys.All,  0),

					//Popping in and out of cell editmode
					new TreeKeyActionMapping( Keys.F2,		UltraTreeAction.EnterEditModeOnCell,				UltraTreeState.CellInEditMode,											UltraTreeState.ActiveCell,								SpecialKeys.All,  0),
					new TreeKeyActionMapping( Keys.F2,		UltraTreeAction.ExitEditModeOnCellSaveChanges,	0,													UltraTreeState.ActiveCell | UltraTreeState.CellInEditMode,				SpecialKeys.All,  0),
					new TreeKeyActionMapping( Keys.Escape,	UltraTreeAction.UndoCellEdit,					0,													UltraTreeState.ActiveCell | UltraTreeState.CellInEditMode,				SpecialKeys.All,  0),
					new TreeKeyActionMapping( Keys.Escape,	UltraTreeAction.UndoNodeEdit,					UltraTreeState.InEdit | UltraTreeState.CellInEditMode,								UltraTreeState.HasNodeChangesPending,					SpecialKeys.All,  0),
					
					
					//Tab navigation keys
					//If we get into a cell, and are on the last cell of the last node, start selecting the next control.  If hit shift tab, select the control before this control.
					new TreeKeyActionMapping( Keys.Tab,		UltraTreeAction.SelectNextControl,			UltraTreeState.TabKeyNavigatesToNextCell | UltraTreeState.TabKeyNavigatesToNextControl,		UltraTreeState.LastCellActive | UltraTreeState.LastNodeActive,				SpecialKeys.All,  0),
					new TreeKeyActionMapping( Keys.Tab,		UltraTreeAction.SelectPreviousControl,		UltraTreeState.TabKeyNavigatesToNextCell | UltraTreeState.TabKeyNavigatesToNextControl,		UltraTreeState.FirstCellActive | UltraTreeState.FirstNodeActive,					SpecialKeys.AltCtrl,  SpecialKeys.Shift),

					
					//On Tab, go to the NEXT cell and re-enter edit Mode in the new cell
					//On Shift+Tab, go to the PREVIOUS cell and re-enter edit Mode in the new cell
					new TreeKeyActionMapping( Keys.Tab,		UltraTreeAction.NextCellEnterEditMode,			0,													UltraTreeState.ActiveCell,													SpecialKeys.All,  0),
					new TreeKeyActionMapping( Keys.Tab,		UltraTreeAction.PreviousCellEnterEditMode,		0,													UltraTreeState.ActiveCell,													SpecialKeys.AltCtrl,  SpecialKeys.Shift),

					//Popping in and out of cell editmode with the spaceBar
					new TreeKeyActionMapping( Keys.Space,	UltraTreeAction.DeactivateCell,					UltraTreeState.CellInEditMode,											UltraTreeState.ActiveCell,				SpecialKeys.AltShift,  SpecialKeys.Ctrl),
					new TreeKeyActionMapping( Keys.Space,	UltraTreeAction.FirstCellInNode,				UltraTreeState.ActiveCell,												UltraTreeState.ActiveNodeDisplaysCells,									SpecialKeys.AltShift,  SpecialKeys.Ctrl),
				};
			
			// Rows are added one at a time in array order through Add, so the stored order follows
			// the listing above. Many keys appear on several rows, and only the state and modifier
			// masks tell them apart. Take plain Right on a node flagged NodeExpandable: NextNode
			// lists that flag as blocking, while the Alt-blocked ExpandNode row requires it, so
			// that keystroke meets ExpandNode. Plain Space with no edit and no active cell meets
			// both ClearAllSelectedNodes and SelectActiveNode. Changing one row's masks can
			// therefore change which rows a keystroke satisfies.
			for ( int i = 0; i < defaultMappings.Length; i++ )
			{
				// Each element is a fully built TreeKeyActionMapping, so Add receives a finished
				// key, action and mask set for every row.
				this.Add(defaultMappings[i]);
			}
		}

		#endregion // LoadDefaultMappings

		#region Indexer
        /// <summary>
        /// Returns or sets the <see cref="TreeKeyActionMapping"/> at the specified index.
        /// </summary>
        public TreeKeyActionMapping this[int index]
        {
            // Both accessors share the same rule: VerifyMappingsAreLoaded runs before the stored
            // list is read or written.
            get
            {
                this.VerifyMappingsAreLoaded();
                // GetItem returns the stored object, and the cast narrows it to
                // TreeKeyActionMapping. An item of any other type in the list would raise
                // InvalidCastException at this point rather than return null.
                return (TreeKeyActionMapping)this.GetItem(index);
            }

            // The parameter type limits what can be assigned here to TreeKeyActionMapping
            // instances or null.
            set
            {
                this.VerifyMappingsAreLoaded();
                // The value goes straight into List at the given index instead of through Add, so
                // it replaces the existing slot and leaves the count unchanged.
                this.List[ index ] = value;
            }
        }
		#endregion //Indexer	
    
		#region GetEnumerator
        /// <summary>
        /// Retrieves an enumerator that can iterate through the <see cref="TreeKeyActionMapping"/> instances in this <see cref="TreeKeyActionMappings"/>.
        /// </summary>
        /// <returns>A <see cref="Infragistics.Win.UltraWinTree.TreeKeyActionMappings.TreeKeyActionMappingEnumerator"/> object.</returns>
        public TreeKeyActionMappings.TreeKeyActionMappingEnumerator GetEnumerator()
        {
            // Running the check before the enumerator is built means iteration starts from a
            // collection that has already been through VerifyMappingsAreLoaded.
            this.VerifyMappingsAreLoaded();
            // The enumerator is built over this collection itself, so it walks the same items the
            // indexer reads.
            return new TreeKeyActionMappings.TreeKeyActionMappingEnumerator(this);
        }
		#endregion //GetEnumerator
    
		#region CopyTo
        /// <summary>
        /// Copies the elements of the <see cref="TreeKeyActionMappings"/> to an System.Array, starting at a particular System.Array index.
        /// </summary>
        /// <param name="array"><see cref="Array">Array</see> that is the destination of the elements copied from <see cref="TreeKeyActionMappings"/></param>
        /// <param name="index">Index in the array at which copying begins.</param>
        public void CopyTo( TreeKeyActionMapping[] array, int index )
        {
            // This typed overload runs the load check first, then leaves the copying to the base
            // implementation. The target therefore receives the items in the collection's stored
            // order, beginning at index.
            this.VerifyMappingsAreLoaded();
            base.CopyTo(array, index);
        }
		#endregion //CopyTo

		#region CreateActionStateMappingsCollection
		/// <summary>
		/// Creates a collection to hold pairs of action and state enumerators.
		/// </summary>
		/// <remarks>
		/// Each member of the enumerator is mapped to the corresponding value of the <see cref="UltraTreeAction"/> enumerator.
		/// </remarks>
		protected override KeyActionMappingsBase.ActionStateMappingsCollection CreateActionStateMappingsCollection()
		{
			// Every call builds and returns a new collection. Each ActionStateMapping pairs an
			// UltraTreeAction with two UltraTreeState masks cast to long. The first mask echoes
			// flags that a key row lists as blocking, and the second echoes flags it requires; for
			// example, NextNode gets NodeExpandable and NodeHasChildren as the plain Right row
			// does, and Cut gets 0 and AllowCut. Some actions appear more than once: ExpandNode
			// and CollapseNode each appear three times with the same masks, while NextNode and
			// FirstCellInNode each appear twice with different masks. Casting each flag before the
			// OR gives the same bits as ORing first and casting after.
			return new KeyActionMappingsBase.ActionStateMappingsCollection(new KeyActionMappingsBase.ActionStateMapping[]
				{
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.NextNode,					(long)UltraTreeState.NodeExpandable,				(long)UltraTreeState.NodeHasChildren),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ParentNode,				(long)UltraTreeState.NodeExpanded,					(long)UltraTreeState.NodeChild),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PrevNode,					(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.NextNode,					(long)UltraTreeState.InEdit,						0),
				
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstNode,					(long)UltraTreeState.InEdit,						0),	
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.LastNode,					(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExpandNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpandable),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.CollapseNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpanded),

					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PageUp, 					(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PageDown,					(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExitEditMode,				0,													(long)UltraTreeState.InEdit),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExitEditModeAndSave,		0,													(long)UltraTreeState.InEdit),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.EnterEditMode,				(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExpandAllNode,				(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExpandNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpandable),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.CollapseNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpanded),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ParentNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeChild),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ToggleSelection,			(long)UltraTreeState.InEdit | (long)UltraTreeState.ActiveCell,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ClearAllSelectedNodes,		(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.SelectActiveNode,			(long)UltraTreeState.InEdit,						0),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ToggleCheckbox,			(long)UltraTreeState.InEdit,						(long)UltraTreeState.IsCheckbox),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.CheckOptionButton,			(long)UltraTreeState.InEdit,						(long)UltraTreeState.IsOptionButton),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.DeleteNodes,				(long)UltraTreeState.InEdit,						0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExpandNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpandable),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.CollapseNode,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NodeExpanded),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PrevNodeNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.NextNodeNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstNodeNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.LastNodeNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PageUpNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PageDownNoSelect,			(long)UltraTreeState.InEdit | (long)UltraTreeState.NoFocusRect,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollUp,					(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollDown,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollTop,					(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollBottom,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollPageUp,				(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ScrollPageDown,			(long)UltraTreeState.InEdit,						(long)UltraTreeState.NoFocusRect),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.Cut,						0,													(long)UltraTreeState.AllowCut),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.Copy,						0,													(long)UltraTreeState.AllowCopy),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.Paste,						0,													(long)UltraTreeState.AllowPaste),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.NextCell,					(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PreviousCell,				(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstCellInNode,			(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.LastCellInNode,			(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					

					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstCellInNodesCollection,(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.FirstCellActive),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.LastCellInNodesCollection,	(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.LastCellActive),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstCellInTree,			(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.LastCellInTree,			(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),

					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.AboveCell,					(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.BelowCell,					(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.EnterEditModeOnCell,		(long)UltraTreeState.CellInEditMode,				(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.ExitEditModeOnCellSaveChanges,0,												(long)UltraTreeState.ActiveCell | (long)UltraTreeState.CellInEditMode),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.UndoCellEdit,				0,													(long)UltraTreeState.ActiveCell | (long)UltraTreeState.CellInEditMode),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.UndoNodeEdit,				(long)UltraTreeState.InEdit | (long)UltraTreeState.CellInEditMode,	0),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.SelectNextControl,			(long)UltraTreeState.TabKeyNavigatesToNextCell | (long)UltraTreeState.TabKeyNavigatesToNextControl, (long)UltraTreeState.LastCellActive | (long)UltraTreeState.LastNodeActive),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.SelectPreviousControl,		(long)UltraTreeState.TabKeyNavigatesToNextCell | (long)UltraTreeState.TabKeyNavigatesToNextControl, (long)UltraTreeState.FirstCellActive | (long)UltraTreeState.FirstNodeActive),
					
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.NextCellEnterEditMode,		(long)UltraTreeState.TabKeyNavigatesToNextControl,		(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.PreviousCellEnterEditMode,	(long)UltraTreeState.TabKeyNavigatesToNextControl,		(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.DeactivateCell,			(long)UltraTreeState.CellInEditMode,					(long)UltraTreeState.ActiveCell),
					new KeyActionMappingsBase.ActionStateMapping(UltraTreeAction.FirstCellInNode,			(long)UltraTreeState.ActiveCell,						(long)UltraTreeState.ActiveNodeDisplaysCells)
				});
		}
		#endregion //CreateActionStateMappingsCollection

		#region TreeKeyActionMappingEnumerator Class
        /// <summary>
        /// Type-safe enumerator for <see cref="TreeKeyActionMappings"/> object.
        /// </summary>
        public class TreeKeyActionMappingEnumerator : Infragistics.Shared.DisposableObjectEnumeratorBase
        {
            /// <summary>
            /// Creates a new IEnumerator instance.
            /// </summary>
            public TreeKeyActionMappingEnumerator(TreeKeyActionMappings mappings)
                : base(mappings)
            { }

            /// <summary>
            /// Gets the current <see cref="TreeKeyActionMapping"/> in the enumeration.
            /// </summary>
            public TreeKeyActionMapping Current
            {
                // The base Current is reached through the explicit IEnumerator interface and cast
                // to TreeKeyActionMapping, so an element of another type throws
                // InvalidCastException here.
                get { return (TreeKeyActionMapping)((System.Collections.IEnumerator)this).Current; }
            }
        }
		#endregion TreeKeyActionMappingEnumerator Class
	}
}
