/*
 * Stores the per-item owner data of SparseArray in each UltraTreeNode's SparseArrayOwnerData
 * property; an item that is not an UltraTreeNode makes the casts throw.
 */
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinTree
{
    internal class NodeSparseArray : SparseArray
    {
        protected override void SetOwnerData( object item, object ownerData )
        {
            ( (UltraTreeNode)item ).SparseArrayOwnerData = ownerData;
        }

        protected override object GetOwnerData( object item )
        {
            return ((UltraTreeNode)item).SparseArrayOwnerData;
        }
    }
}
