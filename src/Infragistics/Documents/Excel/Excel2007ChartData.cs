/*
 * Holds a chart part's raw bytes together with its linked color style, style and user shape parts,
 * each paired with a string, and its image relationships.
 */
using System;
using System.Collections.Generic;

using Infragistics.Documents.Core;
using Infragistics.Documents.Core.Packaging;
using Infragistics.Documents.Excel.Serialization.Excel2007;

namespace Infragistics.Documents.Excel
{
    internal class Excel2007ChartData
    {
        internal BinaryData Data;
        // External Part Links
        //
        internal Tuple<string, BinaryData> ColorStyle;
        internal Tuple<string, BinaryData> Style;
        internal Tuple<string, BinaryData> UserShape;

        // External Relationships
        //
        internal List<Tuple<IPackageRelationship, ImageData>> ImageRels;
    }
}
