/*
 * Keeps an ordered chain of RefBase objects for the calculation network, storing the links in the
 * RefBase objects themselves (NextReferenceInCalcNetwork and PreviousReferenceInCalcNetwork),
 * while this class holds only the two ends. Insertions rewire the neighbours' links, update the
 * ends and set IsInCalcNetwork. Remove uses that flag to ignore objects not marked as in the
 * chain. Enumeration walks the next links from the first object, so it follows whatever links
 * exist at each step.
 */
#region Using Directives

using System.Collections.Generic;
using System.Collections;
using Infragistics.Documents.Excel.FormulaUtilities.CalcEngine;

#endregion  // Using Directives


namespace Infragistics.Documents.Excel.CalcEngine
{
    // This is a doubly linked list
    
    internal class CalculationNetworkLinkedList : IEnumerable<RefBase>
    {
        /// <summary>
        /// Head and tail of the chain; both are null when it is empty, and both point at the same
        /// object when it holds one.
        /// </summary>
        private RefBase _firstReference;
        private RefBase _lastReference;
       
        public CalculationNetworkLinkedList()
        {
        }

        /// <summary>
        /// Lazy walk: the current object's next link is read only when the caller asks for the
        /// following item, and the walk ends at the first null link.
        /// </summary>
        public IEnumerator<RefBase> GetEnumerator()
        {
            RefBase currentReference = _firstReference;
            while (currentReference != null)
            {
                yield return currentReference;
                currentReference = currentReference.NextReferenceInCalcNetwork;
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// A null afterNode means insert at the front, which is why AddToBeginning passes null. For
        /// A,B, AddAfter(A, C) sets C's previous to A, B's previous to C, C's next to B and A's
        /// next to C, giving A,C,B with B still last.
        /// </summary>
        public void AddAfter(RefBase afterNode, RefBase value)
        {
            if (afterNode == null)
            {
                if (_firstReference != null)
                {
                    _firstReference.PreviousReferenceInCalcNetwork = value;
                }

                value.NextReferenceInCalcNetwork = _firstReference;
                _firstReference = value;


                // Only when the chain was empty does the new front also become the tail.
                if (_lastReference == null)
                {
                    _lastReference = value;
                }
            }
            else
            {
                value.PreviousReferenceInCalcNetwork = afterNode;

                if (afterNode.NextReferenceInCalcNetwork != null)
                {
                    afterNode.NextReferenceInCalcNetwork.PreviousReferenceInCalcNetwork = value;
                    value.NextReferenceInCalcNetwork = afterNode.NextReferenceInCalcNetwork;
                }

                afterNode.NextReferenceInCalcNetwork = value;

                if (_lastReference == afterNode)
                {
                    _lastReference = value;
                }
            }

            value.IsInCalcNetwork = true;
        }

        /// <summary>
        /// Mirror of AddAfter: a null beforeNode means append at the end, which AddToEnd relies on.
        /// </summary>
        public void AddBefore(RefBase beforeNode, RefBase value)
        {
            if (beforeNode == null)
            {
                if (_lastReference != null)
                {
                    _lastReference.NextReferenceInCalcNetwork = value;
                }

                value.PreviousReferenceInCalcNetwork = _lastReference;
                _lastReference = value;

                if (_firstReference == null)
                {
                    _firstReference = value;
                }
            }
            else
            {
                value.NextReferenceInCalcNetwork = beforeNode;

                if (beforeNode.PreviousReferenceInCalcNetwork != null)
                {
                    beforeNode.PreviousReferenceInCalcNetwork.NextReferenceInCalcNetwork = value;
                    value.PreviousReferenceInCalcNetwork = beforeNode.PreviousReferenceInCalcNetwork;
                }

                beforeNode.PreviousReferenceInCalcNetwork = value;

                // The head must move when inserting before the first object, or FirstReference and
                // enumeration would skip the new one.
                if (_firstReference == beforeNode)
                {
                    _firstReference = value;
                }
            }

            value.IsInCalcNetwork = true;
        }

        public void AddToBeginning(RefBase value)
        {
            this.AddAfter(null, value);
        }

        public void AddToEnd(RefBase value)
        {
            this.AddBefore(null, value);
        }

        public void Remove(RefBase value)
        {
            // Objects not flagged as in the chain are left alone, so a second Remove of the same
            // object does nothing.
            if (!value.IsInCalcNetwork)
            {
                return;
            }
  
            // Ends are moved before the neighbours are joined, so removing the only object leaves
            // both ends null.
            if (_firstReference == value)
            {
                _firstReference = value.NextReferenceInCalcNetwork;
            }

            if (_lastReference == value)
            {
                _lastReference = value.PreviousReferenceInCalcNetwork;
            }

            if (value.NextReferenceInCalcNetwork != null)
            {
                value.NextReferenceInCalcNetwork.PreviousReferenceInCalcNetwork = value.PreviousReferenceInCalcNetwork;
            }

            if (value.PreviousReferenceInCalcNetwork != null)
            {
                value.PreviousReferenceInCalcNetwork.NextReferenceInCalcNetwork = value.NextReferenceInCalcNetwork;
            }

            // Clearing the object's own links and flag lets it be inserted again later.
            value.NextReferenceInCalcNetwork = null;
            value.PreviousReferenceInCalcNetwork = null;
            value.IsInCalcNetwork = false;
        }

        public void Reset()
        {
            RefBase node = _firstReference;

            while (node != null)
            {
                // The next link is read before ResetCalcNetworkInfo is called, so the walk does
                // not depend on what that call leaves in the object.
                RefBase deslinked = node;
                node = node.NextReferenceInCalcNetwork;
                deslinked.ResetCalcNetworkInfo();
            }

            _firstReference = null;
            _lastReference = null;
        }

        public RefBase FirstReference
        {
            get { return _firstReference; }
        }

        public RefBase LastReference
        {
            get { return _lastReference; }
        }
    }
}
