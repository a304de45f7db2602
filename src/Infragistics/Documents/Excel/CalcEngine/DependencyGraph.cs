using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

namespace Infragistics.Documents.Excel.CalcEngine
{
    internal partial class DependencyGraph
    {
        private const int SafeFinishTimeGap = 2;

        #region Member Variables

        private readonly CalculationNetworkLinkedList _allReferences;
        private readonly ExcelCalcEngine _calcEngine;
        private EvaluationEnumerator _currentEvaluationEnumerator;
        private bool                 _isGraphDirty;
        private readonly HashSet<RefBase> _allReferencesWithFormulas;
        private readonly Dictionary<Worksheet, RegionLookupTable<RegionCalcReferenceBase>> _regionsInGraph;
        private bool                 _shouldDirtyVolatileFormulas;
        private readonly List<StronglyConnectedComponent> _stronglyConnectedComponents;
        private readonly HashSet<RefBase> _volatileReferences;
        private bool                 _hasIgnoreNextCalculatedValueItems;
        private readonly Func<RefBase, IEnumerable<RefBase>> DFSGetSuccessors;

        #endregion // Member Variables

        #region Construction/Initialization

        public DependencyGraph(ExcelCalcEngine calcEngine)
        {
            _calcEngine               = calcEngine;
            _allReferencesWithFormulas = new HashSet<RefBase>();

            _allReferences           = new CalculationNetworkLinkedList();
            _regionsInGraph          = new Dictionary<Worksheet, RegionLookupTable<RegionCalcReferenceBase>>();
            _stronglyConnectedComponents = new List<StronglyConnectedComponent>();
            _volatileReferences          = new HashSet<RefBase>();

            DFSGetSuccessors = GetSuccessorsResolved;
        }

        #endregion // Construction/Initialization

        #region Members

        #region Public Members

        /// <summary>
        /// Records a dependency discovered during calculation and reorders the chain so the
        /// predecessor is evaluated before the successor.
        /// </summary>
        public void AddDynamicDependency(RefBase predecessor, RefBase successor)
        {
            AddSuccessorResolved(predecessor, successor);

            // A predecessor not yet in the chain is forced in even if it has no other successors,
            // since it now has at least this one.
            if ( predecessor.IsInCalcNetwork == false )
                TryInsertNewPredecessor(predecessor, successor, true);

            // Only when the predecessor does not already precede the successor, and the two are
            // not part of one circular group, does the chain need reordering; within a circularity
            // the order is handled by the component itself.
            if ( predecessor.CalcNetworkFinishTime >= successor.CalcNetworkFinishTime &&
                 AreInSameStronglyConnectedComponent(predecessor, successor) == false )
            {
                // When the predecessor isn't higher in the calculation network than the successor, then the
                // collection formulas in all the successors of the successor must be re-considered. This is
                // because the new predecessor could be encompassed by a collection formula (or encompassed
                // formulas), which breaks the DAG because it will be a higher item in the network than they are.

                HashSet<RefBase> successors = GatherSuccessors(successor);

                // We cannot be enumerating over the nodes in the calc engine when moving them.
                //
                if (_currentEvaluationEnumerator != null)
                    _currentEvaluationEnumerator.MoveBack(successors);

                // Every downstream reference is unlinked and marked NotVisited so it can be
                // reinserted; the evaluation enumerator was moved back first so it never points at
                // an unlinked node.
                foreach ( RefBase downstreamReference in successors )
                {
                    downstreamReference.CalcNetworkSortState = NodeState.NotVisited;
                    _allReferences.Remove(downstreamReference);
                }

                // If the predecessor is itself downstream of the successor, the new edge closes a
                // cycle, so the whole set is re-searched to form a strongly connected component,
                // placed after the current last reference.
                if ( successors.Contains(predecessor) )
                {
                    CleanupStronglyConnectedComponents();

                    // Without a last reference the network is now empty and placement starts at
                    // time zero.
                    int suggestedPosition = 0;

                    if (_allReferences.LastReference != null)
                        suggestedPosition = _allReferences.LastReference.CalcNetworkFinishTime + SafeFinishTimeGap;

                    AddReferencesToNetwork(successors, null, true, suggestedPosition);
                }
                else
                {
                    // No cycle was created: the downstream set is appended to the end in its
                    // previous relative order, which still respects its internal dependencies.
                    List<RefBase> orderedList = new List<RefBase>(successors);
                    orderedList.Sort(FinishTimeSorter.Instance);

                    foreach (RefBase orderedReference in orderedList)
                        _allReferences.AddToEnd(orderedReference);

                    // Appended references keep their old finish times, which can be lower than
                    // those of the nodes now before them; this renumbers from the first appended
                    // one.
                    EnsureFinishTimesDontOverlap(orderedList[0]);
                }

                // Dirty the current operation.
                successor.IsDirty = true;
            }
        }

        /// <summary>
        /// Registers a formula's target; the chain itself is rebuilt lazily on the next
        /// verification.
        /// </summary>
        public void AddFormula(SingleTargetFormula formula)
        {
            DirtyGraph();

            RefBase targetReference = formula.TargetReference;
            
            // Named references are not flagged for first calculation here; their recalculation is
            // driven by the cells that use them.
            if (!(targetReference is NamedCalcReferenceBase))
                targetReference.HasNewFormulaToBeCalculated = true;

            _allReferencesWithFormulas.Add(targetReference);

            // Formulas that are always dirty are kept separately so DirtyVolatileFormulas can
            // re-dirty them on each pass.
            if (formula.HasAlwaysDirty)
                _volatileReferences.Add(targetReference);
        }

        /// <summary>
        /// Inserts the reference only when something already depends on it, directly or through a
        /// region containing the cell.
        /// </summary>
        public void AddIfReferenced(RefBase reference)
        {
            TryInsertNewPredecessor(reference, null, false);
        }

        public void DirtyAllFormulas()
        {
            // The graph is rebuilt first so the formula set and chain agree before every formula
            // is dirtied.
            VerifyWithoutUpdatingPendingVolatileFormulas();

            foreach (RefBase reference in _allReferencesWithFormulas)
                reference.IsDirty = true;
        }

        /// <summary>
        /// Marks the reference and everything downstream dirty, breadth first. A reference already
        /// dirty stops the walk there, since its successors were dirtied when it was.
        /// </summary>
        public void DirtyReference(RefBase reference)
        {
            Queue<RefBase> remainingReferencesToDirty = new Queue<RefBase>();
            remainingReferencesToDirty.Enqueue(reference);

            while (remainingReferencesToDirty.Count != 0)
            {
                RefBase unqueuedReference = remainingReferencesToDirty.Dequeue();

                if (unqueuedReference.IsDirty == false)
                {
                    // References outside the chain still pass the dirty state on to their
                    // successors but are not themselves marked.
                    if (unqueuedReference.IsInCalcNetwork)
                        DirtySingleReference(unqueuedReference);

                    foreach (RefBase reference2 in GetSuccessorsResolved(unqueuedReference))
                    {
                        if (reference2.IsDirty == false)
                            remainingReferencesToDirty.Enqueue(reference2);
                    }
                }
            }
        }

        public void DirtyVolatileFormulas()
        {
            foreach (RefBase reference in _volatileReferences)
                DirtyReference(reference);

            // Members of circularities are re-dirtied every pass because their values can change
            // on each iteration.
            foreach (StronglyConnectedComponent stronglyConnectedComponent in _stronglyConnectedComponents)
                stronglyConnectedComponent.DirtyComponent(this);

            _shouldDirtyVolatileFormulas = false;
        }

        /// <summary>
        /// Requests that volatile formulas be dirtied at the next Verify; returns whether a request
        /// was already pending.
        /// </summary>
        public bool DirtyVolatileFormulasDelayed(bool clearIgnoreNextCalculatedValue)
        {
            // Clearing the ignore flag is skipped when no reference was ever given it.
            if (clearIgnoreNextCalculatedValue && _hasIgnoreNextCalculatedValueItems)
            {
                _hasIgnoreNextCalculatedValueItems = false;
                foreach (RefBase reference in _allReferencesWithFormulas)
                    reference.IgnoreNextCalculatedValue = false;
            }

            bool wasDirty = _shouldDirtyVolatileFormulas;
            _shouldDirtyVolatileFormulas = true;
            return wasDirty;
        }

        /// <summary>
        /// Only one evaluation enumerator is tracked; disposing it clears the field so later
        /// dependency changes no longer move it.
        /// </summary>
        public IEnumerator<RefBase> InitializeEvaluation()
        {
            _currentEvaluationEnumerator = new EvaluationEnumerator(this);
            return _currentEvaluationEnumerator;
        }

        public bool IsReferenced(RefBase reference)
        {
            VerifyWithoutUpdatingPendingVolatileFormulas();

            if (reference.IsInCalcNetwork == false)
                return false;

            return HasSuccessorsResolved(reference);
        }

        /// <summary>
        /// A cached value loaded with the file is accepted as the formula's result unless the
        /// formula must be recalculated on load.
        /// </summary>
        public void OnCachedValueLoaded(CellCalcReference calcReference)
        {
            SingleTargetFormula formula = calcReference.Formula;

            // A formula with a hyperlink function still needs to be recalculated after loading.
            if (formula != null && !formula.IsDirtyOnLoad && !formula.HasHyperlink)
            {
                // Formulas that may use dynamic references are still calculated, to discover their
                // dependencies, but the calculated value is ignored once so the loaded value
                // stays.
                if (!formula.MayUseDynamicReferences)
                {
                    calcReference.HasNewFormulaToBeCalculated = false;
                    return;
                }

                _hasIgnoreNextCalculatedValueItems = true;
                calcReference.IgnoreNextCalculatedValue = true;
            }
        }

        /// <summary>
        /// Removes a dependency found during calculation; if both ends were in one circularity,
        /// that stretch of the chain is resorted since the cycle may be broken.
        /// </summary>
        public void RemoveDynamicDependency(RefBase predecessor, RefBase successor)
        {
            predecessor.RemoveSuccessor(successor);

            // A null component with a true result means the two references are the same node, so
            // no resort is needed.
            if (AreInSameStronglyConnectedComponent(predecessor, successor, out StronglyConnectedComponent scc) && scc != null)
            {
                bool predecessorHigherInCalcNetwork = predecessor.CalcNetworkFinishTime < successor.CalcNetworkFinishTime;
                RefBase rangeStart = scc.GetStartOfComponent(predecessorHigherInCalcNetwork ? predecessor : successor);
                RefBase rangeEnd   = scc.GetEndOfComponent(predecessorHigherInCalcNetwork ? successor : predecessor);

                // we need to resort from the start of the relevant strongly connected component
                // to the end of the strongly connected component after removing all the nodes
                // from that range.
                ResortSegment(rangeStart, rangeEnd);
            }

            // If after removing this reference there are no other successors and no predecessors for the
            // predecessor, then remove it from the dependency graph.
            if (HasSuccessorsResolved(predecessor) == false && predecessor.Predecessors.Any() == false)
            {
                _allReferences.Remove(predecessor);
                predecessor.ResetCalcNetworkInfo();
            }
        }

        public void RemoveFormula(SingleTargetFormula formula)
        {
            DirtyGraph();

            RefBase targetReference = formula.TargetReference;

            targetReference.HasNewFormulaToBeCalculated = false;
            // The target is dirtied so downstream cells recalculate without the removed formula.
            DirtyReference(targetReference);

            _allReferencesWithFormulas.Remove(targetReference);
            _volatileReferences.Remove(targetReference);
        }

        public void Verify(bool verifyLinksOnly = false)
        {
            VerifyWithoutUpdatingPendingVolatileFormulas();

            if (_shouldDirtyVolatileFormulas && verifyLinksOnly == false)
                DirtyVolatileFormulas();
        }

        /// <summary>
        /// Rebuilds the whole chain from the formula set when it was marked stale, keeping which
        /// references were dirty across the rebuild.
        /// </summary>
        private void VerifyWithoutUpdatingPendingVolatileFormulas()
        {
            if (_isGraphDirty == false)
                return;

            // Dirty flags are collected before Reset because Reset clears the chain the walk
            // needs.
            HashSet<RefBase> dirtyReferences = GetDirtyReferences();

            _allReferences.Reset();

            _regionsInGraph.Clear();
            _stronglyConnectedComponents.Clear();

            // we need to insert all the formulas in the network first because we want the formulas
            // to be at the highest point in the network
            AddReferencesToNetwork(_allReferencesWithFormulas, null, false, 0);

            // Only references that made it back into the rebuilt chain regain their dirty flag.
            foreach (RefBase reference in dirtyReferences)
            {
                if (reference.IsInCalcNetwork)
                    reference.IsDirty = true;
            }

            // Newly added formulas are dirtied along with their successors, once; the flag is then
            // cleared so a later rebuild does not repeat it.
            foreach (RefBase reference in _allReferencesWithFormulas)
            {
                if (reference.HasNewFormulaToBeCalculated)
                {
                    DirtyReference(reference);
                    reference.HasNewFormulaToBeCalculated = false;
                }
            }

            _isGraphDirty = false;
        }
        #endregion // Public Members

        #region Private Members

        /// <summary>
        /// Inserts references, plus any predecessors not yet in the chain, before
        /// referenceAfterAddedReferences (or at the end when null), in topological order. Circular
        /// groups are found with a second, successor-direction search, as in Kosaraju's algorithm.
        /// </summary>
        public void AddReferencesToNetwork(IEnumerable<RefBase> references, RefBase referenceAfterAddedReferences, 
            bool wereReferencesAlreadyInNetwork, int suggestedStartTime)
        {
            List<RefBase> referencesOrderedByFinishTime = new List<RefBase>();
            int time = suggestedStartTime;
            // When the references were already in the chain their successor edges exist, so the
            // predecessor search does not add them again.
            bool shouldAddSuccessorsInDfsSearch = !wereReferencesAlreadyInNetwork;

            foreach (RefBase reference in references)
            {
                if (reference.CalcNetworkSortState == NodeState.NotVisited)
                    DepthFirstSearchPredecessorsOutOfNetwork(reference, shouldAddSuccessorsInDfsSearch, ref time, referencesOrderedByFinishTime);
            }

            // the finish time list will contain them is reverse order
            foreach (RefBase reference in referencesOrderedByFinishTime)
            {
                // Clear the sort state of this node now that we are done with the dfs search.
                reference.CalcNetworkSortState = NodeState.NotVisited;

                // Regions are indexed only on first insertion so cells inside them report the
                // region as a successor.
                if (wereReferencesAlreadyInNetwork == false)
                {
                    RegionCalcReferenceBase regionReference = reference as RegionCalcReferenceBase;

                    if (regionReference != null)
                        OnRegionAddedToNetwork(regionReference);
                }
            }

            // Work backwards through the references because they need to be inserted in reversed order.
            RefBase referenceToInsertBefore = referenceAfterAddedReferences;

            // the set of references from the dfs
            List<RefBase> stronglyConnectedComponent = new List<RefBase>();
            // Walking in reverse finish order visits roots first, so each successor search
            // collects exactly one strongly connected component.
            for (int i = referencesOrderedByFinishTime.Count - 1; i >= 0; i--)
            {
                RefBase reference = referencesOrderedByFinishTime[i];

                // Only if this reference hasn't been inserted into the network already.
                if (reference.IsInCalcNetwork == false)
                {
                    bool isCircularity;
                    DepthFirstSearchSuccessorsOutOfNetwork(reference, ref time, out isCircularity, stronglyConnectedComponent);
                    // Members of a cycle have no dependency order, so they are ordered by sheet,
                    // row and column.
                    if (stronglyConnectedComponent.Count > 1)
                        SortStronglyConnectedComponent(stronglyConnectedComponent);

                    if (isCircularity)
                        _stronglyConnectedComponents.Add(new StronglyConnectedComponent(stronglyConnectedComponent));

                    // Becomes false as soon as the circularity has any member other than a named
                    // reference.
                    bool anyCircularitiesAreNamedReferenceOnly = true;
                    if (isCircularity)
                    {
                        // figure out if the circularity contains any formulas. if not, we'll do something different later on.
                        for (int j = stronglyConnectedComponent.Count - 1; j >= 0; j--)
                        {
                            RefBase referenceInComponent = stronglyConnectedComponent[j];

                            if ((referenceInComponent is NamedCalcReference) == false)
                                anyCircularitiesAreNamedReferenceOnly = false;
                        }
                    }

                    // Inserting each member before the previous one, iterating from the end,
                    // leaves the component in list order in the chain.
                    for (int j = stronglyConnectedComponent.Count - 1; j >= 0; j--)
                    {
                        RefBase referenceInComponent = stronglyConnectedComponent[j];

                        // We no longer create nodes for errors so we just have a static instance.
                        if (referenceInComponent == ExcelReferenceError.Instance)
                            continue;

                        
                        _allReferences.AddBefore(referenceAfterAddedReferences, referenceInComponent);
                        referenceAfterAddedReferences = referenceInComponent;

                        if (isCircularity)
                        {
                            referenceInComponent.IsInCircularity = true;
                            referenceInComponent.IsInNamedReferenceOnlyCircularity = anyCircularitiesAreNamedReferenceOnly;
                        }
                    }

                    stronglyConnectedComponent.Clear();
                }
            }

            // Both the last inserted reference and the original following node may carry finish
            // times that clash with their new neighbours.
            EnsureFinishTimesDontOverlap(referenceAfterAddedReferences);
            EnsureFinishTimesDontOverlap(referenceToInsertBefore);
        }

        /// <summary>
        /// Region membership of a cell is resolved through the region lookup table, so no explicit
        /// edge from a cell to a region is stored.
        /// </summary>
        private static void AddSuccessorResolved(RefBase predecessor, RefBase successor)
        {
            if ((predecessor is CellCalcReference) && (successor is RegionCalcReferenceBase))
                return;

            predecessor.AddSuccessor(successor);
        }

        private bool AreInSameStronglyConnectedComponent(RefBase reference1, RefBase reference2)
        {
            return AreInSameStronglyConnectedComponent(reference1, reference2, out StronglyConnectedComponent scc);
        }

        /// <summary>
        /// Matches only references that are both flagged as in a circularity; component is left
        /// null when the two are the same reference.
        /// </summary>
        private bool AreInSameStronglyConnectedComponent(RefBase reference1, RefBase reference2, out StronglyConnectedComponent component)
        {
            component = null;

            if (reference1.IsInCircularity == false || reference2.IsInCircularity == false)
                // If one of these references is not in a circularity, then it can not possibly be in the same strongly
                // connected component.
                return false;

            if (reference1 == reference2)
                // If they're the same reference and they're in a circularity, then yes, they're in the same strongly connected component.
                return true;

            component = GetStronglyConnectedComponent(reference1);

            if (component != null)
                return component.Contains(reference2);

            return false;
        }

        /// <summary>
        /// Drops components whose members were removed from the chain, so they are rebuilt when
        /// reinserted.
        /// </summary>
        private void CleanupStronglyConnectedComponents()
        {
            // loop backwards so we don't have to deal with the index moving.
            for (int i = _stronglyConnectedComponents.Count - 1; i >= 0; i--)
            {
                // if the component is not in the calc network, then remove it
                if (_stronglyConnectedComponents[i].IsInCalcNetwork() == false)
                    _stronglyConnectedComponents.RemoveAt(i);
            }
        }

        /// <summary>
        /// Iterative depth-first search that uses explicit stacks, to avoid deep recursion on long
        /// dependency chains. It assigns finish times, moving forwards or backwards in time, and
        /// reports a cycle when an edge reaches a node still being visited.
        /// </summary>
        private void DepthFirstSearchOutOfNetwork<TRef>(RefBase reference, bool isForwardsTime, ref int time, 
            out bool isCircularity, List<RefBase> referencesOrderedByFinishTime, Func<RefBase, IEnumerable<TRef>> getEdgesCallback, Action<RefBase, RefBase> onEdgeDiscoveredAction)
            where TRef: IExcelCalcReference
        {
            isCircularity = false;
            // A reference already in the chain is a boundary: neither it nor anything reached
            // through it is searched.
            if (reference.IsInCalcNetwork)
                return;

            // This stack contains the references deeper into the algorithm that we've put off visiting yet.
            Stack<RefBase> visitingReferences = new Stack<RefBase>();
            // This stack contains the remaining references in an enumerator. We store them as a stack because while
            // the depth first search is in process, the current (topmost) enumerator contains the de-facto state of 
            // the search. Once we've exhausted the enumerator, we clear out the remaining state and fully back out o
            // f the search for this portion of it.
            Stack<IEnumerator<TRef>> visitingReferenceEdges = new Stack<IEnumerator<TRef>>();

            // First set up the state:
            // a) start off being like we just entered the first reference 
            // (see StartVisitingReference for a full description of what happens)
            StartVisitingReference<TRef>(reference, isForwardsTime, ref time, getEdgesCallback,
                visitingReferences, visitingReferenceEdges);

            while (visitingReferences.Count != 0)
            {
                RefBase visitingReference = visitingReferences.Peek();
                IEnumerator<TRef> visitingReferenceEdgesEnumerator = visitingReferenceEdges.Peek();

                bool wasNewReferenceVisited = false;
                // Advances the top enumerator only until one unvisited node is pushed, so the new
                // node is expanded before its siblings.
                while (wasNewReferenceVisited == false && visitingReferenceEdgesEnumerator.MoveNext())
                {
                    RefBase referenceExpansion = visitingReferenceEdgesEnumerator.Current as RefBase;
                    if (referenceExpansion != null)
                    {
                        if (onEdgeDiscoveredAction != null)
                            onEdgeDiscoveredAction(referenceExpansion, visitingReference);

                        switch (referenceExpansion.CalcNetworkSortState)
                        {
                            case NodeState.NotVisited:
                                if (referenceExpansion.IsInCalcNetwork == false)
                                {
                                    StartVisitingReference<TRef>(referenceExpansion, isForwardsTime, ref time, getEdgesCallback, 
                                        visitingReferences, visitingReferenceEdges);
                                    wasNewReferenceVisited = true;
                                }
                                break;
                            case NodeState.Visiting:
                                isCircularity = true;
                                break;
                            case NodeState.Visited:
                                // do nothing
                                break;
                        }
                    }
                }

                if (wasNewReferenceVisited == false)
                {
                    // If we get here, we've visited all the nodes from this node, so we're finishing this node.
                    referencesOrderedByFinishTime.Add(visitingReference);
                    FinishVisitingReference<TRef>(visitingReference, isForwardsTime, ref time, visitingReferenceEdgesEnumerator,
                        visitingReferences, visitingReferenceEdges);
                }
            }

            // the dfs can be done regardless of the direction in time but always generates references into the list as if we're 
            // moving forwards in time. if we're going backwards in time, then the list needs to be reversed.
            if (isForwardsTime == false && referencesOrderedByFinishTime.Count != 1)
                referencesOrderedByFinishTime.Reverse();
        }

        private void DepthFirstSearchPredecessorsOutOfNetwork(RefBase reference, bool populateSuccessors, ref int time, List<RefBase> referencesOrderedByFinishTime)
        {
            Func<RefBase, IEnumerable<IExcelCalcReference>> getPredecessorsCallback  = DFSGetPredecessors;
            Action<RefBase, RefBase>                        addSuccessorCallback     = populateSuccessors ? DFSAddSuccessorCallback : null;

            DepthFirstSearchOutOfNetwork<IExcelCalcReference>(reference, true, ref time, out bool isCircularity, referencesOrderedByFinishTime, getPredecessorsCallback, addSuccessorCallback);
        }

        private void DepthFirstSearchSuccessorsOutOfNetwork(RefBase reference, ref int time, out bool isCircularity, List<RefBase> referencesOrderedByFinishTime)
        {
            Func<RefBase, IEnumerable<RefBase>>  getSuccessorsCallback = DFSGetSuccessors;
            DepthFirstSearchOutOfNetwork<RefBase>(reference, false, ref time, out isCircularity, referencesOrderedByFinishTime, getSuccessorsCallback, null);
        }

        private void DirtyGraph()
        {
            _isGraphDirty = true;
        }

        /// <summary>
        /// Besides marking the reference, notifies a data table that uses the cell as an external
        /// input so the table is recomputed; skipped while tables are being evaluated.
        /// </summary>
        private void DirtySingleReference(RefBase reference)
        {
            // We are recursively dirtying the graph, so when we get to a reference that is already dirty,
            // we should not dirty it again (it was already dirtied and the work is done from then on)
            if (reference.IsDirty)
                return;

            reference.IsDirty = true;

            if (!_calcEngine.IsEvaluatingDataTables)
            {
                CellCalcReference cellReference = reference as CellCalcReference;
                if (cellReference != null)
                {
                    WorksheetDataTable dataTable = cellReference.Row.GetDataTableFromExternalCellInternal(cellReference.ColumnIndex);

                    if (dataTable != null)
                        _calcEngine.NotifyDataTableModified(dataTable);
                }
            }
        }

        /// <summary>
        /// Restores strictly increasing finish times along the linked list starting at the given
        /// node. Null input, or a node with no previous reference, is a no-op.
        /// </summary>
        private static void EnsureFinishTimesDontOverlap(RefBase referencePotentallyOverlappingPrevious)
        {
            if (referencePotentallyOverlappingPrevious == null)
                return;

            RefBase reference = referencePotentallyOverlappingPrevious.PreviousReferenceInCalcNetwork;

            if (reference == null)
                return;

            while (referencePotentallyOverlappingPrevious != null && referencePotentallyOverlappingPrevious.CalcNetworkFinishTime <= reference.CalcNetworkFinishTime)
            {
                RefBase next = referencePotentallyOverlappingPrevious.NextReferenceInCalcNetwork;
                int overlappingPreviousDelta = reference.CalcNetworkFinishTime + 1;
                if (next != null && overlappingPreviousDelta < next.CalcNetworkFinishTime)
                    referencePotentallyOverlappingPrevious.CalcNetworkFinishTime = overlappingPreviousDelta;
                else
                    referencePotentallyOverlappingPrevious.CalcNetworkFinishTime = reference.CalcNetworkFinishTime + SafeFinishTimeGap;

                reference = referencePotentallyOverlappingPrevious;
                referencePotentallyOverlappingPrevious = referencePotentallyOverlappingPrevious.NextReferenceInCalcNetwork;
            }
        }

        /// <summary>
        /// Disposes the enumerator so any region lookup it holds is released, stamps the finish
        /// time, and pops both stacks together to keep them in step.
        /// </summary>
        private static void FinishVisitingReference<TRef>(RefBase visitingReference, bool isForwardsTime, ref int time, IEnumerator<TRef> edgesEnumerator,
            Stack<RefBase> visitingReferences, Stack<IEnumerator<TRef>> visitingReferenceEdges)
            where TRef: IExcelCalcReference
        {
            // Be sure releae the state that we were holding for the backtracking.
            edgesEnumerator.Dispose();

            // Done visiting this reference, so timestamp it.
            if (isForwardsTime)
                visitingReference.CalcNetworkFinishTime = ++time;
            else
                visitingReference.CalcNetworkFinishTime = time--;

            // Now, we've expanded all the nodes from this one, so finalize it.
            visitingReference.CalcNetworkSortState = NodeState.Visited;

            // And backtrack until we pop another item from the stack.
            visitingReferences.Pop();
            visitingReferenceEdges.Pop();
        }

        /// <summary>
        /// Returns the predecessor and everything upstream, with no particular order; the HashSet
        /// also stops repeat visits in cycles.
        /// </summary>
        private HashSet<RefBase> GatherPredecessors(RefBase predecessor)
        {
            HashSet<RefBase> predecessorsSemiSorted = new HashSet<RefBase>()
            {
                predecessor
            };

            Queue<RefBase> predecessorsToCheck = new Queue<RefBase>();
            predecessorsToCheck.Enqueue(predecessor);

            while (predecessorsToCheck.Count != 0)
            {
                RefBase reference = predecessorsToCheck.Dequeue();

                foreach (IExcelCalcReference iPredecessor in reference.Predecessors)
                {
                    RefBase predecssor2 = iPredecessor as RefBase;
                    if (predecssor2 != null && predecessorsSemiSorted.Add(predecssor2))
                        predecessorsToCheck.Enqueue(predecssor2);
                }
            }

            return predecessorsSemiSorted;
        }

        /// <summary>
        /// Returns the successor and everything downstream, including regions that contain
        /// downstream cells.
        /// </summary>
        private HashSet<RefBase> GatherSuccessors(RefBase successor)
        {
            HashSet<RefBase> successorsSemiSorted = new HashSet<RefBase>()
            {
                successor
            };

            Queue<RefBase> successorsToCheck = new Queue<RefBase>();
            successorsToCheck.Enqueue(successor);

            while (successorsToCheck.Count != 0)
            {
                RefBase reference = successorsToCheck.Dequeue();

                foreach (RefBase successor2 in GetSuccessorsResolved(reference))
                {
                    if (successorsSemiSorted.Add(successor2))
                        successorsToCheck.Enqueue(successor2);
                }
            }


            return successorsSemiSorted;
        }

        private HashSet<RefBase> GetDirtyReferences()
        {
            HashSet<RefBase> dirtyReferences = new HashSet<RefBase>();

            for (RefBase reference = _allReferences.FirstReference; reference != null; reference = reference.NextReferenceInCalcNetwork)
            {
                if (reference.IsDirty)
                    dirtyReferences.Add(reference);
            }

            return dirtyReferences;
        }

        /// <summary>
        /// A cell with no worksheet, or on a sheet with no indexed regions, yields the shared empty
        /// result.
        /// </summary>
        private RegionLookupTable<RegionCalcReferenceBase>.Result GetRegionsInGraphContainingCell(CellCalcReference cellReference)
        {
            if ((cellReference.Worksheet == null) || (_regionsInGraph.TryGetValue(cellReference.Worksheet, out RegionLookupTable<RegionCalcReferenceBase> regionLookupTable) == false))
                return _emptyRegion;

            return regionLookupTable.GetItemsContainingCell(cellReference.Row.Index, cellReference.ColumnIndex);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
        private StronglyConnectedComponent GetStronglyConnectedComponent(RefBase reference)
        {
            foreach (StronglyConnectedComponent stronglyConnectedComponent in _stronglyConnectedComponents)
            {
                if (stronglyConnectedComponent.Contains(reference))
                    return stronglyConnectedComponent;
            }

            return null;
        }

        /// <summary>
        /// Successors of a cell also include every indexed region that contains it. The lookup
        /// result is disposed here when unused, and otherwise handed to the returned enumerable to
        /// dispose.
        /// </summary>
        private IEnumerable<RefBase> GetSuccessorsResolved(RefBase reference)
        {
            IEnumerable<RefBase> successors = reference.GetSuccessors();

            CellCalcReference cellReference = reference as CellCalcReference;
            if (cellReference != null)
            {
                RegionLookupTable<RegionCalcReferenceBase>.Result regionLookupResult = GetRegionsInGraphContainingCell(cellReference);

                if (regionLookupResult.HasItems)
                    return new SuccessorsResolvedEnumerable(successors, regionLookupResult);
                else
                    regionLookupResult.Dispose();
            }

            return successors;
        }

        private bool HasSuccessorsResolved(RefBase reference)
        {
            if (reference.HasSuccessors)
                return true;

            CellCalcReference cellReference = reference as CellCalcReference;
            if (cellReference != null)
            {
                RegionLookupTable<RegionCalcReferenceBase>.Result regionLookupResult = GetRegionsInGraphContainingCell(cellReference);

                bool hasItems;
                try
                {
                    hasItems = regionLookupResult.HasItems;
                }
                finally
                {
                    regionLookupResult.Dispose();
                }

                return hasItems;
            }

            return false;
        }

        private void OnRegionAddedToNetwork(RegionCalcReferenceBase  regionReference)
        {
            Worksheet worksheet = regionReference.Worksheet;
            if (worksheet == null)
                return;

            if (_regionsInGraph.TryGetValue(worksheet, out RegionLookupTable<RegionCalcReferenceBase> regionLookupTable) == false)
            {
                regionLookupTable = new RegionLookupTable<RegionCalcReferenceBase>(worksheet);
                _regionsInGraph[worksheet] = regionLookupTable;
            }

            regionLookupTable.Add(regionReference.Region, regionReference);
        }

        /// <summary>
        /// Removes a run of the chain and reinserts it with a fresh search, starting just before
        /// the run's first finish time so its new times fit before referenceAfter.
        /// </summary>
        private void ResortSegment(RefBase segmentStart, RefBase segmentEnd)
        {
            RefBase referenceAfter = segmentEnd.NextReferenceInCalcNetwork;

            // keep track of the calc network info for us to figure out how to re-insert later.
            int finishTime = segmentStart.CalcNetworkFinishTime;

            // remove the nodes in the range from the calc network and reset their network info
            List<RefBase> belowAddedReferences = new List<RefBase>();
            for (RefBase reference = segmentStart; reference != referenceAfter;)
            {
                RefBase nextReference = reference.NextReferenceInCalcNetwork;

                reference.CalcNetworkSortState = NodeState.NotVisited;
                _allReferences.Remove(reference);

                belowAddedReferences.Add(reference);
                reference = nextReference;
            }

            // Clear out the strongly connected components that are no longer in the calc network.
            //
            CleanupStronglyConnectedComponents();

            int suggestedStartTime = finishTime -1;

            AddReferencesToNetwork(belowAddedReferences, referenceAfter, true, suggestedStartTime);
        }

        /// <summary>
        /// Shell sort in which references trade finish times as they move, so the set of finish
        /// times stays at the same positions in the list.
        /// </summary>
        private void ShellSortReferences(List<RefBase> referencesInComponent, IComparer<RefBase> comparer)
        {
            // The references keep the finish times of the positions they are moved into.
            foreach (int gap in ShellSortGaps)
            {
                for (int i = gap; i < referencesInComponent.Count; i++)
                {
                    RefBase reference = referencesInComponent[i];
                    int finishTime = reference.CalcNetworkFinishTime;

                    int j = i;
                    for (; j >= gap && comparer.Compare(referencesInComponent[j - gap], reference) > 0; j -= gap)
                    {
                        RefBase shiftedReference = referencesInComponent[j - gap];
                        int shiftedFinishTime = shiftedReference.CalcNetworkFinishTime;
                        shiftedReference.CalcNetworkFinishTime = finishTime;
                        finishTime = shiftedFinishTime;
                        referencesInComponent[j] = shiftedReference;
                    }

                    reference.CalcNetworkFinishTime = finishTime;
                    referencesInComponent[j] = reference;
                }
            }
        }

        private void SortStronglyConnectedComponent(List<RefBase> referencesInComponent)
        {
            ShellSortReferences(referencesInComponent, StronglyConnectedComponentSorter.Instance);
        }

        [SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId = "int", Justification = "We're shadowing the 'time' used in the graph tracking as a counter.")]
        private static void StartVisitingReference<TRef>(RefBase reference, bool isForwardsTime, ref int time, Func<RefBase, IEnumerable<TRef>> getEdgesCallback,
            Stack<RefBase> visitingReferences, Stack<IEnumerator<TRef>> visitingReferenceEdges)
            where TRef: IExcelCalcReference
        {
            // Visiting this node now.
            reference.CalcNetworkSortState = NodeState.Visiting;

            // Timestamp that we are on this node in the sort.
            if (isForwardsTime)
                ++time;
            else
                --time;

            // Push this reference onto the visiting list so we can be sure that it is visited before we exit the function.
            visitingReferences.Push(reference);

            // Push an iterator onto the visiting iterator list that we will keep moving along as long as we have any other
            // nodes below us to visit.
            visitingReferenceEdges.Push(getEdgesCallback(reference).GetEnumerator());

            // At this point, we recurse into the search of the first reference (here) until we run out of references
            // to move down. We don't actually recurse any further, but the first item to finalize will be the lowest node
            // on the given path, and thus the first one to appear in our dependency list.
        }

        // insert the node at the appropriate location in the network
        private void TryInsertNewPredecessor(RefBase predecessor, RefBase suggestedReferenceAfterPredecessor, bool forceInsert)
        {
            if (forceInsert == false && !HasSuccessorsResolved(predecessor))
                return;

            // a) if this is a cell reference, then just insert it at the top of the network
            CellCalcReference cellReference = predecessor as CellCalcReference;
            if (cellReference != null)
            {
                // A cell has no predecessors, so it goes first with a finish time
                // SafeFinishTimeGap below the current first reference.
                predecessor.CalcNetworkFinishTime = _allReferences.FirstReference.CalcNetworkFinishTime - SafeFinishTimeGap;
                _allReferences.AddToBeginning(predecessor);
                return;
            }

            // b) If the predecessor is not a cell reference, then gather every upstream reference and insert
            // the ones that are out of the network after the last upstream reference already in it.

            // Set this value to be the one after which we insert all the references that we gather.
            RefBase referenceToInsertAfter = null;

            // determine the referenceAfterAddedReferences
            HashSet<RefBase> referencesUpstreamOfReference = GatherPredecessors(predecessor);
            {
                foreach (RefBase upstreamReference in referencesUpstreamOfReference)
                {
                    if (upstreamReference.IsInCalcNetwork == false)
                    {
                        // not yet in the graph so when added setting it connected will be a no-op
                        upstreamReference.CalcNetworkSortState = NodeState.NotVisited;
                        continue;
                    }

                    if ((referenceToInsertAfter == null) || (referenceToInsertAfter.CalcNetworkFinishTime < upstreamReference.CalcNetworkFinishTime))
                        referenceToInsertAfter = upstreamReference;
                }
            }

            // The start time is pushed back by count times SafeFinishTimeGap so enough room is
            // left for every gathered reference before the following node; e.g. 3 references
            // before time 100 start at 94.
            int count = referencesUpstreamOfReference.Count;
            RefBase referenceAfterAddedReferences;
            int time;

            if (referenceToInsertAfter != null)
            {
                // put the references after the last upstream reference encountered (that was already in the graph)
                referenceAfterAddedReferences = referenceToInsertAfter.NextReferenceInCalcNetwork;
                time = referenceToInsertAfter.CalcNetworkFinishTime + SafeFinishTimeGap;
            }
            else if (suggestedReferenceAfterPredecessor != null)
            {
                // if none of the upstream references were in the graph and we received a suggestion for where we should put 
                // the reference in the network, then use that.
                referenceAfterAddedReferences = suggestedReferenceAfterPredecessor;

                RefBase suggestedPrevious = suggestedReferenceAfterPredecessor.PreviousReferenceInCalcNetwork;

                if (suggestedPrevious != null)
                    time = suggestedPrevious.CalcNetworkFinishTime + SafeFinishTimeGap;
                else
                {
                     time = suggestedReferenceAfterPredecessor.CalcNetworkFinishTime - count * SafeFinishTimeGap;
                }
            }
            else
            {
                // if none of these cases were true then insert it before the first reference of the network
                referenceAfterAddedReferences = _allReferences.FirstReference;
                time = referenceAfterAddedReferences.CalcNetworkFinishTime - count * SafeFinishTimeGap;
            }

            // add all of the references just past this gap
            AddReferencesToNetwork(referencesUpstreamOfReference, referenceAfterAddedReferences, false, time);
        }

        private static readonly RegionLookupTable<RegionCalcReferenceBase>.Result _emptyRegion = RegionLookupTable<RegionCalcReferenceBase>.Result.Empty;
        private static readonly Action<RefBase, RefBase>                                    DFSAddSuccessorCallback  = AddSuccessorResolved;
        private static readonly Func<RefBase, IEnumerable<IExcelCalcReference>>             DFSGetPredecessors       = reference => reference.Predecessors;
        private static readonly int[]                                                       ShellSortGaps            = new int[] { 701, 301, 132, 57, 23, 10, 4, 1 };

        #endregion // Private Members

        #endregion // Members

        #region Properties

        #region Public Properties

        public bool IsEmpty => _allReferences.FirstReference == null;

        #endregion // Public Properties

        #endregion // Properties

        #region Private class SuccessorsResolvedEnumerable

        private partial class SuccessorsResolvedEnumerable : IEnumerable<RefBase>, IEnumerator<RefBase>
        {
            #region Members

            private bool                                                   _isOnRegions;
            private readonly IEnumerable<RefBase>                          _successors;
            private IEnumerator<RefBase>                                   _successorsEnumerator;
            private readonly RegionLookupTable<RegionCalcReferenceBase>.Result _regionLookupResult;
            private List<RegionCalcReferenceBase>.Enumerator                _regionsContainingCell;

            #endregion // Members

            #region Construction

            public SuccessorsResolvedEnumerable(IEnumerable<RefBase> successors, RegionLookupTable<RegionCalcReferenceBase>.Result regionLookupResult)
            {
                _successors          = successors;
                _regionLookupResult  = regionLookupResult;
            }

            #endregion // Construction

            #region IEnumerable Implementation

            IEnumerator IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion // IEnumerable Implementation

            #region IEnumerator Implementation

            public RefBase Current => _isOnRegions ? _regionsContainingCell.Current : _successorsEnumerator.Current;

            void IDisposable.Dispose()
            {
                RegionLookupTable<RegionCalcReferenceBase>.Result localRegionLookupResult = _regionLookupResult;
                localRegionLookupResult.Dispose();
            }

            object IEnumerator.Current => Current;

            /// <summary>
            /// Yields the stored successors first, then the regions containing the cell.
            /// </summary>
            bool IEnumerator.MoveNext()
            {
                if (_isOnRegions == false)
                {
                    // if we can't move any further on the successors, switch to iterate over our region references
                    if (_successorsEnumerator.MoveNext() == false)
                    {
                        if (_regionLookupResult.HasItems == false)
                            return false;

                        _isOnRegions = true;
                    }
                    else
                    {
                        return true;
                    }
                }

                return _regionsContainingCell.MoveNext();
            }

            void IEnumerator.Reset()
            {
                throw new NotSupportedException();
            }

            #endregion // IEnumerator Implementation

        }

        #endregion // Private class SuccessorsResolvedEnumerable

        #region Private class EvaluationEnumerator

        private class EvaluationEnumerator : IEnumerator<RefBase>
        {
            private RefBase _current;
            private readonly DependencyGraph _dependencyGraph;
            private bool _isFinished = false;
            private RefBase _nextReferenceToEvaluate;

            public EvaluationEnumerator(DependencyGraph dependencyGraph)
            {
                _dependencyGraph = dependencyGraph;
                _nextReferenceToEvaluate = _dependencyGraph._allReferences.FirstReference;
            }

            public void Dispose()
            {
                _nextReferenceToEvaluate = null;
                _dependencyGraph._currentEvaluationEnumerator = null;
            }

            public RefBase Current => _current;

            object IEnumerator.Current => Current;

            /// <summary>
            /// Returns the next dirty reference in chain order. When the next position is null the
            /// walk restarts from the first reference, since MoveBack or a reset may have cleared
            /// it while dirty references remain.
            /// </summary>
            public bool MoveNext()
            {
                if (_isFinished)
                {
                    _current = null;
                    return false;
                }

                if (_nextReferenceToEvaluate == null)
                    _nextReferenceToEvaluate = _dependencyGraph._allReferences.FirstReference;

                if (_nextReferenceToEvaluate == null)
                {
                    _isFinished = true;
                    _current = null;
                    return false;
                }


                RefBase reference = _nextReferenceToEvaluate;
                for (; reference != null; reference = reference.NextReferenceInCalcNetwork)
                {
                    if (reference.IsDirty)
                        break;
                }
                _current = reference;

                // update the next item to the reference added to the network after it.
                if (_current != null)
                {
                    _nextReferenceToEvaluate = _current.NextReferenceInCalcNetwork;
                    return true;
                }
                else
                {
                    _isFinished = true;
                    _nextReferenceToEvaluate = null;
                    return false;
                }
            }

            public void Reset()
            {
                _isFinished = false;
                _nextReferenceToEvaluate = null;
            }

            /// <summary>
            /// Moves the resume point back to the nearest node not being relocated, so nodes moved
            /// further down the chain are still reached.
            /// </summary>
            public void MoveBack(HashSet<RefBase> itemsToExclude)
            {
                // move next should be the next one not in the items to exclude
                while (_nextReferenceToEvaluate != null && itemsToExclude.Contains(_nextReferenceToEvaluate))
                    _nextReferenceToEvaluate = _nextReferenceToEvaluate.PreviousReferenceInCalcNetwork;
            }
        }

        #endregion // Private class EvaluationEnumerator

        #region Private class FinishTimeSorter

        private class FinishTimeSorter : IComparer<RefBase>
        {
            public static readonly FinishTimeSorter Instance = new FinishTimeSorter();

            private FinishTimeSorter()
            {
            }

            int IComparer<RefBase>.Compare(RefBase x, RefBase y)
            {
                if (x.CalcNetworkFinishTime < y.CalcNetworkFinishTime)
                    return -1;
                if (x.CalcNetworkFinishTime > y.CalcNetworkFinishTime)
                    return 1;
                return 0;
            }
        }

        #endregion // Private class FinishTimeSorter

        #region Private class StronglyConnectedComponent

        /// <summary>
        /// A set of references that depend on each other in a cycle; they share no dependency order
        /// and are recalculated together.
        /// </summary>
        private class StronglyConnectedComponent
        {
            #region Member Variables

            private readonly HashSet<RefBase> _references;

            #endregion // Member Variables

            #region Construction/Initialization

            public StronglyConnectedComponent(IEnumerable<RefBase> vertices)
            {
                _references = new HashSet<RefBase>(vertices);
            }

            #endregion // Construction/Initialization

            #region Members

            #region Public Members
            public bool Contains(RefBase reference)
            {
                return _references.Contains(reference);
            }

            public void DirtyComponent(DependencyGraph graph)
            {
                foreach (RefBase reference in _references)
                    graph.DirtyReference(reference);
            }

            /// <summary>
            /// Widens the range backwards over adjacent chain entries that belong to this
            /// component.
            /// </summary>
            public RefBase GetStartOfComponent(RefBase referenceInComponent)
            {
                RefBase prevReference = referenceInComponent.PreviousReferenceInCalcNetwork;

                while (prevReference != null && prevReference.IsInCircularity && Contains(prevReference))
                {
                    referenceInComponent = prevReference;
                    prevReference = referenceInComponent.PreviousReferenceInCalcNetwork;
                }

                return referenceInComponent;
            }

            public RefBase GetEndOfComponent(RefBase referenceInComponent)
            {
                RefBase nextReference = referenceInComponent.NextReferenceInCalcNetwork;

                while (nextReference != null && nextReference.IsInCircularity && Contains(nextReference))
                {
                    referenceInComponent = nextReference;
                    nextReference = referenceInComponent.NextReferenceInCalcNetwork;
                }

                return referenceInComponent;
            }

            public bool IsInCalcNetwork()
            {
                // Decides from the first member only; an empty component counts as not in the
                // network.
                foreach (RefBase reference in _references)
                {
                    bool result = reference.IsInCalcNetwork;
                    return result;
                }

                return false;
            }
            #endregion // Public Members

            #endregion // Members
        }

        #endregion // Private class StronglyConnectedComponent

        #region Private class StronglyConnectedComponentSorter

        private class StronglyConnectedComponentSorter : IComparer<RefBase>
        {
            public static readonly StronglyConnectedComponentSorter Instance = new StronglyConnectedComponentSorter();

            private StronglyConnectedComponentSorter()
            {
            }

            [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0")]
            int IComparer<RefBase>.Compare(RefBase x, RefBase y)
            {
                CellCalcReference cellX = x as CellCalcReference;
                CellCalcReference cellY = y as CellCalcReference;

                // Anything other than two cells compares equal, so those references keep their
                // relative order.
                if (cellX == null || cellY == null)
                    return 0;

                // Subtraction of non-negative indices cannot overflow here.
                int compare = cellX.Worksheet.Index - cellY.Worksheet.Index;
                if (compare != 0)
                    return compare;

                compare = cellX.Row.Index - cellY.Row.Index;
                if (compare != 0)
                    return compare;

                compare = cellX.ColumnIndex - cellY.ColumnIndex;
                if (compare != 0)
                    return compare;

                // they're equal
                return 0;
            }
        }

        #endregion // Private class StronglyConnectedComponentSorter
    }
}
