/*
 * Holds a vt vector's base type and its element values, either as a given number of empty slots
 * filled later by index through SetValue, or as a copy of a list.
 */
using System.Collections.Generic;

namespace Infragistics.Documents.OfficeOpenXml.Core.NamespaceDefinitions
{
    internal class CT_Vector : IVariantValueContainer
    {
        public readonly ST_VectorBaseType BaseType;
        public readonly object[] Elements;

        public CT_Vector(int size, ST_VectorBaseType baseType = ST_VectorBaseType.variant)
        {
            BaseType = baseType;
            Elements = new object[size];
        }

        public CT_Vector(List<object> elements, ST_VectorBaseType baseType = ST_VectorBaseType.variant)
        {
            BaseType = baseType;
            Elements = elements.ToArray();
        }

        /// <summary>
        /// The index must lie inside the array; the slots start out null.
        /// </summary>
        void IVariantValueContainer.SetValue(object value, int index)
        {
            Elements[index] = value;
        }
    }
}
