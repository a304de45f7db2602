/*
 * Describes a process-group configuration edited in a PropertyGrid, together with the editors and
 * converters the grid uses for it. Three modal UITypeEditor classes open a JFCollectionEditorForm
 * on a collection. Only when the dialog returns OK do they build a new result object from the
 * edited list; on any other result they hand back the value they received. ProcessGroup holds the
 * settings, raises events when its scalar properties really change, and computes user access from
 * its rule list, recording the reason in UserAccessMsg. JobPlanerSettings expands shortcut filter
 * strings when they are read, and two converter classes turn JobPlanerSettings and ProcessGroup
 * into one-line summaries.
 */
using Microsoft.VisualBasic;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using VALSALOR.Tools.OrderedPropertyGrid;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract;
using VALSALOR.Tools;
using VALSALOR.PlmJobManager.JobServer;
using System.Text;

namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig
{
    
    
    #region Editors
    
    
    /// <summary>
    /// Modal grid editor for a ProcStates value; ProcessGroup.ProcStates names it through its
    /// Editor attribute.
    /// </summary>
    public class ProcStateDefinitions_Editor_cls : UITypeEditor
    {
        
        public ProcStateDefinitions_Editor_cls() : 
                base()
        {
        }
        
        /// <summary>
        /// Works on a cloned list, so cancelling leaves the caller's object as it was. On OK the
        /// edited items are copied one by one into a new ProcStates, so the grid gets back a
        /// different instance than it passed in. The base UITypeEditor.EditValue returns the value
        /// it is given, so the final call just returns either the rebuilt object or the original
        /// one.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ProcStates TempEvalValues_lj = new ProcStates();
            // The cast requires the clone of the incoming value to be a List<ProcState>; this copy
            // is what the dialog receives and edits.
            List<ProcessState.ProcState> TempEvalValues_li = ((List<ProcessState.ProcState>)(JF_Tools.CloneObject(value)));
            JFCollectionEditor.JFCollectionEditorForm f = new JFCollectionEditor.JFCollectionEditorForm();
            // Setup JFCollectionEditor with specific DefaultConfigFile

            f.JFCollectionEditorInitialize<ProcessState.ProcState>(TempEvalValues_li, ".jsProcStatusDef", CollectionEditorConsts.CollectionEditorDefaultSettingsDir_DP, "");
            if ((f.ShowDialog() == DialogResult.OK))
            {
                // The list returned by the dialog replaces the clone, and its items are added to
                // the result in the order the dialog returns them.
                TempEvalValues_li = ((List<ProcessState.ProcState>)(f.ValueGet()));
                // Update and Convert List to dict
                foreach (ProcessState.ProcState TempProcState in TempEvalValues_li)
                    TempEvalValues_lj.Add(TempProcState);
            }
            else
            {
                // Cancel, or any result other than OK, returns the original object instead of the
                // empty ProcStates created at the start.
                TempEvalValues_lj = ((ProcStates)(value));
            }
            // The form is disposed on both paths before the value is returned.
            f.Dispose();
            return base.EditValue(context, provider, TempEvalValues_lj);
        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button for the property, and that button calls
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }
    
    
    /// <summary>
    /// Modal editor for the TC_Objecttypes list of a DatsetObjectTypesList_cls. It also rebuilds
    /// the Items list of that object from the active entries.
    /// </summary>
    public class ObjectTypeDefinitions_Editor_cls : UITypeEditor
    {
        
        public ObjectTypeDefinitions_Editor_cls() : 
                base()
        {
        }
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DatsetObjectTypesList_cls DatsetObjectTypesList_lj = new DatsetObjectTypesList_cls();
            // Only TC_Objecttypes goes to the dialog; Items is derived from it below, and only
            // when the user confirms.
            List<TCDatsetObjectTyp> TempEvalValues_li = ((DatsetObjectTypesList_cls)(value)).TC_Objecttypes;
            JFCollectionEditor.JFCollectionEditorForm f = new JFCollectionEditor.JFCollectionEditorForm();
            // Setup JFCollectionEditor with specific DefaultConfigFile

            f.JFCollectionEditorInitialize<TCDatsetObjectTyp>(TempEvalValues_li, ".jsObjectTypeDef", CollectionEditorConsts.CollectionEditorDefaultSettingsDir_DP, "");
            if ((f.ShowDialog() == DialogResult.OK))
            {
                TempEvalValues_li = ((List<TCDatsetObjectTyp>)(f.ValueGet()));
                // Every edited entry is kept in TC_Objecttypes, while only active entries produce
                // a DatsetObjectTyp in Items. Example: entries A (active), B (inactive) and C
                // (active) give TC_Objecttypes [A, B, C] and Items with one converted object each
                // for A and C.
                foreach (TCDatsetObjectTyp TCDatsetObjectTyp_loc in TempEvalValues_li)
                {
                    if (TCDatsetObjectTyp_loc.isActive)
                    {
                        // The converted object carries four of the entry's fields: Name,
                        // NameForSelectInGui, ObjectTypeNameForSQLSelect and NamePrint.
                        DatsetObjectTyp TempAddObjectType = new DatsetObjectTyp(TCDatsetObjectTyp_loc.Name, TCDatsetObjectTyp_loc.NameForSelectInGui, TCDatsetObjectTyp_loc.ObjectTypeNameForSQLSelect, TCDatsetObjectTyp_loc.NamePrint);
                        // Contains uses DatsetObjectTyp equality, so two active entries that
                        // compare equal yield one Items entry, while both stay in TC_Objecttypes.
                        if ((!DatsetObjectTypesList_lj.Items.Contains(TempAddObjectType)))
                        {
                            DatsetObjectTypesList_lj.Items.Add(TempAddObjectType);
                        }
                    }
                    DatsetObjectTypesList_lj.TC_Objecttypes.Add(TCDatsetObjectTyp_loc);
                }
                
            }
            else
            {
                // Any result other than OK returns the original object untouched, so its Items and
                // TC_Objecttypes stay as they were.
                DatsetObjectTypesList_lj = ((DatsetObjectTypesList_cls)(value));
            }
            f.Dispose();
            return base.EditValue(context, provider, DatsetObjectTypesList_lj);
        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
    
    
    /// <summary>
    /// Modal editor working directly on the Items list of a DatsetObjectTypesList_cls, with no
    /// active filter and no duplicate check.
    /// </summary>
    public class SAPObjectTypeDefinitions_Editor_cls : UITypeEditor
    {
        
        public SAPObjectTypeDefinitions_Editor_cls() : 
                base()
        {
        }
        
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            DatsetObjectTypesList_cls DatsetObjectTypesList_lj = new DatsetObjectTypesList_cls();
            List<DatsetObjectTyp> TempEvalValues_li = ((DatsetObjectTypesList_cls)(value)).Items;
            JFCollectionEditor.JFCollectionEditorForm f = new JFCollectionEditor.JFCollectionEditorForm();
            // Setup JFCollectionEditor with specific DefaultConfigFile

            f.JFCollectionEditorInitialize<DatsetObjectTyp>(TempEvalValues_li, ".jsObjectTypeDef", CollectionEditorConsts.CollectionEditorDefaultSettingsDir_DP, "");
            if ((f.ShowDialog() == DialogResult.OK))
            {
                TempEvalValues_li = ((List<DatsetObjectTyp>)(f.ValueGet()));
                // On OK every returned item, duplicates included, is copied into the new object's
                // Items. TC_Objecttypes of the result is left as the new instance provides it.
                foreach (DatsetObjectTyp DatsetObjectTyp_loc in TempEvalValues_li)
                    DatsetObjectTypesList_lj.Items.Add(DatsetObjectTyp_loc);
            }
            else
            {
                // Any result other than OK returns the original object instead of the new, empty
                // one.
                DatsetObjectTypesList_lj = ((DatsetObjectTypesList_cls)(value));
            }
            f.Dispose();
            return base.EditValue(context, provider, DatsetObjectTypesList_lj);
        }
        
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
    #endregion
    
    
    #region JobPlaner-Settings-Class
    /// <summary>
    /// Groups the JobPlaner options of a ProcessGroup; the grid shows them as one line through
    /// JobPlanerSettingsConverter.
    /// </summary>
    public class JobPlanerSettings : PropertySorter
    {
        /// <summary>
        /// Both filter strings start out null and are returned as null until they are set.
        /// </summary>
        private string ObjectFilter_lp;
        
        private string AutoSelectObjects_lp;
        
        private bool AutoStartDateTimeSetNow_lp;
        
        public JobPlanerSettings() : 
                base()
        {
            AutoStartDateTimeSetNow_lp = false;
        }
        
        #region JobPlaner Properties
        [System.ComponentModel.Description("Defines an (SQL-WHERE) filter for restricting the JobPlaner objectlist to a filtered subset\r\nEnter \'.\'  to use the filter:[ObjectType=\'UGMASTER\']")]
        [PropertyOrder(10)]
        public string ObjectFilter
        {
        get
        {
                // The '.' shortcut is overwritten in the backing field during the read. After the
                // first get, the stored value, and every later read, is the expanded filter and no
                // longer '.'.
                if ((ObjectFilter_lp == "."))
                {
                    ObjectFilter_lp = "ObjectType=\'UGMASTER\'";
                }
                return ObjectFilter_lp;
        }
        set
        {
                // Assigning an equal value changes nothing, and this setter raises no event either
                // way.
                if ((ObjectFilter_lp != value))
                {
                    ObjectFilter_lp = value;
                }
        }
        }
        
        [System.ComponentModel.Description("Defines an (SQL-WHERE) filter for autoselcting objects for the current ProcessGroup\r\nEnter" +
            " \'.\'  to use the filter:[ObjectType=\'UGMASTER\'] // Enter \'..\' to use autoselect" +
            " all objects as selectet by the ObjectFilter:[=ObjectFilter]")]
        [PropertyOrder(11)]
        public string AutoSelectObjects
        {
        get
        {
                // Two shortcuts are expanded and stored on read: '.' becomes the fixed ObjectType
                // filter, and '..' becomes the literal marker '=ObjectFilter'. The marker is
                // returned as text and is not replaced here by the current ObjectFilter value.
                // Example: after '..' is set, every read returns '=ObjectFilter'.
                if ((AutoSelectObjects_lp == "."))
                {
                    AutoSelectObjects_lp = "ObjectType=\'UGMASTER\'";
                }
                if ((AutoSelectObjects_lp == ".."))
                {
                    AutoSelectObjects_lp = "=ObjectFilter";
                }
                return AutoSelectObjects_lp;
        }
        set
        {
                if ((AutoSelectObjects_lp != value))
                {
                    AutoSelectObjects_lp = value;
                }
        }
        }
        
        [System.ComponentModel.Description("Defines if his ProcessGroup will set automaticly now DateTime Option in JobPlaner-Task\r\nDef" +
            "ault=false")]
        [PropertyOrder(12)]
        public bool StartDateTimeSetNow
        {
        get
        {
                return AutoStartDateTimeSetNow_lp;
        }
        set
        {
                AutoStartDateTimeSetNow_lp = value;
        }
        }
        #endregion
    }
    
    
    /// <summary>
    /// Renders JobPlanerSettings as one summary line; ProcessGroup.JobPlanerSettings names it in
    /// its TypeConverter attribute.
    /// </summary>
    public class JobPlanerSettingsConverter : PropertySorter
    {
        
        public JobPlanerSettingsConverter() : 
                base()
        {
        }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            // Reports StatusConfig as a target it can convert to. ConvertTo below handles only
            // string itself and passes every other target to the base class.
            if ((destinationType == typeof(StatusConfig)))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            // The summary reads the properties through their getters, so displaying it already
            // expands the '.' and '..' shortcuts in the settings object. Example: ObjectFilter
            // '.', AutoSelectObjects '..' and StartDateTimeSetNow false give
            // "Obj.Filter:[ObjectType='UGMASTER'] - AutoSel:Obj.:[=ObjectFilter] - AutoStart
            // Now:[False] - ", with the trailing separator included.
            if (((destinationType == typeof(string)) 
                        && (value is JobPlanerSettings)))
            {
                JobPlanerSettings MyJobPlanerSettings = ((JobPlanerSettings)(value));
                StringBuilder TempOut = new StringBuilder();
                TempOut.Append(("Obj.Filter:["
                                + (MyJobPlanerSettings.ObjectFilter + "] - ")));
                TempOut.Append(("AutoSel:Obj.:["
                                + (MyJobPlanerSettings.AutoSelectObjects + "] - ")));
                TempOut.Append(("AutoStart Now:["
                                + (MyJobPlanerSettings.StartDateTimeSetNow.ToString() + "] - ")));
                return TempOut.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    
    
    #region ProcessGroup-DefinitionClass
    /// <summary>
    /// Serializable process-group configuration edited in a PropertyGrid. Its PropertyOrder values
    /// number the group properties 10 to 16 and the JobPlaner properties 30 to 36.
    /// </summary>
    [System.Serializable()]
    public class ProcessGroup
    {
        
        #region Events
        public delegate void ProcessGroupNameChangedEventHandler(ProcessGroup OnThisProcessGroup);
        /// <summary>
        /// Raised only by the Name setter, only when the value really changes, and before
        /// DataChanged.
        /// </summary>
        public event ProcessGroupNameChangedEventHandler ProcessGroupNameChanged;
        
        public delegate void ActiveStateChangedEventHandler(ProcessGroup OnThisProcessGroup);
        /// <summary>
        /// Raised by both the Active setter and the SavedSettingsGroup setter on a real change.
        /// </summary>
        public event ActiveStateChangedEventHandler ActiveStateChanged;
        
        public delegate void DataChangedEventHandler(ProcessGroup OnThisProcessGroup, string PropertyName, object NewValue);
        /// <summary>
        /// Carries the property name as a string ('Name', 'Description', 'Active',
        /// 'SavedSettingsGroup' or 'AvailableInJobPlaner') and the new value. Properties that hold
        /// configuration objects or lists raise nothing when they are replaced.
        /// </summary>
        public event DataChangedEventHandler DataChanged;
        #endregion
        
        /// <summary>
        /// Column identifier. ProcStateColShort and ToString dereference it, so it must be set
        /// before either one is used.
        /// </summary>
        private string ProcStateCol_lp;
        
        private string Name_lp;
        
        private string Description_lp;
        
        private bool Active_lp;
        
        private string SavedSettingsGroup_lp;
        
        private ProcStates ProcStates_lp;
        
        // Result Columns
        private ColumnDefinitions _ColumnDefinitions;
        
        // StatusConfiguration
        private StatusConfig StatusConfig_lp;
        
        // JobPlaner
        private bool AvailableInJobPlaner_lp;
        
        private JobPlanerSettings JobPlanerSettings_lp;
        
        private VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.ParameterPanelConfig ParameterConfiguration_lp;
        
        // User Acces Rules
        private List<UserAccessRule_cls> UserAccessRule_lp;
        
        /// <summary>
        /// Filled only as a side effect of reading UserAccessOk.
        /// </summary>
        private string UserAccessMsg_lp;
        
        /// <summary>
        /// Every nested configuration object starts as a fresh instance, and Description and
        /// UserAccessMsg start as empty strings. Name, SavedSettingsGroup, ProcStateCol and
        /// UserAccessRules stay null, and a null rule list means unrestricted access in
        /// UserAccessOk.
        /// </summary>
        public ProcessGroup() : 
                base()
        {
            Description_lp = "";
            UserAccessMsg_lp = "";
            ParameterConfiguration = new VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.ParameterPanelConfig();
            StatusConfig = new StatusConfig();
            JobPlanerSettings = new JobPlanerSettings();
            ProcStates = new VALSALOR.PlmJobManager.JobServer.ProcessState.ProcStates();
            ColumnDefinitions = new ColumnDefinitions();
        }
        
        public ProcessGroup(string ProcStateCol) : 
                this()
        {
            this.ProcStateCol = ProcStateCol;
        }
        
        #region Additional-Methods
        /// <summary>
        /// Goes through the public setters, so a change to Name, Active or SavedSettingsGroup
        /// raises the same events a user edit would. ProcStateCol is kept, and UserAccessMsg keeps
        /// its last text. UserAccessRules becomes an empty list instead of null; UserAccessOk
        /// grants access in both cases.
        /// </summary>
        public void ResetToDefault()
        {
            Name = "";
            Active = false;
            AvailableInJobPlaner = false;
            Description = "";
            SavedSettingsGroup = "";
            UserAccessRules = new List<UserAccessRule_cls>();
            ParameterConfiguration = new VALSALOR.PlmJobManager.OnDemand.ParamsPanel.Contract.ParameterPanelConfig();
            StatusConfig = new StatusConfig();
            JobPlanerSettings = new JobPlanerSettings();
            ProcStates = new VALSALOR.PlmJobManager.JobServer.ProcessState.ProcStates();
            ColumnDefinitions = new ColumnDefinitions();
            ProcStates = new VALSALOR.PlmJobManager.JobServer.ProcessState.ProcStates();
        }
        #endregion
        
        #region ProcState-properties
        [System.ComponentModel.Browsable(false)]
        public string ProcStateCol
        {
        get
        {
                return ProcStateCol_lp;
        }
        set
        {
                ProcStateCol_lp = value;
        }
        }
        
        [System.ComponentModel.Browsable(false)]
        public string ProcStateColShort
        {
        get
        {
                // Shortens the column name for display, for example 'ProcStateCol3' becomes 'P.3'.
                // Replace changes every occurrence and throws NullReferenceException while
                // ProcStateCol is null.
                return ProcStateCol.Replace("ProcStateCol", "P.");
        }
        }
        #endregion
        
        #region Process-Group properties
        [System.ComponentModel.Description("Defines the Name for the Job Hint: this Text is display at the JobPlaner GUI")]
        [System.ComponentModel.DisplayName("Process Group: Name")]
        [PropertyOrder(10)]
        public string Name
        {
        get
        {
                return Name_lp;
        }
        set
        {
                // Events fire only on a real change, so assigning the same name twice notifies
                // listeners once.
                if ((Name_lp != value))
                {
                    Name_lp = value;
                    if ((ProcessGroupNameChanged != null))
                    {
                        ProcessGroupNameChanged(this);
                    }
                    if ((DataChanged != null))
                    {
                        DataChanged(this, "Name", value);
                    }
                }
        }
        }
        
        [System.ComponentModel.Description("Defines a description what this Job can do")]
        [System.ComponentModel.DisplayName("Process Group: Description")]
        [PropertyOrder(11)]
        public string Description
        {
        get
        {
                return Description_lp;
        }
        set
        {
                if ((Description_lp != value))
                {
                    Description_lp = value;
                    if ((DataChanged != null))
                    {
                        DataChanged(this, "Description", value);
                    }
                }
        }
        }
        
        [System.ComponentModel.Description("Defines if this ProcessState Column is aktive")]
        [System.ComponentModel.DisplayName("Process Group: Activ")]
        [PropertyOrder(12)]
        public bool Active
        {
        get
        {
                return Active_lp;
        }
        set
        {
                if ((Active_lp != value))
                {
                    Active_lp = value;
                    if ((ActiveStateChanged != null))
                    {
                        ActiveStateChanged(this);
                    }
                    if ((DataChanged != null))
                    {
                        DataChanged(this, "Active", value);
                    }
                }
        }
        }
        
        [System.ComponentModel.Description("Defines a name to Group \'Filters\' and \'Grid Layout\' settings  for diffrent \'Process Groups\' that uses/shares the same settings.\r\n#Doc: all Process Groups having the same \'Settings Group N" +
            "ame\' uses the same settings like \'Filters\' \'Grid Layout\'")]
        [System.ComponentModel.DisplayName("Process Group: Settings Group Name for \'Filters\' \'Grid Layout\'")]
        [PropertyOrder(13)]
        public string SavedSettingsGroup
        {
        get
        {
                return SavedSettingsGroup_lp;
        }
        set
        {
                if ((SavedSettingsGroup_lp != value))
                {
                    SavedSettingsGroup_lp = value;
                    // Raises ActiveStateChanged, as the Active setter does, in addition to
                    // DataChanged.
                    if ((ActiveStateChanged != null))
                    {
                        ActiveStateChanged(this);
                    }
                    if ((DataChanged != null))
                    {
                        DataChanged(this, "SavedSettingsGroup", value);
                    }
                }
        }
        }
        
        [System.ComponentModel.Description("Defines the customized ProcStates")]
        [System.ComponentModel.DisplayName("Process Group: Define customized Process States")]
        [System.ComponentModel.Editor(typeof(ProcStateDefinitions_Editor_cls), typeof(UITypeEditor))]
        [PropertyOrder(14)]
        public ProcStates ProcStates
        {
        get
        {
                return ProcStates_lp;
        }
        set
        {
                ProcStates_lp = value;
        }
        }
        
        [System.ComponentModel.Description("Additional columns based on regular expression parsing")]
        [System.ComponentModel.DisplayName("Process Group: Define customized Process Result Columes")]
        [System.ComponentModel.Editor(typeof(ResultColumnDefinitions_Editor_cls), typeof(UITypeEditor))]
        [PropertyOrder(15)]
        public ColumnDefinitions ColumnDefinitions
        {
        get
        {
                return _ColumnDefinitions;
        }
        set
        {
                _ColumnDefinitions = value;
        }
        }
        
        [System.ComponentModel.Description("Setup for Process Group Status behavior. On Import/JobPlaner")]
        [System.ComponentModel.DisplayName("Process Group: Status Configuration for Import/JobPlaner")]
        [TypeConverter(typeof(StatusConfigConverter))]
        [PropertyOrder(16)]
        public StatusConfig StatusConfig
        {
        get
        {
                return StatusConfig_lp;
        }
        set
        {
                StatusConfig_lp = value;
        }
        }
        #endregion
        
        #region JobPlaner Properties
        [System.ComponentModel.Description("Defines if this ProcessState Column is available in JobPlaner")]
        [System.ComponentModel.DisplayName("JobPlaner: Is Avialble in JobPlaner")]
        [PropertyOrder(30)]
        public bool AvailableInJobPlaner
        {
        get
        {
                return AvailableInJobPlaner_lp;
        }
        set
        {
                if ((AvailableInJobPlaner_lp != value))
                {
                    AvailableInJobPlaner_lp = value;
                    if ((DataChanged != null))
                    {
                        DataChanged(this, "AvailableInJobPlaner", value);
                    }
                }
        }
        }
        
        [System.ComponentModel.Description("Defines all JobPlaner Base settings for this ProcessGroup")]
        [System.ComponentModel.DisplayName("JobPlaner: Base Settings")]
        [TypeConverter(typeof(JobPlanerSettingsConverter))]
        [PropertyOrder(31)]
        public JobPlanerSettings JobPlanerSettings
        {
        get
        {
                return JobPlanerSettings_lp;
        }
        set
        {
                JobPlanerSettings_lp = value;
        }
        }
        
        [System.ComponentModel.Description("Defines which Type of ParamsPanel will be displayed")]
        [System.ComponentModel.DisplayName("JobPlaner: Parameter settings")]
        [TypeConverter(typeof(ParameterPanelConfigConverter))]
        [PropertyOrder(32)]
        public ParameterPanelConfig ParameterConfiguration
        {
        get
        {
                return ParameterConfiguration_lp;
        }
        set
        {
                ParameterConfiguration_lp = value;
        }
        }
        
        [System.ComponentModel.Description("Defines JobPlaner User AccessRule\'s")]
        [System.ComponentModel.DisplayName("JobPlaner: User Access Rules")]
        [PropertyOrder(33)]
        public List<UserAccessRule_cls> UserAccessRules
        {
        get
        {
                return UserAccessRule_lp;
        }
        set
        {
                UserAccessRule_lp = value;
        }
        }
        
        /// <summary>
        /// Read-only; holds the explanation from the last UserAccessOk evaluation, or an empty
        /// string before the first one.
        /// </summary>
        [System.ComponentModel.Description("Returns if User has acces to this ProcessGroup")]
        [System.ComponentModel.DisplayName("JobPlaner: User Access Rules Message")]
        [PropertyOrder(36)]
        public string UserAccessMsg
        {
        get
        {
                return UserAccessMsg_lp;
        }
        }
        
        [System.ComponentModel.Description("Returns if User has access to this ProcessGroup via JobPlaner")]
        [System.ComponentModel.DisplayName("JobPlaner: User Access Rules has current user access to this ProcessGroup via JobP" +
            "laner")]
        [PropertyOrder(35)]
        public bool UserAccessOk
        {
        get
        {
                // Each read evaluates all rules again and overwrites UserAccessMsg; the result is
                // not cached.
                UserAccessMsg_lp = "not in use";
                // A null rule list or an empty one both grant access, and the message stays 'not
                // in use'.
                if ((this.UserAccessRules == null))
                {
                    // UserAcces is not configured
                    return true;
                }
                else
                {
                    // UserAcces is configured
                    if ((this.UserAccessRules.Count == 0))
                    {
                        // UserAcces is configured but no ACR
                        return true;
                    }
                    else
                    {
                        // UserAcces is configured
                        // -> Check if it is an exclude-rule
                        // -> check exclude
                        foreach (UserAccessRule_cls UserAccessRule_loc in this.UserAccessRules)
                        {
                            // The first pass scans every rule for exclude conditions. A matching
                            // exclude in any rule therefore denies access, even when an earlier
                            // rule holds a matching include.
                            UserAccessRule_cls.EvalValues_cls[] MyEvalValues = UserAccessRule_loc.AccessConditions;
                            int i = 0;
                            for (i = 0; (i < MyEvalValues.Length); i = (i + 1))
                            {
                                UserAccessRule_cls.EvalValues_cls EvalValue_loc = MyEvalValues[i];
                                // A condition counts only if it is active and EvalBoolean returns
                                // true. Because & does not short-circuit, EvalBoolean is still
                                // called for inactive conditions of this kind.
                                if (((EvalValue_loc.IncludeExclude == UserAccessRule_cls.EvalValues_cls.InclExclude_Enum.Exclude) 
                                            && (EvalValue_loc.Active & EvalValue_loc.EvalBoolean())))
                                {
                                    // The message records what decided: the kind (the enum name,
                                    // Exclude or Include), the rule name, then the condition's
                                    // Name, VarName, VarNameHasValue, Operater and VarValue, in
                                    // that order.
                                    this.UserAccessMsg_lp = (EvalValue_loc.IncludeExclude + (" via: AcR:["
                                                + (UserAccessRule_loc.Name + ("] Cond:["
                                                + (EvalValue_loc.Name + (" VarName:"
                                                + (EvalValue_loc.VarName + (" /Eval:\'"
                                                + (EvalValue_loc.VarNameHasValue + ("\' "
                                                + (EvalValue_loc.Operater + (" \'"
                                                + (EvalValue_loc.VarValue + "\']")))))))))))));
                                    return false;
                                }
                            }
                        }
                        // -> check include
                        foreach (UserAccessRule_cls UserAccessRule_loc in this.UserAccessRules)
                        {
                            // The second pass runs only when no exclude matched; the first active
                            // include that evaluates true grants access and ends the scan.
                            UserAccessRule_cls.EvalValues_cls[] MyEvalValues = UserAccessRule_loc.AccessConditions;
                            int i = 0;
                            for (i = 0; (i < MyEvalValues.Length); i = (i + 1))
                            {
                                UserAccessRule_cls.EvalValues_cls EvalValue_loc = MyEvalValues[i];
                                if (((EvalValue_loc.IncludeExclude == UserAccessRule_cls.EvalValues_cls.InclExclude_Enum.Include) 
                                            && (EvalValue_loc.Active & EvalValue_loc.EvalBoolean())))
                                {
                                    this.UserAccessMsg_lp = (EvalValue_loc.IncludeExclude + (" via: AcR:["
                                                + (UserAccessRule_loc.Name + ("] Cond:["
                                                + (EvalValue_loc.Name + (" VarName:"
                                                + (EvalValue_loc.VarName + (" /Eval:\'"
                                                + (EvalValue_loc.VarNameHasValue + ("\' "
                                                + (EvalValue_loc.Operater + (" \'"
                                                + (EvalValue_loc.VarValue + "\']")))))))))))));
                                    return true;
                                }
                            }
                        }
                        // Rules exist but no condition matched, so access is denied. Example: one
                        // rule whose only condition is an active exclude that evaluates false gets
                        // through the exclude scan, finds no include, and ends here with false.
                        this.UserAccessMsg_lp = "UserAcces is konfigured but no ACR Returns Result\'s";
                        return false;
                    }
                }
        }
        }
        #endregion
        
        /// <summary>
        /// Short label for lists. Example: ProcStateCol 'ProcStateCol3', Name 'Export' and
        /// AvailableInJobPlaner true give 'P.3 [Export](JP)'. A null Name yields empty brackets,
        /// and a null ProcStateCol throws through ProcStateColShort.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Result = new StringBuilder();
            Result.Append(this.ProcStateColShort);
            Result.AppendFormat(" [{0}]", this.Name);
            if (this.AvailableInJobPlaner)
            {
                Result.Append("(JP)");
            }
            return Result.ToString();
        }
    }
    #endregion
    
    
    #region ProValue-Group-Converter
    
    /// <summary>
    /// Summarises a ProcessGroup in one line, showing its name, its active state and whether it is
    /// available in JobPlaner.
    /// </summary>
    public class ProcessGroupConverter : PropertySorter
    {
        
        public ProcessGroupConverter() : 
                base()
        {
        }
        
        public override bool CanConvertTo(ITypeDescriptorContext context, System.Type destinationType)
        {
            // Reports ProcessGroup as a target it can convert to; only the string conversion is
            // handled in ConvertTo below.
            if ((destinationType == typeof(ProcessGroup)))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }
        
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
        {
            if (((destinationType == typeof(string)) 
                        && (value is ProcessGroup)))
            {
                ProcessGroup MyProcessGroup = ((ProcessGroup)(value));
                StringBuilder TempOut = new StringBuilder();
                TempOut.Append(MyProcessGroup.Name);
                TempOut.Append(" (");
                // Interaction.IIf comes from the Visual Basic runtime, which is why that namespace
                // is imported. It returns object, hence the ToString. Example: Name 'Export',
                // Active false and AvailableInJobPlaner true give 'Export (inactive, JobPlaner)'.
                TempOut.Append(Interaction.IIf(MyProcessGroup.Active, "active", "inactive").ToString());
                if (MyProcessGroup.AvailableInJobPlaner)
                {
                    TempOut.Append(", JobPlaner");
                }
                TempOut.Append(")");
                return TempOut.ToString();
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
    #endregion
    
    
    #region ProcessGroup-Collection-Dictionary
    /// <summary>
    /// Plain ordered List&lt;ProcessGroup&gt; with no added members; as with any List&lt;T&gt;,
    /// duplicates and null entries are allowed.
    /// </summary>
    public class ProcessGroups : List<ProcessGroup>
    {
        
        public ProcessGroups() : 
                base()
        {
        }
    }
    #endregion
}
