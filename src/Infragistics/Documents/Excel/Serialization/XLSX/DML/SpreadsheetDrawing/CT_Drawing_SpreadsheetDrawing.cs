/*
 * Wraps one anchor group for a spreadsheet drawing, creating it lazily on first access, and sits
 * beside a set of attribute-name constants. Group never returns null. The first read builds an
 * empty EG_Anchor_SpreadsheetDrawing, and later reads return that same instance, so callers fill
 * its anchor properties in place.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using System.Xml.Schema;

using ex = Infragistics.Documents.Excel;

using Infragistics.Documents.OfficeOpenXml;
using Infragistics.Documents.OfficeOpenXml.Core;

namespace Infragistics.Documents.Excel.Serialization.XLSX.DML.SpreadsheetDrawing
{
	internal class CT_Drawing_SpreadsheetDrawing
	{
        #region Member Variables

        /// <summary>
        /// Stays null until Group is first read.
        /// </summary>
        private EG_Anchor_SpreadsheetDrawing _group;

        #endregion // Member Variables

        #region Constructor

        public CT_Drawing_SpreadsheetDrawing()
        {
        }

        #endregion // Constructor

        #region Properties

        /// <summary>
        /// Has a getter only, so the instance can't be replaced, and the first read creates it on
        /// demand.
        /// </summary>
        public EG_Anchor_SpreadsheetDrawing Group
        {
            get
            {
                if (null == _group)
                    _group = new EG_Anchor_SpreadsheetDrawing();

                return _group;
            }
        }

        #endregion // Properties

        #region Overrides

        /// <summary>
        /// Returns the runtime type name, here "CT_Drawing_SpreadsheetDrawing".
        /// </summary>
        public override string ToString()
        {
            Type itemType = this.GetType();

            if (null != itemType)
                return itemType.Name;

            return base.ToString();
        }

        #endregion // Overrides
    }

    /// <summary>
    /// Each constant's value equals its identifier, for example editAs holds "editAs".
    /// </summary>
    internal class SpreadsheetDrawingAttributes
    {
        internal const string editAs = "editAs";
        internal const string fLocksText = "fLocksText";
        internal const string fLocksWithSheet = "fLocksWithSheet";
        internal const string fPrintsWithSheet = "fPrintsWithSheet";
        internal const string fPublished = "fPublished";
        internal const string macro = "macro";
        internal const string textlink = "textlink";
    }
}
