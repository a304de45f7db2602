/*
 * Holds the text and other entities indexed from a drawing for one object ID, and condenses them
 * into one searchable set of strings per sheet. Each DrawingIndexingValue_cls records a value with
 * its type, sheet, view and optional coordinates. DrawingIndexingValuesFullText groups these
 * values by sheet. For each sheet it builds a DrawingIndexingValueFullText_cls with three
 * space-joined strings: all values, only the TXT values, and only the non-TXT values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class DrawingIndexingSearch_cls
    {
        /// <summary>
        /// Identifier of the object the indexed values belong to; this class only stores it.
        /// </summary>
        private Guid _ObjectTblID;
        private List<DrawingIndexingValue_cls> _DrawingIndexingValues;

        public const string DISRelationName = "DISRelation";

        public DrawingIndexingSearch_cls()
        {
            DrawingIndexingValues = new List<DrawingIndexingValue_cls>();
        }

        public Guid ObjectTblID
        {
            get
            {
                return _ObjectTblID;
            }

            set
            {
                _ObjectTblID = value;
            }
        }

        public List<DrawingIndexingValue_cls> DrawingIndexingValues
        {
            get
            {
                return _DrawingIndexingValues;
            }

            set
            {
                _DrawingIndexingValues = value;
            }
        }


        /// <summary>
        /// Rebuilt on every read from the current DrawingIndexingValues, so later edits to that
        /// list show up on the next read. An empty list gives an empty result, and sheets appear in
        /// order of first appearance.
        /// </summary>
        public List<DrawingIndexingValueFullText_cls> DrawingIndexingValuesFullText
        {
            get
            {
                var RetVal = new List<DrawingIndexingValueFullText_cls>();
                // Distinct compares sheet strings case-sensitively, while the filter below ignores
                // case. So sheets "A" and "a" give two entries, and each entry holds the values of
                // both.
                foreach (var SheetNumber in (from DrawingIndexingValue_cls x in DrawingIndexingValues select x.inSheet).Distinct())
                {
                    var Div_OneSheet = new DrawingIndexingValueFullText_cls(SheetNumber);
                    var Div_Each = (from DrawingIndexingValue_cls x in DrawingIndexingValues
                                    where Operators.CompareString(x.inSheet, SheetNumber, true) == 0
                                    select x)
                        .ToList();
                    // Each string starts with one space and lists distinct values in first-seen
                    // order. Example: on sheet "1", the values TXT "A", non-TXT "10" and TXT "A"
                    // give AllValues " A 10", AllText " A" and AllNonText " 10". A sheet with no
                    // TXT values gets AllText " ".
                    Div_OneSheet.AllValues = " " + string.Join(" ", Div_Each.Select(div_obj => div_obj.Value).Distinct());
                    Div_OneSheet.AllText = " " + string.Join(" ", Div_Each.Where(div_obj => div_obj.Type == DrawingIndexingTypeEnum.TXT).Select(div_obj => div_obj.Value).Distinct());
                    Div_OneSheet.AllNonText = " " + string.Join(" ", Div_Each.Where(div_obj => div_obj.Type != DrawingIndexingTypeEnum.TXT).Select(div_obj => div_obj.Value).Distinct());
                    RetVal.Add(Div_OneSheet);
                }
                return RetVal;
            }
        }
    }

    /// <summary>
    /// One indexed drawing entity: its value and type, the sheet and view it lies on, and an
    /// optional position.
    /// </summary>
    public class DrawingIndexingValue_cls
    {
        private string _EntityHandel;
        private string _Value;
        private DrawingIndexingTypeEnum _Type;
        private string _inSheet;
        private string _inView;
        /// <summary>
        /// A null coordinate means no position was recorded on that axis.
        /// </summary>
        private double? _CoordinateX;
        private double? _CoordinateY;
        private double? _CoordinateZ;

        /// <summary>
        /// Defaults to an empty TXT entry with no sheet or view and all coordinates null.
        /// </summary>
        public DrawingIndexingValue_cls()
        {
            EntityHandel = "";
            Value = "";
            Type = DrawingIndexingTypeEnum.TXT;
            inSheet = "";
            inView = "";
            CoordinateX = null;
            CoordinateY = null;
            CoordinateZ = null;
        }

        public string EntityHandel
        {
            get
            {
                return _EntityHandel;
            }

            set
            {
                _EntityHandel = value;
            }
        }

        public string Value
        {
            get
            {
                return _Value;
            }

            set
            {
                _Value = value;
            }
        }

        public DrawingIndexingTypeEnum Type
        {
            get
            {
                return _Type;
            }

            set
            {
                _Type = value;
            }
        }

        public string inSheet
        {
            get
            {
                return _inSheet;
            }

            set
            {
                _inSheet = value;
            }
        }

        public string inView
        {
            get
            {
                return _inView;
            }

            set
            {
                _inView = value;
            }
        }

        public double? CoordinateX
        {
            get
            {
                return _CoordinateX;
            }

            set
            {
                _CoordinateX = value;
            }
        }

        public double? CoordinateY
        {
            get
            {
                return _CoordinateY;
            }

            set
            {
                _CoordinateY = value;
            }
        }

        public double? CoordinateZ
        {
            get
            {
                return _CoordinateZ;
            }

            set
            {
                _CoordinateZ = value;
            }
        }
    }
    /// <summary>
    /// Per-sheet summary built by DrawingIndexingSearch_cls.DrawingIndexingValuesFullText. inSheet
    /// holds the sheet string the values were grouped by.
    /// </summary>
    public class DrawingIndexingValueFullText_cls
    {
        private string _AllValues;
        private string _AllText;
        private string _AllNonText;
        private string _inSheet;

        /// <summary>
        /// The three strings start empty, and inSheet ends as sheetNumber_p exactly as passed in.
        /// </summary>
        public DrawingIndexingValueFullText_cls(string sheetNumber_p)
        {
            AllValues = "";
            AllText = "";
            AllNonText = "";
            inSheet = Conversions.ToString(-1);
            inSheet = sheetNumber_p;
        }

        public string AllValues
        {
            get
            {
                return _AllValues;
            }

            set
            {
                _AllValues = value;
            }
        }

        public string AllText
        {
            get
            {
                return _AllText;
            }

            set
            {
                _AllText = value;
            }
        }

        public string AllNonText
        {
            get
            {
                return _AllNonText;
            }

            set
            {
                _AllNonText = value;
            }
        }

        public string inSheet
        {
            get
            {
                return _inSheet;
            }

            set
            {
                _inSheet = value;
            }
        }
    }
}
