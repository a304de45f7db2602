/*
 * Defines the data model for a CAD model: ModelData_cls groups a body and feature database,
 * reference sets, layers and prototype analysis values, alongside point types with tolerance-based
 * comparison and formatting, and an assembly component list. Unset numbers are marked with
 * sentinel values, and HasValue members test for them: decimal.MinValue for Point3D coordinates,
 * large negative numbers in Refset, 0 in PrototypeAnalysisData_cls, and JF_IntegerReset for
 * feature counts. Constructors call ResetToDefaultValue, so new objects already hold these
 * sentinels, and nested lists and objects are reset in place rather than replaced. Point2D and
 * Point3D compare with a static DeviationMax shared by every instance of that class, and several
 * resets and setters overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.ComponentModel;

using VALSALOR;
using VALSALOR.Tools;

namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {
        #region  Model

        public partial class Component
        {
            private long _MemberCount;
            private Data_cls.Matrix _Matrix;

            public long MemberCount
            {
                get
                {
                    return _MemberCount;
                }

                set
                {
                    _MemberCount = value;
                }
            }

            public Data_cls.Matrix Matrix
            {
                get
                {
                    return _Matrix;
                }

                set
                {
                    _Matrix = value;
                }
            }

            /// <summary>
            /// Returns the text this class's indexer gives for the full-info print level.
            /// </summary>
            public override string ToString()
            {
                return this[Data_cls.PrintLevel.L3_FullInfo];
            }
        }

        /// <summary>
        /// Root container for one model's data; each member is created by its field initializer, so
        /// the constructor's reset can work on it.
        /// </summary>
        public class ModelData_cls
        {
            private Data_cls.ModelDataBase_cls _ModelDataBase = new Data_cls.ModelDataBase_cls();
            public Data_cls.ModelDataBase_cls ModelDataBase
            {
                get
                {
                    return _ModelDataBase;
                }

                set
                {
                    _ModelDataBase = value;
                }
            }

            private List<Data_cls.Refset> _Refsets = new List<Data_cls.Refset>();
            public List<Data_cls.Refset> Refsets
            {
                get
                {
                    return _Refsets;
                }

                set
                {
                    _Refsets = value;
                }
            }
            private List<Data_cls.Layer> _Layers = new List<Data_cls.Layer>();
            public List<Data_cls.Layer> Layers
            {
                get
                {
                    return _Layers;
                }

                set
                {
                    _Layers = value;
                }
            }

            private Data_cls.PrototypeAnalysisData_cls _PrototypeAnalysis = new Data_cls.PrototypeAnalysisData_cls();
            public Data_cls.PrototypeAnalysisData_cls PrototypeAnalysis
            {
                get
                {
                    return _PrototypeAnalysis;
                }

                set
                {
                    _PrototypeAnalysis = value;
                }
            }
            public ModelData_cls()
            {
                // Field initializers run before this body, so the lists and nested objects already
                // exist when the reset runs.
                ResetToDefaultValues();
            }
            /// <summary>
            /// Lists are cleared and nested objects reset in place, so any code holding these same
            /// instances sees the cleared state. If a setter has stored null in one of them, this
            /// throws NullReferenceException.
            /// </summary>
            public void ResetToDefaultValues()
            {
                Layers.Clear();
                ModelDataBase.ResetToDefaultValue();
                Refsets.Clear();
                PrototypeAnalysis.ResetToDefaultValue();
            }
        }

        /// <summary>
        /// Mass and count values for one reference set; after reset every number holds a large
        /// negative sentinel rather than 0.
        /// </summary>
        public class Refset
        {
            private string _Name;
            private double _Volume;
            private long _VolumeBodies_n;
            private long _Feature3D_n;
            private double _ObjectsComps_n;
            private long _ObjectsWire_n;
            private Data_cls.Point3D _CentreOfGravity = new Data_cls.Point3D();
            private Data_cls.Point3D _MomentOfInertia = new Data_cls.Point3D();
            /// <summary>
            /// Compares exactly against the double sentinel written by ResetToDefaultValue; any
            /// other value, including 0, counts as a volume.
            /// </summary>
            [XmlIgnore()]
            public bool hasVolume => Volume != -9.223372036854776E+18;
            public void ResetToDefaultValue()
            {
                Name = "";
                // The two double fields get the double nearest -2^63; the long fields get
                // -9223372036854775807, which is long.MinValue + 1.
                Volume = -9.223372036854776E+18;
                ObjectsComps_n = -9.223372036854776E+18;
                VolumeBodies_n = -9223372036854775807L;
                // These coordinates are -9223372036854775807, not decimal.MinValue, so Point3D's
                // HasValue checks report them as set and FormatXYZasString prints the number
                // instead of Null.
                MomentOfInertia.X = -9223372036854775807m;
                MomentOfInertia.Y = -9223372036854775807m;
                MomentOfInertia.Z = -9223372036854775807m;
                ObjectsWire_n = -9223372036854775807L;
                CentreOfGravity.X = -9223372036854775807m;
                CentreOfGravity.Y = -9223372036854775807m;
                CentreOfGravity.Z = -9223372036854775807m;
                Feature3D_n = -9223372036854775807L;
            }
            public string Name
            {
                get
                {
                    return _Name;
                }

                set
                {
                    _Name = value;
                }
            }
            /// <summary>
            /// Example: Name "Top" gives "Refset:Top".
            /// </summary>
            public string NamePrint
            {
                get
                {
                    return string.Format("Refset:{0}", Name);
                }
            }
            public string NamePrintFullInfo
            {
                get
                {
                    // Adds volume, volume body count and the centre of gravity, formatted by
                    // Point3D.FormatXYZasString with its Null handling.
                    return string.Format("{0} Volume:[{1}] VolBodyn:[{2}] CentOfGr:[{3}]", NamePrint, Volume, VolumeBodies_n, CentreOfGravity.FormatXYZasString());
                }
            }
            public override string ToString()
            {
                return NamePrintFullInfo;
            }
            public double Volume
            {
                get
                {
                    return _Volume;
                }

                set
                {
                    _Volume = value;
                }
            }
            public long VolumeBodies_n
            {
                get
                {
                    return _VolumeBodies_n;
                }

                set
                {
                    _VolumeBodies_n = value;
                }
            }
            public long Feature3D_n
            {
                get
                {
                    return _Feature3D_n;
                }

                set
                {
                    _Feature3D_n = value;
                }
            }
            public double ObjectsComps_n
            {
                get
                {
                    return _ObjectsComps_n;
                }

                set
                {
                    _ObjectsComps_n = value;
                }
            }
            public long ObjectsWire_n
            {
                get
                {
                    return _ObjectsWire_n;
                }

                set
                {
                    _ObjectsWire_n = value;
                }
            }
            public Data_cls.Point3D CentreOfGravity
            {
                get
                {
                    return _CentreOfGravity;
                }

                set
                {
                    _CentreOfGravity = value;
                }
            }
            public Data_cls.Point3D MomentOfInertia
            {
                get
                {
                    return _MomentOfInertia;
                }

                set
                {
                    _MomentOfInertia = value;
                }
            }

            private double DeviationMax_lp;
            /// <summary>
            /// Per-refset tolerance whose setter also writes the static Point3D.DeviationMax.
            /// </summary>
            public double DeviationMax
            {
                get
                {
                    return DeviationMax_lp;
                }

                set
                {
                    DeviationMax_lp = value;
                    // This changes the tolerance for every Point3D comparison in the process, not
                    // just this refset's points. It holds only until the next
                    // Point3D.ResetToDefaultValue or new Point3D(), either of which sets it back
                    // to 1E-05.
                    Data_cls.Point3D.DeviationMax = value;
                }
            }

            /// <summary>
            /// The field initializers have already built both points through Point3D's default
            /// constructor, which reset the shared tolerance; the reset below then overwrites their
            /// coordinates.
            /// </summary>
            public Refset()
            {

                ResetToDefaultValue();
            }
        }

        /// <summary>
        /// Prototype analysis values. Unlike Refset, unset volume and count are 0 and unset points
        /// hold decimal.MinValue, so Point3D prints them as Null.
        /// </summary>
        public class PrototypeAnalysisData_cls
        {
            private double Volume_lp;
            public double Volume
            {
                get
                {
                    return Volume_lp;
                }

                set
                {
                    Volume_lp = value;
                }
            }

            private long _VolumeBodies_n;
            public long VolumeBodies_n
            {
                get
                {
                    return _VolumeBodies_n;
                }

                set
                {
                    _VolumeBodies_n = value;
                }
            }

            private Data_cls.Point3D _CentreOfGravity = new Data_cls.Point3D();
            public Data_cls.Point3D CentreOfGravity
            {
                get
                {
                    return _CentreOfGravity;
                }

                set
                {
                    _CentreOfGravity = value;
                }
            }

            private Data_cls.Point3D _MomentOfInertia = new Data_cls.Point3D();
            public Data_cls.Point3D MomentOfInertia
            {
                get
                {
                    return _MomentOfInertia;
                }

                set
                {
                    _MomentOfInertia = value;
                }
            }

            private Data_cls.Point3D _CentreOfGravityN1 = new Data_cls.Point3D();
            public Data_cls.Point3D CentreOfGravityN1
            {
                get
                {
                    return _CentreOfGravityN1;
                }

                set
                {
                    _CentreOfGravityN1 = value;
                }
            }

            private Data_cls.Point3D _MomentOfInertiaN1 = new Data_cls.Point3D();

            public Data_cls.Point3D MomentOfInertiaN1
            {
                get
                {
                    return _MomentOfInertiaN1;
                }

                set
                {
                    _MomentOfInertiaN1 = value;
                }
            }

            /// <summary>
            /// A measured volume of exactly 0 is indistinguishable from unset here.
            /// </summary>
            [XmlIgnore()]
            public bool hasVolume => Volume != 0d;

            public override string ToString()
            {
                // Builds one header line plus six rows; {0} is the line break and every label is
                // left-aligned to 17 characters. Two labels are string literals rather than
                // nameof, so renaming those properties leaves their labels as they are.
                return string.Format("Part ProtoType Data:{0}- {1,-17}: {2}{0}- {3,-17}: {4}{0}- {5,-17}: {6}{0}- {7,-17}: {8}{0}- {9,-17}: {10}{0}- {11,-17}: {12}", Environment.NewLine, nameof(Volume), Volume, "VolumeBodys_n", VolumeBodies_n, nameof(CentreOfGravity), CentreOfGravity.ToString(), "CentreOfGravitN1", CentreOfGravityN1.ToString(), nameof(MomentOfInertia), MomentOfInertia.ToString(), nameof(MomentOfInertiaN1), MomentOfInertiaN1.ToString());
            }

            /// <summary>
            /// Each Point3D reset below also sets the shared Point3D.DeviationMax back to 1E-05.
            /// </summary>
            public void ResetToDefaultValue()
            {
                Volume = 0d;
                VolumeBodies_n = 0L;
                MomentOfInertia.ResetToDefaultValue(decimal.MinValue);
                CentreOfGravity.ResetToDefaultValue(decimal.MinValue);
                MomentOfInertiaN1.ResetToDefaultValue(decimal.MinValue);
                CentreOfGravityN1.ResetToDefaultValue(decimal.MinValue);
            }
            public PrototypeAnalysisData_cls()
            {
                ResetToDefaultValue();
            }
        }

        /// <summary>
        /// Layer name and object count; reset gives an empty name and a count of 0.
        /// </summary>
        public class Layer
        {
            private string _Name;
            private long _Objects_n;
            public void ResetToDefaultValue()
            {
                Name = "";
                Objects_n = 0;
            }
            public string Name
            {
                get
                {
                    return _Name;
                }

                set
                {
                    _Name = value;
                }
            }
            public long Objects_n
            {
                get
                {
                    return _Objects_n;
                }

                set
                {
                    _Objects_n = value;
                }
            }
            /// <summary>
            /// Example: Name "L1" gives "Layer:L1".
            /// </summary>
            public string NamePrint => "Layer:" + Name;

            public Layer()
            {
                ResetToDefaultValue();
            }
        }

        /// <summary>
        /// 2D point with decimal coordinates compared within a tolerance. Unlike Point3D, it has no
        /// unset sentinel: reset writes 0.
        /// </summary>
        public class Point2D
        {
            public decimal X = default;
            public decimal Y = default;

            private string X_Name;
            private string Y_Name;
            /// <summary>
            /// Shared by all Point2D instances and separate from Point3D.DeviationMax.
            /// </summary>
            public static double DeviationMax;

            /// <summary>
            /// Besides zeroing this point, it resets the tolerance for every Point2D to 1E-05.
            /// </summary>
            public void ResetToDefaultValue()
            {
                X = 0m;
                Y = 0m;
                DeviationMax = 1E-05;
            }
            public string FormatXYZasString()
            {
                // An empty format string gives the same text as a plain ToString(). Example: X
                // 1.5, Y 2 gives "X:[1.5] Y:[2]".
                const string Format = "";
                return X_Name + ":[" + X.ToString(Format) + "] " + Y_Name + ":[" + Y.ToString(Format) + "]";
            }
            public override string ToString()
            {
                return FormatXYZasString();
            }

            public Point2D()
            {
                X_Name = "X";
                Y_Name = "Y";
                ResetToDefaultValue();
            }

            /// <summary>
            /// Does not call ResetToDefaultValue, so X and Y keep the decimal default 0 and the
            /// shared tolerance is left unchanged. The first two assignments are overwritten by the
            /// parameters.
            /// </summary>
            public Point2D(string X_Name, string Y_Name)
            {
                this.X_Name = "X";
                this.Y_Name = "Y";
                this.X_Name = X_Name;
                this.Y_Name = Y_Name;
            }

            /// <summary>
            /// Equal when each axis differs by at most DeviationMax, inclusive. Example with 1E-05:
            /// (1.000004, 2) and (1, 2) differ by 0.000004 and 0, so the result is true. The
            /// non-short-circuit &amp; evaluates both axes. A null argument is dereferenced and
            /// throws.
            /// </summary>
            public static bool OperatorCompareIsEqual(Data_cls.Point2D Point3D_1, Data_cls.Point2D Point3D_2, double DeviationMax)
            {
                if (Convert.ToDouble(Math.Abs(decimal.Subtract(Point3D_1.X, Point3D_2.X))) <= DeviationMax & Convert.ToDouble(Math.Abs(decimal.Subtract(Point3D_1.Y, Point3D_2.Y))) <= DeviationMax)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Uses the current static tolerance, so the result can change whenever any reset runs.
            /// Comparing to null with == throws instead of returning false.
            /// </summary>
            public static bool operator ==(Data_cls.Point2D Point2D_1, Data_cls.Point2D Point2D_2)
            {
                return OperatorCompareIsEqual(Point2D_1, Point2D_2, DeviationMax);
            }

            public static bool operator !=(Data_cls.Point2D Point2D_1, Data_cls.Point2D Point2D_2)
            {
                return !OperatorCompareIsEqual(Point2D_1, Point2D_2, DeviationMax);
            }
        }

        /// <summary>
        /// 3D point with decimal coordinates; decimal.MinValue in a coordinate means unset, and the
        /// Null text, difference texts and distances all treat it specially.
        /// </summary>
        public class Point3D
        {
            public decimal X = default;
            public decimal Y = default;
            public decimal Z = default;

            private string X_Name;
            private string Y_Name;
            private string Z_Name;
            /// <summary>
            /// One tolerance for all Point3D instances; Refset.DeviationMax and every
            /// ResetToDefaultValue call write it.
            /// </summary>
            public static double DeviationMax;

            /// <summary>
            /// The default argument sets all three coordinates to the unset sentinel. The shared
            /// tolerance is reset whatever Value is passed.
            /// </summary>
            public void ResetToDefaultValue(decimal Value = decimal.MinValue)
            {
                X = Value;
                Y = Value;
                Z = Value;
                DeviationMax = 1E-05;
            }

            /// <summary>
            /// Pads each coordinate to the longer of its own and the reference point's text, so two
            /// points printed against each other line up. Example: X 5 against a reference X of
            /// 123.4 gives width 5, so "X:[    5]".
            /// </summary>
            public string FormatXYZasString(Data_cls.Point3D Point3D_FormatRef)
            {
                var Point3D = this;
                var IndentX = Math.Max(Point3D.X.ToString().Length, Point3D_FormatRef.X.ToString().Length);
                var IndentY = Math.Max(Point3D.Y.ToString().Length, Point3D_FormatRef.Y.ToString().Length);
                var IndentZ = Math.Max(Point3D.Z.ToString().Length, Point3D_FormatRef.Z.ToString().Length);
                return X_Name + ":[" + X.ToString().PadLeft(IndentX) + "] " + Y_Name + ":[" + Y.ToString().PadLeft(IndentY) + "] " + Z_Name + ":[" + Z.ToString().PadLeft(IndentZ) + "]";
            }

            /// <summary>
            /// Same alignment as the instance overload but for a given point;
            /// DifReasonVektor_toString calls it with each point as the other's reference so both
            /// print with equal widths.
            /// </summary>
            public static string FormatXYZasString(Data_cls.Point3D Point3D_p, Data_cls.Point3D Point3D_FormatRef)
            {
                var Point3D = Point3D_p;
                var IndentX = Math.Max(Point3D.X.ToString().Length, Point3D_FormatRef.X.ToString().Length);
                var IndentY = Math.Max(Point3D.Y.ToString().Length, Point3D_FormatRef.Y.ToString().Length);
                var IndentZ = Math.Max(Point3D.Z.ToString().Length, Point3D_FormatRef.Z.ToString().Length);
                return Point3D.X_Name + ":[" + Point3D.X.ToString().PadLeft(IndentX) + "] " + Point3D.Y_Name + ":[" + Point3D.Y.ToString().PadLeft(IndentY) + "] " + Point3D.Z_Name + ":[" + Point3D.Z.ToString().PadLeft(IndentZ) + "]";
            }

            /// <summary>
            /// Each coordinate is passed to JF_Tools.IIfG with its HasValue flag, its text and the
            /// text Null. The result ends with a space after the last bracket.
            /// </summary>
            public string FormatXYZasString()
            {
                const string Format = "";
                return X_Name + ":[" + JF_Tools.IIfG<string>(XHasValue, X.ToString(Format), "Null") + "] " + Y_Name + ":[" + JF_Tools.IIfG<string>(YHasValue, Y.ToString(Format), "Null") + "] " + Z_Name + ":[" + JF_Tools.IIfG<string>(ZHasValue, Z.ToString(Format), "Null") + "] ";
            }

            /// <summary>
            /// Exact comparison with the sentinel; any other value, including 0, counts as set.
            /// </summary>
            public bool XHasValue => X != decimal.MinValue;

            public bool YHasValue => Y != decimal.MinValue;

            public bool ZHasValue => Z != decimal.MinValue;

            /// <summary>
            /// True only when none of the three coordinates is the sentinel.
            /// </summary>
            public bool XYZHasValue => XHasValue && YHasValue && ZHasValue;
            public override string ToString()
            {
                return FormatXYZasString();
            }

            public string ToString(Data_cls.Point3D Point3D_FormatRef)
            {
                return FormatXYZasString(Point3D_FormatRef);
            }

            /// <summary>
            /// Joins the per-axis difference texts, which are empty for axes within tolerance. When
            /// all axes match, the result is an empty string. Result starts as null, which C#
            /// string concatenation treats as empty.
            /// </summary>
            public static string DifReasonText_toString(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2)
            {
                string Result = null;
                Result += JF_ToolsString.StringAddIfNotEmpty("", toString_GetDifReason_string(Point3D_1.X_Name, Point3D_1.X, Point3D_2.X_Name, Point3D_2.X), " ");
                Result += JF_ToolsString.StringAddIfNotEmpty("", toString_GetDifReason_string(Point3D_1.Y_Name, Point3D_1.Y, Point3D_2.Y_Name, Point3D_2.Y), " ");
                Result += JF_ToolsString.StringAddIfNotEmpty("", toString_GetDifReason_string(Point3D_1.Z_Name, Point3D_1.Z, Point3D_2.Z_Name, Point3D_2.Z), " ");
                return Result.Trim();
            }

            /// <summary>
            /// Example: (0,0,0) and (3,4,0) give "3D Dist:5.000000 of P1:[...] &lt;-&gt; P2:[...]",
            /// with both points padded to common widths. An unset coordinate on only one side makes
            /// the distance about 7.9E+28.
            /// </summary>
            public static string DifReasonVektor_toString(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2)
            {
                string Result = null;
                double Distance = VectorDistance(Point3D_1, Point3D_2);

                Result += string.Format("3D Dist:{0,6:F6}", Distance) + " of P1:[";
                Result += FormatXYZasString(Point3D_1, Point3D_2) + "] <-> P2:[";
                Result += FormatXYZasString(Point3D_2, Point3D_1) + "]";

                return Result.Trim();
            }

            private static string toString_GetDifReason_string(string Point3D_1_X_Name, decimal Point1_Val, string Point3D_2_X_Name, decimal Point2_Val)
            {
                // Strictly greater than the tolerance, so a difference exactly equal to it yields
                // no text, matching the inclusive test in OperatorCompareIsEqual. Example with
                // names X, 1.5 against 1.0 and tolerance 1E-05: the result is "X.Dif:[0.5]".
                if (Math.Abs(DifValue_toDouble(Point1_Val, Point2_Val)) > DeviationMax)

                {
                    // The format only uses argument 4, the signed difference P1 - P2. The other
                    // arguments are passed but not printed. With an unset coordinate the difference
                    // does not fit a decimal and is printed as double.
                    const string Return_Template = "{0}.Dif:[{4}]";
                    object Dif = (Point1_Val == decimal.MinValue | Point2_Val == decimal.MinValue) ? (object) DifValue_toDouble(Point1_Val, Point2_Val) : decimal.Subtract(Point1_Val, Point2_Val);
                    return string.Format(Return_Template, Point3D_1_X_Name, Point1_Val, Point3D_2_X_Name, Point2_Val, Dif, DeviationMax);
                }

                return "";
            }

            /// <summary>
            /// The parameter hides the static field; the operators pass the static value. Two unset
            /// coordinates differ by 0 and match, while unset against set differs by about 7.9E+28
            /// and does not. A null point throws.
            /// </summary>
            public static bool OperatorCompareIsEqual(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2, double DeviationMax)
            {
                if (Math.Abs(DifValue_toDouble(Point3D_1.X, Point3D_2.X)) <= DeviationMax & Math.Abs(DifValue_toDouble(Point3D_1.Y, Point3D_2.Y)) <= DeviationMax & Math.Abs(DifValue_toDouble(Point3D_1.Z, Point3D_2.Z)) <= DeviationMax)
                {
                    return true;
                }

                return false;
            }

            /// <summary>
            /// Euclidean distance computed in double, so a decimal value with more precision than
            /// double loses digits.
            /// </summary>
            public static double VectorDistance(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2)
            {
                return Math.Sqrt(Math.Pow(DifValue_toDouble(Point3D_1.X, Point3D_2.X), 2d) + Math.Pow(DifValue_toDouble(Point3D_1.Y, Point3D_2.Y), 2d) + Math.Pow(DifValue_toDouble(Point3D_1.Z, Point3D_2.Z), 2d));
            }

            /// <summary>
            /// P1 - P2 as double. The decimal.MinValue sentinel minus a positive value, or a positive
            /// value minus it, lies beyond the decimal range, so with an unset coordinate the
            /// difference is taken in double: very large, or 0 when both are unset.
            /// </summary>
            private static double DifValue_toDouble(decimal Point1_Val, decimal Point2_Val)
            {
                if (Point1_Val == decimal.MinValue | Point2_Val == decimal.MinValue)
                {
                    return Convert.ToDouble(Point1_Val) - Convert.ToDouble(Point2_Val);
                }

                return Convert.ToDouble(decimal.Subtract(Point1_Val, Point2_Val));
            }
            /// <summary>
            /// Uses the current static tolerance; a null operand is dereferenced and throws.
            /// </summary>
            public static bool operator ==(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2)
            {
                return OperatorCompareIsEqual(Point3D_1, Point3D_2, DeviationMax);
            }

            public static bool operator !=(Data_cls.Point3D Point3D_1, Data_cls.Point3D Point3D_2)
            {
                return !OperatorCompareIsEqual(Point3D_1, Point3D_2, DeviationMax);
            }

            /// <summary>
            /// Leaves all coordinates unset and resets the shared tolerance. Constructing any
            /// object that holds a default Point3D therefore undoes an earlier Refset.DeviationMax
            /// assignment.
            /// </summary>
            public Point3D()
            {
                X_Name = "X";
                Y_Name = "Y";
                Z_Name = "Z";
                ResetToDefaultValue();
            }

            /// <summary>
            /// Skips the reset: coordinates stay 0, which HasValue reports as set, and the shared
            /// tolerance is left unchanged.
            /// </summary>
            public Point3D(string X_Name, string Y_Name, string Z_Name)
            {
                this.X_Name = "X";
                this.Y_Name = "Y";
                this.Z_Name = "Z";
                this.X_Name = X_Name;
                this.Y_Name = Y_Name;
                this.Z_Name = Z_Name;
            }

        }

        #region  Features Body

        /// <summary>
        /// Feature counts for a model body. Total and alive counts are ints reset to
        /// JF_IntegerReset; the other counts are strings reset to empty.
        /// </summary>
        public class Features_cls
        {
            private int TotalFeatures_n_lp;
            public int TotalFeatures_n
            {
                get
                {
                    return TotalFeatures_n_lp;
                }

                set
                {
                    // CTypeTryDefault takes the default by ref, so the shared reset value is
                    // copied into a local and the call works only on that copy.
                    int DefaultValue = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
                    TotalFeatures_n_lp = JF_Tools.CTypeTryDefault<int>(value, ref DefaultValue);
                }
            }
            private int _AliveFeatures_n;
            public int AliveFeatures_n
            {
                get
                {
                    return _AliveFeatures_n;
                }

                set
                {
                    _AliveFeatures_n = value;
                }
            }
            private string _SuppressedFeatures_n;
            public string SuppressedFeatures_n
            {
                get
                {
                    return _SuppressedFeatures_n;
                }

                set
                {
                    _SuppressedFeatures_n = value;
                }
            }
            private string _CondemnedFeatures_n;
            public string CondemnedFeatures_n
            {
                get
                {
                    return _CondemnedFeatures_n;
                }

                set
                {
                    _CondemnedFeatures_n = value;
                }
            }
            private string _DeletedFeatures_n;
            public string DeletedFeatures_n
            {
                get
                {
                    return _DeletedFeatures_n;
                }

                set
                {
                    _DeletedFeatures_n = value;
                }
            }
            private string _TemporaryFeatures_n;
            public string TemporaryFeatures_n
            {
                get
                {
                    return _TemporaryFeatures_n;
                }

                set
                {
                    _TemporaryFeatures_n = value;
                }
            }
            /// <summary>
            /// The alive count is assigned directly, but the total goes through its converting
            /// setter.
            /// </summary>
            public void ResetToDefaultValue()
            {
                CondemnedFeatures_n = "";
                DeletedFeatures_n = "";
                SuppressedFeatures_n = "";
                TemporaryFeatures_n = "";
                AliveFeatures_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
                TotalFeatures_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
            }
            public Features_cls()
            {
                ResetToDefaultValue();
            }
        }

        /// <summary>
        /// One body's display and material attributes. Handle also keeps a derived comparison form
        /// that is not serialized.
        /// </summary>
        public class Body
        {
            private string Handle_lp;

            private string HandleForCompair_lp;

            private decimal _Density;
            private string _Material;
            private string _Color;
            private string _Font;

            public Body()
            {
                ResetToDefaultValue();
            }

            public void ResetToDefaultValue()
            {
                Color = "";
                // Density -1 stands for unset; string attributes become empty strings rather than
                // null.
                Density = decimal.MinusOne;
                Font = "";
                Handle = "";
                Material = "";
            }

            /// <summary>
            /// Exact match of all five attributes; the nested ifs return false at the first
            /// mismatch. Handle is compared in full, not in its comparison form. Decimal Equals is
            /// numeric, so density 1.0 equals 1.00. A null Color, Font, Handle or Material on this
            /// body throws.
            /// </summary>
            public bool IsEqualTo(Data_cls.Body BodyObj_CompairWith_p)
            {
                if (this.Color.Equals(BodyObj_CompairWith_p.Color))
                    if (this.Density.Equals(BodyObj_CompairWith_p.Density))
                        if (this.Font.Equals(BodyObj_CompairWith_p.Font))
                            if (this.Handle.Equals(BodyObj_CompairWith_p.Handle))
                                if (this.Material.Equals(BodyObj_CompairWith_p.Material))
                                    return true;
                return false;
            }
            /// <summary>
            /// The setter keeps HandleForCompair in step. Assign Handle rather than
            /// HandleForCompair, or the two drift apart.
            /// </summary>
            public string Handle
            {
                get
                {
                    return Handle_lp;
                }

                set
                {
                    Handle_lp = value;
                    if (!string.IsNullOrEmpty(value))
                    {
                        // Non-empty handles go through ToolsForData_cls.HandleForCompair with 3;
                        // null or empty values are copied unchanged.
                        HandleForCompair = ToolsForData_cls.HandleForCompair(value, 3);
                    }

                    else
                    {
                        HandleForCompair = value;
                    }
                }
            }
            /// <summary>
            /// Not written to XML; XmlSerializer restores it by calling the Handle setter when it
            /// reads Handle.
            /// </summary>
            [XmlIgnore()]
            public string HandleForCompair
            {
                get
                {
                    return HandleForCompair_lp;
                }

                set
                {
                    HandleForCompair_lp = value;
                }
            }
            /// <summary>
            /// Printing shows the derived comparison form, not the stored Handle.
            /// </summary>
            [XmlIgnore()]
            public string HandlePrint
            {
                get
                {
                    return HandleForCompair;
                }
            }

            public decimal Density
            {
                get
                {
                    return _Density;
                }

                set
                {
                    _Density = value;
                }
            }
            public string Material
            {
                get
                {
                    return _Material;
                }

                set
                {
                    _Material = value;
                }
            }
            public string Color
            {
                get
                {
                    return _Color;
                }

                set
                {
                    _Color = value;
                }
            }
            public string Font
            {
                get
                {
                    return _Font;
                }

                set
                {
                    _Font = value;
                }
            }
            /// <summary>
            /// Copies field by field; Handle goes through its setter, so the copy's comparison form
            /// is recomputed rather than copied.
            /// </summary>
            public void Copy(Data_cls.Body body_p)
            {
                Color = body_p.Color;
                Density = body_p.Density;
                Font = body_p.Font;
                Handle = body_p.Handle;
                Material = body_p.Material;
            }
        }

        /// <summary>
        /// Body list and feature counts of a model. Both are created in the constructor, not at
        /// declaration.
        /// </summary>
        public class ModelDataBase_cls
        {
            private List<Data_cls.Body> _Bodies;

            private Features_cls _Features;

            public void ResetToDefaultValue()
            {
                Bodies.Clear();
                Features.ResetToDefaultValue();
            }
            public List<Data_cls.Body> Bodies
            {
                get
                {
                    return _Bodies;
                }

                set
                {
                    _Bodies = value;
                }
            }
            public Features_cls Features
            {
                get
                {
                    return _Features;
                }

                set
                {
                    _Features = value;
                }
            }
            #region  BodyList
            /// <summary>
            /// Returns a new list of copied bodies, so a caller can edit or reorder the result
            /// without touching Bodies.
            /// </summary>
            public List<Data_cls.Body> ReturnBodyList()
            {
                var Result = new List<Data_cls.Body>();

                foreach (Data_cls.Body out_Body in Bodies)
                {
                    var new_Body = new Data_cls.Body();
                    new_Body.Copy(out_Body);
                    Result.Add(new_Body);
                }

                return Result;
            }

            #endregion
            /// <summary>
            /// The list and Features must exist before the reset, which calls Clear and
            /// ResetToDefaultValue on them.
            /// </summary>
            public ModelDataBase_cls()
            {
                Bodies = new List<Data_cls.Body>();
                Features = new Features_cls();

                ResetToDefaultValue();
            }
        }

        #endregion

        #region  Assembly

        public partial class Assembly_cls
        {
            private List<Data_cls.Component> _Components;
            public List<Data_cls.Component> Components
            {
                get
                {
                    return _Components;
                }

                set
                {
                    _Components = value;
                }
            }

            private ContentPropertys_cls _ContentPropertys;
            public ContentPropertys_cls ContentPropertys
            {
                get
                {
                    return _ContentPropertys;
                }

                set
                {
                    _ContentPropertys = value;
                }
            }
            public partial class ContentPropertys_cls
            {
                /// <summary>
                /// Holds the list passed in, or null from the parameterless constructor.
                /// </summary>
                private List<Component> Components_lp = null;
                private int _HasDraftingComponent_n;
                public ContentPropertys_cls()
                {
                    Components_lp = null;
                }
                public ContentPropertys_cls(List<Component> Components_p)
                {
                    Components_lp = Components_p;
                }
            }

            /// <summary>
            /// Clears in place, so ContentPropertys, which shares this list, sees the same empty
            /// list.
            /// </summary>
            public void ResetToDefaultValue()
            {
                Components.Clear();
            }
            public Assembly_cls()
            {
                Components = new List<Data_cls.Component>();
                // ContentPropertys receives this same list instance and sees later additions. If
                // Components is later replaced through its setter, ContentPropertys still holds
                // the old list.
                ContentPropertys = new Data_cls.Assembly_cls.ContentPropertys_cls(Components);

                ResetToDefaultValue();
            }
        }

        #endregion 

        #endregion
    }
}
