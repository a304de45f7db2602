/*
 * Fills each section of the shared Data object with placeholder sample values and writes the
 * result to an XML file as a template. It also declares nested data classes for display texts,
 * component mating and arrangement, attributes, expressions, transformation matrices and drawings.
 * WriteToTemplateXMLFile first resets Data, then adds two sample entries to each list, and calls
 * WriteToXMLFile only after every section is filled. Most nested classes follow one pattern: the
 * constructor calls ResetToDefaultValue, which gives every field an empty or marker value. Matrix
 * keeps twelve decimal properties mirrored into four Point3D objects and shares one static
 * tolerance, which it copies to Point3D before each text or equality operation.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Xml;
using static VALSALOR.Tools.JF_Tools;
using Microsoft.VisualBasic;   

namespace JobManager.CmdTools.CheckBox
{
    public partial class Data_cls
    {

        /// <summary>
        /// Builds a complete example document in Data and saves it to XMLFile_DPNE. The file shows
        /// every element with recognisable values, and calling this overwrites whatever Data held
        /// before. List entries are numbered with a two digit counter, so the first gets "01" and
        /// the second "02".
        /// </summary>
        public void  WriteToTemplateXMLFile(string XMLFile_DPNE) 
        {

            #region example data
             // Resetting first means the sample is built from reset values, not from the object's
             // current content.
             Data.ResetToDefaultValue();

            #region NxData-Section
            var NxData = Data.NxData;
            var NxDataAssemblyLoadOptions = NxData.AssemblyLoadOptions;

            // These values contain characters such as <, > and & that XML must escape. The
            // serializer writes them as entities, so the template shows how such values appear in
            // the file.
            NxDataAssemblyLoadOptions.apply_to_all_levels = @"!`""$%&/()=?`´*'#-+:;<>|";
            NxDataAssemblyLoadOptions.emphasize = "/";
            NxDataAssemblyLoadOptions.emphasize_color = "<";
            NxDataAssemblyLoadOptions.failure_action = ">";
            NxDataAssemblyLoadOptions.load_components = "&";
            NxDataAssemblyLoadOptions.load_fully = "..TemplateValue..";
            NxDataAssemblyLoadOptions.load_latest = "..TemplateValue..";
            NxDataAssemblyLoadOptions.load_options = "..TemplateValue..";
            NxDataAssemblyLoadOptions.load_substitution = "..TemplateValue..";
            NxDataAssemblyLoadOptions.load_wave_data = "..TemplateValue..";
            NxDataAssemblyLoadOptions.load_wave_parents = "..TemplateValue..";
            NxDataAssemblyLoadOptions.parts_list = "..TemplateValue..";
            NxDataAssemblyLoadOptions.update = "..TemplateValue..";

            NxData.NXRelease = "..TemplateValue..";
            NxData.NXVersion = "..TemplateValue..";
            #endregion NxData-Section

            #region ProgramData-Section
            var ProgramData = Data.ProgramData;
            ProgramData.BuildDate =  "..TemplateValue..";
            ProgramData.CustomLicense =  "..TemplateValue..";
            ProgramData.ProgramName = "..TemplateValue..";
            ProgramData.ProgramRelease = "..TemplateValue..";
            #endregion ProgramData-Section
 
            var RunData = Data.RunData;
            RunData.Action = "..TemplateValue..";
            // The time is taken when the template is built and formatted with the current culture,
            // so each generated file carries its own start time.
            RunData.StartDateTime = DateAndTime.Now.ToString();
            
         
            #region CheckBoxData-Section
            var PartHeader = Data.CheckBoxData.PartHeader;
            PartHeader.CliName = "##ExampleData_of_CliName:[@DB/Item/Rev/master/Name]";


            // Two empty attributes are added first and filled in the loop below. Adding more
            // entries here only requires no other change, because the loop numbers whatever the
            // list holds.
            PartHeader.Attributes.Add(new Attribute() );
            PartHeader.Attributes.Add(new Attribute() );
            int Ctr = 0;
            foreach(Attribute Attribute in PartHeader.Attributes)
            {
                Ctr += 1;
                // The counter is formatted with two digits, so the first attribute gets title
                // "##ExampleData_of_AttributeTitle01" and value "AttributeValue01".
                Attribute.Titel = "##ExampleData_of_AttributeTitle" + Ctr.ToString("00");
                Attribute.Value = "AttributeValue" + Ctr.ToString("00");
 
            }

            PartHeader.Expressions.Add(new Expression());
            PartHeader.Expressions.Add(new Expression());
            // The counter is reset before each list so every list starts its numbering at 01.
            Ctr = 0;
            foreach (Expression Expression in PartHeader.Expressions)
            {
                Ctr += 1;
                Expression.Name = "##ExampleData_of_ExpressionName" + Ctr.ToString("00");
                Expression.Value = "ExpressionValue" + Ctr.ToString("00");
            }




            var ModelData = Data.CheckBoxData.ModelData;
            ModelData.Layers.Add(new Layer());
            ModelData.Layers.Add(new Layer());
            Ctr = 0;
            foreach (Layer Layer in ModelData.Layers)
            {
                Ctr += 1;
                Layer.Name = "##ExampleData_of_LayerName" + Ctr.ToString("00");
                // Object counts scale with the counter, so layer 01 shows 10 objects and layer 02
                // shows 20.
                Layer.Objects_n = Ctr * 10;
            }

            ModelData.Refsets.Add(new Refset());
            ModelData.Refsets.Add(new Refset());
            Ctr = 0;
            foreach (Refset Refset in ModelData.Refsets)
            {
                Ctr += 1;
                Refset.Name = "##ExampleData_of_RefsetName" + Ctr.ToString("00");
                // Each count uses a different power of ten, so the fields can be told apart in the
                // output. The second refset gets 20, 200, 2000 and 20000.
                Refset.Feature3D_n = Ctr * 10;
                Refset.ObjectsWire_n = Ctr * 100;
                Refset.ObjectsComps_n = Ctr * 1000;
                Refset.VolumeBodies_n = Ctr * 10000;
            }


            var AssemblyData = Data.CheckBoxData.AssemblyData;
            AssemblyData.Components.Add(new Component());
            AssemblyData.Components.Add(new Component());
            Ctr = 0;
            foreach (Component Component in AssemblyData.Components)
            {
                Ctr += 1;
                Component.File = "##ExampleData_of_ComponentFile" + Ctr.ToString("00");
                Component.InstanceHandle= "##ExampleData_of_InstanceHandle" + Ctr.ToString("00");
                // The current refset name uses the same text as the sample refsets above, so
                // component 01 points at refset 01 and component 02 at refset 02.
                Component.RefsetCurr = "##ExampleData_of_RefsetName" + Ctr.ToString("00");
                Component.SuppressByExpression= "##ExampleData_of_SuppressByExpression" + Ctr.ToString("00");
                Component.SuppressState= "##ExampleData_of_SuppressState" + Ctr.ToString("00");
                Component.MemberCount = Ctr;
                var Mating = Component.Mating;
                    // IsMated is set to 1 because Mating_cls.ToString reports a component as mated
                    // only for exactly that value.
                    Mating.IsMated = 1;
                    Mating.MatingName = "MatingName";
                    Mating.MatingStatus = "MatingStatus";
                    Component.Callout = "##ExampleData_of_Callout" + Ctr.ToString("00");
                    Component.ComponentArrangement.UsedArrangement= "UsedArrangement " + Ctr.ToString("00");
                Component.ComponentLevel = Ctr;

            }



            var drawings = Data.CheckBoxData.Drawings;
            drawings.Add(new Drawing());
            drawings.Add(new Drawing());

            foreach (Drawing Drawing in Data.CheckBoxData.Drawings)
            {
                Ctr += 1;

                Drawing.Drawing_Views_n = Ctr;
                Drawing.Name = "shd" + Ctr.ToString("00");
                Drawing.Drawing_Views_n = Ctr;
                Drawing.RetainedObjects_n = Ctr;
                Drawing.ViewDependentObjects_n = Ctr;
                Drawing.Views.Add(new View());
                Drawing.Views.Add(new View());

                foreach (View View in Drawing.Views)
                {
                    View.Name = "View-" + Ctr.ToString("00");
                    View.OutOfDateStatus = Ctr;
                }

            }


            var RunDataPerformance = Data.RunDataPerformance;
            RunDataPerformance.EndDateTime = DateAndTime.Now.ToString();




            // The counter restarts here, and the four entities alternate between the two subtypes.
            // Subtype 1 therefore gets counter values 1 and 3, and subtype 2 gets 2 and 4.
            var entities = Data.CheckBoxData.Entities;
            Ctr = 0;
            Data.CheckBoxData.Entities.Add(new Entity_Type26_SubType1());
            Data.CheckBoxData.Entities.Add(new Entity_Type26_SubType2());
            Data.CheckBoxData.Entities.Add(new Entity_Type26_SubType1());
            Data.CheckBoxData.Entities.Add(new Entity_Type26_SubType2());
            foreach (Entity entity in Data.CheckBoxData.Entities)
            {
                Ctr += 1;

               // The test compares the exact runtime type, so a class derived from
               // Entity_Type26_SubType1 would match neither branch and stay unfilled.
               if (entity.GetType() == typeof(Entity_Type26_SubType1))
                {
                    Entity_Type26_SubType1 Entity = (Entity_Type26_SubType1)entity;

                    // The counter suffix keeps the handles of the four sample entities distinct.
                    Entity.Handle = "## RM%UL=V1.0 PH=wjBdUZwmVe1piD R000005d400000010-" + Ctr.ToString("00");
                    Entity.Name = "##ExampleData_of_##Name" + Ctr.ToString("00");
                    Entity.Status = "##Status";
                    Entity.Type = "26";
                    Entity.Subtype = "1";
                    Entity.Tansferable = 99;
                    Entity.ViewDependent = "#ViewDependent";
                    Entity.Displayable = 1;
                    Entity.AssocEnt1 = "##AssocEnt1";
                    Entity.AssocEnt2 = "##AssocEnt2";
                    Entity.AssociativesNum = "##AssociativesNum";
                    Entity.TextBlocksN = 1;

                    var Origin = Entity.Origin;
                    Origin.X = 1;
                    Origin.Y = 1;
                    Origin.Z = 1;
                    var TextboxOrigin = Entity.TextboxOrigin;
                    TextboxOrigin.X= 1;
                    TextboxOrigin.Y= 1;
                    TextboxOrigin.Z= 1;

                    // Each text block gets two lines, matching TextNumLines = 2. For the entity
                    // with counter 1, the lines end in "-01" and "-02" followed by the current
                    // time.
                    Texts_cls Texts = new Texts_cls();
                    Texts.TextValues_OrigXml = new List<string>();
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-1-Line-" + Ctr.ToString("00") + " " + DateAndTime.Now.ToString());
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-1-Line-" + (Ctr + 1).ToString("00") + " " + DateAndTime.Now.ToString());

                    var TextInfoBlocks = Entity.TextInfoBlocks;
                    TextInfoBlocks.Add(new TextInfo_cls
                    {
                        TextAngle = "1",
                        TextFont = "##TextFont",
                        TextNumLines = 2,
                        TextType = "##TextType",
                        Texts = Texts
                    });

                    // A new Texts_cls is created for the second block. Reusing the first one would
                    // make both blocks reference the same object and the same lines.
                    Texts = new Texts_cls();
                    Texts.TextValues_OrigXml = new List<string>();
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-2-Line-" + Ctr.ToString("00") + " " + DateAndTime.Now.ToString());
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-2-Line-" + (Ctr + 1).ToString("00") + " " + DateAndTime.Now.ToString());

                     TextInfoBlocks = Entity.TextInfoBlocks;
                    TextInfoBlocks.Add(new TextInfo_cls
                    {
                        TextAngle = "1",
                        TextFont = "##TextFont",
                        TextNumLines = 2,
                        TextType = "##TextType",
                        Texts = Texts
                    });

                }

              
           // This is a separate if, not an else. Both tests can be evaluated for each entity, but
           // an entity matches at most one of them.
           if (entity.GetType() == typeof(Entity_Type26_SubType2))
                {
                    Entity_Type26_SubType2 Entity = (Entity_Type26_SubType2)entity;

                    Entity.Handle =  "## RM%UL=V1.0 PH=wjBdUZwmVe1piD R000005d400000010-XX" + Ctr.ToString("00");
                    Entity.Name =  "##ExampleData_of_##Name" + Ctr.ToString("00");
                    Entity.Status = "##Status";
                    Entity.Type = "26";
                    Entity.Subtype = "2";
                    Entity.Tansferable = 99;
                    Entity.Displayable = 1;
                    Entity.AssocEnt1 = "##AssocEnt1";
                    Entity.AssocEnt2 = "##AssocEnt2";
                    Entity.AssociativesNum = "##AssociativesNum";
                    Entity.TextBlocksN = 1;

                    var Origin = Entity.Origin;
                    Origin.X = 1;
                    Origin.Y = 1;
                    Origin.Z = 1;
                    var TextboxOrigin = Entity.TextboxOrigin;
                    TextboxOrigin.X = 1;
                    TextboxOrigin.Y = 1;
                    TextboxOrigin.Z = 1;

                    Texts_cls Texts = new Texts_cls();
                    Texts.TextValues_OrigXml = new List<string>();
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-1-Line-" + Ctr.ToString("00") + " " + DateAndTime.Now.ToString());
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-1-Line-" + (Ctr + 1).ToString("00") + " " + DateAndTime.Now.ToString());

                     var TextInfoBlocks = Entity.TextInfoBlocks;
                    TextInfoBlocks.Add(new TextInfo_cls
                    {
                        TextAngle = "1",
                        TextFont = "##TextFont",
                        TextNumLines = 2,
                        TextType = "##TextType",
                        Texts = Texts
                    });

                    Texts = new Texts_cls();
                    Texts.TextValues_OrigXml = new List<string>();
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-2-Line-" + Ctr.ToString("00") + " " + DateAndTime.Now.ToString());
                    Texts.TextValues_OrigXml.Add("##TextÎnfo-2-Line-" + (Ctr + 1).ToString("00") + " " + DateAndTime.Now.ToString());

                    TextInfoBlocks = Entity.TextInfoBlocks;
                    TextInfoBlocks.Add(new TextInfo_cls
                    {
                        TextAngle = "1",
                        TextFont = "##TextFont",
                        TextNumLines = 2,
                        TextType = "##TextType",
                        Texts = Texts
                    });

                }


            }
            #endregion CheckBoxData-Section

            #endregion example data

            // Serialization runs only after all sections are filled, so the file holds the
            // complete example.
            WriteToXMLFile(XMLFile_DPNE);
        }

        #region General
        /// <summary>
        /// Returns the part history text and the XML file path separated by a space. DefaultText is
        /// handed to CTypeTryDefault by reference as the alternative text for the path.
        /// </summary>
        public override string ToString()
        {
            string DefaultText = "#I:[XmlFile_DPNE] not set";
            return Data.CheckBoxData.PartHeader.NXPartHistoryShort + " " + CTypeTryDefault<string>(XmlFile_DPNE, ref DefaultText);
        }
        #endregion General

        #region Subclasses

        /// <summary>
        /// Holds a list of display text lines, created empty by the constructor.
        /// </summary>
        public class DisplayedText_cls
        {
            public DisplayedText_cls()
            {
                 DisplayedText = new List<string>();
            }
            private List<string> _DisplayedText;
            /// <summary>
            /// With XmlElement on a list, XmlSerializer writes each string as its own repeated
            /// DisplayedText element, without a wrapping container element.
            /// </summary>
            [XmlElement(ElementName = "DisplayedText")]
            public List<string> DisplayedText { get => _DisplayedText; set => _DisplayedText = value; }

        

            /// <summary>
            /// Joins the lines with ";" as the separator. It returns an empty string when the list
            /// is null or has no entries, so callers never receive null.
            /// </summary>
            public string DisplayedTextValues { get { if (DisplayedTextHasValues) return (VALSALOR.Tools.JF_ToolsList.ListOfStringAsString(DisplayedText, ";")); else return "";  }  
            }
            public bool DisplayedTextHasValues { get 
                {
                    if (DisplayedText == null) return false;
                    if (DisplayedText.Count > 0) return true;
                    return false;
                }
            }
        }

        public class ComponentArrangement_cls
        {
            public ComponentArrangement_cls()
            {
                ResetToDefaultValue();
            }

            /// <summary>
            /// Sets the arrangement name to an empty string. The constructor calls this so a new
            /// instance never holds null.
            /// </summary>
            public void ResetToDefaultValue()
            {
                UsedArrangement = "";
            }


            private string UsedArrangement_lp ;
            public string UsedArrangement { get => UsedArrangement_lp; set => UsedArrangement_lp = value; }
        }


        /// <summary>
        /// Stores the mating state of a component. The constructor starts it as not mated, with
        /// empty name and status.
        /// </summary>
        public class Mating_cls
        {
            public Mating_cls()
            {
                ResetToDefaultValue();
            }

            public void ResetToDefaultValue()
            {
                IsMated = 0;
                MatingName = "";
                MatingStatus = "";
            }


            private short _IsMated;
            public short IsMated { get => _IsMated; set => _IsMated = value; }

            private string _MatingName;
            public string MatingName { get => _MatingName; set => _MatingName = value; }

            private string _MatingStatus;
            public string MatingStatus { get => _MatingStatus; set => _MatingStatus = value; }

            /// <summary>
            /// Both operands must be non-null, because their properties are read directly. IsMated
            /// must match exactly, while name and status are compared with CompareMethod.Text,
            /// which ignores case, so "Mated" equals "MATED".
            /// </summary>
            public static bool operator ==(Mating_cls Mating1, Mating_cls Mating2)
            {
                return Mating1.IsMated == Mating2.IsMated
                                     && Strings.StrComp(Mating1.MatingName, Mating2.MatingName, CompareMethod.Text) == 0
                                     && Strings.StrComp(Mating1.MatingStatus, Mating2.MatingStatus, CompareMethod.Text) == 0;
            }
            /// <summary>
            /// This repeats the == test negated instead of calling ==, so a field added to == must
            /// also be added here.
            /// </summary>
            public static bool operator !=(Mating_cls Mating1, Mating_cls Mating2)
            {
                return !(Mating1.IsMated == Mating2.IsMated
                                     && Strings.StrComp(Mating1.MatingName, Mating2.MatingName, CompareMethod.Text) == 0
                                     && Strings.StrComp(Mating1.MatingStatus, Mating2.MatingStatus, CompareMethod.Text) == 0);
            }

            public override string ToString()
            {
                string NowStr;
                // Only the value 1 counts as mated. IsMated = 2 prints "Component not mated".
                if (IsMated == 1) NowStr =  "Component Is mated: Name:" + MatingName + " Status:[" + MatingStatus + "]";
                else NowStr =  "Component not mated";
                return NowStr;
            }
        }
        
        public class Attribute
        {
            public Attribute()
            {
                ResetToDefaultValue();
            }

            /// <summary>
            /// Sets an attribute to active and unmapped, with an empty title, origin title and
            /// value.
            /// </summary>
            public void ResetToDefaultValue()
            {
                Titel = "";
                TitelOrigin = "";
                IsMaped = false;
                IsActive = true;
                Value = "";
            }

            /// <summary>
            /// Replaces the title with a mapped one. The original title is saved only while no
            /// origin is stored, so repeated mapping keeps the first title. Mapping "A" to "B" and
            /// then to "C" leaves TitelOrigin as "A" and Titel as "C".
            /// </summary>
            public void SetMapTitel(string MapTitel_p)
            {
                if(string.IsNullOrEmpty(TitelOrigin_lp))  TitelOrigin = Titel;
                Titel = MapTitel_p;
                IsMaped = true; 
            }


            private string _Titel;
            public string Titel { get => _Titel; set => _Titel = value; }

            private string TitelOrigin_lp;
            /// <summary>
            /// While no origin is stored, the getter falls back to the current title. An unmapped
            /// attribute therefore reports its own title as its origin.
            /// </summary>
            public string TitelOrigin { get { if (string.IsNullOrEmpty(TitelOrigin_lp)) return Titel; else return TitelOrigin_lp ; } set => TitelOrigin_lp = value; }
            private bool _IsMaped;
            public bool IsMaped { get => _IsMaped; set => _IsMaped = value; }

            private string _Value;
            public string Value { get => _Value; set => _Value = value; }

            private bool _IsActive;
            public bool IsActive { get => _IsActive; set => _IsActive = value; }


            public override string ToString()
            {
                // The mapping part shows the origin title only when IsMaped is true, otherwise it
                // shows "NO". The active flag is converted through BoolToTxt and upper-cased.
                return string.Format("{0}='{1}'  [isMaped:{2}] [isActive:{3}]", Titel, Value, (IsMaped ? "YES: Orig.Titel was:" + TitelOrigin : "NO"), BoolToTxt(IsActive, BoolToTxtType_enum.YesNo, BoolTxtFormat_enum.Default).ToUpper());
            }


        }

        /// <summary>
        /// Holds an expression name with two separate value texts, Value and RealValue. All three
        /// start as empty strings.
        /// </summary>
        public class Expression
        {
            public Expression()
            {
                ResetToDefaultValue();
            }

            public void ResetToDefaultValue()
            {
                Name = "";
                Value = "";
                RealValue = "";
            }


            private string _Name;
            public string Name { get => _Name; set => _Name = value; }

            private string _Value;
            public string Value { get => _Value; set => _Value = value; }
            private string _RealValue;
            public string RealValue { get => _RealValue; set => _RealValue = value; }
        }



        public class Matrix
        {
            /// <summary>
            /// This is the marker value that ResetToDefaultValue writes into all twelve components.
            /// </summary>
            private const decimal DefaultMatrixNumber = -9223372036854775807m;

            /// <summary>
            /// The field is static, so every Matrix shares one tolerance. Resetting or constructing
            /// any Matrix sets it back to 0.0001 for all of them.
            /// </summary>
            public static double DeviationMax;
            public Point3D X_Axis;
            public Point3D Y_Axis;
            public Point3D Z_Axis;
            public Point3D Origin;


            /// <summary>
            /// The four points must exist before ResetToDefaultValue runs, because each property
            /// setter writes through into them. Swapping the two steps would throw
            /// NullReferenceException. Each point is given the names of its three matching
            /// properties.
            /// </summary>
            public Matrix()
            {
                X_Axis = new Point3D("X1", "Y1", "Z1");
                Y_Axis = new Point3D("X2", "Y2", "Z2");
                Z_Axis = new Point3D("X3", "Y3", "Z3");
                Origin = new Point3D("originX", "originY", "originZ");
                ResetToDefaultValue();
            }

            public void ResetToDefaultValue()
            {

                X1 = DefaultMatrixNumber; Y1 = DefaultMatrixNumber; Z1 = DefaultMatrixNumber;
                X2 = DefaultMatrixNumber; Y2 = DefaultMatrixNumber; Z2 = DefaultMatrixNumber;
                X3 = DefaultMatrixNumber; Y3 = DefaultMatrixNumber; Z3 = DefaultMatrixNumber;
                originX = DefaultMatrixNumber; originY = DefaultMatrixNumber; originZ = DefaultMatrixNumber;
                DeviationMax = 0.0001;
            }


            private decimal X1_lp;
            /// <summary>
            /// Each setter stores the value and mirrors it into the matching axis point. Values
            /// written directly into X_Axis.X or the other points bypass these fields, so they are
            /// only in sync when set through the properties.
            /// </summary>
            public decimal X1 { get => X1_lp; set { X1_lp = value; X_Axis.X = value; } }

            private decimal Y1_lp;
            public decimal Y1 { get => Y1_lp; set { Y1_lp = value; X_Axis.Y = value; } }

            private decimal Z1_lp;
            public decimal Z1 { get => Z1_lp; set { Z1_lp = value; X_Axis.Z = value; } }


            /// <summary>
            /// The X2, Y2 and Z2 properties feed Y_Axis the same way the X1 to Z1 properties feed
            /// X_Axis.
            /// </summary>
            private decimal X2_lp;
            public decimal X2 { get => X2_lp; set { X2_lp = value; Y_Axis.X = value; } }

            private decimal Y2_lp;
            public decimal Y2 { get => Y2_lp; set { Y2_lp = value; Y_Axis.Y = value; } }

            private decimal Z2_lp;
            public decimal Z2 { get => Z2_lp; set { Z2_lp = value; Y_Axis.Z = value; } }


            /// <summary>
            /// The X3, Y3 and Z3 properties feed Z_Axis.
            /// </summary>
            private decimal X3_lp;
            public decimal X3 { get => X3_lp; set { X3_lp = value; Z_Axis.X = value; } }

            private decimal Y3_lp;
            public decimal Y3 { get => Y3_lp; set { Y3_lp = value; Z_Axis.Y = value; } }

            private decimal Z3_lp;
            public decimal Z3 { get => Z3_lp; set { Z3_lp = value; Z_Axis.Z = value; } }


            /// <summary>
            /// The originX, originY and originZ properties feed Origin.
            /// </summary>
            private decimal originX_lp;
            public decimal originX { get => originX_lp; set { originX_lp = value; Origin.X = value; } }

            private decimal originY_lp;
            public decimal originY { get => originY_lp; set { originY_lp = value; Origin.Y = value; } }

            private decimal originZ_lp;
            public decimal originZ { get => originZ_lp; set { originZ_lp = value; Origin.Z = value; } }

            public override string ToString()
            {
                // The shared tolerance is copied into Point3D before the points format themselves,
                // so the text reflects the current matrix tolerance.
                Point3D.DeviationMax = DeviationMax;
                return X_Axis.ToString() + " " + Y_Axis.ToString() + " " + Z_Axis.ToString() + " " + Origin.ToString();
            }


            /// <summary>
            /// Formats each point paired with the same point of the other matrix: X axis with X
            /// axis, and so on up to origin with origin.
            /// </summary>
            public string ToString(Matrix MatrixSyncCompairFormatWith_p)
            {
                Point3D.DeviationMax = DeviationMax;
                return
                     X_Axis.ToString(MatrixSyncCompairFormatWith_p.X_Axis) + " "
                     + Y_Axis.ToString(MatrixSyncCompairFormatWith_p.Y_Axis) + " "
                     + Z_Axis.ToString(MatrixSyncCompairFormatWith_p.Z_Axis) + " "
                     + Origin.ToString(MatrixSyncCompairFormatWith_p.Origin)
                     ;
            }

            /// <summary>
            /// Joins the difference texts of the four point pairs. Strings.Trim removes the spaces
            /// left at the ends when the outer parts are empty, and the result is empty if no pair
            /// reports a difference.
            /// </summary>
            public string DifXYZReasonText_toString(Matrix MatrixSyncCompairFormatWith_p)
            {

                Point3D.DeviationMax = DeviationMax;
                return Strings.Trim(Point3D.DifReasonText_toString(X_Axis, MatrixSyncCompairFormatWith_p.X_Axis) + " "
                    + Point3D.DifReasonText_toString(Y_Axis, MatrixSyncCompairFormatWith_p.Y_Axis) + " "
                    + Point3D.DifReasonText_toString(Z_Axis, MatrixSyncCompairFormatWith_p.Z_Axis) + " "
                    + Point3D.DifReasonText_toString(Origin, MatrixSyncCompairFormatWith_p.Origin));
            }


            /// <summary>
            /// Both operators delegate to OperatorCompareIsEqual, so the equality rule lives in one
            /// place.
            /// </summary>
            public static bool operator ==(Matrix Matrix1, Matrix Matrix2)   {   return   OperatorCompareIsEqual(Matrix1, Matrix2);    }
            public static bool operator !=(Matrix Matrix1, Matrix Matrix2)   {   return !  OperatorCompareIsEqual(Matrix1, Matrix2);    }

            /// <summary>
            /// Copies the tolerance into Point3D, then requires all four point pairs to compare
            /// equal. Neither matrix may be null, because their fields are read directly.
            /// </summary>
            public static bool OperatorCompareIsEqual(Matrix Matrix1, Matrix Matrix2)
            {
                Point3D.DeviationMax = DeviationMax;

                return Matrix1.X_Axis == Matrix2.X_Axis
                                     && Matrix1.Y_Axis == Matrix2.Y_Axis
                                     && Matrix1.Z_Axis == Matrix2.Z_Axis
                                     && Matrix1.Origin == Matrix2.Origin;
            }
        }

        public partial class Drawing
        {
            /// <summary>
            /// The lists are created before ResetToDefaultValue, because the reset clears them and
            /// would fail on null lists.
            /// </summary>
            public Drawing()
            {
                Views = new List<View>();
                Patterns = new List<Pattern>();
                ResetToDefaultValue();
            }
           

           /// <summary>
           /// Sets the name to an empty string and the counters to the JF_IntegerReset value, then
           /// empties both lists without replacing them. References held elsewhere therefore see
           /// the cleared lists.
           /// </summary>
           public void ResetToDefaultValue()
            {
                Name = "";
                ViewDependentObjects_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
                RetainedObjects_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
                ViewDependentObjects_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
  
                Views.Clear();
                Patterns.Clear();

            }
 

            private string _Name;
            private int _ViewDependentObjects_n;
            private int _RetainedObjects_n;
            private int _Drawing_Views_n;


            private List<View> _Views;
            private List<Pattern> _Patterns;


            /// <summary>
            /// A read-only alias of Name. It has no setter, so it cannot be used to change the
            /// drawing name.
            /// </summary>
            public string NamePrint { get { return Name; } }
            public string Name { get => _Name; set => _Name = value; }
            public int ViewDependentObjects_n { get => _ViewDependentObjects_n; set => _ViewDependentObjects_n = value; }
            public int RetainedObjects_n { get => _RetainedObjects_n; set => _RetainedObjects_n = value; }
        }
        #endregion Subclasses
    }
}
