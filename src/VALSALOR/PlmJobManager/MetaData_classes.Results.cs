/*
 * Plain data holders for the job server: a named value with its runtime type and timestamp, and
 * the results of the checkers a user can choose to run. CheckBoxDataCollection_cls gathers one
 * list of AttributeResult_cls and one of VolumeResult_cls. Each entry ties a before and after
 * value to the ObjectData_cls it was measured on, and the collection also holds the job and a file
 * path for each kind of result. None of the classes computes anything: every value is stored
 * exactly as the caller passes it, so differences and percentages must be worked out before
 * construction.
 */
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System;

namespace VALSALOR.PlmJobManager {
    namespace JobServer {
        /// <summary>
        /// generic class for holding a name and a value
        /// </summary>
        public class GenericValue_cls {
            #region Fields
            private string _Name;
            private object _Value;
            /// <summary>
            /// Holds the runtime type of the value given to the constructor. It stays null when
            /// that value is null, and assigning Value later does not update it, so the two can
            /// drift apart.
            /// </summary>
            private Type _Type;
            /// <summary>
            /// No constructor argument sets this. It stays DateTime.MinValue until a caller assigns
            /// it.
            /// </summary>
            private DateTime _dateTime;
            #endregion

            #region Constructors
            /// <summary>
            /// Name and Value are first reset and then overwritten by the arguments, so the net
            /// result is Name_p, Value_p and, for a non-null value, its concrete type. For example,
            /// passing 5 gives Type System.Int32, while passing null leaves Type null.
            /// </summary>
            public GenericValue_cls(string Name_p, object Value_p) {
                this.Name = "";
                this.Value = null;
                this.dateTime = DateTime.MinValue;
                this.Name = Name_p;
                this.Value = Value_p;
                if (this.Value != null) {
                    this.Type = this.Value.GetType();
                }
            }
            #endregion

            #region Properties
            public string Name {
                get { return _Name; }
                set { _Name = value; }
            }

            public object Value {
                get { return _Value; }
                set { _Value = value; }
            }
            public Type Type {
                get { return _Type; }
                set { _Type = value; }
            }
            public DateTime dateTime {
                get { return _dateTime; }
                set { _dateTime = value; }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Format string with millisecond precision for rendering a timestamp as text. Nothing
            /// in this class applies it to dateTime, so callers must format with it themselves.
            /// </summary>
            public const string DateTimeFormat = "yyyy-MM-dd HH:mm:ss.fff";
            #endregion
        }


        #region checkers

        /// <summary>
        /// stores the response of the checkers that user can choose to perform
        /// </summary>
        public class CheckBoxDataCollection_cls {

            /// <summary>
            /// Both result lists start empty rather than null, so checkers can add entries straight
            /// away. The job, the two file paths and the temp object stay null until assigned.
            /// </summary>
            public CheckBoxDataCollection_cls() {

                this.AttributeResults = new List<AttributeResult_cls>();
                this.PrototypeVolumeResults = new List<VolumeResult_cls>();

            }

            #region Fields

            private JobData_cls _JobDataObj;
            private string _AttributeDataCollFile_DPNE;
            private List<AttributeResult_cls> _AttributeResults;
            private string _PrototypeVolumeDataCollFile_DPNE;
            private List<VolumeResult_cls> _PrototypeVolumeResults;
            private ObjectData_cls _TempObjectDataCurrentObj; 
            #endregion

            #region Properties
            public JobData_cls JobDataObj {
                get { return _JobDataObj; }
                set { _JobDataObj = value; }
            }

            public string AttributeDataCollFile_DPNE {
                get { return _AttributeDataCollFile_DPNE; }
                set { _AttributeDataCollFile_DPNE = value; }
            }
            /// <summary>
            /// The setter lets a caller replace the whole list, including with null, which would
            /// undo the empty list created in the constructor.
            /// </summary>
            public List<AttributeResult_cls> AttributeResults {
                get { return _AttributeResults; }
                set { _AttributeResults = value; }
            }
            public string PrototypeVolumeDataCollFile_DPNE {
                get { return _PrototypeVolumeDataCollFile_DPNE; }
                set { _PrototypeVolumeDataCollFile_DPNE = value; }
            }
            public List<VolumeResult_cls> PrototypeVolumeResults {
                get { return _PrototypeVolumeResults; }
                set { _PrototypeVolumeResults = value; }
            }

            /// <summary>
            /// temp object that has been retrieved by reflection
            /// </summary>
            public ObjectData_cls TempObjectDataCurrentObj {
                get { return _TempObjectDataCurrentObj; }
                set { _TempObjectDataCurrentObj = value; }
            }



            #endregion

            #region Methods
            #endregion
        }

        #region result classes

        /// <summary>
        /// stores the result of one volume check
        /// </summary>
        public class VolumeResult_cls {

            #region Fields

            private ObjectData_cls _ObjectDataObj;
            /// <summary>
            /// ValuePre and ValuePost are the measurements before and after. The difference fields
            /// below are supplied separately by the caller and are not checked against these two
            /// values.
            /// </summary>
            private double _ValuePre;
            private double _ValuePost;
            private double _VolumeDifABS;
            private double _VolumeDifPercentage;
            private double _MOfIn3Ddist;
            private double _COfGrav3Ddist;

            #endregion

            #region Constructors

            /// <summary>
            /// Stores all seven values unchanged. The argument order puts COfGrav3Ddist_p before
            /// MOfIn3Ddist_p, the reverse of the field order, so positional calls must follow this
            /// signature and not the field list.
            /// </summary>
            public VolumeResult_cls(ObjectData_cls ObjectDataObj_p, double ValuePre_p, double ValuePost_p, double VolumeDifABS_p, double VolumeDifPercentage_p, double COfGrav3Ddist_p, double MOfIn3Ddist_p) {
                this.ValuePre = ValuePre_p;
                this.ValuePost = ValuePost_p;
                this.VolumeDifABS = VolumeDifABS_p;
                this.VolumeDifPercentage = VolumeDifPercentage_p;
                this.ObjectDataObj = ObjectDataObj_p;
                this.COfGrav3Ddist = COfGrav3Ddist_p;
                this.MOfIn3Ddist = MOfIn3Ddist_p;
            }

            #endregion

            #region Properties
            public ObjectData_cls ObjectDataObj {
                get { return _ObjectDataObj; }
                set { _ObjectDataObj = value; }
            }

            public double ValuePre {
                get { return _ValuePre; }
                set { _ValuePre = value; }
            }

            public double ValuePost {
                get { return _ValuePost; }
                set { _ValuePost = value; }
            }

            public double VolumeDifABS {
                get { return _VolumeDifABS; }
                set { _VolumeDifABS = value; }
            }

            public double VolumeDifPercentage {
                get { return _VolumeDifPercentage; }
                set { _VolumeDifPercentage = value; }
            }

            public double MOfIn3Ddist {
                get { return _MOfIn3Ddist; }
                set { _MOfIn3Ddist = value; }
            }

            public double COfGrav3Ddist {
                get { return _COfGrav3Ddist; }
                set { _COfGrav3Ddist = value; }
            }

            #endregion

            #region Methods

            #endregion
        }


        /// <summary>
        /// stores the result of one attribute check
        /// </summary>
        public class AttributeResult_cls {

            #region Fields

            private ObjectData_cls _ObjectDataObj;
            private string _AttributeTitle;
            private string _ValuePre;
            private string _ValuePost;
            #endregion

            #region Constructors

            /// <summary>
            /// Attribute values are kept as strings exactly as given, including null. No parsing or
            /// comparison happens here, so any type conversion is up to whoever reads them.
            /// </summary>
            public AttributeResult_cls(ObjectData_cls ObjectDataObj_p, string AttributeTitle_p, string ValuePre_p, string ValuePost_p) {
                this.ObjectDataObj = ObjectDataObj_p;
                this.AttributeTitle = AttributeTitle_p;
                this.ValuePre = ValuePre_p;
                this.ValuePost = ValuePost_p;
            }

            #endregion

            #region Properties
            public ObjectData_cls ObjectDataObj {
                get { return _ObjectDataObj; }
                set { _ObjectDataObj = value; }
            }

            public string AttributeTitle {
                get { return _AttributeTitle; }
                set { _AttributeTitle = value; }
            }

            public string ValuePre {
                get { return _ValuePre; }
                set { _ValuePre = value; }
            }

            public string ValuePost {
                get { return _ValuePost; }
                set { _ValuePost = value; }
            }

            #endregion

            #region Methods

            #endregion
        }

        #endregion


        #endregion



    }
}
