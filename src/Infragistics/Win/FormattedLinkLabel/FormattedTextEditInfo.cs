using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Infragistics.Win.FormattedLinkLabel
{


	/// <summary>
	/// A class used to track editing info. Any operation performed when the value is being edited 
	/// is first relayed to this object.
	/// </summary>
	public class FormattedTextEditInfo : IDisposable
	{
		#region Private/Internal Vars

		/// <summary>
		/// Width of the caret in pixels.
		/// </summary>
		internal const int CARET_WIDTH = 1;

		/// <summary>
		/// The parsed value tracked by this object.
		/// </summary>
		private ParsedFormattedTextValue parsedValue;

		/// <summary>
		/// The outermost layout object in the hierarchy of layout objects that is used to visually display the formatted text being edited.
		/// Typically topmost object in this hierarchy is added as a child element to the layout object used to visually display the entire 
		/// editable link.
		/// <para></para>
		/// If an edit session is currently not active, then this variable is null. 
		/// <para></para>
		/// In a multi-threaded application usage of this variable is not thread-safe, and one must lock the variable appropriately.
		/// See the overview section in help file for more info.
		/// </summary>
		private FormattedLinkEmbeddableUIElement embeddableElem;

		private int caretPosition;
		private int pivotPosition;
		private CaretUIElement caretElement;
		private FormattedTextEditInfo.NodeCaretInfoCache caretInfoCache;
		private bool needsToScrollCaretIntoView;
		private bool inPositionCaret;
		private StyleInfo m_currStyleInfo;
		private bool elementsDirty;
		private System.Windows.Forms.Timer scrollTimer;
		private EditContextMenu contextMenu;
		private int atomicOperationCounter;
		private bool needsToRaiseValueChanged;
		private bool needsToRaiseEditStateChanged;
		private ActionHistory.ActionBase undoSnapshot;
		internal bool selectionChangedExternallyFlag;
		internal bool processNextLinkClick;
		private List<KeyValuePair<Range, TextSectionUIElement>> cachedCaretRangeElementPairs;
		private PositionElementsCache cachedPositionElementsCache;
		private bool shouldDrawCaretUIElement;
		private Point dragStartMouseLoc;
		private bool dragSelectionStarted;
		private bool isDragging;
		private string lastSnapshotActionCode;

		#endregion // Private/Internal Vars

		#region Constructor

		/// <summary>
		/// Constructs an object that tracks editing information for the given link.
		/// </summary>
		/// <param name="embeddableElem"></param>
		internal FormattedTextEditInfo(FormattedLinkEmbeddableUIElement embeddableElem)
		{
			if (null == embeddableElem)
				throw new ArgumentNullException();

			this.embeddableElem = embeddableElem;
			this.SetValue(embeddableElem.LinkEditorInfo.Value, true);
		}

		#endregion // Constructor

		#region Atomic Operations

		/// <summary>
		/// Indicates whether any atomic operation is in progress.
		/// </summary>
		internal bool AtomicOperationInProgress
		{
			get { return this.atomicOperationCounter > 0; }
		}

		/// <summary>
		/// Begins an atomic operation. Member vars that track state should be appropriately frozen, etc.
		/// </summary>
		internal void BeginAtomicOperation()
		{
			this.BeginAtomicOperation(false);
		}

		/// <summary>
		/// Begins an atomic operation. Member vars that track state should be appropriately frozen, etc.
		/// </summary>
		/// <param name="takeUndoSnapshot"></param>
		internal void BeginAtomicOperation(bool takeUndoSnapshot)
		{
			#region Take undo snapshot if necessary

			// The snapshot is taken only by the outermost Begin call; nested calls with
			// takeUndoSnapshot set leave the existing snapshot in place, so an outer transaction
			// is undone as one step.
			if (false == this.AtomicOperationInProgress && takeUndoSnapshot == true)
				undoSnapshot = TakeSnapshotHelper(null);

			#endregion // Take undo snapshot if necessary

			// Depth counter: each Begin must be matched by one End, and deferred events and caret
			// verification run only when it returns to zero.
			this.atomicOperationCounter += 1;
		}

		/// <summary>
		/// Ends the atomic operation. Member vars that track state should now be thawed.
		/// </summary>
		internal void EndAtomicOperation()
		{
			this.EndAtomicOperation(false);
		}

		/// <summary>
		/// Ends the atomic operation. Member vars that track state should now be thawed.
		/// </summary>
		internal void EndAtomicOperation(bool storeUndoSnapshot)
		{
			// An unmatched End is ignored rather than letting the counter go negative.
			if (false == this.AtomicOperationInProgress)
				return;

			this.atomicOperationCounter -= 1;

			// Inner Ends only decrement; snapshot storage, verification and events belong to the
			// outermost End.
			if (this.AtomicOperationInProgress)
				return;

			#region Store undo snapshot if necessary

			// The snapshot is stored only when the outermost End asks for it; otherwise it stays
			// pending and may be stored by a later outermost End that asks for it.
			if (storeUndoSnapshot)
			{
				if (undoSnapshot != null)
				{
					SaveSnapshot(undoSnapshot);
					undoSnapshot = null;
				}
			}

			#endregion // Store undo snapshot if necessary

			// Caret and selection verification was skipped while the operation was open, so it is
			// done once here.
			this.VerifyCaretAndSelection();

			#region Raise deferred events

			// A value change already raises the edit-state event, so at most one of the two
			// deferred notifications fires.
			if (needsToRaiseValueChanged)
				RaiseValueChangedEvent();
			else if (needsToRaiseEditStateChanged)
				RaiseEditStateChanged();

			// Both flags are cleared after raising so the next operation starts without stale
			// pending events.
			this.needsToRaiseEditStateChanged = false;
			this.needsToRaiseValueChanged = false;

			#endregion // Raise deferred events
		}

		/// <summary>
		/// Raises the edit state changed event. Don't call this method from outside the text editor library. Use <see cref="RaiseValueChangedEvent"/>.
		/// </summary>
		internal void RaiseEditStateChanged()
		{
			#region Sanity check

			// Events are suppressed when the editor has moved on to another edit info, so a stale
			// session cannot notify listeners.
			if (this.Editor.EditInfo != this)
				return;

			#endregion // Sanity check

			#region Raise event depending on if an atomic operation is in progress

			if (false == this.AtomicOperationInProgress)
			{
				this.Editor.OnEditStateChanged(new EditStateChangedEventArgs());
			}
			else
				this.needsToRaiseEditStateChanged = true;

			#endregion // Raise event depending on if an atomic operation is in progress
		}

		/// <summary>
		/// Raises the value changed event.
		/// </summary>
		internal void RaiseValueChangedEvent()
		{
			#region Sanity check

			if (this.Editor.EditInfo != this)
				return;

			#endregion // Sanity check

			// Every value change is also an edit-state change, so that event is raised or deferred
			// first.
			this.RaiseEditStateChanged();

			#region Raise event depending on if an atomic operation is in progress

			if (false == this.AtomicOperationInProgress)
			{
				// The spell checker target is notified only when it has already been created;
				// HasSpellCheckerTarget avoids creating it here.
				if(this.HasSpellCheckerTarget)
					this.SpellCheckerTarget.RaiseTextChanged();

				this.Editor.RaiseValueChangedEvent();
			}
			else
				this.needsToRaiseValueChanged = true;

			#endregion // Raise event depending on if an atomic operation is in progress
		}

		private SpellCheckerTarget spellCheckerTarget;

		internal SpellCheckerTarget SpellCheckerTarget
		{
			get
			{
				if (this.spellCheckerTarget == null)
				{
					this.spellCheckerTarget = new SpellCheckerTarget(this);
				}

				return this.spellCheckerTarget;
			}
		}

		/// <summary>
		/// Gets a value indicating if the SpellCheckerTarget element has been initialized.
		/// </summary>
		internal bool HasSpellCheckerTarget
		{
			get
			{
				return this.spellCheckerTarget != null;
			}
		}

		#endregion // Atomic Operations

		#region ActionHistory

		/// <summary>
		/// Lazy initialized object that tracks and provides method to implement undo/redo.
		/// </summary>
		private ActionHistory actionHistory;

		/// <summary>
		/// Gets the object that implements undo/redo, creating it if necessary.
		/// </summary>
		private ActionHistory ActionHistory
		{
			get
			{
				if (this.actionHistory == null)
					this.actionHistory = new ActionHistory(this);

				return this.actionHistory;
			}
		}

		#endregion // ActionHistory

		#region CaretInfo
		/// <summary>
		/// Set to true if the caret needs to be repositioned.
		/// </summary>
		private bool needsToRepositionCaret = true;

		/// <summary>
		/// Set to true if any change is made that will affect the current selection. This is verified during paints, and
		/// selection area is recalculated if necessary.
		/// </summary>
		private bool needsToRecalcSelectionRects = true;


		private FormattedTextEditInfo.Range lastSelection = FormattedTextEditInfo.Range.Empty;

		/// <summary>
		/// Tracks x position of caret when using up/down navigation.
		/// </summary>
		private int navigateUpDownCaretXPosRelative = -1;

		/// <summary>
		/// Last time that horizontal auto-scroll during a drag selection actually occurred.
		/// </summary>
		private DateTime lastScrollTimeInMilliSecondsHoriz = DateTime.MinValue;

		/// <summary>
		/// Last time that vertical auto-scroll during a drag selection actually occurred.
		/// </summary>
		private DateTime lastScrollTimeInMilliSecondsVert = DateTime.MinValue;

		/// <summary>
		/// The absolute x coordinate of the caret if current action was vertical navigation (e.g., up/down/pageup/pagedown).
		/// -1 otherwise.
		/// </summary>
		private int NavigateUpDownCaretXPos
		{
			get
			{
				Rectangle rect = this.FormattedTextElem.Rect;
				// The x position is stored relative to the text element so it stays valid when the
				// element moves, for example after scrolling.
				return rect.X + this.navigateUpDownCaretXPosRelative;
			}
			set
			{
				// Stored relative to the element's left edge; for example absolute 130 with the
				// element at 100 stores 30.
				this.navigateUpDownCaretXPosRelative = value - this.FormattedTextElem.Rect.X;
			}
		}

		/// <summary>
		/// Indicates whether <see cref="NavigateUpDownCaretXPos"/> is non-negative.
		/// </summary>
		private bool HasNavigateUpDownCaretXPos
		{
			// A negative relative value, normally -1, means no column is remembered for up/down
			// navigation.
			get { return this.navigateUpDownCaretXPosRelative >= 0; }
		}

		/// <summary>
		/// Resets <see cref="NavigateUpDownCaretXPos"/> to -1.
		/// </summary>
		private void ResetNavigateUpDownCaretXPos()
		{
			this.navigateUpDownCaretXPosRelative = -1;
		}
		#endregion // CaretInfo

		#region NodeCaretInfoCache
		/// <summary>
		/// Tracks the caret positions for each node.
		/// </summary>
		internal FormattedTextEditInfo.NodeCaretInfoCache CaretInfoCache
		{
			get { return this.caretInfoCache; }
		}

		#endregion // NodeCaretInfoCache

		#region CaretUIElement
		/// <summary>
		/// UIElement used to display the caret.
		/// </summary>
		internal CaretUIElement CaretElement
		{
			get
			{
				if (this.caretElement == null)
					this.caretElement = new CaretUIElement(this.FormattedTextElem);

				return this.caretElement;
			}
		}
		#endregion // CaretUIElement

		#region CaretTimer

		/// <summary>
		/// Starts the caret.
		/// </summary>
		internal void StartCaret()
		{
			this.CaretElement.Start();
		}

		/// <summary>
		/// Stops the caret.
		/// </summary>
		internal void StopCaret()
		{
			if (this.caretElement != null)
				this.caretElement.Stop();
		}

		#endregion // CaretTimer

		#region FormattedTextElem

		/// <summary>
		/// Gets the UIState object which manages the concrete UIElements.
		/// </summary>
		internal FormattedTextUIElement FormattedTextElem
		{
			get { return this.EmbeddableElem.FormattedTextElem; }
		}


		#endregion // FormattedTextElem

		#region Value

		/// <summary>
		/// The parsed value tracked by the object.
		/// </summary>
		internal ParsedFormattedTextValue Value
		{
			get { return this.parsedValue; }
			set
			{
				// Assigning the same instance is a no-op; a different instance is taken as is,
				// without cloning.
				if (object.ReferenceEquals(this.parsedValue, value) == false)
					this.SetValue(value, false);
			}
		}

		/// <summary>
		/// Sets <see cref="Value"/> to new value.
		/// </summary>
		/// <param name="newVal">New value.</param>
		/// <param name="cloneValue">Indicates whether to clone new value, or not.</param>
		internal void SetValue(ParsedFormattedTextValue newVal, bool cloneValue)
		{
			#region Clone new val and init parents

			// A null value is replaced by the parse of an empty string, so RootNode is never null
			// afterwards.
			if (newVal == null)
			{
                Exception error;
				newVal = ParsedFormattedTextValue.ParseFormattedText(string.Empty, out error);
			}
			else if (cloneValue)
				newVal = newVal.Clone();

			#endregion // Clone new val and init parents

			this.parsedValue = newVal;
			// A new caret cache is built for the new tree; the previous cache is passed only so
			// its build counter keeps increasing.
			this.caretInfoCache = new NodeCaretInfoCache(this.RootNode, this.caretInfoCache);

			if (this.FormattedTextElem != null)
				this.FormattedTextElem.Value = this.parsedValue;

			// The whole tree changed, so elements are dirtied and a value-changed event is raised.
			this.DirtyElem(true);
		}

		#endregion // Value

		#region LinkEditorInfo

		/// <summary>
		/// Gets the LinkEditorInfo.
		/// </summary>
		internal LinkEditorInfo LinkEditorInfo
		{
			get { return this.EmbeddableElem.LinkEditorInfo; }
		}

		/// <summary>
		/// Indicates whether the edit element has the input focus.
		/// </summary>
		internal bool IsFocused
		{
			get { return this.LinkEditorInfo.IsFocused; }
		}

		/// <summary>
		/// Indicates whether selected contents of the edit element should be highlighted or not.
		/// </summary>
		internal bool HideSelection
		{
			get
			{
				// Selection is only ever hidden when the editor is not focused and the editor's
				// HideSelection is set.
				if (false == this.IsFocused)
					return this.Editor.HideSelection;

				return false;
			}
		}

		#endregion // LinkEditorInfo

		#region RootNode

		/// <summary>
		/// Gets parsed value's root node.
		/// </summary>
		internal NodeRoot RootNode
		{
			get
			{
				return this.Value.RootNode;
			}
		}
		#endregion // RootNode

		#region EmbeddableElem

		/// <summary>
		/// The embbeddable UIElement corresponding the formatted text's link
		/// </summary>
		internal FormattedLinkEmbeddableUIElement EmbeddableElem
		{
			get { return this.embeddableElem; }
		}

		#endregion // EmbeddableElem



		#region ContextMenu

		/// <summary>
		/// EditContextMenu associated with text editor.
		/// </summary>
		internal EditContextMenu ContextMenu
		{
			get
			{
				if (this.contextMenu == null)
					this.contextMenu = new EditContextMenu(this.Editor);

				return contextMenu;
			}
		}

		/// <summary>
		/// Release underlying context menu objects.
		/// </summary>
		internal void ClearContextMenu()
		{
			if (contextMenu != null)
			{
				contextMenu.Dispose();
				contextMenu = null;
			}
		}

		#endregion // ContextMenu

		#region CaretPosition

		/// <summary>
		/// The value of the caret position.
		/// </summary>
		internal int CaretPosition
		{
			get { return this.caretPosition; }
			set
			{
				// The caret is clamped to the range 0 to MaxCaretPosition, so out-of-range values
				// are accepted silently; for example -3 becomes 0.
				var newValue = Math.Max(0, Math.Min(this.MaxCaretPosition, value));

				if (this.caretPosition != newValue)
				{
					this.caretPosition = newValue;

					// Moving the caret drops the pending typing style, so a style picked before
					// moving does not carry to the new place.
					this.SetStateStyleInfoHelper(null, false);
					
					// A direct caret set forgets the up/down column; vertical navigation sets it
					// again after moving.
					this.ResetNavigateUpDownCaretXPos();
					DirtyCaretPosition(true, true, true);
					this.RaiseEditStateChanged();
				}
			}
		}

		/// <summary>
		/// The value of the caret position where the selection starts.
		/// </summary>
		internal int PivotPosition
		{
			get { return this.pivotPosition; }
			set
			{
				// Clamped the same way as CaretPosition, to the range 0 to MaxCaretPosition.
				var newValue = Math.Max(0, Math.Min(this.MaxCaretPosition, value));

				if (this.pivotPosition != newValue)
				{
					this.pivotPosition = newValue;

					// Moving the pivot changes only the selection, not the caret rect.
					DirtyCaretPosition(false, true, true);
					this.RaiseEditStateChanged();
				}
			}
		}

		/// <summary>
		/// Dirty's caret position and/or selection rects.
		/// </summary>
		/// <param name="dirtyCaretPos">true to dirty caret position</param>
		/// <param name="dirtySelection">true to selection rects</param>
		/// <param name="verify">true if changes should be verified immediately</param>
		internal void DirtyCaretPosition(bool dirtyCaretPos, bool dirtySelection, bool verify)
		{
			if (dirtyCaretPos)
				this.needsToRepositionCaret = true;

			if (dirtySelection)
				this.needsToRecalcSelectionRects = true;

			if (verify)
				this.VerifyCaretAndSelection();
		}

		/// <summary>
		/// Gets the selection in the current caret range format.
		/// </summary>
		internal FormattedTextEditInfo.Range CurrentSelection
		{
			get
			{
				// Pivot and caret may lie on either side; the range is normalized to run from the
				// smaller to the larger.
				int start = this.PivotPosition;
				int end = this.CaretPosition;

				if (start > end)
					Swap(ref start, ref end);

				// A zero-width selection is returned as Range.Empty, which starts at 0, not at the
				// caret.
				if (start == end)
					return FormattedTextEditInfo.Range.Empty;

				return new FormattedTextEditInfo.Range(start, end - start);
			}
			set { this.SelectRange(value); }
		}

		#endregion // CaretPosition

		#region Cursor

		/// <summary>
		/// Gets cursor to display.
		/// </summary>
		/// <returns></returns>
		internal Cursor ResolveCursor()
		{
			// An appearance cursor, when set, overrides the position-based choice below.
			AppearanceData appData = new AppearanceData();
			AppearancePropFlags flags = AppearancePropFlags.Cursor;
			this.LinkEditorInfo.ResolveAppearance(ref appData, ref flags);

			if (appData.Cursor != null)
				return appData.Cursor;

			Point p = this.FormattedTextElem.Control.PointToClient(Cursor.Position);
			UIElement elem = this.FormattedTextElem.GetElementFromPoint(p, UIElementInputType.Cursor);

			Cursor cursor = Cursors.IBeam;
			SectionUIElement section = (elem == null) ? null : (SectionUIElement)elem.GetAncestor(typeof(SectionUIElement));

			if (section != null)
			{
				// A null cursor is returned over images, horizontal rules and selected content,
				// leaving the default cursor to the caller.
				if (section is ImageSectionUIElement || section is HRUIElement)
					cursor = null;
			}

			if (this.IsPointOverSelection(p))
				cursor = null;

			return cursor;
		}

		#endregion // Cursor

		#region CaretMovement

		/// <summary>
		/// Gets the absolute caret position at which the given node starts.
		/// </summary>
		/// <param name="node">The node</param>
		/// <returns>Start caret position of the node</returns>
		internal int GetNodeCaretStartPosition(NodeBase node)
		{
			FormattedTextEditInfo.Range range = this.CaretInfoCache.GetCaretRange(node);
			return range.Start;
		}

		/// <summary>
		/// Helper method used to delete the range in the caret range format from the contents of the caret.
		/// </summary>
		/// <param name="range">The range in caret range format</param>
		/// <param name="table">Hash table containing ancestor nodes (<see cref="NodeCaretInfoCache.GetNodes"/> method), keyed by their associated caret ranges (relative to the ancestor node).</param>
		/// <param name="cache">NodeCaretInfoCache</param>
		/// <returns></returns>
		internal static bool DeleteHelper(FormattedTextEditInfo.Range range, Dictionary<NodeBase, FormattedTextEditInfo.Range> table, NodeCaretInfoCache cache)
		{
			bool contentsModified = false;

			var normalizeNodes = new List<NodeText>();

			#region Loop through the original ancestor nodes and delete the values corresponding to the ranges
			// The table comes from GetNodes with minimal set, so descendants of fully covered
			// nodes are absent and each node is removed at most once.
			foreach (KeyValuePair<NodeBase, FormattedTextEditInfo.Range> item in table)
			{
				NodeBase node = item.Key;

				NodeCaretInfo info = cache.GetNodeCaretInfo(node);

				// A node whose whole range lies inside the deletion is removed with its children;
				// otherwise only the covered prefix and postfix positions are removed.
				if (range.Contains(info.TotalRange))
				{
					node.Remove();
					contentsModified = true;
				}
				else
				{
					#region Deletion behaviour is based on positions

					//delete prefix
					FormattedTextEditInfo.Range range2 = FormattedTextEditInfo.Range.Intersect(range, info.PrefixRange);

					if (false == range2.IsEmpty)
					{
						// Prefix and postfix removal take ranges relative to the node, so the
						// absolute intersection is shifted by the node's start.
						range2.Offset(-info.Position);
						node.RemovePrefixCaretPositions(range2);
						contentsModified = true;
					}

					//delete postfix
					range2 = FormattedTextEditInfo.Range.Intersect(range, info.PostfixRange);

					if (false == range2.IsEmpty)
					{
						range2.Offset(-info.Position);
						node.RemovePostfixCaretPositions(range2);
						contentsModified = true;
					}

					#endregion // Deletion behaviour is based on positions

					NodeText textNode = node as NodeText;

					if (textNode != null)
						normalizeNodes.Add(textNode);
				}
			}

			#endregion // Loop through the original ancestor nodes and delete the values corresponding to the ranges

			#region Normalize text nodes

			// Space normalization runs after the loop so node replacement does not disturb the
			// enumeration of the table.
			foreach (NodeText textNode in normalizeNodes)
				FormattedTextEditInfo.NormalizeTextNodeForConsecutiveSpaces(textNode);

			#endregion // Normalize text nodes

			return contentsModified;
		}

		/// <summary>
		/// Deletes the range in the caret range format from the contents of the caret.
		/// </summary>
		/// <param name="range">The range in caret range format</param>
		/// <returns>true if contents of the embeddable element were modified, false otherwise</returns>
		internal bool Delete(FormattedTextEditInfo.Range range)
		{
			#region Find all ancestor nodes

			if (ReadOnly)
				return false;

			// A null table means the range is empty or no node holds its ends, so nothing is
			// deleted.
			Dictionary<NodeBase, FormattedTextEditInfo.Range> table = this.CaretInfoCache.GetNodes(range, true);

			if (table == null)
				return false;

			#endregion // Find all ancestor nodes

			bool contentsModified = DeleteHelper(range, table, this.CaretInfoCache);

			#region Dirty appropriate areas and move caret to beginning of removed range

			// Elements are always dirtied, but the value-changed event is raised only when
			// contents actually changed.
			this.DirtyElem(true, contentsModified);
			// The caret and pivot collapse to the start of the deleted range.
			this.SetCaretAndPivot(range.Start);

			#endregion // Dirty appropriate areas and move caret to beginning of removed range

			return contentsModified;
		}

		/// <summary>
		/// Minimizes the parse tree. Calls into the ParseTreeMinimizer object.
		/// </summary>
		/// <returns></returns>
		internal bool MinimizeParseTree()
		{
			if (ReadOnly)
				return false;

			bool modified = FormattedTextUtils.ParseTreeMinimizer.MinimizeParseTree(this.RootNode);

			if (modified)
				this.DirtyElem(true, false);

			return modified;
		}

		/// <summary>
		/// Returns node which is a direct child of the block.
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <returns></returns>
		private NodeBlock GetCurrentBlockNode(int caretPosition)
		{
			NodeBase n = this.GetInsertNode(caretPosition);

			if (n == null)
				return null;

			return n.BlockNode;
		}

		/// <summary>
		/// Returns the node where string is to be inserted when InsertText API is called. Normally, the node that contains the caret position is returned. 
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <returns></returns>
		private NodeBase GetInsertNode(int caretPosition)
		{
			return this.GetInsertNode(caretPosition, true);
		}

		/// <summary>
		/// Returns the node where string is to be inserted when InsertText API is called. Normally, the node that contains the caret position is returned. 
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <param name="shouldWalkUpToAnchor"></param>
		/// <returns></returns>
		private NodeBase GetInsertNode(int caretPosition, bool shouldWalkUpToAnchor)
		{
			int relativePos;

			return this.GetInsertNode(caretPosition, shouldWalkUpToAnchor, out relativePos);
		}

		/// <summary>
		/// This helper is similar to the first overload except that it returns normalized relative position in the second arg.
		/// <para></para>
		/// This overload walks up to the anchor node. See the other overload if you need to insert content inside a link rather than 
		/// outside the link.
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <param name="relativePos"></param>
		/// <returns></returns>
		private NodeBase GetInsertNode(int caretPosition, out int relativePos)
		{
			return this.GetInsertNode(caretPosition, true, out relativePos);
		}

		/// <summary>
		/// Returns the insert node for the caret position along with the relative position within that node.
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <param name="shouldWalkUpToAnchor"></param>
		/// <param name="relativePos"></param>
		/// <returns></returns>
		private NodeBase GetInsertNode(int caretPosition, bool shouldWalkUpToAnchor, out int relativePos)
		{
			relativePos = caretPosition;
			// relativePos comes back reduced by the prefix counts of ancestors, that is relative
			// to the found node.
			NodeBase n = this.CaretInfoCache.GetNodeWithCaretPosition(ref relativePos);

			if (n == null)
			{
				//handle the case where caret position is pointing to the logical last caret position.
				n = this.CaretInfoCache.GetLastNode();

				var range = this.CaretInfoCache.GetCaretRange(n);

				caretPosition = range.End;
				relativePos = range.Length;
			}

			#region Give preference to block nodes

			bool isSimpleBlockNode = false;

			// An empty block, or one with at most one caret position, is targeted directly at its
			// end, so text goes inside it rather than beside it.
			if (n is NodeBlock && (false == n.HasChildNodes || this.CaretInfoCache.GetCaretPositionCount(n) <= 1))
			{
				var caretRange = this.CaretInfoCache.GetCaretRange(n);
				relativePos = caretRange.Length;
				isSimpleBlockNode = true;
			}

			#endregion // Give preference to block nodes

			if (n != null && false == isSimpleBlockNode)
			{
				// Normally the node holding the character before the caret is chosen, so typing
				// continues the preceding run and its style.
				bool walkBack = caretPosition > 0;

				// At the very start of a block there is no earlier character in the block, so the
				// node at the caret is used instead.
				if (relativePos == 0 && n.BlockNode != null && n == n.BlockNode.GetMinimum())
					walkBack = false;

				relativePos = walkBack ? caretPosition - 1 : caretPosition;

				n = this.CaretInfoCache.GetNodeWithCaretPosition(ref relativePos);

				var maxRelPos = n.PrefixCaretPositionCount + n.PostfixCaretPositionCount;
				// After walking back the relative position is moved one step forward to point past
				// that character, capped at the node's prefix plus postfix count.
				relativePos = Math.Min(maxRelPos, walkBack ? relativePos + 1 : relativePos);
			}

			#region Walk up to the anchor node.

			if (shouldWalkUpToAnchor && n != null)
			{
				// At either edge of the last node of a link, insertion moves to the link node
				// itself, so text typed at a link boundary lands outside the link.
				if (relativePos >= this.CaretInfoCache.GetCaretPositionCount(n) || relativePos == 0)
				{
					var parentAnchor = (NodeAnchor)n.GetAncestor(typeof(NodeAnchor));
					if (parentAnchor != null && n == parentAnchor.GetMaximum())
					{
						n = parentAnchor;

						// At the end edge the position becomes the link's full count, placing the
						// insertion after the link.
						if (relativePos != 0)
							relativePos = this.CaretInfoCache.GetCaretPositionCount(parentAnchor);
					}
				}
			}

			#endregion // Walk up to the anchor node.

			return n;
		}

		/// <summary>
		/// Inserts the list of sibling nodes after insertAfterNode, or as the first children of parentNode when insertAfterNode is null.
		/// </summary>
		/// <param name="parentNode">Parent node used when insertAfterNode is null</param>
		/// <param name="insertAfterNode">Node after which the nodes are inserted</param>
		/// <param name="nodesList">First node of the list of sibling nodes</param>
		private static void InsertNodeHelperHelper(NodeBase parentNode, NodeBase insertAfterNode, NodeBase nodesList)
		{
			if (insertAfterNode != null)
			{
				// With a predecessor, the whole sibling chain goes in after it in one call.
				insertAfterNode.InsertSiblingNodes(nodesList);
				return;
			}

			// The rest of the chain is taken off first because InsertChildNode places only the
			// head node; the tail is then attached after it.
			NodeBase nextSiblings = nodesList.NextSiblingNode;
			parentNode.InsertChildNode(null, nodesList);

			if (nextSiblings != null)
				nodesList.InsertSiblingNodes(nextSiblings);
		}

		/// <summary>
		/// Helper method that adds the node represented by nodesList.
		/// </summary>
		/// <param name="parentNode">the node to be added</param>
		/// <param name="insertAfterNode">node after which the parentNode will be added as child</param>
		/// <param name="nodesList">list of sibling nodes</param>
		/// <param name="style">The style to be applied. Only the attributes that make sense are copied.</param>
		/// <returns>caret position of the last inserted node</returns>
		private int InsertNodeHelper(NodeBase parentNode, NodeBase insertAfterNode, NodeBase nodesList, StyleInfo style)
		{
			if (style != null)
			{
				// Either surround nodesList with a NodeSpan node having the style, or apply the style to each 
				// descendant node directly.

				if(style.IMETextStyle == IMETextStyle.None)
				{
					var span = new NodeSpan();
					// Each use gets a clone so later edits to one node's style cannot change
					// another's.
					span.Style = style.Clone();
					InsertNodeHelperHelper(span, null, nodesList);
					nodesList = span;
				}
				else
				{
					var sequence = nodesList.TrivialDescendantNodes;

					foreach(var node in sequence)
					{
						node.Style = style.Clone();
					}
				}
			}

			InsertNodeHelperHelper(parentNode, insertAfterNode, nodesList);

			this.DirtyElem(true);

			// The returned end position is read after dirtying, when the caret cache is rebuilt
			// from the new tree.
			var range = this.CaretInfoCache.GetCaretRange(nodesList);
			return range.End;
		}

		/// <summary>
		/// Helper method used to convert a string into a list of NodeBase objects if necessary.
		/// <para></para>
		/// This is used when inserting text to the link.
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		private static NodeBase CreateNodesForText(string text)
		{
			// A null list means the text needs no splitting and becomes a single text node.
			List<NodeBase> list = FormattedTextUtils.CreateNodesForTextList(text, true);

			if (list != null)
				return CreateLinkedNodeList(list);

			return new NodeText(text);
		}

		/// <summary>
		/// Helper method used to convert a list of NodeBase objects into a collection of sibling nodes.
		/// </summary>
		/// <param name="list">List of sibling nodes</param>
		/// <returns>First node in the list of sibling nodes.</returns>
		private static NodeBase CreateLinkedNodeList(List<NodeBase> list)
		{
			NodeBase first = null;
			NodeBase parent = null;

			foreach (NodeBase n in list)
			{
				if (first == null)
				{
					first = n;
					parent = n;
				}
				else
				{
					// Each node is linked after the previous one, giving a chain in list order
					// headed by the first.
					parent.InsertSiblingNode(n);
					parent = n;
				}
			}
			return first;
		}

		/// <summary>
		/// Helper method to create nodes corresponding to the text and then insert them into appropriate locations.
		/// </summary>
		/// <param name="parentNode"></param>
		/// <param name="insertAfterNode"></param>
		/// <param name="text"></param>
		/// <param name="style">The style to be applied. Only the attributes that make sense are copied.</param>
		/// <returns></returns>
		private int InsertTextHelper(NodeBase parentNode, NodeBase insertAfterNode, string text, StyleInfo style)
		{
			// Returns -1 for null or empty text, the same no-insert signal InsertText checks for.
			if (null == text || text.Length == 0)
				return -1;

			NodeBase n = CreateNodesForText(text);

			return this.InsertNodeHelper(parentNode, insertAfterNode, n, style);

		}

		/// <summary>
		/// Method to insert text into the position specified by the caret.
		/// </summary>
		/// <param name="text">Text to be inserted</param>
		/// <param name="style">The style to be applied. Only the attributes that make sense are copied.</param>
		/// <param name="advanceCaret">Indicates wheter the caret should be advanced after the operation; ignored if parameter insertText is null, empty string or the node disallows text insertion operations.</param>
		internal void InsertText(string text, StyleInfo style, bool advanceCaret)
		{
			this.InsertText(this.CaretPosition, text, style, advanceCaret);
		}

		/// <summary>
		/// Method to insert text at the given caret position.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <param name="text"></param>
		/// <param name="style"></param>
		/// <param name="advanceCaret"></param>
		internal void InsertText(int caretPos, string text, StyleInfo style, bool advanceCaret)
		{
			this.BeginAtomicOperation();

			try
			{
				int caretPosAfterInsert = this.InsertText(caretPos, text, style);

				// A negative result means nothing was inserted, so the caret stays and no change
				// event is raised.
				if (caretPosAfterInsert >= 0)
				{
					if (advanceCaret)
						this.SetCaretAndPivot(caretPosAfterInsert);

					this.RaiseValueChangedEvent();
				}
			}
			finally
			{
				this.EndAtomicOperation();
			}
		}

		/// <summary>
		/// Breaks apart text so that list of space characters are correctly spread between NodeText and NodeBreakLine objects.
		/// </summary>
		/// <param name="textNode"></param>
		internal static NodeBase NormalizeTextNodeForConsecutiveSpaces(NodeText textNode)
		{
			// Only text with leading, trailing or repeated spaces is rebuilt; other text is
			// returned unchanged.
			if (Parser.EndsWithSpace(textNode.Text) || Parser.BeginsWithSpace(textNode.Text) || Parser.ContainsMultipleConsecutiveSpaces(textNode.Text))
			{
				var textNodes = FormattedTextUtils.CreateNodesForTextList(textNode.Text, true);

				if (textNodes != null)
				{
					NodeBase newNodes = CreateLinkedNodeList(textNodes);

					// The replacement nodes are inserted before the original node is removed, so
					// they still have a place in the tree.
					textNode.InsertSiblingNodes(newNodes);
					textNode.Remove();

					// The last replacement node is returned as the new end of the text.
					return textNodes[textNodes.Count - 1];
				}
			}

			return textNode;
		}

		private int InsertText(int caretPosition, string text, StyleInfo style)
		{
			int relativeCaretPosAfterInsert = -1;

			if (null == text || text.Length == 0 || this.ReadOnly)
				return relativeCaretPosAfterInsert;

			int relativePos;
			NodeBase n = this.GetInsertNode(caretPosition, out relativePos);

			if (n == null)
				return relativeCaretPosAfterInsert;

			// Unstyled typing into a plain text node edits it in place; the exact type test
			// excludes text node subclasses.
			if (n.GetType() == typeof(NodeText) && style == null)
			{
				#region Insert text in the same text node

				NodeText node = (NodeText)n;

				node.Insert(relativePos, text);

				// Caret position after insert: for example inserting "ab" at 10 gives 12.
				relativeCaretPosAfterInsert = caretPosition + text.Length;

				FormattedTextEditInfo.NormalizeTextNodeForConsecutiveSpaces(node);

				// The parent is minimized after normalization so adjacent equal-styled nodes merge
				// again.
				if (node.Parent != null)
					FormattedTextUtils.ParseTreeMinimizer.MinimizeParseTree(node.Parent);

				this.DirtyElem(true);

				#endregion // Insert text in the same text node
			}
			else
			{
				#region Insert text in a new node and then split parents (if necessary)

				// A text node is split at the insert point first, so new nodes can go between the
				// two halves.
				if (n is NodeText && relativePos > 0)
				{
					var rt = n as NodeText;
					rt.Split(relativePos);
				}

				if (n is NodeBlock && (false == n.HasChildNodes || this.CaretInfoCache.GetCaretPositionCount(n) <= 1))
					relativeCaretPosAfterInsert = this.InsertTextHelper(n, null, text, style);
				else
					relativeCaretPosAfterInsert = this.InsertTextHelper(n.Parent, relativePos == 0 ? n.PrevSiblingNode : n, text, style);

				#endregion // Insert text in a new node and then split parents (if necessary)
			}

			return relativeCaretPosAfterInsert;
		}

		internal bool InsertValue(NodeBase valueToInsert, bool advanceCaret)
		{
			return this.InsertValue(this.CaretPosition, valueToInsert, advanceCaret);
		}

		internal bool InsertValue(int caretPosition, NodeBase valueToInsert, bool advanceCaret)
		{
			#region Sanity Check

			if (this.ReadOnly)
				return false;

			#endregion // Sanity Check

			this.BeginAtomicOperation();

			try
			{
				int relativeCaretPosAfterInsert = this.InsertValueHelper(caretPosition, valueToInsert, true);

				// The value-changed event is raised even when the helper inserted nothing; the
				// method returns true for any call that is not read-only.
				this.RaiseValueChangedEvent();

				if (advanceCaret)
				{
					if (relativeCaretPosAfterInsert >= 0)
						this.SetCaretAndPivot(relativeCaretPosAfterInsert);
				}
			}
			finally
			{
				this.EndAtomicOperation();
			}

			return true;
		}

		/// <summary>
		/// Helper method that inserts a value into the position specified by the caret.
		/// </summary>
		/// <param name="valueToInsert">Value to be inserted</param>
		/// <param name="retainParentNode">Indicates whether all parents should be retained or not</param>
		private int InsertValueHelper(int caretPosition, NodeBase valueToInsert, bool retainParentNode)
		{
			int relativeCaretPosAfterInsert = -1;

			if (null == valueToInsert)
				return relativeCaretPosAfterInsert;

			int relativePos;
			NodeBase n = this.GetInsertNode(caretPosition, out relativePos);

			if (n == null)
				return relativeCaretPosAfterInsert;

			if (n is NodeText)
			{
				NodeText node = (NodeText)n;

				// Text is split at the insert point so the value can go between the halves.
				node.Split(relativePos);
			}

			if (retainParentNode)
			{
				if (relativePos <= 0)
				{
					if (n.Parent != null)
						n.Parent.InsertChildNode(n.PrevSiblingNode, valueToInsert);
				}
				else
				{
					// A paragraph only gets a sibling when the inserted value is also a paragraph;
					// other content goes inside it as a child.
					if (n.Parent != null && 
						((n is NodeParagraph) == false || valueToInsert is NodeParagraph))
						n.InsertSiblingNode(valueToInsert);
					else
						n.AddChildNode(valueToInsert);
				}
			}
			else
			{
				NodeBase lastNode = FormattedTextEditInfo.SplitUptoAncestorBlockNode(n);

				if (lastNode != null)
					lastNode.InsertSiblingNode(valueToInsert);
			}

			this.DirtyElem(true);

			// The caret position after insertion is the end of the deepest last node of the
			// inserted value.
			var range = this.CaretInfoCache.GetCaretRange(valueToInsert.GetMaximum());	
			relativeCaretPosAfterInsert = range.End;

			return relativeCaretPosAfterInsert;
		}

		/// <summary>
		/// Inserts the value into the nodes formed after insertAfterNode node. Also calculates the new absolute position of the caret.
		/// </summary>
		/// <param name="insertAfterNode">Node after which the new node is to be inserted.</param>
		/// <param name="valueToInsert">Value to isnert</param>
		/// <param name="inheritNodes">Indicates whether parents nodes should be inherited or not.</param>
		/// <returns>New absolute position of caret after insertion.</returns>
		private int InsertValueHelper(NodeBase insertAfterNode, NodeBase valueToInsert, bool inheritNodes)
		{
			int relativeCaretPosAfterInsert = -1;

			if (null == valueToInsert || null == insertAfterNode)
				return relativeCaretPosAfterInsert;

			if (inheritNodes == false)
				insertAfterNode = FormattedTextEditInfo.SplitUptoAncestorBlockNode(insertAfterNode);

			if (insertAfterNode != null)
				insertAfterNode.InsertSiblingNode(valueToInsert);

			this.DirtyElem(true);

			var range = this.CaretInfoCache.GetCaretRange(valueToInsert.GetMaximum());
			relativeCaretPosAfterInsert = range.End;

			return relativeCaretPosAfterInsert;
		}

		/// <summary>
		/// Splits node as necessary so that the character pointed to by relativeCaretPos can be found at the start of a new node.
		/// </summary>
		/// <param name="node">Node to be split</param>
		/// <param name="relativeCaretPos">Caret position in the node</param>
		/// <returns>Node the starts at relativeCaretPos</returns>
		private static NodeBase SplitNode(NodeBase node, int relativeCaretPos)
		{
			if (node is NodeText)
			{
				NodeText textNode = (NodeText)node;

				// Returns the second half only when a split actually happened; splitting at an
				// edge yields null.
				if (textNode.Split(relativeCaretPos))
					return textNode.NextSiblingNode;
			}

			return null;
		}

		/// <summary>
		/// Splits nodes in between the subTree and node that contains the position pointed to by relativeCaretPos as necessary.
		/// </summary>
		/// <param name="subTree">Ancestor tree</param>
		/// <param name="descendantStartNode">The node that contains the position pointed to by relativeCaretPos</param>
		/// <param name="descendantStartNodeRelativeCaretPos">Relative caret position in descendantStartNode</param>
		/// <param name="leftSubtree">Left subtree discovered</param>
		/// <param name="rightSubtree">Right subtree discovered</param>
		/// <param name="checkIfNodeIsFirstChild">Indicates whether descendantStartNodeRelativeCaretPos has any role to play in splitting logic or not</param>
		private static  void SplitSubTree(NodeBase subTree, NodeBase descendantStartNode, int descendantStartNodeRelativeCaretPos, out NodeBase leftSubtree, out NodeBase rightSubtree, bool checkIfNodeIsFirstChild)
		{
			NodeBase node = FormattedTextEditInfo.SplitNode(descendantStartNode, descendantStartNodeRelativeCaretPos);

			// At position 0 with no split, the cut falls before the node, so splitting starts from
			// its previous sibling.
			if (node == null && descendantStartNode.PrevSiblingNode != null && descendantStartNodeRelativeCaretPos == 0)
			{
				if (descendantStartNode == subTree)
				{
					leftSubtree = subTree;
					rightSubtree = null;
					return;
				}

				descendantStartNode = descendantStartNode.PrevSiblingNode;
			}

			FormattedTextEditInfo.SplitSubTree(subTree, descendantStartNode, out leftSubtree, out rightSubtree, checkIfNodeIsFirstChild);

			// When no ancestor needed splitting, the right part is the text half split off at the
			// start.
			if (rightSubtree == null)
				rightSubtree = node;
		}

		/// <summary>
		/// Splits nodes in between the subTree and descendantStartNode as necessary so that the tree is nicely formed.
		/// </summary>
		/// <param name="subTree">Ancestor tree</param>
		/// <param name="descendantStartNode">The start descendant node from where minimal spliting should BEGIN</param>
		/// <param name="leftSubtree">Left subtree discovered</param>
		/// <param name="rightSubtree">Right subtree discovered</param>
		/// <param name="checkIfNodeIsFirstChild">Indicates whether descendantStartNodeRelativeCaretPos has any role to play in splitting logic or not.</param>
		private static void SplitSubTree(NodeBase subTree, NodeBase descendantStartNode, out NodeBase leftSubtree, out NodeBase rightSubtree, bool checkIfNodeIsFirstChild)
		{
			rightSubtree = null;
			NodeBase n = descendantStartNode;

			if (n != subTree)
			{
				#region Keep spliting till we reach the subtree
				for (; n.Parent != null && n.Parent != subTree; n = n.Parent)
				{
					// With checkIfNodeIsFirstChild set, an ancestor whose first child is the start
					// node is not split, since the cut is at its left edge.
					if (checkIfNodeIsFirstChild && n.Parent.FirstChildNode == descendantStartNode)
						continue;

					// Each level is split after n; the right subtree ends as the split-off part at
					// the highest level reached.
					rightSubtree = n.Parent.Split(n);
				}
				#endregion // Keep spliting till we reach the subtree
			}

			leftSubtree = n;
		}

		/// <summary>
		/// Splits the nodes starting after node till the ancestral block node.
		/// </summary>
		/// <param name="node">node after which the splitting should start</param>
		/// <returns>Node from which the ancestral node can be reached.</returns>
		private static NodeBase SplitUptoAncestorBlockNode(NodeBase node)
		{
			NodeBlock ancestralNode = node.BlockNode;
			NodeBase leftSubtree = null;

			if (ancestralNode != null)
			{
				NodeBase rightSubtree;
				FormattedTextEditInfo.SplitSubTree(ancestralNode, node, out leftSubtree, out rightSubtree, false);
			}

			return leftSubtree;
		}

		/// <summary>
		/// Clones ancestor.
		/// </summary>
		/// <param name="rrParentNode">Parent of the root rr.</param>
		/// <param name="rr">Subtree to be cloned.</param>
		/// <param name="includeAncestorNodes">Indicates whether the ancestor chain should be included or not.</param>
		/// <returns>The root of the cloned sub tree.</returns>
		private static NodeBase CloneAncestors(NodeBase rrParentNode, NodeBase rr, IncludeAncestorNodes includeAncestorNodes)
		{
			if (rr != null && includeAncestorNodes != IncludeAncestorNodes.None)
			{
				NodeBase n = rrParentNode;

				while (n != null)
				{
					bool isBlockNode = n is NodeBlock;

					// Block ancestors are cloned only for All; with other modes they contribute
					// just their style through a span.
					if (!isBlockNode || IncludeAncestorNodes.All == includeAncestorNodes)
					{
						NodeBase clone = n.CloneSelf();
						// The clone is detached from any parent before it takes the subtree as its
						// child.
						clone.InitParent(null);
						clone.AddChildNode(rr);
						rr = clone;
					}
					else
					{
						if (n.HasStyle)
						{
							NodeSpan span = new NodeSpan(n.Style.Clone());
							span.AddChildNode(rr);

							rr = span; //continue cloning ancestors
						}
					}


					//if block node is encountered, return after inserting block node
					if (isBlockNode && IncludeAncestorNodes.UptoBlockNodeWithFormatting == includeAncestorNodes)
						break;

					n = n.Parent;
				}
			}

			return rr;
		}

		/// <summary>
		/// Helper method used to make a sub tree so that it is possible to traverse from the start node in the range to the end node in the range by walking spanning nodes represented by scope nodes.
		/// </summary>
		/// <param name="treeCaretInfoCache">Node caret info cache. NOTE: This cache will be changed during this operation unless the operation is aborted</param>
		/// <param name="range">The range representing the maximal sub dtree</param>
		/// <param name="resultingSubtree">The resulting sub tree</param>
		/// <param name="dontAllowSplittingBlockNodes">Discourages subtreew creation that is descendant of two or more block nodes</param>
		/// <param name="dontActuallyMakeSubTree">Tells whether the actual subtree should be made or not</param>
		/// <param name="replaceOriginalContentsWithSubtree">Determines whether the resulting subtree should be a clone or should replace the original caret range contents from the parse tree</param>
		/// <param name="includeAncestorNodes"></param>
		/// <returns>true if the subtree can be made</returns>
		private static bool MakeSubtreeHelper(FormattedTextEditInfo.NodeCaretInfoCache treeCaretInfoCache, FormattedTextEditInfo.Range range, out NodeBase resultingSubtree, bool dontAllowSplittingBlockNodes, bool dontActuallyMakeSubTree, bool replaceOriginalContentsWithSubtree, IncludeAncestorNodes includeAncestorNodes)
		{
			resultingSubtree = null;

			int relativePos = range.Start;
			NodeBase startNode = treeCaretInfoCache.GetNodeWithCaretPosition(ref relativePos);

			// End is exclusive, so the last included position is End - 1.
			int endRelPos = range.End - 1;
			NodeBase endNode = treeCaretInfoCache.GetNodeWithCaretPosition(ref endRelPos);

			#region Sanity Check

			if (startNode == null || endNode == null)
				return false;

			#endregion // Sanity Check

			NodeBase crucialAncestor = NodeBase.GetCommonAncestor(startNode, endNode);

			#region Sanity check
					
			// With splitting forbidden, a range whose ends sit in block nodes under the common
			// ancestor is refused.
			if (dontAllowSplittingBlockNodes && startNode.GetAncestorBlockNode(crucialAncestor) != null && endNode.GetAncestorBlockNode(crucialAncestor) != null)
				return false;

			#endregion // Sanity check

			if (dontActuallyMakeSubTree)
				return true;

			NodeBase rrParentNode = crucialAncestor.Parent;
			Dictionary<NodeBase, NodeBase> table = null;
			
			#region Clone contents if necessary

			// When copying, the common ancestor is cloned and the table maps start and end nodes
			// to their clones, so the live tree is left intact.
			if (false == replaceOriginalContentsWithSubtree)
			{
				table = new Dictionary<NodeBase, NodeBase>();
				table[startNode] = startNode;
				table[endNode] = endNode;

				crucialAncestor = crucialAncestor.CloneSubtree(table);

				crucialAncestor.InitParent(null);
				startNode = table[startNode];
				endNode = table[endNode];
			}

			#endregion // Clone contents if necessary

			NodeBase right;
			NodeBase left;
			NodeBase startRight;

			// Trim the end boundary first, then the start boundary
			FormattedTextEditInfo.SplitSubTree(crucialAncestor, endNode, 1 + endRelPos, out right, out left, false);
			FormattedTextEditInfo.SplitSubTree(crucialAncestor, startNode, relativePos, out left, out startRight, relativePos == 0);

			// When the start cut split nothing, the left part found there is the start of the
			// range.
			if (startRight == null)
				startRight = left;

			#region Swap the roots as necessary

			if (startNode == endNode)
			{
				resultingSubtree = startRight;
			}
			else
			{
				//NOTE: The nodes got split in the reverse order and hence the order is swapped
				startNode = startRight;
				endNode = right;

				if (startNode != null && endNode != null)
				{
					// When both ends are direct children, the live tree gets a new span around
					// them, while a copy just drops the children outside the range.
					if (startNode.Parent == crucialAncestor && endNode.Parent == crucialAncestor)
					{
						if (replaceOriginalContentsWithSubtree)
						{
							NodeSpan newParent = new NodeSpan();
							crucialAncestor.InsertParentLevelToNodesInRange(newParent, startNode, endNode);
							crucialAncestor = newParent;
						}
						else
							crucialAncestor.RemoveChildNodesNotInRange(startNode, endNode);
					}
					else if (!(startNode == endNode && startNode == crucialAncestor))
					{
						if ( (startNode == crucialAncestor) && endNode.Parent == crucialAncestor)
						{
							if (replaceOriginalContentsWithSubtree)
							{
								NodeSpan newParent = new NodeSpan();
								crucialAncestor.InsertParentLevelToNodesInRange(newParent, crucialAncestor.FirstChildNode, endNode);
								crucialAncestor = newParent;
							}
							else
								crucialAncestor.RemoveChildNodesNotInRange(crucialAncestor.FirstChildNode, endNode);
						}
						else
							return false;
					}

					// A block node cannot be returned as is; its contents are moved under a new
					// span child so the result carries no block.
					if (crucialAncestor != null && includeAncestorNodes != IncludeAncestorNodes.All && crucialAncestor is NodeBlock)
					{
						//if start node is block node then we cant simply return it, as we need to move its
						//style & all attributes to child node, as block nodes cannot contain style.
						NodeSpan newParent = new NodeSpan();
						crucialAncestor.InsertChildLevel(newParent);
						crucialAncestor = newParent;
					}

					resultingSubtree = crucialAncestor;
				}
			}
			#endregion // Swap the roots as necessary

			#region Clone ancestors if necessary

			if (resultingSubtree != null)
			{
				resultingSubtree = CloneAncestors(rrParentNode, resultingSubtree, includeAncestorNodes);
			}

			#endregion // Clone ancestors if necessary

			return resultingSubtree != null;
		}

		/// <summary>
		/// Copies contents of the link that lie in the range to global clipboard.
		/// </summary>
		/// <param name="range">The caret range</param>
		/// <returns>True if the operation was successful</returns>
		internal bool Copy(FormattedTextEditInfo.Range range)
		{
			NodeBase subtree = this.GetClonedValue(range, IncludeAncestorNodes.UptoBlockNodeWithFormatting);

			if (subtree != null)
			{
				// The clone is minimized before serialization; the live tree is not changed.
				FormattedTextUtils.ParseTreeMinimizer.MinimizeParseTree(subtree);

				IDataObject clipboardDataObject = FormattedTextEditInfo.GetClipboardDataObject(subtree);
				Utilities.CopyToClipboard(clipboardDataObject, true);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Helper method used to return the subtree(clone) corresponding to the caret range specified.
		/// </summary>
		/// <param name="range">The caret range</param>
		/// <param name="includeAncestorNodes"></param>
		/// <returns>The root of the subtree</returns>
		private NodeBase GetClonedValue(FormattedTextEditInfo.Range range, IncludeAncestorNodes includeAncestorNodes)
		{
			NodeBase rr;

			// Argument order is: block splitting allowed, subtree actually built, clone rather
			// than edit the live tree.
			if (FormattedTextEditInfo.MakeSubtreeHelper(this.CaretInfoCache, range, out rr, false, false, false, includeAncestorNodes))
				return rr;

			return null;
		}

		/// <summary>
		/// Replaces the current selection, or inserts at the caret if nothing is selected, with the specified text.
		/// </summary>
		/// <param name="text">The text to be inserted</param>
		internal void ReplaceSelectionWith(string text)
		{
			FormattedTextEditInfo.Range range = this.CurrentSelection;

			if (range.IsEmpty)
				range = new FormattedTextEditInfo.Range(this.CaretPosition, 0);

			this.ReplaceWith(range, text);
		}

		/// <summary>
		/// Helper method that replaces text in caretRange with the specified text.
		/// </summary>
		/// <param name="caretRange">The range to be replaced</param>
		/// <param name="text">The text to be inserted instead of caretRange</param>
		internal void ReplaceWith(FormattedTextEditInfo.Range caretRange, string text)
		{
			#region Sanity check

			if (ReadOnly)
				return;

			#endregion // Sanity check

			this.BeginAtomicOperation(true);

			try
			{
				// The style of the first replaced position is read before deletion so the
				// replacement text keeps it.
				StyleInfo style = this.GetCommonStyleInfo(new FormattedTextEditInfo.Range(caretRange.Start, 1));

				this.Delete(caretRange);
				this.InsertText(caretRange.Start, text, style, true);
			}
			finally
			{
				this.EndAtomicOperation(true);
			}
		}

		#region CF_HTML String to IDataObject converter

		/// <summary>
		/// Puts HTML code into CF_HTML string format to put into the clipboard.
		/// </summary>
		/// <param name="formattedText">Formatted text to put in clipboard</param>
		/// <returns>CF_HTML formatted string</returns>
		internal static object GetHtmlText(string formattedText)
		{
			#region Replace edsp with nbsp

			// The edsp entity is rewritten as nbsp before the HTML is built, so other applications
			// reading the clipboard HTML see a standard non-breaking space.
			formattedText = formattedText.Replace("edsp", "nbsp");

			#endregion Replace edsp with nbsp

			StringBuilder sb;
			Encoding encoding;

			// get encoding
			encoding = Encoding.UTF8;

			// create builder
			sb = new StringBuilder();

			// write header
			const string mask = "Version:1.0\r\nStartHTML:{0:0000000000}\r\nEndHTML:{1:0000000000}\r\nStartFragment:{2:0000000000}\r\nEndFragment:{3:0000000000}\r\n";
			// The header is written first with all four offsets as ten zeros so the byte counts
			// taken below already include it; the real header has the same length because every
			// offset is padded to ten digits, so no later offset shifts when it is substituted.
			string headerPlaceholder = string.Format(mask, 0, 0, 0, 0);
			sb.Append(headerPlaceholder);

			// get byte count of header
			int startHtml = encoding.GetByteCount(sb.ToString());

			// write beginning of html header
			sb.AppendFormat("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html;charset={0}\" ></head>\r\n", encoding.WebName);

			// write start of body
			sb.Append("<body>\r\n");

			// get byte count of all stuff until start of fragment
			int startFragment = encoding.GetByteCount(sb.ToString());

			// write start fragment comment
			sb.Append("<!--StartFragment-->\r\n");

			// write text
			sb.Append(formattedText);

			// write end fragment comment
			sb.Append("\r\n<!--EndFragment-->");

			// get byte count of all stuff until end of fragment
			int endFragment = encoding.GetByteCount(sb.ToString());

			// finish document
			sb.Append("\r\n</body></html>");

			// get byte count for all
			int endHtml = encoding.GetByteCount(sb.ToString());

			// substitute correct values into the placeholders we wrote earlier
			string header = string.Format(mask, startHtml, endHtml, startFragment, endFragment);
			// Only the first headerPlaceholder.Length characters are searched, so a fragment that
			// happens to contain the same zero header text is never touched.
			sb.Replace(headerPlaceholder, header, 0, headerPlaceholder.Length);

			// The offsets are UTF-8 byte counts, not character counts, so the payload must be
			// encoded with the same encoding they were measured in; for example a fragment holding
			// one two-byte character moves EndFragment and EndHTML one byte past its character
			// count.
			return new System.IO.MemoryStream(encoding.GetBytes(sb.ToString()));
		}

		/// <summary>
		/// Creates the clipboard data object holding the subtree as text, as formatted text and as HTML.
		/// </summary>
		/// <param name="subtree"></param>
		/// <returns></returns>
		private static IDataObject GetClipboardDataObject(NodeBase subtree)
		{
			DataObject obj2 = new DataObject();

			// GetText(true) gives the plain clipboard text and GetText(false) the formatted text
			// used for the private format and the HTML.
			string str1 = subtree.GetText(true);
			string str2 = subtree.GetText(false);

			obj2.SetData(str1);
			// The private ClipboardData format lets a paste inside this editor rebuild the exact
			// tree rather than parse HTML.
			obj2.SetData(typeof(ClipboardData), new ClipboardData(str2));
			obj2.SetData(DataFormats.Html, FormattedTextEditInfo.GetHtmlText(str2));
			return obj2;
		}
		#endregion // CF_HTML String to IDataObject converter



		/// <summary>
		/// Gets a value indicating whether there is a selection or not.
		/// </summary>
		internal bool HasSelection
		{
			get { return this.PivotPosition != this.CaretPosition; }
		}

		/// <summary>
		/// Gets a value indiacting whether selection spans entire contents or not.
		/// </summary>
		internal bool AreEntireContentsSelected
		{
			get
			{
				if (this.HasSelection)
				{
					var range = new FormattedTextEditInfo.Range(0, this.MaxCaretPosition);
					var selection = this.Selection;

					if (selection.Equals(range))
						return true;
				}

				return false;
			}
		}

		internal bool IsEmpty
		{
			get { return this.MaxCaretPosition <= 0; }
		}

		/// <summary>
		/// Gets the current selection.
		/// </summary>
		internal FormattedTextEditInfo.Range Selection
		{
			get
			{
				if (this.HasSelection)
					return new FormattedTextEditInfo.Range(this.SelectionStart, this.SelectionLength);
				else
					return Range.Empty;
			}
		}

		/// <summary>
		/// Helper method that gets the root node if there is any clipboard data present. 
		/// This root node is a subtree ready to be slotted in anywhere in main root.		
		/// </summary>
		/// <returns>Subtree that contains the clipboard data</returns>
		private static NodeBase GetClipboardData()
		{
			IDataObject ido = Clipboard.GetDataObject();

			// The private format is tried first; plain text is the fallback.
			if (ido.GetDataPresent(typeof(ClipboardData)))
			{
				object o = ido.GetData(typeof(ClipboardData));

				ClipboardData cdt = o as ClipboardData;

				if (cdt != null && cdt.FormattedText != null)
				{
					NodeRoot rt = Parser.Parse(cdt.FormattedText);

					if (rt != null && rt.FirstChildNode != null)
					{
						// Several top-level nodes are gathered under one span, so callers always
						// receive a single subtree.
						if (rt.HasSingleChild)
							return rt.FirstChildNode;
						else
						{
							NodeSpan span = new NodeSpan();
							rt.ReplaceSelfWith(span);
							return span;
						}
					}
				}
			}

			if (ido.GetDataPresent(typeof(string)))
			{
				string text = ido.GetData(typeof(string)) as string;

				if (text != null && text.Length > 0)
				{
					NodeBase subtree = CreateNodesForText(text);

					if (subtree.NextSiblingNode == null)
						return subtree;

					NodeSpan span = new NodeSpan();
					InsertNodeHelperHelper(span, null, subtree);
					return span;
				}
			}

			return null;
		}

		/// <summary>
		///  Helper method to implement paste functionality.
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <param name="deleteSelectedContents"></param>
		/// <returns>true if clip board data was available, false otherwise</returns>
		internal bool Paste(int caretPosition, bool deleteSelectedContents)
		{
			#region Sanity Check

			if (ReadOnly)
				return false;

			#endregion // Sanity Check

			NodeBase subtree = GetClipboardData();

			if (subtree != null)
			{
				this.BeginAtomicOperation(true);

				try
				{
					#region Delete selection if user presses the paste key combination

					if (deleteSelectedContents)
					{
						if (this.HasSelection)
						{
							FormattedTextEditInfo.Range selection = this.Selection;

							// The paste target is moved to account for the deletion: inside the
							// selection it goes to its start, after it it shifts left by the
							// selection length.
							if (selection.Contains(caretPosition))
								caretPosition = selection.Start;
							else if (caretPosition >= selection.End)
								caretPosition -= selection.Length;

							this.Delete();
						}
					}

					#endregion // Delete selection if user presses the paste key combination

					this.InsertValue(caretPosition, subtree, true);
					return true;
				}
				finally
				{
					this.EndAtomicOperation(true);
				}
			}

			return false;
		}

		/// <summary>
		/// Swaps value of x and y.
		/// </summary>
		/// <param name="x">One value</param>
		/// <param name="y">Other value</param>
		static private void Swap(ref int x, ref int y)
		{
			int tmp = x;
			x = y;
			y = tmp;
		}

		/// <summary>
		///  Gets maximium valid caret position.
		/// </summary>
		internal int MaxCaretPosition
		{
			// MaxCaretPosition is the root's position count minus one; an empty tree can give -1
			// or 0.
			get { return this.caretInfoCache.GetCaretPositionCount(this.RootNode) - 1; }
		}

		/// <summary>
		/// Checks whether moving to left is possible i.e., there are caret positions to the left.
		/// </summary>
		/// <returns>True if there exists caret position to the left.</returns>
		internal bool CanNavigateLeft()
		{
			return this.CaretPosition > 0;
		}

		/// <summary>
		/// Checks whether moving to right is possible i.e., there are caret positions to the right.
		/// </summary>
		/// <returns>True if there exists caret position to the right.</returns>
		internal bool CanNavigateRight()
		{
			return this.CaretPosition < this.MaxCaretPosition;
		}

		/// <summary>
		/// Checks if moving up is possible.
		/// </summary>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret can move up.</returns>
		internal bool CanNavigateUp(PositionElementsCache cache)
		{
			return this.NavigateUpDownHelper(true, false, cache, false);
		}

		/// <summary>
		/// Checks if moving down is possible.
		/// </summary>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret can move down.</returns>
		internal bool CanNavigateDown(PositionElementsCache cache)
		{
			return this.NavigateUpDownHelper(false, false, cache, false);
		}

		/// <summary>
		/// Forces the caret and pivot to be same.
		/// </summary>
		/// <returns>True if the caret position changing operation was actually executed</returns>
		internal bool SetPivot()
		{
			int oldPos = PivotPosition;
			this.PivotPosition = this.CaretPosition;

			return !(this.PivotPosition == oldPos);
		}

		/// <summary>
		/// Helper method that checks whether caret can be placed at the current caret position.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <returns>True if caret can be placed at the current caret position.</returns>
		internal bool IsCaretPositionVisible(int caretPos)
		{
			SectionUIElement elem = this.GetElementContainingCaretPosition(caretPos);
			return (null != elem);
		}

		/// <summary>
		/// Helper method that gets the caret position that is closest in the direction specified by the prev param.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <param name="prev"></param>
		/// <returns>The mapped caret position</returns>
		internal int GetAdjacentVisibleCaretPosition(int caretPos, bool prev)
		{
			int limit = this.MaxCaretPosition;

			// With at most one position there is nothing to search, so 0 is returned.
			if(limit == 0)
				return limit;
			
            // The search can step past the ends and return -1 or limit + 1; callers test for that.
            while (caretPos >= 0 && caretPos <= limit && false == this.IsCaretPositionVisible(caretPos))
			{
				caretPos += prev ? -1 : 1;
			}

			return caretPos;

		}

		/// <summary>
		/// Helper method that gets the caret position that is closest in the backward direction and if that fails mapps to the forward direction.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <returns>The mapped caret position.</returns>
		private int GetAdjacentVisibleCaretPosition(int caretPos)
		{
			int newPos;

			newPos = this.GetAdjacentVisibleCaretPosition(caretPos, true);

			// When no visible position lies backward, the search runs forward instead.
			if (newPos < 0)
				newPos = this.GetAdjacentVisibleCaretPosition(caretPos, false);

			return newPos;
		}

		/// <summary>
		/// Gets the line number corresponding to the caret position.
		/// </summary>
		/// <param name="caretPos">Caret position to be passed</param>
		/// <returns>Line number</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int GetLineNumber(int caretPos)
		{
			SectionUIElement elem = this.GetElementContainingCaretPosition(caretPos);

			// The end of the last element on a line may belong to no element, so the position
			// before it is tried.
			if (elem == null && caretPos > 0)
				elem = this.GetElementContainingCaretPosition(caretPos - 1);

			if (elem == null)
				return -1;

			return elem.LineNumber;
		}

		/// <summary>
		/// Method used to navigate left.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateLeft(bool setPivot)
		{
			return this.NavigateLeftRight(setPivot, true);
		}

		/// <summary>
		/// Method used to navigate right.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateRight(bool setPivot)
		{
			return this.NavigateLeftRight(setPivot, false);
		}

		internal bool NavigateLeftRight(bool setPivot, bool left)
		{
			return this.SetCaretPosHelper(this.CaretPosition + (left ? -1 : 1), setPivot);
		}

		/// <summary>
		/// Method used to navigate down.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateDown(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateUpDownHelper(false, setPivot, cache, true);
		}

		/// <summary>
		/// Method used to navigate up.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateUp(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateUpDownHelper(true, setPivot, cache, true);
		}

		internal bool NavigateUpDownHelper(bool up, bool setPivot, PositionElementsCache cache, bool actuallyPerformOperation)
		{
			Rectangle curCaretRect = this.CaretElement.Rect;

			// The remembered column is used so repeated up/down moves keep the starting x even
			// across shorter lines.
			if (this.HasNavigateUpDownCaretXPos)
				curCaretRect.X = this.NavigateUpDownCaretXPos;

			if (!curCaretRect.IsEmpty)
			{
				#region Get caret rect of the caret
				IEnumerable<UIElement> sectionElems = this.ElemsWithCaretRanges;

				// Enumerable of elems that are either above or below (depending on the param up) 
				// the caret (caret can be considered to have a default width of 1 pixel).
				sectionElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(sectionElems, new FormattedTextUtils.MeetsCriteriaComplement<UIElement>(new FilterVerticallyIntersectingElements(curCaretRect)));

				Point p = new Point(curCaretRect.X, up ? curCaretRect.Top : curCaretRect.Bottom);

				SectionUIElement elem = FormattedTextEditInfo.GetClosestSectionElem(sectionElems, p, up ? FilterElementsBasedOnDirection.Direction.Above : FilterElementsBasedOnDirection.Direction.Below);

				if (elem != null)
				{
					int caretPos = elem.GetCaretPositionFromPoint(cache, p);

					if (caretPos >= 0)
					{
						bool actuallyMoved = true;

						if (actuallyPerformOperation)
							actuallyMoved = this.SetCaretPosHelper(caretPos, setPivot);

						// The column is remembered after the move because setting CaretPosition
						// cleared it.
						this.NavigateUpDownCaretXPos = curCaretRect.X;
						return actuallyMoved;
					}
				}
				#endregion // Get caret rect of the caret
			}

			// When no line lies in that direction, a non-extending move still collapses the
			// selection.
			if (setPivot && actuallyPerformOperation)
				return this.SetPivot();

			return false;
		}

		#region PageUpDown

		private ScrollableAreaUIElement ScrollAreaElem
		{
			get { return this.EmbeddableElem.ScrollableAreaElem; }
		}

		internal Point ScrollDelta
		{
			get
			{
				ScrollableAreaUIElement scrollableAreaElem = this.ScrollAreaElem;

				if (scrollableAreaElem == null)
					return Point.Empty;

				return scrollableAreaElem.ScrollDelta;
			}
			set
			{
				ScrollableAreaUIElement scrollableAreaElem = this.ScrollAreaElem;

				if (scrollableAreaElem != null)
					scrollableAreaElem.SetScrollDelta(value);
			}
		}

		internal Rectangle ViewPort
		{
			get
			{
				ScrollableAreaUIElement scrollableAreaElem = this.ScrollAreaElem;

				if (scrollableAreaElem == null)
					return this.FormattedTextElem.Rect;

				return scrollableAreaElem.ViewPort;
			}
		}

		/// <summary>
		/// Performs page down operation.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns></returns>
		internal bool NavigatePageDown(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigatePageUpDown(false, setPivot, cache);
		}

		/// <summary>
		/// Performs page up operation.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns></returns>
		internal bool NavigatePageUp(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigatePageUpDown(true, setPivot, cache);
		}

		private bool MoveCaretToFirstLastLineHelper(bool first)
		{
			#region Get the first or last element

			IEnumerable<UIElement> elements = this.ElemsWithCaretRanges;

			// exclude all clipped elements
			elements = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(elements, new FilterVerticallyConainedElements(this.ViewPort, false));

			UIElement refElem;

			if (first)
				refElem = FormattedTextUtils.GetMinimum(elements, new ElementLocationComparer(ElementLocationComparer.CompareType.Top));
			else
				refElem = FormattedTextUtils.GetMaximum(elements, new ElementLocationComparer(ElementLocationComparer.CompareType.Bottom));

			#endregion // Get the first or last element

			if (refElem != null)
			{
				// The remembered column is preferred, so paging keeps the same x position.
				Point p = this.HasNavigateUpDownCaretXPos ? new Point(this.NavigateUpDownCaretXPos, refElem.Rect.Y) : new Point(this.CaretElement.Rect.X, refElem.Rect.Y);

				int caretPos = this.GetCaretPositionFromPoint(p, false);

				if (caretPos >= 0)
				{
					#region Move caret to the first element if we cant go any more

					int nn = this.GetLineNumber(this.CaretPosition);
					int mm = this.GetLineNumber(caretPos);

					// A target on the caret's own line means the viewport edge was already
					// reached, so false asks the caller to scroll a page.
					if (nn != mm)
					{
						#region If we can navigate more pages in the desired direction, then do so

						bool actuallyMoved = this.SetCaretPosHelper(caretPos, false);
						this.NavigateUpDownCaretXPos = p.X;

						return actuallyMoved;

						#endregion // If we can navigate more pages in the desired direction, then do so
					}

					#endregion // Move caret to the first element if we cant go any more
				}
			}

			return false;
		}

		/// <summary>
		/// Moves caret up or down
		/// </summary>
		/// <param name="up">true to navigate up, false otherwise</param>
		/// <param name="setPivot">Weather we should set pivot or not</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>true</returns>
		internal bool NavigatePageUpDown(bool up, bool setPivot, PositionElementsCache cache)
		{
			if (false == this.MoveCaretToFirstLastLineHelper(up))
			{
				//from the current viewport
				Rectangle o = this.ViewPort;

				#region Scroll up or down

				// The viewport is shifted by its own height, then the first or last visible line
				// is tried again.
				if (up)
					o.Y -= o.Height;
				else
					o.Y += o.Height;

				this.ScrollRectIntoView(o);

				#endregion // Scroll up or down

				this.MoveCaretToFirstLastLineHelper(up);
			}

			if (setPivot)
				this.SetPivot();

			return true;
		}

		#endregion // PageUpDown

		#region LineBeginEnd

		/// <summary>
		/// Method used to navigate to the beginning of a line.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateLineBegin(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateLineBeginEnd(true, setPivot, cache);
		}

		/// <summary>
		/// Method used to navigate to the end of a line.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateLineEnd(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateLineBeginEnd(false, setPivot, cache);
		}

		internal bool NavigateLineBeginEnd(bool begin, bool setPivot, PositionElementsCache cache)
		{
			SectionUIElement elemOnLine = this.GetElementContainingCaretPosition(this.CaretPosition);

			if (elemOnLine == null)
			{
				#region Try to get an element from a point

				IEnumerable<UIElement> sectionElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(this.ElemsWithCaretRanges, new FilterVerticallyIntersectingElements(this.CaretElement.Rect));
				elemOnLine = (SectionUIElement)FormattedTextUtils.GetFirstItem(sectionElems);

				#endregion // Try to get an element from a point
			}

			if (elemOnLine != null)
			{
				#region Get all elements on line corresponding to the caret

				IEnumerable<UIElement> elems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(this.ElemsWithCaretRanges, new FilterVerticallyIntersectingElements(elemOnLine.Rect));

				SectionUIElement extremeElem = (SectionUIElement)(begin ? FormattedTextUtils.GetMinimum(elems, new ElementLocationComparer(ElementLocationComparer.CompareType.Left)) : FormattedTextUtils.GetMaximum(elems, new ElementLocationComparer(ElementLocationComparer.CompareType.Right)));

				if (extremeElem != null)
					elemOnLine = extremeElem;

				FormattedTextEditInfo.Range range = elemOnLine.CaretRange;

				#endregion // Get all elements on line corresponding to the caret

				if (false == range.IsEmpty)
				{
					int caretPos = begin ? range.Start : range.End;

					#region Try to get adjusted position from the disallowed position if default position was disallowed

					// A line edge that is a disallowed position moves to an allowed one inside the
					// range.
					caretPos = SectionUIElement.AdjustForDisallowedPositions(caretPos, elemOnLine.DisallowCaretPositions, range);

					#endregion // Try to get adjusted position from the disallowed position if default position was disallowed

					if (caretPos >= 0)
					{
						// The element range is relative to its node, so the node's start makes it
						// absolute.
						caretPos += this.GetNodeCaretStartPosition(elemOnLine.Node);
						return this.SetCaretPosHelper(caretPos, setPivot);
					}
				}
			}

			if (setPivot)
				return this.SetPivot();

			return false;
		}

		#endregion // LineBeginEnd

		#region WordLeftRight

		/// <summary>
		/// Method used to navigate to the beginning of the current word or if currently on whitespace then, 
		/// the beginning of a previous non-whitespace word. If the beginning of a word is after the caret position, it is ignored.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateWordLeft(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateWordLeftRight(true, setPivot, cache);
		}

		/// <summary>
		/// Method used to navigate to the end of the current or next word.
		/// </summary>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateWordRight(bool setPivot, PositionElementsCache cache)
		{
			return this.NavigateWordLeftRight(false, setPivot, cache);
		}

		/// <summary>
		/// Helper method used to lookup a text node for a given caret position.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <returns>A NodeText object if a text node is found, null otherwise.</returns>
		private NodeText GetTextNode(ref int caretPos)
		{
			NodeBase n = this.CaretInfoCache.GetNodeWithCaretPosition(ref caretPos);

            // A negative position means no node holds it.
            if (caretPos < 0)
                return null;

			return n as NodeText;
		}

        	/// <summary>
            /// Helper method used to lookup various node attributes for a given caret position.
            /// </summary>
            /// <param name="caretPos"></param>
            /// <param name="types">Flags enum specifying what types to consider.</param>
            /// <returns>Indicates if the node at the given caret position satisfies any of the filters.</returns>
            private bool IsCaretPositionOfType(int caretPos, CaretPositionType types)
            {
                int newCaretPos = caretPos;
                NodeBase node = this.CaretInfoCache.GetNodeWithCaretPosition(ref newCaretPos);
                
                if (newCaretPos < 0)
                    return false;

				// CombineUsingAnd switches all listed checks from any-match to all-must-match.
				bool combineWithAnd = 0 != ((int)CaretPositionType.CombineUsingAnd & (int)types);
				bool combineWithOr = false == combineWithAnd;

				#region TextCharacter

				if (0 != ((int)CaretPositionType.TextCharacter & (int)types))
				{
					NodeText text = node as NodeText;
					bool textCharacter = (text != null && text.IsValidPosition(newCaretPos));

					// Use OR logic
					if (combineWithOr && textCharacter)
						return true;

					// Use AND logic
					if (combineWithAnd && false == textCharacter)
						return false;
				}

				#endregion // TextCharacter

				#region NonTextCharacter

				if (0 != ((int)CaretPositionType.NonTextCharacter & (int)types))
				{
					bool isNonTextCharacter = node is NodeText == false;

					// Use OR logic
					if (combineWithOr && isNonTextCharacter)
						return true;

					// Use AND logic
					if (combineWithAnd && false == isNonTextCharacter)
						return false;
				}

				#endregion // NonTextCharacter

				#region SpaceCharacter

				if (0 != ((int)CaretPositionType.SpaceCharacter & (int)types))
				{
					NodeText text = (node as NodeText);
					bool spaceCharacter = (text != null && text.IsValidPosition(newCaretPos) && text.IsWhiteSpace(newCaretPos));

					// Use OR logic
					if (combineWithOr && spaceCharacter)
						return true;

					//Use AND logic
					if (combineWithAnd && false == spaceCharacter)
						return false;
				}

				#endregion // SpaceCharacter

				#region NonSpaceCharacter

				if (0 != ((int)CaretPositionType.NonSpaceCharacter & (int)types))
				{
					NodeText text = (node as NodeText);
					bool nonSpaceCharacter = (text != null && text.IsValidPosition(newCaretPos) && text.IsWhiteSpace(newCaretPos) == false);

					// Use OR logic
					if (combineWithOr && nonSpaceCharacter)
						return true;

					// Use AND logic
					if (combineWithAnd && false == nonSpaceCharacter)
						return false;
				}

				#endregion // NonSpaceCharacter

				#region WordCharacter

				if (0 != ((int)CaretPositionType.WordCharacter & (int)types))
				{
					NodeText text = (node as NodeText);
					bool wordCharacter = (text != null && text.IsValidPosition(newCaretPos) && IsWordCharacter(text.Text, newCaretPos));

					// Use OR logic
					if (combineWithOr && wordCharacter)
						return true;

					// Use AND logic
					if (combineWithAnd && false == wordCharacter)
						return false;
				}

				#endregion // WordCharacter

				#region NonWordCharacter

				if (0 != ((int)CaretPositionType.NonWordCharacter & (int)types))
				{
					NodeText text = (node as NodeText);
					bool nonWordCharacter = (text != null && text.IsValidPosition(newCaretPos) && IsWordCharacter(text.Text, newCaretPos) == false);

					// Use OR logic
					if (combineWithOr && nonWordCharacter)
						return true;

					// Use AND logic
					if (combineWithAnd && false == nonWordCharacter)
						return false;
				}

				#endregion // NonWordCharacter

				// With AND logic every checked filter passed, so true is returned; with OR logic none of the
				// checked filters passed, so false is returned.
				return combineWithAnd;
            }

		/// <summary>
		/// Helper method that determines wheter the characters determined by the text and index params is a 
		/// word character or not.
		/// </summary>
		/// <param name="text"></param>
		/// <param name="index"></param>
		/// <returns>true if the character determined by the parameters is a letter, digit or apostrophe, false otherwise.</returns>
		private static bool IsWordCharacter(string text, int index)
		{
			if (text != null && index >= 0 && index < text.Length)
			{
				char c = text[index];
				return Char.IsLetterOrDigit(c) || '\'' == c;
			}

			return false;
		}

            /// <summary>
            /// Skips the caret positions whose node attributes match the skipTypes parameter.
            /// <para></para>
            /// Also returns the first caret position encountered whose node attributes do not match the skipTypes parameter.
            /// </summary>
            /// <param name="caretPos">The initial caret position given to this function as well as the output caret position.</param>
            /// <param name="left">Indicates whether to look towards left or right.</param>
            /// <param name="skipTypes">Flags enum specifying what types to skip.</param>
            /// <returns></returns>
            private int SkipCaretPositionsHelper(int caretPos, bool left, CaretPositionType skipTypes)
            {
                int maxCaretPos = this.MaxCaretPosition;

                // Skip positions that match the skipTypes filter
                while (0 <= caretPos && caretPos <= maxCaretPos && this.IsCaretPositionOfType(caretPos, skipTypes))
                    caretPos += left ? -1 : 1;

                return caretPos;
            }

		/// <summary>
		/// Helper method that returns the range of the word contained in the given position. Whitespace at the
		/// looked up position is skipped before the word is determined.
		/// </summary>
		/// <param name="caretPos">The position where the word needs to be looked up</param>
		/// <param name="left">Indicates whether to look towards left or right.</param>
		/// <param name="includeSpaceAfter">If true, then a range for the next whitespace after word is also returned if there exists one.</param>
		/// <returns>The range of the word if succeeded, empty range otherwise.</returns>
		internal FormattedTextEditInfo.Range GetWordHelper(int caretPos, bool left, bool includeSpaceAfter)
		{
			#region Skip spaces

			int maxCaretPos = this.MaxCaretPosition;
			// Going left looks at the character before the caret, hence the pre-decrement.
			caretPos = this.SkipCaretPositionsHelper((left ? --caretPos : caretPos), left, CaretPositionType.SpaceCharacter);

			#endregion // Skip spaces

			#region Skip separators

			// Get the type of word that we are dealing with, words and non-words cluster together
            CaretPositionType charType = this.IsCaretPositionOfType(caretPos, CaretPositionType.WordCharacter) ? 
				CaretPositionType.WordCharacter : 
				CaretPositionType.NonWordCharacter | CaretPositionType.NonSpaceCharacter | CaretPositionType.CombineUsingAnd;

			// Skip all characters of the same type before the position
            int startCaretPos = this.SkipCaretPositionsHelper(caretPos, true, charType);

			// Skip all characters of the same type after the position
            int endCaretPos = this.SkipCaretPositionsHelper(caretPos, false, charType);
			#endregion // Skip separators

			// The backward skip stops one past the run, so start moves forward when that position
			// is not part of the run.
			if (false == this.IsCaretPositionOfType(startCaretPos, charType))
				startCaretPos++;

			if (startCaretPos < endCaretPos &&
				startCaretPos >= 0 &&
				startCaretPos <= maxCaretPos &&
				endCaretPos >= 0 &&
				endCaretPos <= maxCaretPos)
			{
				// Only one trailing space is included; for example in "ab  cd" the range covering
				// "ab" grows by one.
				if (includeSpaceAfter && this.IsCaretPositionOfType(endCaretPos, CaretPositionType.SpaceCharacter))
				{
					// This includes one trailing space if it exists.
					endCaretPos++;
				}

				return new Range(startCaretPos, endCaretPos - startCaretPos);
			}

			return FormattedTextEditInfo.Range.Empty;
		}

		/// <summary>
		/// Method used to navigate to the beginning of the current word or if currently on whitespace then, 
		/// the beginning of a previous non-whitespace word. If the beginning of a word is after the caret position, it is ignored.
		/// </summary>
		/// <param name="left">Indicates whether to look towards left or right.</param>
		/// <param name="setPivot">Toggles if the pivat needs to be set to negate the selection.</param>
		/// <param name="cache">PositionElementsCache</param>
		/// <returns>True if the caret moves</returns>
		internal bool NavigateWordLeftRight(bool left, bool setPivot, PositionElementsCache cache)
		{
			int caretPos = this.CaretPosition;

			// Include space after only when navigating right, so that the caret lands past the trailing space.
			FormattedTextEditInfo.Range range = GetWordHelper(caretPos, left, !left);

			if (range.IsEmpty)
				return this.NavigateLeftRight(setPivot, left);

			return this.SetCaretPosHelper(left ? range.Start : range.End, setPivot);
		}

		#endregion // WordLeftRight

		/// <summary>
		/// Helper method that sets caretposition as required.
		/// </summary>
		/// <param name="caretPos">The caret position to be verified.</param>
		/// <param name="setPivot">Whether caret and pivot should be in the same position or not.</param>
		/// <returns></returns>
		internal bool SetCaretPosHelper(int caretPos, bool setPivot)
		{
			return this.SetCaretPosHelper(caretPos, setPivot, DefaultableBoolean.Default);
		}

		/// <summary>
		/// Helper method that sets caretposition as required. Additional prev param has been added deal with the situation when there are disallowed positions surrounding the given caret position. For example given caret position belongs to image node and caret positions 0 and 2 are disallowed. 
		/// </summary>
		/// <param name="caretPos">The caret position to be verified.</param>
		/// <param name="setPivot">Whether caret and pivot should be in the same position or not.</param>
		/// <param name="prev">Determines if we are looking for previous adjacent position or the next adjacent position.</param>
		/// <returns></returns>
		internal bool SetCaretPosHelper(int caretPos, bool setPivot, DefaultableBoolean prev)
		{
			this.BeginAtomicOperation();

			try
			{
				int origCaretPos = this.CaretPosition;
				int origPivotPos = this.PivotPosition;

				// Visibility tests need laid-out elements, so while they are dirty the position is
				// used unadjusted.
				if (false == this.elementsDirty)
				{
					// With no direction given, moving to the same place or earlier counts as
					// moving back.
					var _prev = prev == DefaultableBoolean.Default ? caretPos <= this.CaretPosition : DefaultableBoolean.True == prev;
					caretPos = this.GetAdjacentVisibleCaretPosition(caretPos, _prev);
				}

				this.CaretPosition = caretPos;

				if (setPivot)
					this.SetPivot();

				// True when either caret or pivot changed.
				return origCaretPos != this.CaretPosition || origPivotPos != this.PivotPosition;
			}
			finally
			{
				this.EndAtomicOperation();
			}

		}


		/// <summary>
		/// Helper method to return the adjusted position mapped to a mapping node if it exists or a visible position.
		/// </summary>
		/// <param name="prev">Indicates whether prev should be looked up or next should be looked up.</param>
		/// <param name="verifyElemsIfNecessary">Indicates whether elements needs to be verified if this method requires so.</param>
		/// <returns>True if anything got modified, false otherwise</returns>
		internal bool AdjustToNearestVisiblePosition(bool prev, bool verifyElemsIfNecessary)
		{
			int caretPos = this.CaretPosition;

			if (verifyElemsIfNecessary)
				this.VerifyElems();

			return this.SetCaretPosHelper(caretPos, !this.HasSelection, prev ? DefaultableBoolean.True : DefaultableBoolean.False);
		}

		internal void SetCaretAndPivot(int position)
		{
			this.SetCaretPosHelper(position, true);
		}

		#endregion // CaretMovement

		#region CurrentState

		/// <summary>
		/// Gets the current state
		/// </summary>
		internal FormattedLinkEditorState CurrentState
		{
			get
			{
				bool disposeCache;
				PositionElementsCache cache = this.CreatePositionElementsCache(out disposeCache);
				FormattedLinkEditorState state = 0;

				try
				{

					if (this.ActionHistory.CanUndo())
						state |= FormattedLinkEditorState.CanUndo;

					if (this.ActionHistory.CanRedo())
						state |= FormattedLinkEditorState.CanRedo;

					if (this.HasSelection)
						state |= FormattedLinkEditorState.Selected;
				}
				finally
				{
					if (disposeCache)
						cache.Dispose();
				}

				return state;
			}
		}

		#endregion // CurrentState





		private static IEnumerable<UIElement> GetTrivialDescendants(UIElement elem)
		{
			var elems = new FormattedTextUtils.TrivialDescendantEnumerable(elem);
			return elems;
		}

		/// <summary>
		/// Helper method that gets the SectionUIElement that contains the position specified by the arugment.
		/// </summary>
		/// <param name="caretPosition">Absolute caret position</param>
		/// <returns>The section that contains the absolute caret position</returns>
		internal SectionUIElement GetElementContainingCaretPosition(int caretPosition)
		{
			return this.GetElementContainingCaretPosition(caretPosition, true);
		}

		/// <summary>
		/// Helper method that gets the SectionUIElement that contains the position specified by the arugment.
		/// </summary>
		/// <param name="caretPosition">Absolute caret position</param>
		/// <returns>The section that contains the absolute caret position</returns>
		internal SectionUIElement GetElementContainingCaretPosition(int caretPosition, bool considerNodeCaretRangeEndValid)
		{
			// Inside BeginCaching the sorted range list is binary searched; outside it, the
			// elements are verified and searched per node.
			if (this.cachedCaretRangeElementPairs != null)
			{
				// Do a binary search to find the matching text element
				int iStart = 0, 
					iEnd = this.cachedCaretRangeElementPairs.Count - 1;

				while (iStart <= iEnd)
				{
					// Written this way to avoid overflow of iStart + iEnd.
					int i = iStart + (iEnd - iStart) / 2;
					var pair = this.cachedCaretRangeElementPairs[i];
					var range = pair.Key;

					if (range.Contains(caretPosition, considerNodeCaretRangeEndValid))
					{
						var elem = pair.Value;

						var nodeStart = this.GetNodeCaretStartPosition(elem.Node);
						var disallowC = elem.DisallowCaretPositions;

						// Disallowed positions are stored relative to the node, so the node start
						// is taken off first.
						if (false == disallowC.Contains(caretPosition - nodeStart))
							return elem;
					}

					// We did not find it, check ranges before and after
					if (range.Start < caretPosition)
						iStart = i + 1;
					else
						iEnd = i - 1;
				}

				// We did not find it
				return null;
			}

			#region Verify elems

			this.VerifyElems();

			#endregion // Verify elems

			#region If node with given caret position exists in node tree, check caret ranges of caret lines

			NodeBase constraintNode = this.CaretInfoCache.GetNodeWithCaretPositionNoRefParam(caretPosition);

			if (constraintNode != null)
			{
				var insertNode = this.GetInsertNode(caretPosition, false);

				if (insertNode != null)
				{
					var section = this.GetElementContainingCaretPositionHelper(insertNode, caretPosition, considerNodeCaretRangeEndValid);

					if (section != null)
						return section;
				}

				if (insertNode != constraintNode)
				{
					var section = this.GetElementContainingCaretPositionHelper(constraintNode, caretPosition, considerNodeCaretRangeEndValid);

					if (section != null)
						return section;
				}
			}

			#endregion // If node with given caret position exists in node tree, check caret ranges of caret lines

			return null;
		}

		private SectionUIElement GetElementContainingCaretPositionHelper(NodeBase node, int caretPosition, bool considerNodeCaretRangeEndValid)
		{
			foreach (LineItem caretLine in node.CachedLineItems)
			{
				if (caretLine != null)
				{
					var section = caretLine.Elem as SectionUIElement;

					if (section != null)
					{
						#region Determine range of this section whether character can be inserted or not

						var range = section.CaretRange;

						if (false == range.IsEmpty)
						{
							var nodeStart = this.GetNodeCaretStartPosition(section.Node);
							var relativeCaretPosition = caretPosition - nodeStart;

							if (range.Contains(relativeCaretPosition, considerNodeCaretRangeEndValid))
							{
								var disallowC = section.DisallowCaretPositions;

								if (false == disallowC.Contains(relativeCaretPosition))
									return section;
							}
						}

						#endregion // Determine range of this section whether character can be inserted or not					
					}
				}
			}

			return null;
		}

		/// <summary>
		/// Gets all those elements that have same caret position range and same y position 
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <returns></returns>
		internal IEnumerable<UIElement> GetLineElements(int caretPosition)
		{
			SectionUIElement elem = this.GetElementContainingCaretPosition(caretPosition);

			if (elem == null)
				return new UIElement[] { };

			return FormattedTextEditInfo.GetLineElements(this.ElemsWithCaretRanges, elem.Rect);
		}

		/// <summary>
		/// Returns all section elems that have the passed in the same line number as their LineNumber property.
		/// </summary>
		/// <param name="lineNumber"></param>
		/// <returns></returns>
		internal IEnumerable<UIElement> GetLineElementsForLine(int lineNumber)
		{
			IEnumerable<UIElement> sectionElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(this.ElemsWithCaretRanges, new FilterSectionsByLineNumber(lineNumber));
			return sectionElems;
		}

		/// <summary>
		/// Gets the range covering all elements that have same caret position range and same y position
		/// </summary>
		/// <param name="caretPosition"></param>
		/// <returns>The covered range.</returns>
		internal FormattedTextEditInfo.Range GetLineRange(int caretPosition)
		{
			var elements = this.GetLineElements(caretPosition);
			var r = this.GetCaretRange(elements);

			return r;
		}

		/// <summary>
		/// Gets the caret range that covers all the elements passed in.
		/// </summary>
		/// <param name="elems">Elements for which the caret range needs to be found</param>
		/// <returns>Range of caret positions that touches all the elements.</returns>
		internal FormattedTextEditInfo.Range GetCaretRange(IEnumerable<UIElement> elems)
		{
			int min = -1;
			int max = -1;

			foreach (UIElement elem in elems)
			{
				var section = elem as SectionUIElement;
				if (section != null)
				{
					var range = section.CaretRange;
					var start = range.Start;

					var nodeInfo = this.CaretInfoCache.GetNodeCaretInfo(section.Node);
					var nodeRange = nodeInfo.TotalRange;

					// Section ranges are node-relative; the node's start turns them into absolute
					// positions.
					range.Start = start + nodeRange.Start;

					if (false == range.IsEmpty)
					{
						if (-1 == min)
						{
							min = range.Start;
							max = range.End;
						}
						else
						{
							min = Math.Min(min, range.Start);
							max = Math.Max(max, range.End);
						}
					}
				}
			}

			if (-1 != min && max - min >= 0)
				return new Range(min, max - min);

			return FormattedTextEditInfo.Range.Empty;
		}

		/// <summary>
		/// Gets the section element closest to the location among the elements to its left.
		/// </summary>
		/// <param name="elems">Elements to be searched</param>
		/// <param name="location"></param>
		/// <returns></returns>
		internal static SectionUIElement GetClosestSectionElemToLeft(IEnumerable<UIElement> elems, Point location)
		{
			return FormattedTextEditInfo.GetClosestSectionElem(elems, location, FilterElementsBasedOnDirection.Direction.Left);
		}

		/// <summary>
		/// Gets the section element closest to the location among the elements to its right.
		/// </summary>
		/// <param name="elems">Elements to be searched</param>
		/// <param name="location"></param>
		/// <returns></returns>
		internal static SectionUIElement GetClosestSectionElemToRight(IEnumerable<UIElement> elems, Point location)
		{
			return FormattedTextEditInfo.GetClosestSectionElem(elems, location, FilterElementsBasedOnDirection.Direction.Right);
		}

		/// <summary>
		/// Gets the section element closest to the location among the elements above it.
		/// </summary>
		/// <param name="elems">Elements to be searched</param>
		/// <param name="location"></param>
		/// <returns></returns>
		internal static SectionUIElement GetClosestSectionElemAbove(IEnumerable<UIElement> elems, Point location)
		{
			return FormattedTextEditInfo.GetClosestSectionElem(elems, location, FilterElementsBasedOnDirection.Direction.Above);
		}

		/// <summary>
		/// Gets the section element closest to the location among the elements below it.
		/// </summary>
		/// <param name="elems">Elements to be searched</param>
		/// <param name="location"></param>
		/// <returns></returns>
		internal static SectionUIElement GetClosestSectionElemBelow(IEnumerable<UIElement> elems, Point location)
		{
			return FormattedTextEditInfo.GetClosestSectionElem(elems, location, FilterElementsBasedOnDirection.Direction.Below);
		}

		/// <summary>
		/// Gets the elements that intersect the location vertically, expanded to all elements on the found line.
		/// </summary>
		/// <param name="sectionElems"></param>
		/// <param name="location"></param>
		/// <returns></returns>
		internal static IEnumerable<UIElement> GetLineElements(IEnumerable<UIElement> sectionElems, Point location)
		{
			return FormattedTextEditInfo.GetLineElements(sectionElems, new Rectangle(location, new Size(1, 1)));
		}

		internal static IEnumerable<UIElement> GetLineElements(IEnumerable<UIElement> sectionElems, Rectangle rect)
		{
			IEnumerable<UIElement> _sectionElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(sectionElems, new FilterVerticallyIntersectingElements(rect));

			int lineNumber = 0;

			// Get the first non-negative closest element elem on line
			foreach (SectionUIElement elem in _sectionElems)
			{
				if (elem.LineNumber >= 0)
				{
					lineNumber = elem.LineNumber;
					break;
				}

			}

			// Line number 0 means no numbered element was found, and the elements intersecting
			// vertically are returned instead.
			if (lineNumber > 0)
			{
				IEnumerable<UIElement> id = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(sectionElems, new FilterSectionsByLineNumber(lineNumber));
				return id;
			}

			return _sectionElems;
		}

		/// <summary>
		/// A helper method used by GetClosestSectionElemToLeft, GetClosestSectionElemToRight, GetClosestSectionElemAbove, GetClosestSectionElemBelow. 
		/// </summary>
		/// <param name="elems">Elements to be iterated over</param>
		/// <param name="location">A point from which to check.</param>
		/// <param name="direction">Direction in which to look for elements</param>
		/// <returns></returns>
		private static SectionUIElement GetClosestSectionElem(IEnumerable<UIElement> elems, Point location, FilterElementsBasedOnDirection.Direction direction)
		{
			#region Filter out injunk elements

			var meetsCriteria = new FormattedTextUtils.MeetsCriteriaChain<UIElement>(new FilterSectionElements(), new FilterElementsBasedOnDirection(location, direction), false);

			elems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(elems, meetsCriteria);

			#endregion // Filter out injunk elements

			SectionUIElement elem = null;
			IEnumerable<UIElement> lineElems = null;

			switch (direction)
			{
				case FilterElementsBasedOnDirection.Direction.Left:
				case FilterElementsBasedOnDirection.Direction.Right:
					{
						lineElems = FormattedTextEditInfo.GetLineElements(elems, location);
						break;
					}

				case FilterElementsBasedOnDirection.Direction.Above:
				case FilterElementsBasedOnDirection.Direction.Below:
					{
						if (direction == FilterElementsBasedOnDirection.Direction.Below)
							elem = (SectionUIElement)FormattedTextUtils.GetMinimum(elems, new ElementLocationComparer(ElementLocationComparer.CompareType.Top));
						else if (direction == FilterElementsBasedOnDirection.Direction.Above)
							elem = (SectionUIElement)FormattedTextUtils.GetMaximum(elems, new ElementLocationComparer(ElementLocationComparer.CompareType.Bottom));

						if (elem == null)
							return null;

						lineElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(elems, new FilterVerticallyIntersectingElements(elem.Rect));

						break;
					}
			}

			#region Get closest elem

			#region Prefer an elem to the left of the location passed in

			// An element to the left of the point is preferred; only when none exists is the
			// leftmost element on the line used.
			IEnumerable<UIElement> _lineElems = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(lineElems, new FilterElementsBasedOnDirection(location, FilterElementsBasedOnDirection.Direction.Left));
			elem = (SectionUIElement)FormattedTextUtils.GetMaximum(_lineElems, new ElementLocationComparer(ElementLocationComparer.CompareType.Right));

			#endregion // Prefer an elem to the left of the location passed in

			if (elem == null)
			{
				elem = (SectionUIElement)FormattedTextUtils.GetMinimum(lineElems, new ElementLocationComparer(ElementLocationComparer.CompareType.Left));
			}
			#endregion // Get closest elem


			return elem;
		}


		

		/// <summary>
		/// Gets a new enumerable object over all section elements that have a non-empty caret range.
		/// </summary>
		internal IEnumerable<UIElement> ElemsWithCaretRanges
		{
			get
			{
				var iterator = new FormattedTextUtils.CachedElementIterator(this.RootNode);
				var nonEmptyRanges = new FormattedTextUtils.MeetsCriteriaEnumerable<UIElement>(iterator, new FilterSectionsWithNonEmptyRange());

				return nonEmptyRanges;
			}
		}


		#region CaretRect

		/// <summary>
		/// If the caret is empty this methods ensures repositioning the caret and scrolling the 
		/// caret into view once elements are in place.
		/// </summary>
		private void PositionCaret()
		{
			this.PositionCaret(false);
		}

		/// <summary>
		/// Repositions empty caret if <see cref="needsToRepositionCaret"/> is true.
		/// </summary>
		/// <param name="fromAfterPositionChildElements">True if this method is being called from after position child elements, no additional invalidates should be performed</param>
		private void PositionCaret(bool fromAfterPositionChildElements)
		{
			bool disposeCache;
			PositionElementsCache cache = this.CreatePositionElementsCache(out disposeCache);

			try
			{
				this.PositionCaret(cache, fromAfterPositionChildElements);
			}
			finally
			{
				if (disposeCache)
					cache.Dispose();
			}

		}

		/// <summary>
		/// Repositions empty caret if <see cref="needsToRepositionCaret"/> is true.
		/// </summary>
		/// <param name="cache">PositionElementsCache</param>
		/// <param name="fromAfterPositionChildElements">True if this method is being called from after position child elements, no additional invalidates should be performed</param>
		private void PositionCaret(PositionElementsCache cache, bool fromAfterPositionChildElements)
		{
			// Re-entry guard: caret positioning can trigger layout that calls back into it.
			if (this.inPositionCaret)
				return;

			this.inPositionCaret = true;

			try
			{
				this.PositionCaretHelper(cache, fromAfterPositionChildElements);
			}
			finally
			{
				this.inPositionCaret = false;
			}
		}

		/// <summary>
		/// Scrolls caret rect into view.
		/// </summary>
		internal void ScrollCaretIntoView()
		{
			if (this.needsToRepositionCaret)
			{
				this.needsToScrollCaretIntoView = true;
				return;
			}

			if (this.caretElement != null)
			{
				this.needsToScrollCaretIntoView = false;
				this.ScrollRectIntoView(this.caretElement.Rect);
			}

		}

		/// <summary>
		/// Helper method that scrolls a rect into view. After that, method <see cref="PositionCaretHelper"/> can be called as necessary.
		/// </summary>
		private void ScrollRectIntoView(Rectangle rect)
		{
			ScrollableAreaUIElement scrollableAreaElem = this.ScrollAreaElem;

			if (scrollableAreaElem != null)
				scrollableAreaElem.ScrollClientRectIntoView(rect);
		}

		/// <summary>
		/// Calculates the bounds of the caret.
		/// </summary>
		/// <param name="cache">PositionElementsCache</param>
		/// <param name="initializeEditInfo">Indiactes whether edit info should be initialized for all elems visible</param>
		/// <param name="skipFindingVisibleCaretPos">Indicates whether caret position should be set to visible position, or not.</param>
		/// <param name="lineNumber">Receives the line number of the caret when it can be determined.</param>
		/// <returns>The bounds of the caret</returns>
		private Rectangle CalcCaretRectHelper(PositionElementsCache cache, int caretPosition, bool initializeEditInfo, bool skipFindingVisibleCaretPos, ref int lineNumber)
		{
			Rectangle rr = Rectangle.Empty;
			SectionUIElement lastSectionElem = null;

			this.VerifyElems();

			if(initializeEditInfo)
			{
				foreach (UIElement elem in FormattedTextEditInfo.GetTrivialDescendants(this.FormattedTextElem))
				{
					SectionUIElement se = elem as SectionUIElement;

					if (se != null)
					{
						se.InitializeEditInfo(cache);
					}
				}
			}

			NodeBase constraintNode = this.CaretInfoCache.GetNodeWithCaretPositionNoRefParam(caretPosition);

			if (constraintNode != null)
			{
				#region Block nodes

				var insertNode = this.GetInsertNode(caretPosition, false);

				if (insertNode != null)
				{
					CalcCaretRectHelperHelper(insertNode, cache, caretPosition, ref rr, ref lastSectionElem, ref lineNumber);
				}

				if (insertNode != constraintNode)
				{
					CalcCaretRectHelperHelper(constraintNode, cache, caretPosition, ref rr, ref lastSectionElem, ref lineNumber);
				}

				#endregion // Block nodes
			}

			if (rr.IsEmpty)
			{
				// With nothing laid out at position 0, the caret is placed in the block's padded
				// area by its alignment, one pixel wide and one font high.
				if (caretPosition == 0)
				{
					NodeBase n = this.GetInsertNode(caretPosition);

					#region Determine last parent block node

					if (n != null)
						n = n.BlockNode;

					#endregion // Determine last parent block node

					SectionUIElement elem = n == null ? null : (SectionUIElement)this.FormattedTextElem.GetDescendant(typeof(SectionUIElement), n);

					#region Init elem and node if parent block node could not be found

					if (elem == null)
					{
						elem = this.FormattedTextElem;
						n = this.RootNode;
					}

					#endregion // Init elem and node if parent block node could not be found

					rr = elem.RectInsideBorders;
					StyleInfo.MarginsInfo.Deflate(ref rr, n.PaddingResolved);

					#region Determine horizontal and vertical alignments and determine position of the caret rect as required

					AppearanceData appData = new AppearanceData();
					AppearancePropFlags appPropFlags = AppearancePropFlags.TextHAlign | AppearancePropFlags.TextVAlign;
					cache.ResolveAppearanceHelper(n, ref appData, ref appPropFlags, true);

					switch (appData.TextHAlign)
					{
						case HAlign.Center:
							// Centered: the caret sits at the middle of the area; for example X 10
							// and Right 110 give 60.
							rr.X = (rr.X + rr.Right) / 2;
							break;

						case HAlign.Right:
							rr.X = rr.Right - 1;
							break;
					}

					int fh = cache.GetFontHeight(n.GetMaximum());

					switch (appData.TextVAlign)
					{
						case VAlign.Middle:
							rr.Y = (rr.Y + rr.Bottom) / 2 - fh / 2;
							break;

						case VAlign.Bottom:
							rr.Y = rr.Bottom - fh;
							break;
					}

					#endregion // Determine horizontal and vertical alignments and determine position of the caret rect as required

					rr.Width = 1;
					rr.Height = fh;
					lineNumber = elem.LineNumber;
				}
				else if (false == skipFindingVisibleCaretPos)
				{
					// Otherwise the caret is moved to a visible position once and the rect is
					// measured again with the search disabled, which stops recursion.
					this.SetCaretPosHelper(caretPosition, false == this.HasSelection);
					rr = this.CalcCaretRectHelper(cache, this.CaretPosition, initializeEditInfo, true, ref lineNumber);
				}
				else if (lastSectionElem != null)
				{
					rr = lastSectionElem.Rect;
					// The fallback caret sits two pixels right of the last section found.
					rr.X = rr.Right + 2;
					rr.Width = 1;

					lineNumber = lastSectionElem.LineNumber;
				}
			}

			return rr;
		}

		/// <summary>
		/// A helper method that uses the node cached lines caret layout info.
		/// </summary>
		/// <param name="node"></param>
		/// <param name="cache">PositionElementsCache object.</param>
		/// <param name="caretPosition">The caret position to be considered</param>
		/// <param name="caretRect">Caret rect</param>
		/// <param name="lastSectionElem">Last section elem</param>
		/// <param name="lineNumber">Receives the line number when the caret rect is found.</param>
		private void CalcCaretRectHelperHelper(NodeBase node, PositionElementsCache cache, int caretPosition, ref Rectangle caretRect, ref SectionUIElement lastSectionElem, ref int lineNumber)
		{
			foreach (LineItem caretLine in node.CachedLineItems)
			{
				if (caretLine != null)
				{
					var section = caretLine.Elem as SectionUIElement;
					if (section != null)
					{
						lastSectionElem = section;

						if (caretRect.IsEmpty)
						{
							var nodeRange = this.caretInfoCache.GetCaretRange(node);

							if (nodeRange.Contains(caretPosition, true))
							{
								var rr = section.GetCaretRect(cache, caretPosition - nodeRange.Start);

								if (rr.IsEmpty == false)
								{
									var loc = section.Rect.Location;
									rr.Offset(loc);

									caretRect = rr;
									lineNumber = section.LineNumber;
								}
							}
						}
					}
				}
			}
		}

        /// <summary>
        /// A helper method that does the work for PositionCaret method.
        /// </summary>
        /// <param name="cache">PositionElementsCache</param>
        /// <param name="fromAfterPositionChildElements">True if this method is being called from after position child elements, no additional invalidates should be performed</param>
		private void PositionCaretHelper(PositionElementsCache cache, bool fromAfterPositionChildElements)
		{
			int lineNumber = -1;

			Rectangle caretRect = this.CalcCaretRectHelper(cache, this.CaretPosition, true, false, ref lineNumber);

			this.CaretElement.LineNumber = lineNumber;

			#region Set caret rect

			if (this.CaretElement.Rect != caretRect)
			{
				// Invalidating before and after covers both the old and the new caret area; it is
				// skipped during layout, where painting follows anyway.
				if (false == fromAfterPositionChildElements)
					this.CaretElement.Invalidate();

				this.CaretElement.Rect = caretRect;

				if (false == fromAfterPositionChildElements)
					this.CaretElement.Invalidate();
			}
			#endregion // Set caret rect

			var selection = this.CurrentSelection;

			#region Invalidte if last selection got modifiec

			if (false == fromAfterPositionChildElements && false == this.lastSelection.Equals(selection))
				this.Invalidate();

			#endregion // Invalidte if last selection got modifiec

			this.lastSelection = selection;

			this.needsToRecalcSelectionRects = false;
			this.needsToRepositionCaret = false;

			#region ScrollCaretIntoView

			if (this.needsToScrollCaretIntoView)
				this.ScrollCaretIntoView();

			#endregion // ScrollCaretIntoView

			#region Update caret manager element

			var editor = this.Editor;

			if (editor != null && editor.CaretManagerInstance != null)
			{
				UIElement temp = this.FormattedTextElem.Parent;
				Rectangle max = caretRect;

				while (temp != null)
				{
					// The caret rect is clipped by every ancestor; an empty result hides the
					// system caret.
					max = Rectangle.Intersect(max, temp.Rect);

					if (max.IsEmpty)
					{
						editor.CaretManagerInstance.ShowCursor = false;

						break;
					}

					temp = temp.Parent;
				}

				if (max.IsEmpty == false)
				{
					editor.CaretManagerInstance.ShowCursor = true;

					if (max != caretRect)
					{
						caretRect = max;
					}
				}

				editor.CaretManagerInstance.CaretRect = caretRect;
			}

			#endregion // Update caret manager element
		}

		#endregion // CaretRect

		#region Invalidate
		/// <summary>
		/// Called after the child elements have been positioned; repositions the caret without additional invalidation.
		/// </summary>
		/// <param name="editorElem"></param>
		internal void OnAfterPositionChildElements(FormattedLinkEmbeddableUIElement editorElem)
		{
			// Layout is done, so visibility checks can be trusted again.
			this.elementsDirty = false;
			this.PositionCaret(true);
		}

		#endregion // Invalidate

		#region InsertValue Members

		/// <summary>
		/// Inserts the value string (formatted text as per the spec) into the caret position. The inserted value 
		/// will replace any selected contents.
		/// </summary>
		/// <param name="valueAsFormattedText"></param>
		/// <param name="error"></param>
		private void InsertValue(string valueAsFormattedText, out Exception error)
		{
			bool inserted = false;

			NodeBase subtree = FormattedTextUtils.ParseToNode(valueAsFormattedText, out error);

			if (subtree != null && error == null)
				inserted = this.InsertValue(subtree, true);

			// A failed insert with no parse error is reported by a generic exception.
			if (false == inserted && error == null)
				error = new Exception("Value can not be inserted at current caret location.");
		}
		#endregion // InsertValue Members

		#region Selection Members

		/// <summary>
		/// Gets the nodes intersecting the selection, or the current node if nothing is selected and returnCurrentNodeIfNothingSelected is true.
		/// </summary>
		internal IEnumerable<NodeBase> GetSelectedNodes(bool returnCurrentNodeIfNothingSelected)
		{
			#region Get all nodes intersecting selection if exists

			if(this.HasSelection)	
				return this.caretInfoCache.GetIntersectingNodes(this.Selection);

			#endregion // Get all nodes intersecting selection if exists

			#region Return current node if nothing selected

			if(returnCurrentNodeIfNothingSelected)
			{
				NodeBase n = this.GetInsertNode(this.CaretPosition);

				if(n != null)
					return new NodeBase[] {n};
			}

			#endregion // Return current node if nothing selected

			return null;
		}

		/// <summary>
		/// Indicates whether selection has nodes of indicated type or not.
		/// </summary>
		/// <param name="nodeType">Type of node.</param>
		/// <returns>True if the selection has nodes of passed type</returns>
		internal bool DoesSelectionHaveNodesOfType(Type nodeType)
		{
			IEnumerable<NodeBase> nodes = this.GetSelectedNodes(false);

			if(nodes != null)
				nodes = FormattedTextUtils.FilterIn(nodes, new FormattedTextUtils.MeetsCriteria_Type<NodeBase>(nodeType));

			if(nodes != null)
				return FormattedTextUtils.GetFirstItem(nodes) != null;

			return false;
		}

		/// <summary>
		/// Indicates whether selection has content of type indicated or not
		/// </summary>
		/// <param name="contentType">Content type</param>
		/// <returns>True if the selection has content of type indicated, false otherwise.</returns>
		internal bool DoesSelectionHaveContentOfType(ContentType contentType)
		{
			IEnumerable<NodeBase> nodes = this.GetSelectedNodes(false);

			if(nodes != null)
			{
				foreach(NodeBase n in nodes)
				{
					if(IsNodeOfContentType(n.GetType(), contentType))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Indicates whehter given node type is of content type indicated or not
		/// </summary>
		/// <param name="nodeType">Type of the node</param>
		/// <param name="contentType">Content type</param>
		/// <returns>True if the node type is of passed content type, false otherwise</returns>
		private static bool IsNodeOfContentType(Type nodeType, ContentType contentType)
		{
			switch(contentType)
			{
				case ContentType.Text:
					return FormattedTextUtils.IsObjectOfType(nodeType, typeof(NodeText));

				case ContentType.Image:
					return FormattedTextUtils.IsObjectOfType(nodeType, typeof(NodeImage));

				case ContentType.Link:
					return FormattedTextUtils.IsObjectOfType(nodeType, typeof(NodeAnchor));

				case ContentType.Block:
					return FormattedTextUtils.IsObjectOfType(nodeType, typeof(NodeBlock));

				case ContentType.Paragraph:
					return FormattedTextUtils.IsObjectOfType(nodeType, typeof(NodeParagraph));
			}

			return false;
		}

		/// <summary>
		/// Whether the point is over selection of nodes.
		/// </summary>
		/// <param name="point">To given coord in screen coords</param>
		/// <returns>true if the point is over selection</returns>
		private bool IsPointOverSelection(Point point)
		{
			if (this.HasSelection)
			{
				int pos = this.GetCaretPositionFromPoint(point, false);
				FormattedTextEditInfo.Range range = this.Selection;

				return range.Contains(pos, true);
			}

			return false;
		}

		/// <summary>
		/// Called when the mouse wheel is rotated over the editElem.
		/// </summary>
		/// <param name="e"></param>
		internal void OnMouseWheel(MouseEventArgs e)
		{
			int mouseWheelScrollLines = SystemInformation.MouseWheelScrollLines;
			int delta = e.Delta;

			// Foreach mouse wheel scroll line scroll one line in the desired direction.
			for (int i = 0; i < mouseWheelScrollLines; i++)
			{
				// Each scroll line scrolls one line height; a negative wheel delta passes true for
				// up.
				this.ScrollLineVertically(delta < 0);
			}
		}

		/// <summary>
		/// An effecient method to scroll one line either upwards or downwards.
		/// </summary>
		internal void ScrollLineVertically(bool up)
		{
			ScrollableAreaUIElement scrollableAreaElem = this.ScrollAreaElem;

			if (scrollableAreaElem != null)
			{
				// Use the line number of the first element found as the line number to use.
				int lineNumber = 1;

				FormattedTextUIElement formattedTextUIElement = this.FormattedTextElem;
				if (formattedTextUIElement != null)
				{
					foreach (UIElement uiElement in formattedTextUIElement.ChildElements)
					{
						var sectionUIElement = uiElement as SectionUIElement;
						if (sectionUIElement != null)
						{
							lineNumber = sectionUIElement.LineNumber;
							break;
						}
					}
				}

				// Get all the elements on this line
				IEnumerable<UIElement> lineElements = this.GetLineElementsForLine(lineNumber);

				// Determine the height of the line.
				int height = 0;
				foreach (UIElement uiElement in lineElements)
				{
					height = Math.Max(height, uiElement.Rect.Height);
				}

				// Negate the height if we should be scrolling up.
				if (up)
					height = -height;

				// Scroll the desired number of pixels.
				this.ScrollAreaElem.Scroll(0, height);
			}
		}
		#endregion // Selection Members

		#region GetValueInRange Members

		/// <summary>
		/// Lookups a caret range and if not empty, returns the string representation of the node contents.
		/// </summary>
		/// <param name="caretRange">The caret range containing the nodes</param>
		/// <param name="raw">When false, any encoded imagery will be reverted back into formatted text image tags.</param>
		/// <returns>String value corresponding to the nodes indicated by the range in formatted text form.</returns>
		internal string GetValueInRange(FormattedTextEditInfo.Range caretRange, bool raw)
		{
			if (false == caretRange.IsEmpty)
			{
				NodeBase subtree = GetClonedValue(caretRange, IncludeAncestorNodes.UptoBlockNodeWithFormatting);

				if (subtree != null)
					return subtree.GetText(raw);
			}

			return string.Empty;
		}
		#endregion // GetValueInRange Members

		#region LineNavigation Members

		/// <summary>
		/// Gets the caret range of all elements that have sections on a given line
		/// </summary>
		/// <param name="lineIndex"></param>
		/// <returns></returns>
		internal FormattedTextEditInfo.Range GetCaratRangeOnLine(int lineIndex)
		{
			IEnumerable<UIElement> elems = this.GetLineElementsForLine(lineIndex);
			var r = this.GetCaretRange(elems);

			if (r.IsEmpty)
				r = new Range(-1, 0);

			return r;
		}

		/// <summary>
		/// gets the value on the line as in an equivalent formattedtext string. (since this method uses GetValueInRange below)
		/// </summary>
		/// <param name="lineIndex"></param>
		/// <returns></returns>
		internal string GetTextOnLine(int lineIndex)
		{
			var r = this.GetCaratRangeOnLine(lineIndex);

			if (r.Start < 0)
				return string.Empty;

			return this.GetValueInRange(r, true);
		}

		#endregion // LineNavigation Members

		#region Caching Members

		/// <summary>
		/// Begins caching to improve peformance.
		/// </summary>
		internal void BeginCaching()
		{
			// The shared cache must be released by EndCaching; CreatePositionElementsCache hands
			// it out with disposeCache false.
			this.cachedPositionElementsCache = new PositionElementsCache(this.LinkEditorInfo, this.FormattedTextElem, true);
			this.cachedCaretRangeElementPairs = new List<KeyValuePair<Range, TextSectionUIElement>>();

			foreach (var item in new FormattedTextUtils.CachedElementIterator(this.RootNode))
			{
				var elem = item as TextSectionUIElement;

				if (elem != null)
				{
					var range = elem.CaretRange;

					if (false == range.IsEmpty)
					{
						var nodePos = this.GetNodeCaretStartPosition(elem.Node);
						range.Offset(nodePos);

						this.cachedCaretRangeElementPairs.Add(new KeyValuePair<Range, TextSectionUIElement>(range, elem));
					}
				}
			}

			// Sorted by start so GetElementContainingCaretPosition can binary search the list.
			this.cachedCaretRangeElementPairs.Sort((a, b) => a.Key.Start - b.Key.Start);
		}

		/// <summary>
		/// Ends caching.
		/// </summary>
		internal void EndCaching()
		{
			if (this.cachedPositionElementsCache != null)
			{
				this.cachedPositionElementsCache.Dispose();
				this.cachedPositionElementsCache = null;
			}

			this.cachedCaretRangeElementPairs = null;
		}

		/// <summary>
		/// Gets / sets a value that dictates whether <see cref="CaretUIElement"/> should or should not be drawn.
		/// </summary>
		internal bool ShouldDrawCaretUIElement
		{
			get { return this.shouldDrawCaretUIElement; }
			set { this.shouldDrawCaretUIElement = value; }
		}

		#endregion // Caching Members

		#region DragHandlers

		/// <summary>
		/// Method that handles OnDragStart operation.
		/// </summary>
		internal void OnDragStart(Point mouseLoc)
		{
			//IME
			if (this.Editor.CurrentIMEInfo.IsInComposition)
				return;

			this.dragStartMouseLoc = mouseLoc;

			int pos = this.GetCaretPositionFromPoint(mouseLoc, true);
			// Shift-click extends the existing selection rather than moving the pivot.
			bool setPivot = Keys.Shift != (Control.ModifierKeys & Keys.Shift);
			this.SetCaretPosHelper(pos, setPivot);
			this.isDragging = true;
		}




		/// <summary>
		/// Method that handles OnDragMove operation.
		/// </summary>
		/// <param name="mouseLoc">Location of the mouse</param>
		internal void OnDragMove(Point mouseLoc)
		{
			if (this.isDragging)
			{
				if (!this.dragSelectionStarted)
				{
					int dx = mouseLoc.X - this.dragStartMouseLoc.X;
					int dy = mouseLoc.Y - this.dragStartMouseLoc.Y;
					// Selection by drag starts only after the mouse moves more than 2 pixels, that
					// is a squared distance over 4, so a plain click does not select.
					this.dragSelectionStarted = dx * dx + dy * dy > 4;
				}

				if (this.dragSelectionStarted)
				{
					this.DragMove_SetCaretPosNearestToMouse(mouseLoc);

					if (this.ScrollAreaElem != null)
					{
						// if the mouse is outside the viewport, start the scroll timer to scroll it into view.
						Rectangle vp = this.ViewPort;
						if (!vp.Contains(mouseLoc))
							this.StartScrollTimer();
					}
				}
			}
		}

		void DragMove_SetCaretPosNearestToMouse(Point mouseLoc)
		{
			this.SetNearestCaretPos(mouseLoc, false, false);
		}

		/// <summary>
		/// Moves the caret to the position nearest to the mouse location.
		/// </summary>
		/// <param name="mouseLoc">Location of the mouse</param>
		/// <param name="setPivot">Determines if the pivot position should be set.</param>
		/// <param name="scrollCaretIntoView">Determines if the caret should be scrolled into view.</param>
		internal void SetNearestCaretPos(Point mouseLoc, bool setPivot, bool scrollCaretIntoView)
		{
			int pos = this.GetCaretPositionFromPoint(mouseLoc, true);

			this.CaretPosition = pos;

			if (setPivot)
				this.SetPivot();

			if (scrollCaretIntoView)
				this.ScrollCaretIntoView();
		}

		/// <summary>
		/// Start the timer to autoscroll.
		/// </summary>
		private void StartScrollTimer()
		{
			// we only need the timer if we have a scroll element
			if (this.ScrollAreaElem != null && this.scrollTimer == null)
			{
				this.scrollTimer = Utilities.CreateTimer();
				// Ticks every 50 ms; the actual scroll rate comes from the delay table below.
				this.scrollTimer.Interval = 50;		// 50 ms
				this.scrollTimer.Tick += new EventHandler(this.OnScrollTimerTick);
				this.scrollTimer.Start();
			}
		}

		/// <summary>
		/// Stop the scroll timer.
		/// </summary>
		private void StopScrollTimer()
		{
			if (this.scrollTimer != null)
			{
				this.scrollTimer.Tick -= new EventHandler(this.OnScrollTimerTick);
				this.scrollTimer.Stop();
				this.scrollTimer.Dispose();
				this.scrollTimer = null;
			}
		}

		/// <summary>
		/// Scroll timer tick handler.
		/// </summary>
		/// <param name="sender">Event sender</param>
		/// <param name="e">Event arguments</param>
		private void OnScrollTimerTick(object sender, EventArgs e)
		{
			// get out if there's nothing to act on
			if (this.EmbeddableElem == null || this.FormattedTextElem == null || this.FormattedTextElem.Disposed || this.ScrollAreaElem == null)
				return;

			ScrollableAreaUIElement scrollableAreaUIElement = this.ScrollAreaElem;

			// get the real mouse position
			Point currMousePos = this.FormattedTextElem.UIStateInfo.GetCurrMousePos();

			// get the scroll area's viewport
			Rectangle vp = this.ViewPort;

			// if the mouse is inside the area, nothing to do (DragMove should keep scrolling us into view)
			if (vp.Contains(currMousePos))
				return;

			// Define arrays of steps.  The first is the distance the mouse is above/below/etc. the viewport rect (in pixels).  
			// The second is the delay in milliseconds between scroll steps, so the further away the mouse is, 
			// the faster the autoscroll.
			int[] DistanceSteps = new int[] { 0, 10, 30, 100 };
			// Delay per distance step: for example a mouse 20 pixels outside lands at index 2 and
			// scrolls at most every 250 ms; beyond 100 pixels index 4 gives 50 ms.
			int[] DelaySteps = new int[] { 500, 400, 250, 100, 50 };

			// scroll up/down look at the current mouse position vs. the viewport rect
			int scrollSteps = -1;
			if (currMousePos.X < vp.X)
				scrollSteps = GetStepIndex(DistanceSteps, vp.X - currMousePos.X);
			else if (currMousePos.X > vp.Right)
				scrollSteps = GetStepIndex(DistanceSteps, currMousePos.X - vp.Right);
			int scrollStepsVert = -1;
			if (currMousePos.Y < vp.Y)
				scrollStepsVert = GetStepIndex(DistanceSteps, vp.Y - currMousePos.Y);
			else if (currMousePos.Y > vp.Bottom)
				scrollStepsVert = GetStepIndex(DistanceSteps, currMousePos.Y - vp.Bottom);

			// get the current time
			DateTime currTime = DateTime.Now;

			// determine the scroll deltas
			int scrollDeltaHoriz = 0;
			int scrollDeltaVert = 0;
			if (scrollSteps >= 0)
			{
				// check the time since the last scroll occurred horizontally
				TimeSpan ts = currTime - this.lastScrollTimeInMilliSecondsHoriz;
				if (ts.TotalMilliseconds > DelaySteps[scrollSteps])
				{
					this.lastScrollTimeInMilliSecondsHoriz = currTime;
					// Mouse left of or above the viewport gives +20, right of or below gives -20.
					scrollDeltaHoriz = (currMousePos.X < vp.X) ? 20 : -20;
				}
			}
			if (scrollStepsVert >= 0)
			{
				// check the time since the last scroll occurred vertically
				TimeSpan ts = currTime - this.lastScrollTimeInMilliSecondsVert;
				if (ts.TotalMilliseconds > DelaySteps[scrollStepsVert])
				{
					this.lastScrollTimeInMilliSecondsVert = currTime;
					scrollDeltaVert = (currMousePos.Y < vp.Y) ? 20 : -20;
				}
			}

			if (scrollDeltaHoriz != 0 || scrollDeltaVert != 0)
			{
				// Scroll the required amount, based on the current autoscroll step
				scrollableAreaUIElement.Scroll(scrollDeltaHoriz, scrollDeltaVert);

				// Let our caret get set at the current mouse position.  This will update our selection range.
				this.DragMove_SetCaretPosNearestToMouse(currMousePos);
			}
		}

		/// <summary>
		/// Return the index of the first step in the array that is greater than, or equal to, the given value.
		/// </summary>
		/// <param name="scrollSteps">Array of distances</param>
		/// <param name="d">Distance value</param>
		/// <returns>Index of the current scroll step</returns>
		private static int GetStepIndex(int[] scrollSteps, int d)
		{
			int i = 0;
			for (; i < scrollSteps.Length; ++i)
			{
				if (scrollSteps[i] >= d)
					return i;
			}

			// Distances beyond the last step give Length, the fastest entry in the five-element
			// delay table.
			return scrollSteps.Length;
		}

		/// <summary>
		/// Method that handles OnDragEnd operation.
		/// </summary>
		/// <param name="mouseLoc">Mouse location</param>
		internal void OnDragEnd(Point mouseLoc)
		{
			this.OnDragEndHelper(mouseLoc, false);
		}

		/// <summary>
		/// Helper method for OnDragEnd and OnDragCancel
		/// </summary>
		/// <param name="mouseLoc">Mouse location</param>
		/// <param name="cancelled">True to move the caret to the pivot</param>
		internal void OnDragEndHelper(Point mouseLoc, bool cancelled)
		{
			// stop the scroll timer if necessary
			this.StopScrollTimer();

			if (this.isDragging)
			{
				this.dragSelectionStarted = false;
				this.isDragging = false;

				if (!cancelled)
					this.SetNearestCaretPos(mouseLoc, false, true);
				else
					this.SetPivot();
			}

			// The start point is reset to (-1,-1) after the drag.
			this.dragStartMouseLoc = new Point(-1, -1);
		}

		/// <summary>
		/// Method that handles OnDragCancel operation
		/// </summary>
		internal void OnDragCancel()
		{
			this.OnDragEndHelper(Point.Empty, true);
		}
		#endregion

		#region SelectAll
		/// <summary>
		/// Selects a range of text with feedback events being fired.
		/// </summary>
		/// <param name="range">selection range</param>
		/// <returns>Whether the selection was changed</returns>
		private bool SelectRange(FormattedTextEditInfo.Range range)
		{
			this.BeginAtomicOperation();

			try
			{
				this.PivotPosition = range.Start;
				// The pivot is set directly, while the caret goes through the helper so it can
				// move to a visible position.
				this.SetCaretPosHelper(range.End, false);
			}
			finally
			{
				this.EndAtomicOperation();
			}

			return true;
		}
		#endregion

		#region Double Click

		/// <summary>
		/// Handles the double clicked event from the owner.
		/// </summary>
		/// <param name="elem">Mouse down element</param>
		/// <param name="mousePos">Mouse location</param>
		/// <param name="mouseButton">Mouse buttons being pressed</param>
		internal void OnDoubleClick(UIElement elem, Point mousePos, MouseButtons mouseButton)
		{
			// In order to not disturb the drag handler logic (mouseDown->mouseUp with drag==false 
			// does 'normal' selection), we need to cancel the effects of the double-click
			// by calling OnDragCancel.
			this.OnDragCancel();

			#region Actually do double click operation

			if (MouseButtons.Left == mouseButton)
				this.SelectNearestWordOrItemHelper(mousePos, elem);

			#endregion // Actually do double click operation
		}

		/// <summary>
		/// Method that performs the double click operation.
		/// </summary>
		/// <param name="mousePos"></param>
		/// <returns></returns>
		internal bool SelectNearestWordOrItem(Point mousePos)
		{
			UIElement elemUnderMouse = this.FormattedTextElem.GetElementFromPoint(mousePos, UIElementInputType.MouseDoubleClick);
			return SelectNearestWordOrItemHelper(mousePos, elemUnderMouse);
		}


		/// <summary>
		/// Helper method that performs the double click operation.
		/// </summary>
		/// <param name="mousePos">Location of mouse (coords relative to the UIElement that was under the mouse)</param>
		/// <param name="elemUnderMouse">UIElement that was under the mouse</param>
		/// <returns>True if a word or other item was found under the mouse, false otherwise.</returns>
		private bool SelectNearestWordOrItemHelper(Point mousePos, UIElement elemUnderMouse)
		{
			SectionUIElement section = elemUnderMouse == null ? null : (SectionUIElement)elemUnderMouse.GetAncestor(typeof(SectionUIElement));

			if (section is ImageSectionUIElement || section is HRUIElement)
			{
				FormattedTextEditInfo.Range r = this.CaretInfoCache.GetCaretRange(section.Node);

				// Select the caret positions of the image/hr if it has any.
				if (false == r.IsEmpty && this.SelectRange(r))
					return true;
			}

			int pos = this.GetCaretPositionFromPoint(mousePos, false);

			if (pos >= 0)
			{
				FormattedTextEditInfo.Range range = this.GetWordHelper(pos, true, true);

				if(range.IsEmpty)
					range = this.GetWordHelper(pos, false, true);

				#region SetCaretPos
				if (range.IsEmpty == false)
				{
					// Check if the line of the found word is the same as the line of the section under the mouse.
					var nearestWordOrItemLine = this.GetElementContainingCaretPosition(range.Start);

					if(null != nearestWordOrItemLine)
					{
						// A word found on another line than the one clicked is not selected,
						// unless either line number is unknown.
						if(section == null || nearestWordOrItemLine.LineNumber == section.LineNumber || nearestWordOrItemLine.LineNumber <= 0 || section.LineNumber <= 0)
							return this.SelectRange(range);
					}
				}
				#endregion // SetCaretPos
			}

			return false;
		}

		#endregion // Double Click

		#region GetCaretRect

		/// <summary>
		/// Gets caret rect corresponding to the specified caret position.
		/// </summary>
		/// <param name="caretPos"></param>
		/// <returns></returns>
		internal Rectangle GetCaretRect(int caretPos)
		{
			#region If caret position specified is not visible, constrain it to nearest visible position

			caretPos = this.GetAdjacentVisibleCaretPosition(caretPos);

			#endregion // If caret position specified is not visible, constrain it to nearest visible position

			bool disposeCache;
			PositionElementsCache cache = this.CreatePositionElementsCache(out disposeCache);
			int ln;
			Rectangle r;

			try
			{
				ln = -1;
				r = this.CalcCaretRectHelper(cache, caretPos, false, true, ref ln);
			}
			finally
			{
				if (disposeCache)
					cache.Dispose();
			}

			return r;
		}

		/// <summary>
		/// Scrolls caret position into view.
		/// </summary>
		/// <param name="caretPos">The caret position to be shown.</param>
		internal void ScrollCaretPositionIntoView(int caretPos)
		{
			this.VerifyElems();
			Rectangle r = this.GetCaretRect(caretPos);

			if (r.IsEmpty == false)
				this.ScrollRectIntoView(r);
		}

		#endregion // GetCaretRect

		#region ShowContextMenu

		/// <summary>
		/// Helper method that shows the editor Context Menu if specified by the user.
		/// </summary>
		/// <param name="point">The mouse location</param>
		internal void ShowContextMenu(Point point)
		{
			#region Ensure caret location before printing context menu contents

			if (false == this.IsPointOverSelection(point))
				this.SetNearestCaretPos(point, true, true);

			#endregion // Ensure caret location before printing context menu contents

			ContextMenu cm = this.Owner.GetContextMenu(this.OwnerContext);
			Control control = this.Owner.GetControl(this.OwnerContext);

			if (cm != null && control != null)
				cm.Show(control, point);
			else if (control != null && control.ContextMenu != null)
				return;
			else
			{
				ContextMenuStrip cms = this.Owner.GetContextMenuStrip(this.OwnerContext);

				// A context menu strip, unless it is the empty placeholder type, takes precedence
				// over the built-in menu.
				if (cms != null && cms is IGEmptyContextMenuStrip == false)
					return;
				else if (this.Editor.ContextMenuItems != FormattedTextMenuItems.None)
					this.ContextMenu.Show(control, point);
			}
		}
		#endregion

		internal bool IsDragging
		{
			get { return this.isDragging; }
		}


		#region CreatePositionElementsCache
		/// <summary>
		/// Creates PositionElementsCache object.
		/// </summary>
		/// <returns>PositionElementsCache</returns>
		internal PositionElementsCache CreatePositionElementsCache(out bool disposeCache)
		{
			if (this.cachedPositionElementsCache != null)
			{
				disposeCache = false;
				return this.cachedPositionElementsCache;
			}
			
			disposeCache = true;
			return new PositionElementsCache(this.LinkEditorInfo, this.FormattedTextElem);
		}
		#endregion // CreatePositionElementsCache

		#region GetXFromPoint
		/// <summary>
		/// Gets the UIElement topmost UIElement enclosing the specified point.
		/// </summary>
		/// <param name="location">Location of the mouse</param>
		/// <returns>The topmost UIElement enclosing the specified point.</returns>
		private UIElement GetElementFromPoint(Point location)
		{
			return this.FormattedTextElem.GetElementFromPoint(location, UIElementInputType.MouseClick);
		}

		/// <summary>
		/// Gets node from the point specified. If node is not found for the specified point, null is returned.
		/// </summary>
		/// <param name="location">Point in the embeddable element</param>
		/// <param name="nodeType">If intended node or it's ancestor is of any particular type then this parameter can be set other wise null</param>
		/// <returns>The found node</returns>
		internal NodeBase GetNodeFromPoint(Point location, Type nodeType)
		{
			UIElement elem = this.GetElementFromPoint(location);

			NodeBase node = FormattedTextUIStateInfo.GetNode(elem);

			if (node != null && null != nodeType)
				node = node.GetAncestor(nodeType);

			return node;
		}

		/// <summary>
		/// Method that gets the caret location by following simple algorithm of recusively querying caret positions, returning the position found first.
		/// </summary>
		/// <param name="location"></param>
		/// <param name="verifyElems"></param>
		/// <returns></returns>
		internal int GetCaretPositionFromPoint(Point location, bool verifyElems)
		{
			bool disposeCache;
			PositionElementsCache cache = this.CreatePositionElementsCache(out disposeCache);
			int pos;

			try
			{
				if (verifyElems)
					this.VerifyElems();

				pos = this.FormattedTextElem.GetCaretPositionFromPoint(cache, location);

				#region Revert to 0 if pos invalid

				// A point not over any position maps to 0.
				if (pos < 0)
					pos = 0;

				#endregion // Revert to 0 if pos invalid
			}
			finally
			{
				if (disposeCache)
					cache.Dispose();
			}

			return pos;
		}
		#endregion // GetXFromPoint

		#region CaretHistory Actions
		
		#region Common Members

		/// <summary>
		/// Helper method that remembers the action code of the snapshot and takes a snapshot of the current state.
		/// </summary>
		/// <param name="snapshotActionCode"></param>
		/// <returns></returns>
		private ActionHistory.ActionBase TakeSnapshotHelper(string snapshotActionCode)
		{
			this.lastSnapshotActionCode = snapshotActionCode;
			return ActionFactory.SnapshotAction.TakeSnapshot(this.ActionHistory, this);
		}
		#endregion // Common Members

		#region TakeSnapshot Members
		/// <summary>
		/// Takes snapshot for inserting text.
		/// </summary>
		/// <returns></returns>
		private ActionHistory.ActionBase TakeSnapshot_InsertingText()
		{
			return this.TakeSnapshot(FormattedLinkEditorAction.Left, true);
		}

		/// <summary>
		/// Takes snapshot for the action indicated.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <returns></returns>
		private ActionHistory.ActionBase TakeSnapshot(FormattedLinkEditorAction actionCode)
		{
			return TakeSnapshot(actionCode, false);
		}

		/// <summary>
		/// Takes snapshot for the action indicated. If the the previous snapshot action is the same as the current action, then no snapshot is taken and null is returned.
		/// However when this is the case, snapshot taken previously can be updated if necessary.
		/// </summary>
		/// <param name="actionCode"></param>
		/// <param name="insertingText"></param>
		/// <returns></returns>
		private ActionHistory.ActionBase TakeSnapshot(FormattedLinkEditorAction actionCode, bool insertingText)
		{
			if (insertingText)
			{
				// Consecutive typed characters share one snapshot; the code is cleared when
				// another action runs.
				if (this.lastSnapshotActionCode != "insert_text")
				{
					// Snapshot once for a run of inserted characters
					return TakeSnapshotHelper("insert_text");
				}
			}
			else
			{
				switch (actionCode)
				{
					case FormattedLinkEditorAction.Delete:
					case FormattedLinkEditorAction.Backspace:
						if (this.lastSnapshotActionCode != actionCode.ToString())
						{
							// Snapshot once for a run of the same deletion operation
							return TakeSnapshotHelper(actionCode.ToString());
						}
						return null;

					case FormattedLinkEditorAction.Cut:
					case FormattedLinkEditorAction.Paste:
					case FormattedLinkEditorAction.InsertLineBreak:
					case FormattedLinkEditorAction.ToggleBold:
					case FormattedLinkEditorAction.ToggleItalics:
					case FormattedLinkEditorAction.ToggleUnderline:
					case FormattedLinkEditorAction.ToggleStrikeout:
					case FormattedLinkEditorAction.ToggleSubscript:
					case FormattedLinkEditorAction.ToggleSuperscript:
					case FormattedLinkEditorAction.SetBoldTrue:
					case FormattedLinkEditorAction.SetBoldFalse:
					case FormattedLinkEditorAction.SetItalicsTrue:
					case FormattedLinkEditorAction.SetItalicsFalse:
					case FormattedLinkEditorAction.SetUnderlineTrue:
					case FormattedLinkEditorAction.SetUnderlineFalse:
					case FormattedLinkEditorAction.SetStrikeoutTrue:
					case FormattedLinkEditorAction.SetStrikeoutFalse:
						// Snapshot always on each operation
						return TakeSnapshotHelper(actionCode.ToString());
				}

				// Any other action ends the current run, so the next typing or delete takes a
				// fresh snapshot.
				this.lastSnapshotActionCode = null;
			}

			return null; // No need for new snapshot
		}

		#endregion // TakeSnapshot Members

		#region SaveSnapshot Members
		/// <summary>
		/// Adds the snapshot action to the undo history.
		/// </summary>
		/// <param name="action">The caret action to save.</param>
		private void SaveSnapshot(ActionHistory.ActionBase action)
		{
			this.ActionHistory.AddUndoAction(action);
		}
		#endregion // SaveSnapshot

		#region DoesActionMofiyContents

		/// <summary>
		/// Indicates whether the action modifies contents or just the state.
		/// </summary>
		/// <param name="actionCode">Code of the action</param>
		/// <returns>True if the action modifies contents, false otherwise.</returns>
		private static bool DoesActionModifyContents(FormattedLinkEditorAction actionCode)
		{
			switch (actionCode)
			{
				case FormattedLinkEditorAction.Delete:
				case FormattedLinkEditorAction.Backspace:
				case FormattedLinkEditorAction.Cut:
				case FormattedLinkEditorAction.Paste:
				case FormattedLinkEditorAction.Undo:
				case FormattedLinkEditorAction.Redo:
				case FormattedLinkEditorAction.InsertLineBreak:
				case FormattedLinkEditorAction.ToggleBold:
				case FormattedLinkEditorAction.ToggleItalics:
				case FormattedLinkEditorAction.ToggleUnderline:
				case FormattedLinkEditorAction.CancelIMEComposition:
				case FormattedLinkEditorAction.CompleteIMEComposition:
				case FormattedLinkEditorAction.ToggleStrikeout:
				case FormattedLinkEditorAction.ToggleSubscript:
				case FormattedLinkEditorAction.ToggleSuperscript:
				case FormattedLinkEditorAction.SetBoldTrue:
				case FormattedLinkEditorAction.SetBoldFalse:
				case FormattedLinkEditorAction.SetItalicsTrue:
				case FormattedLinkEditorAction.SetItalicsFalse:
				case FormattedLinkEditorAction.SetUnderlineTrue:
				case FormattedLinkEditorAction.SetUnderlineFalse:
				case FormattedLinkEditorAction.SetStrikeoutTrue:
				case FormattedLinkEditorAction.SetStrikeoutFalse:
				case FormattedLinkEditorAction.SetUnderlineStyleDouble:
				case FormattedLinkEditorAction.SetUnderlineStyleSingleAccounting:
				case FormattedLinkEditorAction.SetUnderlineStyleDoubleAccounting:
					return true;
			}

			return false;
		}

		#endregion // DoesActionMofiyContents

		#region CanPerformAction
			/// <summary>
        /// Checks to see if a action can be performed or not.
        /// </summary>
        /// <param name="actionCode"></param>
        /// <param name="shift"></param>
        /// <param name="control"></param>
        /// <param name="forContextMenu"></param>
        /// <returns></returns>
        internal bool CanPerformAction(FormattedLinkEditorAction actionCode, bool shift, bool control, bool forContextMenu)
        {
            #region Can not perform when link is read only

			if (DoesActionModifyContents(actionCode) && this.ReadOnly)
				return false;

			#endregion // Can not perform when link is read only

            switch(actionCode)
            {
					case FormattedLinkEditorAction.Backspace:
					case FormattedLinkEditorAction.DocumentBegin:
					case FormattedLinkEditorAction.DocumentEnd:
					case FormattedLinkEditorAction.Down:
					case FormattedLinkEditorAction.InsertLineBreak:
					case FormattedLinkEditorAction.LineBegin:
					case FormattedLinkEditorAction.LineEnd:
					case FormattedLinkEditorAction.Left:
					case FormattedLinkEditorAction.PageDown:
					case FormattedLinkEditorAction.PageUp:
					case FormattedLinkEditorAction.Right:
					case FormattedLinkEditorAction.Up:
					case FormattedLinkEditorAction.WordLeft:
					case FormattedLinkEditorAction.WordRight:
						break;

					case FormattedLinkEditorAction.CancelIMEComposition:
						break;

					case FormattedLinkEditorAction.CompleteIMEComposition:
						break;

					case FormattedLinkEditorAction.Copy:
						{
							if (false == this.HasSelection)
								return false;

							break;
						}

					case FormattedLinkEditorAction.Cut:
						{
							if (false == this.HasSelection)
								return false;

							break;
						}

					case FormattedLinkEditorAction.Delete:
						{
							if (forContextMenu && !HasSelection)
								return false;

						}
						break;

					case FormattedLinkEditorAction.Paste:
						{
							NodeBase subtree = FormattedTextEditInfo.GetClipboardData();

							if (subtree == null)
								return false;
							break;
						}

					case FormattedLinkEditorAction.Undo:
						{
							if ((null == this.actionHistory) || (false == this.actionHistory.CanUndo()))
								return false;

							break;
						}

					case FormattedLinkEditorAction.Redo:
						{
							if ((null == this.actionHistory) || (false == this.actionHistory.CanRedo()))
								return false;

							break;
						}

					case FormattedLinkEditorAction.SetBoldFalse:
					case FormattedLinkEditorAction.SetBoldTrue:
					case FormattedLinkEditorAction.SetItalicsFalse:
					case FormattedLinkEditorAction.SetItalicsTrue:
					case FormattedLinkEditorAction.SetStrikeoutFalse:
					case FormattedLinkEditorAction.SetStrikeoutTrue:
					case FormattedLinkEditorAction.SetUnderlineFalse:
					case FormattedLinkEditorAction.SetUnderlineTrue:
					case FormattedLinkEditorAction.ToggleBold:
					case FormattedLinkEditorAction.ToggleItalics:
					case FormattedLinkEditorAction.ToggleStrikeout:
					case FormattedLinkEditorAction.ToggleSubscript:
					case FormattedLinkEditorAction.ToggleSuperscript:
					case FormattedLinkEditorAction.ToggleUnderline:
						{
							if(forContextMenu && false == this.DoesSelectionHaveContentOfType(ContentType.Text))
								return false;
						}
						break;

					case FormattedLinkEditorAction.SelectAll:
						{
							if (forContextMenu)
							{
								if (this.IsEmpty || this.AreEntireContentsSelected)
									return false;
							}
						}
						break;
            }

            return true;
        }
        #endregion CanPerformAction

		#region ProcessBackspace

		/// <summary>
		/// Processes backspace key.
		/// </summary>
		/// <returns></returns>
		private bool ProcessBackspace()
		{
			#region Sanity check

			if (ReadOnly)
				return false;

			#endregion // Sanity check

			bool modifiedContents = false;

			this.BeginAtomicOperation();

			try
			{
				if (this.HasSelection)
				{
					modifiedContents = this.Delete();
				}
				else
				{
					// The style before the deleted character is kept so typing right after
					// backspace keeps it.
					StyleInfo prevStyle = ResolveCurrStyleInfo(false, false);

					// Backspace is a left move followed by a delete of the character after the
					// caret; at position 0 nothing is deleted.
					if (this.NavigateLeft(false))
					{
						modifiedContents = this.Delete(false);

						if (modifiedContents)
						{
							StyleInfo newStyle = ResolveCurrStyleInfo(false, false);

							if (false == prevStyle.Equals(newStyle))
							{
								this.SetStateStyleInfoHelper(prevStyle, true);
							}
						}
					}
				}
			}
			finally
			{
				this.EndAtomicOperation();
			}

			return modifiedContents;
		}

		#endregion // ProcessBackspace

		#region ProcessEnterKey
		/// <summary>
		/// Processes the enter key.
		/// </summary>
		/// <returns></returns>
		private bool ProcessEnterKey()
		{
			#region Sanity check

			if (ReadOnly)
				return false;

			#endregion // Sanity check

			this.BeginAtomicOperation();

			try
			{
				NodeBreakLine breakLineNode = new NodeBreakLine();
				bool modifiedContents;

				if (this.CurrStyleInfo != null)
				{
					NodeSpan spanNode = new NodeSpan(this.CurrStyleInfo.Clone());
					spanNode.AddChildNode(breakLineNode);
					modifiedContents = this.InsertValue(spanNode, true);
				}
				else
				{
					modifiedContents = this.InsertValue(breakLineNode, true);
				}

				if (modifiedContents)
				{
					int relPos = this.CaretInfoCache.GetCaretPosition(breakLineNode);

					if (relPos >= 0)
					{
						NodeBase prevNode = this.CaretInfoCache.GetNodeWithCaretPositionNoRefParam(relPos - 1);
						NodeBase nextNode = this.CaretInfoCache.GetNodeWithCaretPositionNoRefParam(relPos + 1);

						if (false == prevNode is NodeBreakLine && false == nextNode is NodeBreakLine)
						{
							// A single break at the end of a block adds no visible line, so a
							// second break is inserted.
							var block = breakLineNode.BlockNode;

							if (block != null && breakLineNode == block.GetMaximum())
							{
								breakLineNode = new NodeBreakLine();

								if (this.CurrStyleInfo != null)
								{
									NodeSpan spanNode = new NodeSpan(this.CurrStyleInfo.Clone());
									spanNode.AddChildNode(breakLineNode);
									this.InsertValue(spanNode, true);
								}
								else
								{
									this.InsertValue(breakLineNode, true);
								}
							}
						}
					}
				}

				#region Ensure that caret is not in disallowed position

				this.AdjustToNearestVisiblePosition(false, true);

				#endregion // Ensure that caret is not in disallowed position

				return modifiedContents;
			}
			finally
			{
				this.EndAtomicOperation();
			}
		}

		#endregion // ProcessEnterKey

		#region PerformAction
		/// <summary>
		/// Checks if the state style info needs to be preserved for a given action.
		/// </summary>
		/// <param name="action">Action code.</param>
		/// <returns>True if state style info does not needs to be preserved, false otherwise.</returns>
		private static bool ShouldClearStateStyleInfo(FormattedLinkEditorAction action)
		{
			switch (action)
			{
				case FormattedLinkEditorAction.InsertLineBreak:
				case FormattedLinkEditorAction.ToggleBold:
				case FormattedLinkEditorAction.ToggleItalics:
				case FormattedLinkEditorAction.ToggleUnderline:
				case FormattedLinkEditorAction.ToggleStrikeout:
				case FormattedLinkEditorAction.ToggleSubscript:
				case FormattedLinkEditorAction.ToggleSuperscript:
				case FormattedLinkEditorAction.SetBoldTrue:
				case FormattedLinkEditorAction.SetBoldFalse:
				case FormattedLinkEditorAction.SetItalicsTrue:
				case FormattedLinkEditorAction.SetItalicsFalse:
				case FormattedLinkEditorAction.SetUnderlineTrue:
				case FormattedLinkEditorAction.SetUnderlineFalse:
				case FormattedLinkEditorAction.SetStrikeoutTrue:
				case FormattedLinkEditorAction.SetStrikeoutFalse:
					return false;
			}

			return true;
		}

		/// <summary>
		/// Executes a particular action. Your code should call this method to execute an action.
		/// </summary>
		internal bool PerformAction(FormattedLinkEditorAction actionCode, bool shift, bool control)
		{
			#region Sanity cehck for non-edit actions

			if (DoesActionModifyContents(actionCode) && this.ReadOnly)
				return false;

			#endregion // Sanity check for non-edit actions

			bool extendSelection = shift;
			bool disposeCache;
			PositionElementsCache cache = this.CreatePositionElementsCache(out disposeCache);
			bool recording = false;

			// Grouping the action defers events and caret verification until it finishes.
			this.BeginAtomicOperation(); //so that invalidates dont happen till this operation is complete
			ActionHistory.ActionBase snapshot;

			try
			{
				snapshot = TakeSnapshot(actionCode);

				// Formatting actions keep the pending style; every other action clears it first.
				if (ShouldClearStateStyleInfo(actionCode))
					this.SetStateStyleInfoHelper(null, true);

				switch (actionCode)
				{
					#region Navigation Actions

					case FormattedLinkEditorAction.Left:
						#region Left

						recording = this.NavigateLeft(!extendSelection);

						break;
					#endregion // Left

					case FormattedLinkEditorAction.Right:
						#region Right

						recording = this.NavigateRight(!extendSelection);

						break;
					#endregion // Right

					case FormattedLinkEditorAction.WordLeft:
						#region WordLeft

						recording = this.NavigateWordLeft(!extendSelection, cache);

						break;
					#endregion // WordLeft

					case FormattedLinkEditorAction.WordRight:
						#region WordRight

						recording = this.NavigateWordRight(!extendSelection, cache);

						break;
					#endregion // WordRight

					case FormattedLinkEditorAction.Up:
						#region Up

						recording = this.NavigateUp(!extendSelection, cache);

						break;
					#endregion // Up

					case FormattedLinkEditorAction.Down:
						#region Down

						recording = this.NavigateDown(!extendSelection, cache);

						break;
					#endregion // Down

					case FormattedLinkEditorAction.LineBegin:
						#region LineBegin
						recording = this.NavigateLineBegin(!extendSelection, cache);
						break;
					#endregion // LineBegin

					case FormattedLinkEditorAction.LineEnd:
						#region LineEnd
						recording = this.NavigateLineEnd(!extendSelection, cache);
						break;
					#endregion // LineEnd

					case FormattedLinkEditorAction.DocumentBegin:
						#region DocumentBegin

						recording = this.SetCaretPosHelper(0, !extendSelection);

						break;
					#endregion // DocumentBegin

					case FormattedLinkEditorAction.DocumentEnd:
						#region DocumentEnd

						recording = this.SetCaretPosHelper(this.MaxCaretPosition, !extendSelection);

						break;
					#endregion // DocumentEnd
					#endregion // Navigation Actions

					#region Edit Actions

					case FormattedLinkEditorAction.Delete:
						#region Delete

						recording = this.Delete();

						break;
					#endregion // Delete

					case FormattedLinkEditorAction.Backspace:
						#region Backspace

						recording = this.ProcessBackspace();

						break;
					#endregion // Backspace

					case FormattedLinkEditorAction.Copy:
						#region Copy

						recording = this.Copy();

						break;
					#endregion // Copy

					case FormattedLinkEditorAction.Cut:
						#region Cut

						recording = this.Cut();
						break;
					#endregion // Cut

					case FormattedLinkEditorAction.Paste:
						#region Paste

						recording = this.Paste();
						break;
					#endregion // Paste
					#endregion // Edit Actions

					#region History Actions

					case FormattedLinkEditorAction.Undo:
						{
							recording = this.ActionHistory.Undo();
						}
						break;

					case FormattedLinkEditorAction.Redo:
						{
							recording = this.ActionHistory.Redo();
						}

						break;
					#endregion // History Actions

					#region Text/Style Formatting Actions

					#region Formatting Actions

					case FormattedLinkEditorAction.InsertLineBreak:
						#region InsertLineBreak

						recording = this.ProcessEnterKey();

						break;
					#endregion // InsertLineBreak

					case FormattedLinkEditorAction.ToggleBold:
					case FormattedLinkEditorAction.ToggleItalics:
					case FormattedLinkEditorAction.ToggleUnderline:
					case FormattedLinkEditorAction.ToggleStrikeout:
					case FormattedLinkEditorAction.ToggleSubscript:
					case FormattedLinkEditorAction.ToggleSuperscript:
					case FormattedLinkEditorAction.SetBoldTrue:
					case FormattedLinkEditorAction.SetBoldFalse:
					case FormattedLinkEditorAction.SetItalicsTrue:
					case FormattedLinkEditorAction.SetItalicsFalse:
					case FormattedLinkEditorAction.SetUnderlineTrue:
					case FormattedLinkEditorAction.SetUnderlineFalse:
					case FormattedLinkEditorAction.SetStrikeoutTrue:
					case FormattedLinkEditorAction.SetStrikeoutFalse:
					case FormattedLinkEditorAction.SetUnderlineStyleDouble:
					case FormattedLinkEditorAction.SetUnderlineStyleSingleAccounting:
					case FormattedLinkEditorAction.SetUnderlineStyleDoubleAccounting:
						{
							StyleInfo styleInfo = this.ResolveCurrStyleInfo();
							StyleInfo newStyle = this.CurrStyleInfo == null ? new StyleInfo() : this.CurrStyleInfo.Clone();

							if (FormattedLinkEditorAction.ToggleBold == actionCode)
							{
								// A toggle follows the resolved style: anything not True becomes
								// True, and True becomes False.
								newStyle.Appearance.FontData.Bold = DefaultableBoolean.True != styleInfo.Appearance.FontData.Bold ? DefaultableBoolean.True : DefaultableBoolean.False;
							}
							else if (FormattedLinkEditorAction.ToggleItalics == actionCode)
							{
								newStyle.Appearance.FontData.Italic = DefaultableBoolean.True != styleInfo.Appearance.FontData.Italic ? DefaultableBoolean.True : DefaultableBoolean.False;
							}
							else if (FormattedLinkEditorAction.ToggleUnderline == actionCode)
							{
								newStyle.Appearance.FontData.Underline = DefaultableBoolean.True != styleInfo.Appearance.FontData.Underline ? DefaultableBoolean.True : DefaultableBoolean.False;
								// Underline and strikeout are paired so the resolved value of the
								// other is written explicitly.
								newStyle.Appearance.FontData.Strikeout = styleInfo.Appearance.FontData.Strikeout;
							}
							else if (FormattedLinkEditorAction.ToggleStrikeout == actionCode)
							{
								newStyle.Appearance.FontData.Strikeout = DefaultableBoolean.True != styleInfo.Appearance.FontData.Strikeout ? DefaultableBoolean.True : DefaultableBoolean.False;
								newStyle.Appearance.FontData.Underline = styleInfo.Appearance.FontData.Underline;
							}
							else if (FormattedLinkEditorAction.ToggleSubscript == actionCode)
							{
								newStyle.VerticalAlignment = VerticalAlignment.Sub != styleInfo.VerticalAlignment ? VerticalAlignment.Sub : VerticalAlignment.BaseLine;
							}
							else if (FormattedLinkEditorAction.ToggleSuperscript == actionCode)
							{
								newStyle.VerticalAlignment = VerticalAlignment.Super != styleInfo.VerticalAlignment ? VerticalAlignment.Super : VerticalAlignment.BaseLine;
							}

							#region Specific formatting actions

							else if (FormattedLinkEditorAction.SetBoldFalse == actionCode)
							{
								newStyle.Appearance.FontData.Bold = DefaultableBoolean.False;
							}
							else if (FormattedLinkEditorAction.SetBoldTrue == actionCode)
							{
								newStyle.Appearance.FontData.Bold = DefaultableBoolean.True;
							}
							else if (FormattedLinkEditorAction.SetItalicsFalse == actionCode)
							{
								newStyle.Appearance.FontData.Italic = DefaultableBoolean.False;
							}
							else if (FormattedLinkEditorAction.SetItalicsTrue == actionCode)
							{
								newStyle.Appearance.FontData.Italic = DefaultableBoolean.True;
							}
							else if (FormattedLinkEditorAction.SetStrikeoutFalse == actionCode)
							{
								newStyle.Appearance.FontData.Strikeout = DefaultableBoolean.False;
							}
							else if (FormattedLinkEditorAction.SetStrikeoutTrue == actionCode)
							{
								newStyle.Appearance.FontData.Strikeout = DefaultableBoolean.True;
							}
							else if (FormattedLinkEditorAction.SetUnderlineFalse == actionCode)
							{
								newStyle.Appearance.FontData.Underline = DefaultableBoolean.False;
								newStyle.UnderlineStyle = UnderlineStyle.None;
							}
							else if (FormattedLinkEditorAction.SetUnderlineTrue == actionCode)
							{
								newStyle.Appearance.FontData.Underline = DefaultableBoolean.True;
								newStyle.UnderlineStyle = UnderlineStyle.Single;
							}
							else if (FormattedLinkEditorAction.SetUnderlineStyleDouble == actionCode || 
								FormattedLinkEditorAction.SetUnderlineStyleSingleAccounting == actionCode ||
								FormattedLinkEditorAction.SetUnderlineStyleDoubleAccounting == actionCode)
							{
								// Special underline styles use UnderlineStyle, so the plain font
								// underline is turned off.
								newStyle.Appearance.FontData.Underline = DefaultableBoolean.False;

								switch (actionCode)
								{
									case FormattedLinkEditorAction.SetUnderlineStyleDouble:
										newStyle.UnderlineStyle = UnderlineStyle.Double;
										break;

									case FormattedLinkEditorAction.SetUnderlineStyleSingleAccounting:
										newStyle.UnderlineStyle = UnderlineStyle.SingleAccounting;
										break;

									case FormattedLinkEditorAction.SetUnderlineStyleDoubleAccounting:
										newStyle.UnderlineStyle = UnderlineStyle.DoubleAccounting;
										break;
								}
							}
							#endregion // Specific formatting actions

							this.SetStateStyleInfoHelper(newStyle, true);

							// Without a selection the style only becomes the pending typing style.
							if (this.HasSelection)
								recording = this.ApplyStyle(this.CurrentSelection, this.CurrStyleInfo, true);
						}
						break;
					#endregion // Formatting Actions
					#endregion // Text/Style Formatting Actions

					#region Misc Actions

					case FormattedLinkEditorAction.PageDown:
						#region PageDown

						recording = this.NavigatePageDown(!extendSelection, cache);

						break;
					#endregion // PageDown

					case FormattedLinkEditorAction.PageUp:
						#region PageUp

						recording = this.NavigatePageUp(!extendSelection, cache);

						break;
					#endregion // PageUp

					case FormattedLinkEditorAction.SelectAll:
						#region SelectAll

						this.SelectAll();

						break;
					#endregion // SelectAll

					case FormattedLinkEditorAction.CancelIMEComposition:
						#region CancelIMEComposition

						if(this.Editor.IMENativeWindow != null)
							recording = this.Editor.IMENativeWindow.CancelComposition();

						break;
					#endregion // CancelIMEComposition

					case FormattedLinkEditorAction.CompleteIMEComposition:
						#region CompleteIMEComposition

						if(this.Editor.IMENativeWindow != null)
							recording = this.Editor.IMENativeWindow.CompleteComposition();

						break;
					#endregion // CompleteIMEComposition
					#endregion // Misc Actions
				} //switch
			}
			finally
			{
				this.EndAtomicOperation();

				if (disposeCache)
					cache.Dispose();
			}

			// Scrolling runs after the operation ends so the caret rect has been recalculated.
			this.ScrollCaretIntoView();

            // A snapshot is saved only when the action actually changed something.
            if ((null != snapshot) && recording)
                this.SaveSnapshot(snapshot);

            return recording;
		}

		#endregion // PerformAction

		#endregion // CaretHistory Actions

		#region VerifyCaretAndSelection
		/// <summary>
		/// Method that verifies the positions of various carets and selection rects.
		/// </summary>
		internal void VerifyCaretAndSelection()
		{
			#region Don't do anything within atomic operations

			if (this.AtomicOperationInProgress)
				return;

			#endregion // Don't do anything within atomic operations

			if (this.needsToRepositionCaret || this.needsToRecalcSelectionRects)
			{
				#region Reposition caret if child elements are not dirty

				// While layout is dirty, positioning waits for OnAfterPositionChildElements.
				if (false == this.EmbeddableElem.ChildElementsDirty)
					this.PositionCaret();

				#endregion // Reposition caret if child elements are not dirty

				this.CaretElement.ReDisplay();
			}
		}
		#endregion // VerifyCaretAndSelection

		#region DirtyElem
		/// <summary>
		/// Method indicating that the UIElements in the embbeddable UIElement is dirty.
		/// </summary>
		internal void DirtyElem()
		{
			this.DirtyElem(false);
		}

		/// <summary>
		/// Method indicating that the UIElements in the embbeddable UIElement is dirty.
		/// </summary>
		/// <param name="nodesChanged">Whether any nodes were changed or element is being dirtied because of gui changes</param>
		internal void DirtyElem(bool nodesChanged)
		{
			this.DirtyElem(nodesChanged, nodesChanged);
		}

		/// <summary>
		/// Method indicating that the UIElements in the embbeddable UIElement is dirty.
		/// </summary>
		/// <param name="nodesChanged">Whether any nodes were changed or element is being dirtied because of gui changes</param>
		/// <param name="valueChanged">Determines if the value was changed or not</param>
		internal void DirtyElem(bool nodesChanged, bool valueChanged)
		{
			if (nodesChanged)
			{
				// Node changes invalidate the caret cache; it is rebuilt on next use.
				this.CaretInfoCache.DirtyCache();
				this.DirtyCaretPosition(true, true, false);
			}

			this.EmbeddableElem.DirtyChildElements();
			this.elementsDirty = true;

			if (valueChanged)
				this.RaiseValueChangedEvent();
		}

		#endregion // DirtyElem

		#region VerifyElems
		/// <summary>
		/// Verifies the child elements of the embeddable UIElement if they are dirty.
		/// </summary>
		private void VerifyElems()
		{
			if (this.elementsDirty && this.embeddableElem != null)
				this.embeddableElem.VerifyChildElements(true);
		}

		#endregion // VerifyElems

		#region ScrollNodeIntoView

		private IEnumerable<UIElement> GetSectionElements(NodeBase node)
		{
			var list = new List<UIElement>();

			foreach (var item in new FormattedTextUtils.CachedElementIterator(node))
			{
				var section = item as SectionUIElement;

				if (section != null)
					list.Add(section);
			}

			return list;
		}

		/// <summary>
		/// Scrolls the node into view.
		/// </summary>
		/// <param name="node">node to be scrolled into view.</param>
		/// <param name="verifyElems">indiactes whether to <see cref="VerifyElems"/> or not.</param>
		internal void ScrollNodeIntoView(NodeBase node, bool verifyElems)
		{
			if (verifyElems)
				this.VerifyElems();

			var elems = this.GetSectionElements(node);
			var union = FormattedTextUtils.UnionElemRects(elems);

			if (union.IsEmpty == false)
				this.ScrollRectIntoView(union);
		}
		#endregion //ScrollNodeIntoView

		#region Invalidate
		/// <summary>
		/// Invalidates formatted text elements.
		/// </summary>
		internal void Invalidate()
		{
			this.EmbeddableElem.Invalidate();
		}
		#endregion // Invalidate

		#region Properties

		#region Owner

		internal EmbeddableEditorOwnerBase Owner
		{
			get { return this.LinkEditorInfo.Owner; }
		}
		#endregion // Owner

		#region OwnerContext

		internal object OwnerContext
		{
			get { return this.LinkEditorInfo.OwnerContext; }
		}
		#endregion // OwnerContext

		#region ReadOnly

		internal bool ReadOnly
		{
			get { return this.Owner.IsReadOnly(this.OwnerContext); }
		}
		#endregion // ReadOnly

		#region CanInsertValues

		/// <summary>
		/// True when values (text, images, links) can be inserted: the editor is not read-only.
		/// </summary>
		internal bool CanInsertValues
		{
			get { return false == this.ReadOnly; }
		}

		#endregion // CanInsertValues

		#region Editor
		/// <summary>
		/// Returns the editor for a particular edit info object.
		/// </summary>
		public FormattedLinkEditor Editor
		{
			get { return this.LinkEditorInfo.Editor; }
		}

		#endregion // Editor

		#region CurrStyleInfo

		internal StyleInfo CurrStyleInfo
		{
			get { return this.m_currStyleInfo; }
		}

		/// <summary>
		/// Sets current style info to the new style info specified.
		/// </summary>
		/// <param name="newState"></param>
		/// <param name="raiseEditStateChanged"></param>
		internal void SetStateStyleInfoHelper(StyleInfo newState, bool raiseEditStateChanged)
		{
			if (object.ReferenceEquals(this.m_currStyleInfo, newState) == false)
			{
				StyleInfo oldState = this.m_currStyleInfo;
				this.m_currStyleInfo = newState;

				if (raiseEditStateChanged && false == StyleInfo.Equals(oldState, newState))
					this.RaiseEditStateChanged();
			}
		}
		#endregion // CurrStyleInfo

		#region ResolveCurrStyleInfo

		internal StyleInfo ResolveCurrStyleInfo()
		{
			return this.ResolveCurrStyleInfo(true, false);
		}
		#endregion // ResolveCurrStyleInfo

		#region GetCommonStyleInfo

		internal StyleInfo GetCommonStyleInfo(FormattedTextEditInfo.Range range)
		{
			IEnumerable<NodeBase> nodes = this.CaretInfoCache.GetIntersectingNodes(range);
			return GetCommonStyleInfo(nodes);
		}

		internal static StyleInfo GetCommonStyleInfo(IEnumerable<NodeBase> nodes)
		{
			StyleInfo mergedStyle = null;
			var excludeProps = new Dictionary<string, object>();

			if (nodes != null)
			{
				foreach (NodeBase n in nodes)
				{
					#region Loop through intersecting nodes, merge and save used props to exclude list

					#region Skip formatting nodes

					// Formatting nodes are skipped; their style reaches other nodes through the
					// ancestor merge.
					if (n.IsFormattingNode)
						continue;

					#endregion // Skip formatting nodes

					#region Determine node's style info by linearly merging all ancestor styles

					if (n is NodeBlock && n.HasChildNodes)
						continue;

					StyleInfo cur = new StyleInfo();
					MergeAncestorStylesHelper(cur, n, null, excludeProps);

					#endregion // Determine node's style info

					#region Merge the styles into mergedStyle and save excludeProps

					if (mergedStyle != null)
					{
						#region Determine which props lead to different values for mergedStyle and cur

						// Attributes whose values differ between nodes are added to the exclusion
						// set, so the result holds only attributes shared by all.
						StyleInfo.GetPropsWithDifferentValues(mergedStyle, cur, excludeProps, true);

						#endregion // Determine which props lead to different values for mergedStyle and cur

						#region Merge cur into mergedStyle using the settings established above

						StyleInfo.MergeStyles(mergedStyle, cur, true, excludeProps);

						#endregion // Merge cur into mergedStyle using the settings established above
					}
					else
						mergedStyle = cur;

					#endregion // Merge the styles into mergedStyle and save excludeProps

					#endregion // Loop through intersecting nodes, merge and save used props to exclude list
				}
			}

			if (mergedStyle != null)
				mergedStyle.RemoveAttributes(excludeProps.Keys);
			else
				mergedStyle = new StyleInfo();

			return mergedStyle;
		}

		#endregion // GetCommonStyleInfo

		#region MergeAncestorStylesHelper

		/// <summary>
		/// Merges all styles starting at n and going upwards till the ceiling, or till the root if ceiling is null.
		/// </summary>
		/// <param name="dest">Dest style info</param>
		/// <param name="n">First node</param>
		/// <param name="ceilingExclusive">The ceiling</param>
		/// <param name="excludeProps">Property indices that should be ignored when merging all the styles.</param>
		private static void MergeAncestorStylesHelper(StyleInfo dest, NodeBase n, NodeBase ceilingExclusive, Dictionary<string, object> excludeProps)
		{
			while (n != null && n != ceilingExclusive)
			{
				StyleInfo nodeStyle = n.StyleIfAllocated;

				if (nodeStyle != null)
					StyleInfo.MergeStyles(dest, nodeStyle, true, excludeProps);

				if (n.IsFormattingNode)
				{
					nodeStyle = n.GetSpanEquivalent();

					if (nodeStyle != null)
						StyleInfo.MergeStyles(dest, nodeStyle, true, excludeProps);
				}

				n = n.Parent;
			}
		}

		/// <summary>
		/// Merges the styles from nnInclusive up to and including ceilingInclusive, keeping only the given attributes.
		/// </summary>
		/// <param name="nnInclusive">First node</param>
		/// <param name="ceilingInclusive">The ceiling node</param>
		/// <param name="attributes">Attributes to be copied</param>
		/// <returns>The merged style</returns>
		private static StyleInfo MergeAncestorStyles(NodeBase nnInclusive, NodeBase ceilingInclusive, string[] attributes)
		{
			StyleInfo mergedStyle = new StyleInfo();
			MergeAncestorStylesHelper(mergedStyle, nnInclusive, ceilingInclusive.Parent, null);

			StyleInfo result = new StyleInfo();
			Dictionary<string, object> noExcludedProps = null;
			StyleInfo.MergeStylesHelper(result, mergedStyle, attributes, true, noExcludedProps);

			return result;
		}

		#endregion // MergeAncestorStylesHelper

		#region ResolveCurrStyleInfo(bool)
		/// <summary>
		/// Resolves currently applicable style info.
		/// </summary>
		/// <param name="considerCurrStyle">Indicates whether to consider the current set style or not.</param>
		/// <param name="useFirstCharacterOnly">Indicates whether only the first selected character should be examined.</param>
		/// <returns>Current style info. A non-null object is always returned.</returns>
		internal StyleInfo ResolveCurrStyleInfo(bool considerCurrStyle, bool useFirstCharacterOnly = false)
		{
			if (useFirstCharacterOnly)
			{
				#region useFirstCharacterOnly

				StyleInfo commonStyle = null;

				if (this.HasSelection)
				{
					FormattedTextEditInfo.Range selectedRange = this.Selection;

					// With a longer selection only its first position is examined.
					if (selectedRange.Length > 1)
					{
						commonStyle = this.GetCommonStyleInfo(new Range(Math.Min(this.Selection.Start, this.Selection.End), 1));
					}
					else
					{
						commonStyle = this.GetCommonStyleInfo(this.Selection);
					}
				}
				
				if (null == commonStyle)
				{
					NodeBase insertNode = this.GetInsertNode(this.CaretPosition);

					if (null != insertNode)
					{
						commonStyle = GetCommonStyleInfo(new NodeBase[] { insertNode });
					}
				}

				if (commonStyle == null)
					commonStyle = new StyleInfo();

				if (considerCurrStyle && this.CurrStyleInfo != null)
					StyleInfo.CopyStyle(commonStyle, this.CurrStyleInfo, true);

				return commonStyle;

				#endregion // useFirstCharacterOnly
			}

			StyleInfo commonSelectionStyle = null;

			// Combine the styles from the entire selection.
			if (this.HasSelection)
				commonSelectionStyle = this.GetCommonStyleInfo(this.CurrentSelection);

			if (commonSelectionStyle == null)
			{
				NodeBase insertNode = GetInsertNode(this.CaretPosition);

				if (insertNode != null)
					commonSelectionStyle = GetCommonStyleInfo(new NodeBase[] { insertNode });
			}

			if (commonSelectionStyle == null)
				commonSelectionStyle = new StyleInfo();

			if (considerCurrStyle && this.CurrStyleInfo != null)
				StyleInfo.CopyStyle(commonSelectionStyle, this.CurrStyleInfo, true);

			return commonSelectionStyle;
		}
		#endregion // ResolveCurrStyleInfo

		#region ApplyStyle

		/// <summary>
		/// Applies style info passed in to the caret range passed in.
		/// </summary>
		/// <param name="range">Caret range</param>
		/// <param name="style">Style info to apply</param>
		/// <param name="clearInherittedAttributesOnDescendants">Indicates whether inherited attributes should be cleared on descendants of the ancestor that contains the contents in the range.</param>
		/// <returns>Bool indicating whether any contents were changed or not.</returns>
		internal bool ApplyStyle(FormattedTextEditInfo.Range range, StyleInfo style, bool clearInherittedAttributesOnDescendants)
		{
			return this.ApplyStyleHelper(range, null, style, clearInherittedAttributesOnDescendants);
		}

		/// <summary>
		/// Applies style info passed in to the caret range passed in.
		/// </summary>
		/// <param name="range">Caret range</param>
		/// <param name="style">Style info to apply</param>
		/// <param name="attributesToClearOnDescendants">Attributes to be cleared on descendants.</param>
		/// <param name="clearInherittedAttributesOnDescendants">Indicates whether inherited attributes should be cleared on descendants of the ancestor that contains the contents in the range.</param>
		/// <returns>Bool indicating whether any contents were changed or not.</returns>
		internal bool ApplyStyleHelper(FormattedTextEditInfo.Range range, string[] attributesToClearOnDescendants, StyleInfo style, bool clearInherittedAttributesOnDescendants)
		{
			#region Sanity check
			// Nothing to do without attributes and style, with an empty range, or when read-only.
			if ((null == attributesToClearOnDescendants || attributesToClearOnDescendants.Length == 0) && null == style || range.IsEmpty || this.ReadOnly)
				return false;
			#endregion // Sanity check

			this.BeginAtomicOperation(true);//so that invalidates dont happen till this operation is completed
			bool nodesChanged;
			IEnumerable<NodeBase> nodes = this.GetNodes(range, true, out nodesChanged);

            if (nodes == null)
            {
                // This early return leaves the snapshot begun above unstored.
                this.EndAtomicOperation();
                return false;
            }

            bool contentsChanged = false;

			try
			{

				#region Save formattable and sibling nodes
				List<NodeBase> formattableAndSiblingsList = null;

				if (null != style && clearInherittedAttributesOnDescendants)
					formattableAndSiblingsList = new List<NodeBase>();

				List<NodeBase> attrAndSiblingsList = null;

				if (null != attributesToClearOnDescendants)
					attrAndSiblingsList = new List<NodeBase>();

				foreach (NodeBase node in nodes)
				{
					#region Apply style to a parent

					if (null != style)
					{
						StyleInfo clonedStyle = style.Clone();

						UnderlineStyle newUnderlineStyle = clonedStyle.UnderlineStyle;
						DefaultableBoolean newStrikeoutStateInStyle = !clonedStyle.HasAppearance || !clonedStyle.Appearance.HasFontData ? DefaultableBoolean.Default : clonedStyle.Appearance.FontData.Strikeout;

						// If only one of the two text decorations is set in the new style, fill the unset one from the node's current decoration.
						if ((newUnderlineStyle != UnderlineStyle.Default) != (DefaultableBoolean.Default != newStrikeoutStateInStyle))
						{
							UnderlineStyle orgUnderlineStyle;
							DefaultableBoolean orgStrikeoutState;
							node.ResolveTextDecoration(out orgUnderlineStyle, out orgStrikeoutState);

							// Map unresolved values to their "off" equivalents.
							if (orgUnderlineStyle == UnderlineStyle.Default)
								orgUnderlineStyle = UnderlineStyle.None;

							if (orgStrikeoutState == DefaultableBoolean.Default)
								orgStrikeoutState = DefaultableBoolean.False;

							if (newUnderlineStyle == UnderlineStyle.Default)
								clonedStyle.UnderlineStyle = orgUnderlineStyle;
							else if (newStrikeoutStateInStyle == DefaultableBoolean.Default)
								clonedStyle.Appearance.FontData.Strikeout = orgStrikeoutState;
						}

						NodeSpan span = new NodeSpan(clonedStyle);
						// Each node gets its own span holding the style.
						node.InsertParentLevelNode(span);

						if (null != formattableAndSiblingsList)
							formattableAndSiblingsList.Add(span);
					}

					#endregion // Apply style to a parent

					if (null != attrAndSiblingsList)
						attrAndSiblingsList.Add(node);
				}

				#endregion // Save formattable and sibling nodes

				#region Remove inherited attributes from all descendants

				if (null != formattableAndSiblingsList && formattableAndSiblingsList.Count > 0 && null != style)
				{
					// Descendants drop attributes the new span now sets, so the span's values are
					// what show.
					FormattedTextEditInfo.ClearAttributesOnDescendants(formattableAndSiblingsList, style.GetSetAttributes(true), false);
					contentsChanged = true;
				}

				if (null != attrAndSiblingsList && attrAndSiblingsList.Count > 0 && null != attributesToClearOnDescendants && attributesToClearOnDescendants.Length != 0)
				{
					FormattedTextEditInfo.ClearAttributesOnDescendants(attrAndSiblingsList, attributesToClearOnDescendants, true);
					contentsChanged = true;
				}

				#endregion // Remove inherited attributes from all descendants

				#region Dirty the br element

				if (contentsChanged)
					this.DirtyElem(true);

				#endregion // Dirty the br element
			}
			finally
			{
				EndAtomicOperation(contentsChanged);
			}

			return contentsChanged;
		}

		/// <summary>
		/// Clears attributes on descendants
		/// </summary>
		/// <param name="ancestors">Iterable list of ancestor nodes whose descendants should be cleared.</param>
		/// <param name="attributesToClear">Attributes to clear on descendants</param>
		/// <param name="includeAncestors">Indicates whether ancestors should be included or not.</param>
		/// <returns>bool indicating whether anything was done or not</returns>
		private static bool ClearAttributesOnDescendants(IEnumerable<NodeBase> ancestors, string[] attributesToClear, bool includeAncestors)
		{
			var modified = false;
			//dont modify existing references uptil the end

			Dictionary<NodeBase, NodeBase> nodeReplacementTable = new Dictionary<NodeBase, NodeBase>();

			foreach (NodeBase n in ancestors)
			{
				modified = ClearAttributesOnDescendantsHelper(n, attributesToClear, includeAncestors, nodeReplacementTable) || modified;
			}

			ReplaceNodesHelper(nodeReplacementTable);
			return modified;
		}

		/// <summary>
		/// Clears attributes on descendants.
		/// </summary>
		/// <param name="ancestor">Ancestor node whose descendants should be cleared.</param>
		/// <param name="attributesToClear">Attributes to clear on descendants</param>
		/// <param name="includeAncestor">Indicates whether ancestors should be included or not.</param>
		/// <returns>bool indicating whether anything was done or not</returns>
		private static bool ClearAttributesOnDescendants(NodeBase ancestor, string[] attributesToClear, bool includeAncestor)
		{
			return ClearAttributesOnDescendantsHelper(ancestor, attributesToClear, includeAncestor, null);
		}

		/// <summary>
		/// Clears attributes on descendants. When a replacement table is passed in, the replacements are only recorded in it.
		/// </summary>
		/// <param name="ancestor">Ancestor node whose descendants should be cleared.</param>
		/// <param name="attributesToClear">Attributes to clear on descendants</param>
		/// <param name="includeAncestor">Indicates whether ancestors should be included or not.</param>
		/// <param name="nodeReplacementTable">If current job is broken into sub jobs, then this list must contain the result from the previous jobs and will get modified to contain result of this current job.</param>
		/// <returns>bool indicating whether anything was done or not</returns>
		private static bool ClearAttributesOnDescendantsHelper(NodeBase ancestor, string[] attributesToClear, bool includeAncestor, Dictionary<NodeBase, NodeBase> nodeReplacementTable)
		{
			var modified = false;

			//dont modify existing references uptil the end
			var _nodeReplacementTable = nodeReplacementTable ?? new Dictionary<NodeBase, NodeBase>();

			if (null != attributesToClear && attributesToClear.Length > 0)
			{
				foreach (NodeBase n in ancestor.TrivialDescendantNodes)
				{
					// The non-short-circuit | is used; the ancestor itself is processed only when
					// includeAncestor is set.
					if (!(n == ancestor) | includeAncestor)
					{
						var equivNode = n.GetEquivalentNodeAfterClearingAttributes(attributesToClear);

						if (equivNode != n)
							_nodeReplacementTable[n] = equivNode;

						modified = true;
					}
				}
			}

			// A table made here is applied at once; a table passed in is left for the caller to
			// apply.
			if (_nodeReplacementTable != nodeReplacementTable)
				FormattedTextEditInfo.ReplaceNodesHelper(_nodeReplacementTable);

			return modified;
		}

		/// <summary>
		/// Gets node for range passed in. The first and last node are guaranteed to have the caret ranges splitted at range if a split is possible.
		/// <para></para>
		/// The caret ranges for these first and last nodes will all be re-measured if the split happened.
		/// </summary>
		/// <param name="range"></param>
		/// <param name="breakUpNodesToRangeBoundary"></param>
		/// <param name="nodesChanged">True if the any of the first and last node contents changed (only changes due to split)</param>
		/// <returns></returns>
		private IEnumerable<NodeBase> GetNodes(FormattedTextEditInfo.Range range, bool breakUpNodesToRangeBoundary, out bool nodesChanged)
		{
			nodesChanged = false;

			Dictionary<NodeBase, FormattedTextEditInfo.Range> table = this.CaretInfoCache.GetNodes(range, true);

			if (table == null)
				return null;

			var nodes = new List<NodeBase>();

			foreach (KeyValuePair<NodeBase, FormattedTextEditInfo.Range> kvp in table)
			{
				NodeBase node = kvp.Key;
				FormattedTextEditInfo.Range nodeRange = kvp.Value;
				FormattedTextEditInfo.NodeCaretInfo caretInfo = this.CaretInfoCache.GetNodeCaretInfo(node);

				// Fully covered nodes are used whole; a partly covered text node is split so its
				// covered part becomes its own node.
				if (nodeRange.Contains(caretInfo.TotalRangeRelative))
					nodes.Add(node);
				else
				{
					NodeText rt = node as NodeText;

					if (rt != null)
					{
						rt.Split(nodeRange.Start, nodeRange.Length);
						nodesChanged = true;

						// After the split the covered part is the node itself at start 0,
						// otherwise the next sibling.
						if (nodeRange.Start == 0)
							nodes.Add(rt);
						else if (rt.NextSiblingNode != null)
							nodes.Add(rt.NextSiblingNode);
					}
				}
			}

			if (nodes.Count > 0)
				return nodes;

			return null;
		}

		/// <summary>
		/// Removes a particular attribute from style info of all nodes that intersect the caret range specified.
		/// </summary>
		/// <param name="range">caret range</param>
		/// <param name="attributesLowered">attributes to remove</param>
		/// <returns>A bool indicating whether anything could be removed or not</returns>
		private bool ClearAttributes(FormattedTextEditInfo.Range range, string[] attributesLowered)
		{
			#region Sanity check
			if (this.ReadOnly || range.IsEmpty || null == attributesLowered || attributesLowered.Length == 0)
				return false;
			#endregion // Sanity check

			//atomic operation is needed because when we are removing nodes the intial nodes need 
			//to stayaround while we keep on cloning their parents
			this.BeginAtomicOperation(true);
			bool removed = false;

			try
			{
				#region Split nodes at caret range
				bool nodesChanged;
				IEnumerable<NodeBase> nodes = this.GetNodes(range, true, out nodesChanged);
				NodeBase crucialAncestor = null == nodes ? null : NodeBase.GetCommonAncestor(nodes);

				if (crucialAncestor == null)
					return removed;
				#endregion // Split nodes at caret range

				#region Maximize crucial ancesotor if all nodes contain style
				NodeBase ancestor = crucialAncestor;

				foreach (string attributeLowered in attributesLowered)
				{
					// The scope is widened to the highest ancestor setting each attribute, so
					// inherited values are removed at their source.
					NodeBase tmpNode = FormattedTextEditInfo.GetTopMostAncestorWithStyleAttribute(ancestor, attributeLowered);

					if (tmpNode != null)
						ancestor = NodeBase.GetCommonAncestor(ancestor, tmpNode);
				}

				if (ancestor == null)
					return removed;

				crucialAncestor = ancestor;

				#endregion //Maximize crucial ancesotor if all nodes contain style

				#region Get equivalent nodes for ancestor exclusive of block nodes
				Dictionary<NodeBase, StyleInfo> trivialDescendantToStyleTable = new Dictionary<NodeBase, StyleInfo>();

				//at this point section nodes that need to change should include all ascendants of crucial ancestor has style
				Dictionary<NodeBase, object> removed_nodes = new Dictionary<NodeBase, object>();

				foreach (NodeBase n in crucialAncestor.TrivialDescendantNodes)
				{
					if (!IsTrivialDescendant(n, trivialDescendantToStyleTable.Keys))
					{
						if (IsTrivialDescendant(n, nodes))
							removed_nodes.Add(n, null);
						else if (IsTrivialAncestor(n, nodes))
							removed_nodes.Add(n, null);
						else
						{
							// Nodes outside the range get the attributes back in a span built from
							// their old inherited values, so their look does not change.
							StyleInfo style = MergeAncestorStyles(n, crucialAncestor, attributesLowered);
							trivialDescendantToStyleTable.Add(n, style);
						}
					}
				}

				#endregion // Get equivalent nodes for ancestor exclusive of block nodes

				foreach (KeyValuePair<NodeBase, StyleInfo> kvp in trivialDescendantToStyleTable)
				{
					var tn = kvp.Key;
					StyleInfo orgStylewithoutAttr = kvp.Value;

					if (tn.IsFormattingNode || tn is NodeBlock)
					{
						StyleInfo.MergeStyles(tn.Style, orgStylewithoutAttr);
					}
					else
					{
						NodeSpan nl = new NodeSpan(orgStylewithoutAttr.Clone());
						tn.InsertParentLevelNode(nl);
					}

					removed = true;
				}

				Dictionary<NodeBase, NodeBase> nodeReplacementTable = new Dictionary<NodeBase, NodeBase>();

				foreach (NodeBase n in removed_nodes.Keys)
				{
					if (n.HasStyle)
					{
						n.Style.RemoveAttributes(attributesLowered);
					}

					NodeBase naTmp = n.GetEquivalentNodeAfterClearingAttributes(attributesLowered);

					if (naTmp != n)
						nodeReplacementTable[n] = naTmp;

					removed = true;
				}

				ReplaceNodesHelper(nodeReplacementTable);

				if (removed)
				{
					DirtyElem(true);
				}
			}
			finally
			{
				EndAtomicOperation(removed);
			}

			return removed;
		}

		/// <summary>
		/// Tells whether given node is a descendant of a node in the ancestors collection.
		/// </summary>
		/// <param name="n">The node</param>
		/// <param name="ancestors">Collection of ancestor nodes</param>
		/// <returns>tru if given node is a descendant of a node in the ancestors collection.</returns>
		private static bool IsTrivialDescendant(NodeBase n, IEnumerable<NodeBase> ancestors)
		{
			foreach (NodeBase ancestor in ancestors)
			{
				if (n.IsDescendantOf(ancestor))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Tells whether given node is anancestor of a node in the descendants collection.
		/// </summary>
		/// <param name="n">The node</param>
		/// <param name="descendants">Collection of descendant nodes</param>
		/// <returns>true if the given node is an ancestor of a node in the descendants collection, False otherwise.</returns>
		private static bool IsTrivialAncestor(NodeBase n, IEnumerable<NodeBase> descendants)
		{
			foreach (NodeBase descendant in descendants)
			{
				if (n.IsAncestorOf(descendant))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Gets topmost ancestor that has a style applied to it containing the corresponding attribute.
		/// </summary>
		/// <param name="n">The node</param>
		/// <param name="attributeLowered">The attribute</param>
		/// <returns>The topmost ancestor that has a style applied to it containing the corresponding attribute.</returns>
		private static NodeBase GetTopMostAncestorWithStyleAttribute(NodeBase n, string attributeLowered)
		{
			NodeBase crucialAncestor = n;
			NodeBase lastAncestorWithStyle = null;

			while (crucialAncestor != null)
			{
				StyleInfo crucialAncestorStyle = crucialAncestor.StyleIfAllocated;

				if (crucialAncestorStyle != null && crucialAncestorStyle.IsAttributeSet(attributeLowered))
					lastAncestorWithStyle = crucialAncestor;

				crucialAncestor = crucialAncestor.Parent;
			}

			return lastAncestorWithStyle;
		}

		/// <summary>
		/// Returns selected blocks or current block node.
		/// </summary>
		/// <returns></returns>
		private IEnumerable<NodeBase> GetSelectedOrCurrentBlocksHelper()
		{
			IEnumerable<NodeBase> blocks = null;

			if (this.HasSelection)
				blocks = this.CaretInfoCache.GetBlockNodes(this.Selection, false);

			if(null == blocks)
			{
				NodeBlock b = GetCurrentBlockNode(this.CaretPosition);

				if(b != null)
					blocks = new NodeBase[]{b};
			}

			return blocks;
		}

		/// <summary>
		/// Replaces original node reference with the added node reference without changing internal states.
		/// </summary>
		/// <param name="nodeReplacementTable">Contains original reference → node replacement mapping.</param>
		private static void ReplaceNodesHelper(Dictionary<NodeBase, NodeBase> nodeReplacementTable)
		{
			foreach (KeyValuePair<NodeBase, NodeBase> kvp in nodeReplacementTable)
			{
				NodeBase original = kvp.Key;
				NodeBase replacement = kvp.Value;

				// A null replacement means the node is removed.
				if (replacement != null)
					original.ReplaceSelfWith(replacement);
				else
					original.RemoveSelf();
			}
		}
		#endregion // ApplyStyle

		#region ProcessKeyPress Members

		/// <summary>
		/// Processes a char. This is used to implement the keypress.
		/// </summary>
		/// <param name="c">Character to process</param>
		/// <returns>true if the character could be processed, false otherwise</returns>
		internal bool InternalProcessChar(char c)
		{
			#region Sanity check

			if (ReadOnly)
				return false;

			#endregion // Sanity check

			#region Take snapshot

			// Snapshot is saved before typing, so undo restores the state before the run.
			ActionHistory.ActionBase snapshot = this.TakeSnapshot_InsertingText();

			if (snapshot != null)
				this.SaveSnapshot(snapshot);

			#endregion // Take snapshot

			this.BeginAtomicOperation();

            try
			{

                #region Delete selected contents

                if (this.HasSelection)
                    this.Delete();

                #endregion // Delete selected contents

				#region Insert htmlDecode(nbsp) if c is \xA0

				// A typed non-breaking space is inserted as the nbsp entity so it survives as
				// formatted text.
				if(c == '\xA0')
					this.InsertValue(string.Format("&{0};", "nbsp"));
				else
					this.InsertText(c.ToString(), this.CurrStyleInfo, true);

				#endregion // Insert htmlDecode(nbsp) if c is \xA0

                // The pending style is dropped after one character; later characters inherit their
                // style from the preceding text.
                this.SetStateStyleInfoHelper(null, true);
                this.ScrollCaretIntoView();
			}
			finally
			{
				this.EndAtomicOperation();
			}

			return true;
		
		}

		/// <summary>
		/// Processes a key press.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		internal bool ProcessKeyPress(KeyPressEventArgs e)
		{
			// Control characters are left to key handling.
			if (Char.GetUnicodeCategory(e.KeyChar) == System.Globalization.UnicodeCategory.Control)
				return false;

			return this.InternalProcessChar(e.KeyChar);
		}

		#endregion // ProcessKeyPress Members

		#endregion // Properties

		#region Public API

		/// <summary>
		/// Gets or sets the start of the selection.
		/// </summary>
		public int SelectionStart
		{
			get { return Math.Min(this.CaretPosition, this.PivotPosition); }
			set
			{
				int length = this.SelectionLength;

				this.CaretPosition = value;
				// The selection length is kept; the pivot ends at value + length.
				this.PivotPosition = value + length;
				this.selectionChangedExternallyFlag = true;

				if (this.Editor.IMENativeWindow != null)
					this.Editor.IMENativeWindow.VerifySelectionIsInComposition();
			}
		}

		/// <summary>
		/// Gets or sets the length of the selection.
		/// </summary>
		public int SelectionLength
		{
			get { return Math.Abs(this.CaretPosition - this.PivotPosition); }
			set
			{
				if (this.PivotPosition <= this.CaretPosition)
					this.CaretPosition = this.PivotPosition + value;
				else
					this.PivotPosition = this.CaretPosition + value;

				this.selectionChangedExternallyFlag = true;

				if (this.Editor.IMENativeWindow != null)
					this.Editor.IMENativeWindow.VerifySelectionIsInComposition();
			}
		}

		/// <summary>
		/// Indicates whether an IME composition is in progress.
		/// </summary>
		public bool IsIMECompositionActive
		{
			get { return this.Editor.CurrentIMEInfo.IsInComposition; }
		}

		/// <summary>
		/// Creates a style string equivalent to the given font style.
		/// </summary>
		/// <param name="fontStyle">The font style</param>
		/// <returns>Style string with font-weight, font-style and text-decoration settings.</returns>
		public static string FormatStringFromFontStyle(FontStyle fontStyle)
		{
			bool bold = (fontStyle & FontStyle.Bold) == FontStyle.Bold;
			bool italic = (fontStyle & FontStyle.Italic) == FontStyle.Italic;
			bool underline = (fontStyle & FontStyle.Underline) == FontStyle.Underline;
			bool strikeout = (fontStyle & FontStyle.Strikeout) == FontStyle.Strikeout;

			StringBuilder sb = new StringBuilder();

			string fontWeight = bold ? "bold" : "normal";
			sb.AppendFormat("{0}{1}{2}{3}", "font-weight", ':', fontWeight, ';');

			string fontStyleValue = italic ? "italic" : "normal";
			sb.AppendFormat("{0}{1}{2}{3}", "font-style", ':', fontStyleValue, ';');

			string textDecoration;

			if (underline && strikeout)
				textDecoration = string.Format("{0} {1}", "underline", "line-through");
			else if (underline)
				textDecoration = "underline";
			else if (strikeout)
				textDecoration = "line-through";
			else
				textDecoration = "none";

			sb.AppendFormat("{0}{1}{2}{3}", "text-decoration", ':', textDecoration, ';');

			return sb.ToString();
		}

		/// <summary>
		/// Copies the selected contents to the clipboard.
		/// </summary>
		/// <returns>True if anything was copied</returns>
		public bool Copy()
		{
			if (this.HasSelection)
				return this.Copy(this.CurrentSelection);

			return false;
		}

		/// <summary>
		/// Copies the selected contents to the clipboard and deletes them.
		/// </summary>
		/// <returns>True if the contents were cut</returns>
		public bool Cut()
		{
			if (this.Copy())
				return this.Delete();

			return false;
		}

		/// <summary>
		/// Pastes the clipboard contents at the caret, replacing any selected contents.
		/// </summary>
		/// <returns>True if clipboard data was available</returns>
		public bool Paste()
		{
			return this.Paste(this.CaretPosition, true);
		}

		/// <summary>
		/// Deletes the selected contents, or the character after the caret if nothing is selected.
		/// </summary>
		/// <returns>True if contents were modified</returns>
		public bool Delete()
		{
			return this.Delete(true);
		}

		/// <summary>
		/// Deletes the selected contents, or the character after the caret if nothing is selected.
		/// </summary>
		/// <param name="adjustSelection">Indicates whether a trailing line break right after the selection should be included.</param>
		/// <returns>True if contents were modified</returns>
		internal bool Delete(bool adjustSelection)
		{
			FormattedTextEditInfo.Range selection = this.CurrentSelection;

			if (false == selection.IsEmpty)
			{
				if (adjustSelection)
				{
					int lastPos = this.MaxCaretPosition;

					// A selection ending just before a trailing line break takes that break too,
					// so no empty last line remains.
					if (selection.End == lastPos - 1)
					{
						lastPos--;
						NodeBase lastNode = this.caretInfoCache.GetNodeWithCaretPosition(ref lastPos);

						if (lastNode is NodeBreakLine)
							selection.Length++;
					}
				}

				return this.Delete(selection);
			}

			int caretPos = this.CaretPosition;
			// Without a selection, the run up to the next visible position is deleted, at least
			// one position.
			int nextPos = this.elementsDirty ? caretPos : this.GetAdjacentVisibleCaretPosition(caretPos, false);

			// The length is at least 1 even when the next visible position lies behind or at the
			// caret.
			return this.Delete(new FormattedTextEditInfo.Range(caretPos, Math.Max(1, nextPos - caretPos)));
		}

		/// <summary>
		/// Selects all contents.
		/// </summary>
		public void SelectAll()
		{
			// Range from 0 to MaxCaretPosition.
			this.SelectRange(new FormattedTextEditInfo.Range(0, this.MaxCaretPosition));
			this.selectionChangedExternallyFlag = true;
		}

		/// <summary>
		/// Gets the caret position nearest to the mouse location.
		/// </summary>
		/// <param name="mouseLocation">Mouse location</param>
		/// <returns>Caret position</returns>
		public int GetCaretPositionFromMouseLocation(Point mouseLocation)
		{
			return this.GetCaretPositionFromPoint(mouseLocation, true);
		}

		/// <summary>
		/// Gets the caret rect for the given caret position.
		/// </summary>
		/// <param name="caretPosition">Caret position</param>
		/// <returns>Caret rect</returns>
		public Rectangle GetCaretLocation(int caretPosition)
		{
			this.VerifyElems();
			return this.GetCaretRect(caretPosition);
		}

		/// <summary>
		/// Encodes the image into a string.
		/// </summary>
		/// <param name="img">Image to encode</param>
		/// <returns>Encoded image data</returns>
		public string EncodeImage(Image img)
		{
			return Parser.EncodeImage(img);
		}

		/// <summary>
		/// Decodes an image from its string data.
		/// </summary>
		/// <param name="imageData">Encoded image data</param>
		/// <returns>The decoded image</returns>
		public Image DecodeImage(string imageData)
		{
			return Parser.DecodeImage(imageData);
		}

		/// <summary>
		/// Inserts the formatted text value at the caret position.
		/// </summary>
		/// <param name="valueAsFormattedText">Value to insert as formatted text</param>
		public void InsertValue(string valueAsFormattedText)
		{
			Exception error;
			this.InsertValue(valueAsFormattedText, out error);

			if (error != null)
				throw error;
		}

		/// <summary>
		/// Gets the style currently in effect.
		/// </summary>
		/// <returns>Current style</returns>
		public StyleInfo GetCurrentStyle()
		{
			return this.ResolveCurrStyleInfo(true, false);
		}

		/// <summary>
		/// Clears all inherited style attributes.
		/// </summary>
		public void ClearAllStyleAttributes()
		{
			this.ClearStyleAttributes(StyleInfo.InheritedAttributes);
		}

		/// <summary>
		/// Clears the given style attributes.
		/// </summary>
		/// <param name="attributes">Attributes to clear</param>
		public void ClearStyleAttributes(string[] attributes)
		{
			this.ClearStyleAttributes(attributes, false);
		}

		/// <summary>
		/// Clears the given style attributes from the selection, the current blocks or the current style.
		/// </summary>
		/// <param name="attributes">Attributes to clear</param>
		/// <param name="applyToBlocks">Indicates whether the attributes should be cleared from the selected or current blocks.</param>
		public void ClearStyleAttributes(string[] attributes, bool applyToBlocks)
		{
			if (attributes == null || attributes.Length == 0)
				return;

			// Attribute names are compared lower-case.
			attributes = Parser.ToLower(attributes);

			if (applyToBlocks)
			{
				IEnumerable<NodeBase> blocks = this.GetSelectedOrCurrentBlocksHelper();

				if (blocks == null)
					return;

				this.BeginAtomicOperation(true);
				bool modified = false;

				try
				{
					modified = FormattedTextEditInfo.ClearAttributesOnDescendants(blocks, attributes, true);

					if (modified)
						this.DirtyElem(true);
				}
				finally
				{
					this.EndAtomicOperation(modified);
				}

				return;
			}

			if (this.HasSelection)
			{
				this.ClearAttributes(this.Selection, attributes);
				return;
			}

			if (this.CurrStyleInfo != null)
			{
				StyleInfo newStyle = this.CurrStyleInfo.Clone();
				newStyle.RemoveAttributes(attributes);
				this.SetStateStyleInfoHelper(newStyle, true);
			}
		}

		/// <summary>
		/// Applies the style string to the selection, the current blocks or the current style.
		/// </summary>
		/// <param name="styleString">Style string</param>
		/// <param name="applyToBlocks">Indicates whether the style should be applied to the selected or current blocks.</param>
		public void ApplyStyle(string styleString, bool applyToBlocks)
		{
			StyleInfo style = StyleInfo.Parse(styleString);

			if (style == null || false == style.ShouldSerialize())
				return;

			if (applyToBlocks)
			{
				IEnumerable<NodeBase> blocks = this.GetSelectedOrCurrentBlocksHelper();

				if (blocks == null)
					return;

				this.BeginAtomicOperation(true);

				try
				{
					foreach (NodeBlock block in blocks)
						StyleInfo.CopyStyle(block.Style, style);

					FormattedTextEditInfo.ClearAttributesOnDescendants(blocks, style.GetSetAttributes(true), false);
					this.DirtyElem(true);
				}
				finally
				{
					this.EndAtomicOperation(true);
				}

				return;
			}

			if (this.HasSelection)
			{
				this.ApplyStyle(this.Selection, style, true);
				return;
			}

			StyleInfo newStyle = this.CurrStyleInfo == null ? new StyleInfo() : this.CurrStyleInfo.Clone();
			StyleInfo.CopyStyle(newStyle, style);
			this.SetStateStyleInfoHelper(newStyle, true);
		}

		/// <summary>
		/// Indicates whether the selection can be turned into a link.
		/// </summary>
		/// <returns>True if the selection can be made into a link</returns>
		public bool CanMakeSelectionIntoLink()
		{
			if (this.HasSelection && false == this.ReadOnly && false == this.DoesSelectionHaveContentOfType(ContentType.Link))
			{
				NodeBase subtree;
				return FormattedTextEditInfo.MakeSubtreeHelper(this.CaretInfoCache, this.Selection, out subtree, true, true, true, IncludeAncestorNodes.None);
			}

			return false;
		}

		/// <summary>
		/// Turns the selection into a link described by the given link tag.
		/// </summary>
		/// <param name="linkTagAsFormattedText">An empty anchor tag as formatted text</param>
		/// <returns>True if the link was created</returns>
		public bool MakeSelectionIntoLink(string linkTagAsFormattedText)
		{
			this.BeginAtomicOperation(true);

			try
			{
				if (this.CanMakeSelectionIntoLink())
				{
					NodeAnchor anchor = FormattedTextUtils.ParseToNode(linkTagAsFormattedText) as NodeAnchor;

					if (anchor == null || anchor.HasChildNodes)
						return false;

					NodeBase subtree;
					bool made = FormattedTextEditInfo.MakeSubtreeHelper(this.CaretInfoCache, this.Selection, out subtree, true, false, true, IncludeAncestorNodes.None);

					if (made && subtree != null)
					{
						// A subtree that adds nothing is replaced by the link; otherwise the link
						// is inserted above it.
						if (FormattedTextUtils.ParseTreeMinimizer.IsNodeNOOP(subtree))
							subtree.ReplaceSelfWith(anchor);
						else
							subtree.InsertParentLevelNode(anchor);

						this.DirtyElem(true);
						return true;
					}
				}
			}
			finally
			{
				this.EndAtomicOperation(true);
			}

			return false;
		}

		/// <summary>
		/// Executes the given action.
		/// </summary>
		/// <param name="action">The action</param>
		/// <returns>True if the action did anything</returns>
		public bool PerformAction(FormattedLinkEditorAction action)
		{
			return this.PerformAction(action, false, false);
		}

		/// <summary>
		/// Indicates whether the given action can be performed.
		/// </summary>
		/// <param name="action">The action</param>
		/// <returns>True if the action can be performed</returns>
		public bool CanPerformAction(FormattedLinkEditorAction action)
		{
			return this.CanPerformAction(action, false, false, false);
		}

		/// <summary>
		/// Gets the selected value as formatted text.
		/// </summary>
		/// <param name="raw">When false, any encoded imagery will be reverted back into formatted text image tags.</param>
		/// <returns>The selected value</returns>
		public string GetSelectedValueAsString(bool raw)
		{
			return this.GetValueInRange(this.Selection, raw);
		}

		/// <summary>
		/// Releases the resources used by the edit session.
		/// </summary>
		public void Dispose()
		{
			LinkEditorInfo linkEditorInfo = this.LinkEditorInfo;

			if (linkEditorInfo != null)
				linkEditorInfo.ResetCachedValue();

			this.StopCaret();
			this.StopScrollTimer();
			this.DirtyElem(false, false);
		}

		/// <summary>
		/// Shows the insert image dialog.
		/// </summary>
		public void ShowImageDialog()
		{
			this.ContextMenu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.InsertImage, false, EditContextMenu.NULL_POINT);
		}

		/// <summary>
		/// Shows the font dialog.
		/// </summary>
		public void ShowFontDialog()
		{
			this.ContextMenu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.ChangeFont, false, EditContextMenu.NULL_POINT);
		}

		/// <summary>
		/// Shows the appropriate link dialog: link settings, create link or insert link.
		/// </summary>
		public void ShowLinkDialog()
		{
			EditContextMenu menu = this.ContextMenu;

			if (menu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.LinkSettings, true, EditContextMenu.NULL_POINT))
			{
				menu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.LinkSettings, false, EditContextMenu.NULL_POINT);
				return;
			}

			if (menu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.CreateLink, true, EditContextMenu.NULL_POINT))
			{
				menu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.CreateLink, false, EditContextMenu.NULL_POINT);
				return;
			}

			menu.ProcessMenuItemClickHelper(EditContextMenu.MenuItemTags.InsertLink, false, EditContextMenu.NULL_POINT);
		}

		/// <summary>
		/// Gets the number of lines.
		/// </summary>
		/// <returns>Number of lines, at least 1</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int GetLineCount()
		{
			int lastPos = this.MaxCaretPosition;
			int lineCount = this.GetLineNumber(lastPos);
			// At least 1 is returned; an unknown line gives -1 before this.
			lineCount = Math.Max(lineCount, 1);

			return lineCount;
		}

		/// <summary>
		/// Gets the first caret position on the given line.
		/// </summary>
		/// <param name="lineNumber">Line number</param>
		/// <returns>First caret position, or int.MaxValue if the line has no elements</returns>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public int GetFirstCharPositionFromLine(int lineNumber)
		{
			int firstPos = int.MaxValue;
			IEnumerable<UIElement> elems = this.GetLineElementsForLine(lineNumber);

			foreach (UIElement elem in elems)
			{
				SectionUIElement section = elem as SectionUIElement;

				if (section != null)
				{
					FormattedTextEditInfo.NodeCaretInfo info = this.CaretInfoCache.GetNodeCaretInfo(section.Node);
					FormattedTextEditInfo.Range range = info.TotalRange;
					firstPos = Math.Min(range.Start, firstPos);
				}
			}

			return firstPos;
		}

		/// <summary>
		/// Resolves the default appearance of the editor.
		/// </summary>
		/// <param name="appData">Appearance data to be resolved</param>
		/// <param name="appearancePropFlags">Properties to be resolved</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResolveDefaultAppearance(ref AppearanceData appData, ref AppearancePropFlags appearancePropFlags)
		{
			IFormattedLinkLabelOwner owner = this.LinkEditorInfo;
			ResolveAppearanceContext context = new ResolveAppearanceContext(owner, owner.BaseFont);
			context.flags = appearancePropFlags;
			owner.ResolveAppearance(ref appData, ref context);
			appearancePropFlags = context.flags;
		}

		/// <summary>
		/// Resolves the appearances of the selected nodes, or the current node if nothing is selected.
		/// </summary>
		/// <param name="appearanceDatas">Resolved appearance for each node</param>
		/// <param name="requestedAppearanceProps">Resolved properties for each node</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void ResolveSelectedNodeAppearances(out List<AppearanceData> appearanceDatas, out List<AppearancePropFlags> requestedAppearanceProps)
		{
			IEnumerable<NodeBase> nodes = this.GetSelectedNodes(true);
			appearanceDatas = new List<AppearanceData>();
			requestedAppearanceProps = new List<AppearancePropFlags>();

			IFormattedLinkLabelOwner owner = this.LinkEditorInfo;
			ResolveAppearanceContext context = new ResolveAppearanceContext(owner, owner.BaseFont);
			AppearanceData defaultAppData = new AppearanceData();
			owner.ResolveAppearance(ref defaultAppData, ref context);

			foreach (NodeBase node in nodes)
			{
				context = new ResolveAppearanceContext(owner, owner.BaseFont);
				AppearanceData nodeAppData = new AppearanceData();
				context.flags = AppearancePropFlags.AllRender;

				node.ResolveAppearance(ref nodeAppData, ref context);
				AppearanceData.Merge(ref nodeAppData, ref defaultAppData, ref context.flags);

				appearanceDatas.Add(nodeAppData);
				requestedAppearanceProps.Add(context.flags);
			}
		}

		/// <summary>
		/// Clears the undo/redo history.
		/// </summary>
		public void ClearUndoRedoHistory()
		{
			this.ActionHistory.Clear();
		}

		/// <summary>
		/// Gets the value from the given caret position to the end as formatted text.
		/// </summary>
		/// <param name="startIndex">Start caret position</param>
		/// <returns>The value</returns>
		public string GetSubstring(int startIndex)
		{
			FormattedTextEditInfo.Range rootRange = this.CaretInfoCache.GetCaretRange(this.RootNode);
			// Length counts to the last position: root length minus one minus startIndex.
			int length = rootRange.Length - 1 - startIndex;

			return this.GetSubstring(startIndex, length);
		}

		/// <summary>
		/// Gets the value in the given caret range as formatted text.
		/// </summary>
		/// <param name="startIndex">Start caret position</param>
		/// <param name="length">Number of caret positions</param>
		/// <returns>The value</returns>
		public string GetSubstring(int startIndex, int length)
		{
			FormattedTextEditInfo.Range range = new FormattedTextEditInfo.Range(startIndex, length);
			return this.GetValueInRange(range, true);
		}

		/// <summary>
		/// Begins a group of operations that is undone as a whole.
		/// </summary>
		/// <param name="takeUndoSnapshot">Indicates whether an undo snapshot should be taken.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void BeginUndoTransaction(bool takeUndoSnapshot)
		{
			this.BeginAtomicOperation(takeUndoSnapshot);
		}

		/// <summary>
		/// Ends a group of operations that is undone as a whole.
		/// </summary>
		/// <param name="storeUndoSnapshot">Indicates whether the undo snapshot should be stored.</param>
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		public void EndUndoTransaction(bool storeUndoSnapshot)
		{
			this.EndAtomicOperation(storeUndoSnapshot);
		}

		#endregion // Public API


	#region Nested Class: FormattedTextEditInfo.Range
	/// <summary>
	/// Struct that represents a caret position range.
	/// </summary>
	internal struct Range
	{
		#region Member Vars

		private int start;
		private int length;

		#endregion // Member Vars

		#region Constructor

		internal Range(int start, int length)
		{
			this.start = start;
			this.length = length;
		}

		#endregion // Constructor

		#region Base class overrides

		public bool Equals(Range xx)
		{
			return start == xx.start && length == xx.length;
		}

		public override bool Equals(object x)
		{
			return Equals((Range)x);
		}

		public override string ToString()
		{
			return string.Format("Start = {0}, Length = {1}", start, length);
		}

		public override int GetHashCode()
		{
			// Equal ranges give equal hashes; different ranges may collide.
			return start ^ length;
		}


		#endregion


		#region Properties

		internal int Start
		{
			get { return this.start; }
			set { this.start = value; }
		}

		internal int Length
		{
			get { return this.length; }
			set { this.length = value; }
		}

		/// <summary>
		/// Returns Start + Length
		/// </summary>
		internal int End
		{
			get { return this.start + this.length; }
		}

		internal static FormattedTextEditInfo.Range Empty
		{
			get { return new FormattedTextEditInfo.Range(0, 0); }
		}

		internal bool IsEmpty
		{
			// Negative lengths count as empty too.
			get { return this.length <= 0; }
		}

		#endregion // Properties

		#region Set Methods

		internal static FormattedTextEditInfo.Range Intersect(FormattedTextEditInfo.Range x, FormattedTextEditInfo.Range y)
		{
			int start = Math.Max(x.Start, y.Start);
			int end = Math.Min(x.End, y.End);

			// Touching ranges, for example (0,2) and (2,3), do not intersect.
			if (start >= end)
				return Empty;

			return new FormattedTextEditInfo.Range(start, end - start);
		}

		internal void Intersect(FormattedTextEditInfo.Range x)
		{
			this = Intersect(this, x);
		}

		internal bool IntersectsWith(FormattedTextEditInfo.Range x)
		{
			FormattedTextEditInfo.Range temp = Intersect(this, x);

			return false == temp.IsEmpty;

		}

		internal bool Contains(FormattedTextEditInfo.Range range)
		{
			if(range.Start >= this.Start)
				return range.End <= this.End;
		
			return false;
		}

		internal bool Contains(int point)
		{
			return this.Contains(point, false);
		}

		internal bool Contains(int point, bool includeEnd)
		{
			if(point < this.Start || point >= this.End)
			{
                // With includeEnd, the position just past the end also counts.
                if (includeEnd)
                    return point == this.End;

				return false;
			}

			return true;
		}

		internal void Offset(int delta)
		{
			this.start += delta;
		}

		#endregion // Set Methods
	}
	#endregion // Nested Class: Range

		#region Nested Class: NodeCaretInfo

		// The purpose of these classes is to create the caret layout tree.
		internal class NodeCaretInfo
		{
			private int position;
			private int prefixCount;
			private int childCount;
			private int postfixCount;

			internal NodeCaretInfo(int position, int prefixCount, int childCount, int postfixCount)
			{
				this.position = position;
				this.prefixCount = prefixCount;
				this.childCount = childCount;
				this.postfixCount = postfixCount;
			}

			internal int TotalCount
			{
				get { return this.prefixCount + this.childCount + this.postfixCount; }
			}

			internal int Position
			{
				get { return this.position; }
				set { this.position = value; }
			}

			internal int PrefixCount
			{
				get { return this.prefixCount; }
				set { this.prefixCount = value; }
			}

			internal int ChildCount
			{
				get { return this.childCount; }
				set { this.childCount = value; }
			}

			internal int PostfixCount
			{
				get { return this.postfixCount; }
				set { this.postfixCount = value; }
			}



			internal FormattedTextEditInfo.Range TotalRange
			{
				get { return new FormattedTextEditInfo.Range(this.Position, this.TotalCount); }
			}

			internal FormattedTextEditInfo.Range PrefixRange
			{
				get { return new FormattedTextEditInfo.Range(this.Position, this.PrefixCount); }
			}

			internal FormattedTextEditInfo.Range ChildRange
			{
				get { return new FormattedTextEditInfo.Range(this.Position + this.PrefixCount, this.ChildCount); }
			}

			internal FormattedTextEditInfo.Range PostfixRange
			{
				get { return new FormattedTextEditInfo.Range(this.Position + this.PrefixCount + this.ChildCount, this.PostfixCount); }
			}

			internal FormattedTextEditInfo.Range TotalRangeRelative
			{
				get { return new FormattedTextEditInfo.Range(0, this.TotalCount); }
			}

			internal FormattedTextEditInfo.Range PrefixRangeRelative
			{
				get { return new FormattedTextEditInfo.Range(0, this.PrefixCount); }
			}

			internal FormattedTextEditInfo.Range ChildRangeRelative
			{
				get { return new FormattedTextEditInfo.Range(this.PrefixCount, this.ChildCount); }
			}

			internal FormattedTextEditInfo.Range PostfixRangeRelative
			{
				get { return new FormattedTextEditInfo.Range(this.PrefixCount + this.ChildCount, this.PostfixCount); }
			}
		}

		/// <summary>
		/// Maintains a cache that contains tree of caret positions.
		/// This class also enables quick node look up given a caret position.
		/// </summary>
		internal class NodeCaretInfoCache
		{
			private NodeBase rootNode;
			private Dictionary<NodeBase, NodeCaretInfo> cache;
			private int buildCounter;

            /// <summary>
            /// Constructs CaretInfoCache
            /// </summary>
            /// <param name="rootNode">Root node</param>
            /// <param name="lastCache">Can be null when initialized for the first time.</param>
            internal NodeCaretInfoCache(NodeBase rootNode, NodeCaretInfoCache lastCache)
			{
				this.rootNode = rootNode;
				this.cache = new Dictionary<NodeBase, NodeCaretInfo>();

				// The build counter continues from the previous cache, so counters are never
				// reused across value changes.
				if (lastCache != null)
					buildCounter = lastCache.buildCounter + 1;
			}

			#region Properties

			internal NodeBase RootNode
			{
				get { return this.rootNode; }
			}

			#endregion // Properties

			#region Private/Internal Methods

			private int BuildCacheHelper(NodeBase node, int caretStartPos)
			{
				int prefixCount = node.PrefixCaretPositionCount;

				int childCount = 0;

				if (node.HasChildNodes)
				{
					foreach (NodeBase n in node.ChildNodes)
					{
						// Child start positions accumulate; for example prefix 1 and children of 3
						// and 2 place the second child at start + 4.
						childCount += this.BuildCacheHelper(n, caretStartPos + prefixCount + childCount);
					}
				}

				int postfixCount = node.PostfixCaretPositionCount;
				NodeCaretInfo info = new NodeCaretInfo(caretStartPos, prefixCount, childCount, postfixCount);
				this.cache[node] = info;

				return info.TotalCount;
			}

			internal int VerifyCache()
			{
				// An empty dictionary means dirty; the whole tree is rebuilt on next access.
				if (this.cache.Count == 0)
				{
					this.BuildCacheHelper(this.rootNode, 0);
					buildCounter++;
				}

				return buildCounter;
			}

			internal void DirtyCache()
			{
				this.cache.Clear();
			}


			#endregion // Private/Internal Methods

			#region Public Methods

			internal NodeCaretInfo GetNodeCaretInfo(NodeBase node)
			{
				this.VerifyCache();

				if (node == null)
					return null;

				NodeCaretInfo info;
				this.cache.TryGetValue(node, out info);

				return info;
			}

			internal Range GetCaretRange(NodeBase node)
			{
				NodeCaretInfo info = this.GetNodeCaretInfo(node);

				if (info == null)
					return Range.Empty;

				return info.TotalRange;
			}

			internal int GetCaretPosition(NodeBase node)
			{
				Range range = this.GetCaretRange(node);
				return range.Start;
			}

			internal int GetCaretPositionCount(NodeBase node)
			{
				Range range = this.GetCaretRange(node);
				return range.Length;
			}

			internal NodeBase GetNodeWithCaretPositionNoRefParam(int position)
			{
				return this.GetNodeWithCaretPosition(ref position);
			}

			/// <summary>
			/// Gets the node that contains the caret position.
			/// </summary>
			/// <param name="position">Position upon success must be decreased by the sum of prefix counts of all ancestor nodes. Upon failure must be set to -1.</param>
			/// <returns>The node which contains the caret position, or null if no such node is not found.</returns>
			internal NodeBase GetNodeWithCaretPosition(ref int position)
			{
				return this.GetNodeWithCaretPositionHelper(this.rootNode, ref position);
			}

			/// <summary>
			/// A method that is recursively called to discover the caret position.
			/// </summary>
			/// <param name="node">The node being considered for traversal.</param>
			/// <param name="position">Position upon success must be decreased by the sum of prefix counts of all ancestor nodes.</param>
			/// <returns>Node with the caret position being considered, or null if not found.</returns>
			internal NodeBase GetNodeWithCaretPositionHelper(NodeBase node, ref int position)
			{
				// Prefix positions belong to the node; otherwise the search descends into
				// children, then the postfix.
				if (position >= 0 && position < node.PrefixCaretPositionCount)
					return node;

				position -= node.PrefixCaretPositionCount;

				for (NodeBase n = node.FirstChildNode; n != null; n = n.NextSiblingNode)
				{
					int prefix = GetCaretPositionCount(n);

					if (position < prefix)
						return this.GetNodeWithCaretPositionHelper(n, ref position);

					position -= prefix;
				}

				if (position >= 0 && position < node.PostfixCaretPositionCount)
					return node;

				position -= node.PostfixCaretPositionCount;

				// On failure the position has gone past the node's total, giving a negative value
				// at the top.
				return null;
			}

			/// <summary>
			/// Helper method for GetNodes method. Returns the outer most node that is fully contained within the caret range.
			/// </summary>
			/// <param name="n"></param>
			/// <param name="range"></param>
			/// <returns></returns>
			internal NodeBase GetNodes_GetContainedAncestorNodes(NodeBase n, Range range)
			{
				NodeBase parent = n.Parent;

				// Climbs while the parent is fully inside the range, giving the outermost covered
				// node.
				while (parent != null && range.Contains(this.GetCaretRange(parent)))
				{
					n = parent;
					parent = n.Parent;
				}

				return n;
			}

			/// <summary>
			/// Returns all nodes that lie with the given range. 
			/// </summary>
			/// <param name="range">The range</param>
			/// <param name="minimal">Indicates whether as many none relevant nodes should be removed.</param>
			/// <returns>Hash containing distinct nodes mapped to the caret ranges they intersect and caret ranges are relative to the node.</returns>
			internal Dictionary<NodeBase, Range> GetNodes(Range range, bool minimal)
			{
				if (range.IsEmpty)
					return null;

				int startPos = range.Start;
				int endPos = range.End - 1;

				NodeBase start = this.GetNodeWithCaretPosition(ref startPos);
				NodeBase end = this.GetNodeWithCaretPosition(ref endPos);

				if (start == null || end == null)
					return null;

				NodeBase crucialAncestor = NodeBase.GetCommonAncestor(start, end);

				if (crucialAncestor == null)
					return null;

				crucialAncestor = this.GetNodes_GetContainedAncestorNodes(crucialAncestor, range);

				Dictionary<NodeBase, Range> table = new Dictionary<NodeBase, Range>();
				Dictionary<NodeBase, object> ancestors = new Dictionary<NodeBase, object>();

				foreach (NodeBase node in crucialAncestor.TrivialDescendantNodes)
				{
					Range nodeRange = this.GetCaretRange(node);
					Range intersection = Range.Intersect(range, nodeRange);

					// With minimal set, children of fully covered nodes are marked but not listed.
					if (minimal && node.Parent != null && ancestors.ContainsKey(node.Parent))
					{
						ancestors.Add(node, null);
					}
					else if (!intersection.IsEmpty)
					{
						#region Remember nodes fully contained in the range

						if (intersection.Contains(nodeRange))
						{
							ancestors.Add(node, null);
						}

						#endregion // Remember nodes fully contained in the range
						#region Get intersection and convert into relative range

						{
							// Stored ranges are relative to each node's start.
							intersection.Start -= nodeRange.Start;

							table.Add(node, intersection);
						}

						#endregion // Get intersection and convert into relative range
					}
				}

				if (table.Count <= 0)
					return null;

				return table;
			}

            /// <summary>
            /// Returns all nodes that lie with the given range.
            /// </summary>
            /// <param name="range">The range</param>
            /// <returns>A collection of nodes intersecting caret range specified.</returns>
            internal IEnumerable<NodeBase> GetIntersectingNodes(Range range)
            {
                Dictionary<NodeBase, Range> table = this.GetNodes(range, false); // Don't be minimal, let the caller handle that

                if(null == table)
                    return null;

                return table.Keys;
            }

			/// <summary>
			/// Returns all block nodes that lie within the caret range.
			/// </summary>
			/// <param name="range">Caret range</param>
			/// <param name="onlyFullyIntersecting">Indicates whethe blocks that are intersect the caret range partially should be included or not.</param>
			/// <returns>A list of block nodes(NodeBlock) within the caret range.</returns>
			internal IEnumerable<NodeBase> GetBlockNodes(Range range, bool onlyFullyIntersecting)
			{
				List<NodeBase> blocks = null;
				IEnumerable<NodeBase> tmpList = this.GetIntersectingNodes(range);

				if (null != tmpList)
				{
					foreach (NodeBase n in tmpList)
					{
						if (n is NodeBlock)
						{
							if (false == onlyFullyIntersecting || range.Contains(this.GetCaretRange(n)))
							{
								if (null == blocks)
									blocks = new List<NodeBase>();

								blocks.Add(n);
							}
						}
					}
				}

				return blocks;
			}

			/// <summary>
			/// Helper method to return the last node.
			/// </summary>
			/// <returns></returns>
			internal NodeBase GetLastNode()
			{
				NodeBase n = this.rootNode;

				while (n.HasChildNodes)
					n = n.LastChildNode;

				return n;
			}

			#endregion // Public Methods
		}
		#endregion // Nested Class: NodeCaretInfo

		#region Nested Class: ClipboardData

            /// <summary>
            /// A class that is used to pass clipboard data around.
            /// </summary>
            [Serializable]
		internal class ClipboardData
		{
			string formattedText;

			#region Constructor

			internal ClipboardData(string formattedText)
			{
				this.formattedText = formattedText;
			}

			#endregion // Constructor

			#region Public Properties

			public string FormattedText
			{
				get { return this.formattedText; }
				set { this.formattedText = value; }
			}
				
			#endregion // Public Properties
		}
		#endregion // Nested Class: ClipboardData
		
		#region Nested Class: ElementLocationComparer
		private class ElementLocationComparer : IComparer<UIElement>
		{
			#region Nested Class: CompareType
			internal enum CompareType
			{
				Left,
				Right,
				Top,
				Bottom
			}
			#endregion // Nested Class: CompareType

			#region Member Vars
			private CompareType compareType;
			private IComparer<UIElement> parent;
			#endregion // Member Vars

			#region Constructor

			/// <summary>
			/// Constructs an instance of the <see cref="ElementLocationComparer"/> class that compare UIElements based on specified compare type.
			/// </summary>
			/// <param name="compareType">Type of location comparison to use.</param>
			internal ElementLocationComparer(CompareType compareType) : this(compareType, null) { }

			/// <summary>
			/// Constructs an instance of the <see cref="ElementLocationComparer"/> class that compare UIElements based on specified compare type.
			/// </summary>
			/// <param name="compareType">Type of location comparison to use.</param>
			/// <param name="parent">Primary IComparer that should be called before this comparer. If, on return, the value the parent Compare method is not 0, then the result of that method is returned immediatelly and this comparer is not involved at all in the comparison.</param>
			internal ElementLocationComparer(CompareType compareType, IComparer<UIElement> parent)
			{
				this.compareType = compareType;
				this.parent = parent;
			}
			#endregion // Constructor

			#region IComparer<UIElement> Members

			/// <summary>
			/// Compares two UIElements for sequence based on specified comparison type.
			/// </summary>
			/// <param name="x">First element.</param>
			/// <param name="y">Second element.</param>
			/// <returns>Negative value if <paramref name="x"/> comes before <paramref name="y"/> based on comparison type, positive value if <paramref name="y"/> comes before <paramref name="x"/> based on comparison type and zero if <paramref name="x"/> and <paramref name="y"/> are equal based on comparison type.</returns>
			public int Compare(UIElement x, UIElement y)
			{
				if (this.parent != null)
				{
					int c = this.parent.Compare(x, y);

					if (c != 0)
						return c;
				}

				Rectangle xRect = x.Rect;
				Rectangle yRect = y.Rect;

				switch (this.compareType)
				{
					case CompareType.Left: return xRect.Left.CompareTo(yRect.Left);
					case CompareType.Right: return xRect.Right.CompareTo(yRect.Right);
					case CompareType.Top: return xRect.Top.CompareTo(yRect.Top);
					case CompareType.Bottom: return xRect.Bottom.CompareTo(yRect.Bottom);
				}

				return 0;
			}
			#endregion // IComparer<UIElement> Members
		}
		#endregion // Nested Class: ElementLocationComparer

		#region Nested Class: FilterSectionElements
		internal class FilterSectionElements : IMeetsCriteria<UIElement>
		{
			#region IMeetsCriteria<UIElement> Members

			public bool MeetsCriteria(UIElement item)
			{
				return item is SectionUIElement;
			}
			#endregion // IMeetsCriteria<UIElement> Members
		}
		#endregion

		#region Nested Class: FilterFloatingSections
		internal class FilterFloatingSections : IMeetsCriteria<UIElement>
		{
			#region Base Class Overrides

			#region MeetsCriteria
			public bool MeetsCriteria(UIElement item)
			{
				SectionUIElement section = item as SectionUIElement;
				NodeBase node = section != null ? section.Node : null;
				StyleInfo style = node != null ? node.StyleIfAllocated : null;

				if (style != null)
				{
					FloatType floatType = style.FloatType;

					return FloatType.Left == floatType || FloatType.Right == floatType;
				}

				return false;
			}
			#endregion // MeetsCriteria

			#endregion // Base Class Overrides
		}
		#endregion // Nested Class: FilterFloatingSections

		#region Nested Class: FilterSectionsWithNonEmptyRange
		internal class FilterSectionsWithNonEmptyRange : IMeetsCriteria<UIElement>
		{
			#region IMeetsCriteria<UIElement> Members

			public bool MeetsCriteria(UIElement item)
			{
                SectionUIElement section = item as SectionUIElement;
                
                if (section != null)
                {
                    Range r = section.CaretRange;
                    return (false == r.IsEmpty);
                }

                return false;
			}
			#endregion // IMeetsCriteria<UIElement> Members
		}
		#endregion

		#region Nested Class: FilterVerticallyIntersectingElements

        internal class FilterVerticallyIntersectingElements : IMeetsCriteria<UIElement>
        {
            #region Data

            Point p;
            Rectangle rect;
            bool byRect; 

            #endregion // Data

            #region Constructor

            internal FilterVerticallyIntersectingElements(Point p)
            {
                this.p = p;
                this.byRect = false;
            }

            internal FilterVerticallyIntersectingElements(Rectangle rect)
            {
                this.rect = rect;
                this.byRect = true;
            }

            #endregion // Constructor
            #region IMeetsCriteria<UIElement> Members

            public bool MeetsCriteria(UIElement elem)
            {
                if (this.byRect)
                    return FormattedTextUtils.IntersectsVertically(elem.Rect, this.rect);
                else
                    return FormattedTextUtils.IntersectsVertically(elem.Rect, this.p);
            }
            #endregion
        } 
		#endregion // Nested Class: FilterVerticallyIntersectingElements

        #region Nested Class: FilterHorizontallyContainedElements
        internal class FilterHorizontallyContainedElements : IMeetsCriteria<UIElement>
        {
            private Rectangle rect;
            private bool allowIntersectingElems;

            internal FilterHorizontallyContainedElements(Rectangle rect, bool allowIntersectingElems)
            {
                this.rect = rect;
                this.allowIntersectingElems = allowIntersectingElems;
            }

            #region IMeetsCriteria<UIElement> Members

            public bool MeetsCriteria(UIElement elem)
            {
                Rectangle elemRect = elem.Rect;

                if (this.allowIntersectingElems)
                {
                    return (elemRect.Right > this.rect.X && elemRect.X < this.rect.Right);
                }
                else
                {
                    return (elemRect.X >= this.rect.X && elemRect.Right <= this.rect.Right);
                }
            }

            #endregion
        } 
        #endregion // Nested Class: FilterHorizontallyContainedElements

        #region Nested Class: FilterVerticallyConainedElements
        internal class FilterVerticallyConainedElements : IMeetsCriteria<UIElement>
        {
            #region Data
            Rectangle rect;
            bool allowIntersectingElems; 
            #endregion // Data

            #region Constructor

            internal FilterVerticallyConainedElements(Rectangle rect, bool allowIntersectingElems)
            {
                this.rect = rect;
                this.allowIntersectingElems = allowIntersectingElems;
            }

            #endregion // Constructor
            #region IMeetsCriteria<UIElement> Members

            public bool MeetsCriteria(UIElement elem)
            {
                Rectangle elemRect = elem.Rect;

                if (this.allowIntersectingElems)
                {
                    return (elemRect.Bottom > this.rect.Y && elemRect.Y < this.rect.Bottom);
                }
                else
                {
                    return (elemRect.Y >= this.rect.Y && elemRect.Bottom <= this.rect.Bottom);
                }
            }
            #endregion
        } 
        #endregion // Nested Class: FilterVerticallyConainedElements

		#region Nested Class: FilterSectionsByLineNumber
		private class FilterSectionsByLineNumber : IMeetsCriteria<UIElement>
		{
			#region Member Vars

			int lineNumber;

			#endregion // Member Vars

			#region Constructor

			internal FilterSectionsByLineNumber(int lineNumber)
			{
				this.lineNumber = lineNumber;
			}
			#endregion // Constructor

			#region IMeetsCriteria<UIElement> Members

			public bool MeetsCriteria(UIElement item)
			{
				SectionUIElement section = item as SectionUIElement;

				if (section != null)
					return this.lineNumber == section.LineNumber;

				return false;
			}
			#endregion // IMeetsCriteria<UIElement> Members
		}
		#endregion // Nested Class: FilterSectionsByLineNumber

		#region Nested Class: FilterFormattingNodes
		internal class FilterFormattingNodes : IMeetsCriteria<NodeBase>
		{
			#region IMeetsCriteria<NodeBase> Members

            public bool MeetsCriteria(NodeBase n)
			{
				if (n != null)
					return n.IsFormattingNode;

				return false;
			}
			#endregion // IMeetsCriteria<NodeBase> Members
		}
		#endregion // Nested Class: FilterFormattingNodes

        #region Nested Class: FilterBlockNodes
        internal class FilterBlockNodes : IMeetsCriteria<NodeBase>
        {
            #region IMeetsCriteria<Node> Members

            public bool MeetsCriteria(NodeBase item)
            {
                return item is NodeBlock;
            }
            #endregion // IMeetsCriteria<Node> Members
        } 
        #endregion // Nested Class: FilterBlockNodes

		#region Nested Class: FilterElementsBasedOnDirection

        private class FilterElementsBasedOnDirection : IMeetsCriteria<UIElement>
        {
            #region Nested Class: Direction
            internal enum Direction
            {
                Above,
                Below,
                Left,
                Right
            }
            #endregion // Nested Class: Direction

            #region Member Vars

            private Direction direction;
            private Point p;

            #endregion // Member Vars

            #region Constructor

            internal FilterElementsBasedOnDirection(Point p, Direction direction)
            {
                this.direction = direction;
                this.p = p;
            }
            #endregion // Constructor

            #region IMeetsCriteria<UIElement> Members

            public bool MeetsCriteria(UIElement elem)
            {
                Rectangle elemRect = elem.Rect;

                switch (this.direction)
                {
                    case Direction.Above: return elemRect.Top < this.p.Y;
                    case Direction.Below: return elemRect.Bottom > this.p.Y;
                    case Direction.Left: return elemRect.Left < this.p.X;
                    case Direction.Right: return elemRect.Right > this.p.X;
                }

                return false;
            }
            #endregion // IMeetsCriteria<UIElement> Members
        } 
		#endregion // Nested Class: FilterElementsBasedOnDirection

			#region typedefs
			[Flags]
			private enum CaretPositionType
			{
				TextCharacter		= 0x0001,
				NonTextCharacter	= 0x0002,
				SpaceCharacter		= 0x0004,
				NonSpaceCharacter	= 0x0008,
				WordCharacter		= 0x0010,
				NonWordCharacter	= 0x0020,
				CombineUsingAnd		= 0X00008000,
			}
			internal enum ContentType
			{
				Text		= 0,
				Image		= 1,
				Link		= 2,
				Block		= 3,
				Paragraph	= 4
			}
			private enum IncludeAncestorNodes
			{
				None = 0,
				FormattingNodesOnly = 1,
				UptoBlockNodeWithFormatting = 2,
				All = 3
			}
			#endregion //typedefs

    }
}
