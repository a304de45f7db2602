/*
 * Presents a shared collection of process groups to a property grid as 22 fixed properties: 20
 * numbered groups plus Mc and Rf. Each property finds its group by a case-insensitive match on the
 * group's ProcStateCol name. Every read searches the collection again, so renaming a group's
 * ProcStateCol changes which object a slot returns, and ProcessGroupSwap relies on this to
 * exchange two groups' slots. Two read-only import properties join one status mask per slot in
 * fixed slot order. The collection comes from the constructor or the setter and is stored as
 * given.
 */
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using System.ComponentModel;
using System.Text;
using VALSALOR.Tools.OrderedPropertyGrid;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.ProcessGroupConfig
{
    /// <summary>
    /// Holds no per-group state of its own: every value shown is read live from the group objects
    /// in _ProcessGroups. Edits made through the grid therefore land directly on those shared
    /// objects.
    /// </summary>
    public class ProcessGroupSettings
    {
        //Names of grid categories
        //Please take notice: Order is determined by Porperty 'PropertyOrder'
        public const string GridCategory01to20 = "01 - ProcessGroup settings 01-20";
        /// <summary>
        /// The numeric prefixes on these category names keep the three groups of settings in a
        /// fixed order when they are listed by name.
        /// </summary>
        public const string GridCategoryRfMc = "02 - ProcessGroup settings extendet. Mc+Rf";
        public const string GridCategoryImportSettings = "03 - Import settings";

        public const string ProcessGroupGuiShortName = "P.";

        /// <summary>
        /// Backing field for the group collection; all lookups below read it through the
        /// ProcessGroups property, so replacing it takes effect on the next read.
        /// </summary>
        private ProcessGroups _ProcessGroups;

        /// <summary>
        /// Matches the count of numbered slot properties, ProcessGroup01 through ProcessGroup20;
        /// the Mc and Rf slots are not included in this count.
        /// </summary>
        public static int ProcessGroupMaxN => 20;

        public ProcessGroupSettings(ProcessGroups ProcessGroups)
        {
            // Stores the reference without copying it or checking it, so the caller and this
            // object share one collection and later changes to it are seen here.
            _ProcessGroups = ProcessGroups;
        }

        [Category(GridCategoryImportSettings)]
        [Description("Object 'Process Status Mask' for new objects")]
        public string ImportObjectNewProcStateMask
        {
            get
            {
                // Builds the mask by appending each slot's part in the fixed order 01 to 20, then
                // Mc, then Rf, so each part's position in the result identifies its slot. If a
                // part were 'AB' for every slot, the result would be 22 copies of 'AB'. Every slot
                // must resolve to a group, because each lookup result is used without a null
                // check.
                StringBuilder StrBui = new StringBuilder();
                StrBui.Append(ProcessGroup01.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup02.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup03.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup04.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup05.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup06.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup07.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup08.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup09.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup10.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup11.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup12.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup13.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup14.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup15.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup16.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup17.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup18.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup19.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroup20.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroupMc.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                StrBui.Append(ProcessGroupRf.StatusConfig.JobServerObjectImportNewStatusSetToMask);
                return StrBui.ToString();
            }
        }

        [Category(GridCategoryImportSettings)]
        [Description("Object 'Process Status Mask' for existing objects")]
        public string ImportObjectUpdProcStateMask
        {
            get
            {
                // Same layout as ImportObjectNewProcStateMask, but built from each group's update
                // mask, so the two strings line up slot for slot.
                StringBuilder StrBui = new StringBuilder();
                StrBui.Append(ProcessGroup01.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup02.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup03.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup04.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup05.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup06.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup07.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup08.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup09.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup10.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup11.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup12.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup13.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup14.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup15.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup16.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup17.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup18.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup19.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroup20.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroupMc.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                StrBui.Append(ProcessGroupRf.StatusConfig.JobServerObjectImportUpdStatusSetToMask);
                return StrBui.ToString();
            }
        }

        /// <summary>
        /// Hidden from the grid, so the raw collection is not shown; the groups appear only through
        /// the named slot properties.
        /// </summary>
        [Browsable(false)]
        public ProcessGroups ProcessGroups
        {
            get { return _ProcessGroups; }
            set { _ProcessGroups = value; }
        }

        /// <summary>
        /// Resets the status settings of every group in the collection, including any whose
        /// ProcStateCol matches none of the 22 slot names. Groups that are not in the collection
        /// are not affected.
        /// </summary>
        public void StatusConfig_ResetToDefaultValues()
        {
            {
                foreach (ProcessGroup processGroup in ProcessGroups)
                    processGroup.StatusConfig.ResetToDefaultValues();
            }
        }

        public ProcessGroup ProcessGroup_FindByProcStateCol(string ProcStateCol)
        {
            // Uses Operators.CompareString with text comparison, so 'procstatecol01' and
            // 'ProcStateCol01' name the same group. If more than one group matches, Find takes the
            // first one.
            return ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, ProcStateCol, true) == 0);
        }

        public ProcessGroup ProcessGroup_FindByProcStateCol(ProcStateCol ProcStateCol)
        {
            // Delegates to the string overload using the column's Name, so both overloads use the
            // same case-insensitive matching.
            return ProcessGroup_FindByProcStateCol(ProcStateCol.Name);
        }

        public bool ProcessGroupSwap(string ProcStateCol1_p, string ProcStateCol2_p) //ProcStateCol01,ProcStateCol20,...ProcStateColMc
        {
            bool ok = false;
            // Builds the temporary name from the first name, for example 'ProcStateCol01tmp'. The
            // swap needs this name to match no existing group, so the third lookup finds only the
            // group renamed in the first step.
            string ProcStateCol_tmp = ProcStateCol1_p + "tmp";

            // Fails with false if either name resolves to no group, or to a group whose
            // ProcStateCol is null. The non-short-circuit '|' runs both lookups even when the
            // first one already fails.
            if (ProcessGroup_FindByProcStateCol(ProcStateCol1_p)?.ProcStateCol == null | ProcessGroup_FindByProcStateCol(ProcStateCol2_p)?.ProcStateCol == null)
                return ok;

            // Both names match the same group, so there is nothing to swap.
            if (Operators.CompareString(ProcStateCol1_p, ProcStateCol2_p, true) == 0)
                return true;

            // The rename runs in three steps so that two groups never share a name mid-swap.
            // Example: A is 'ProcStateCol01' and B is 'ProcStateCol05'. Step 1 renames A to
            // 'ProcStateCol01tmp'. Step 2 renames B to 'ProcStateCol01'. Step 3 finds A by its
            // temporary name and renames it to 'ProcStateCol05'. If A were renamed straight to B's
            // name, step 2 would find two groups with that name and could pick the wrong one. Each
            // new name takes the caller's casing, not the group's old casing.
            ProcessGroup_FindByProcStateCol(ProcStateCol1_p).ProcStateCol = ProcStateCol_tmp;
            ProcessGroup_FindByProcStateCol(ProcStateCol2_p).ProcStateCol = ProcStateCol1_p;
            ProcessGroup_FindByProcStateCol(ProcStateCol_tmp).ProcStateCol = ProcStateCol2_p;
            // Once the swap is done, the slot properties return the exchanged objects; for
            // example, ProcessGroup01 now returns the group that ProcessGroup05 returned before.
            ok = true;

            return ok;
        }


        [Description("Settings for ProcessGroup 01")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(1)]
        public ProcessGroup ProcessGroup01 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol01", true) == 0);

        [Description("Settings for ProcessGroup 02")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(2)]
        public ProcessGroup ProcessGroup02 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol02", true) == 0);

        [Description("Settings for ProcessGroup 03")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(3)]
        public ProcessGroup ProcessGroup03 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol03", true) == 0);

        [Description("Settings for ProcessGroup 04")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(4)]
        public ProcessGroup ProcessGroup04 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol04", true) == 0);

        [Description("Settings for ProcessGroup 05")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(5)]
        public ProcessGroup ProcessGroup05 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol05", true) == 0);

        [Description("Settings for ProcessGroup 06")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(6)]
        public ProcessGroup ProcessGroup06 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol06", true) == 0);

        [Description("Settings for ProcessGroup 07")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(7)]
        public ProcessGroup ProcessGroup07 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol07", true) == 0);

        [Description("Settings for ProcessGroup 08")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(8)]
        public ProcessGroup ProcessGroup08 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol08", true) == 0);

        [Description("Settings for ProcessGroup 09")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(9)]
        public ProcessGroup ProcessGroup09 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol09", true) == 0);

        [Description("Settings for ProcessGroup 10")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(10)]
        public ProcessGroup ProcessGroup10 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol10", true) == 0);

        [Description("Settings for ProcessGroup 11")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(11)]
        public ProcessGroup ProcessGroup11 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol11", true) == 0);

        [Description("Settings for ProcessGroup 12")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(12)]
        public ProcessGroup ProcessGroup12 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol12", true) == 0);

        [Description("Settings for ProcessGroup 13")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(13)]
        public ProcessGroup ProcessGroup13 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol13", true) == 0);

        [Description("Settings for ProcessGroup 14")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(14)]
        public ProcessGroup ProcessGroup14 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol14", true) == 0);

        [Description("Settings for ProcessGroup 15")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(15)]
        public ProcessGroup ProcessGroup15 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol15", true) == 0);

        [Description("Settings for ProcessGroup 16")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(16)]
        public ProcessGroup ProcessGroup16 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol16", true) == 0);

        [Description("Settings for ProcessGroup 17")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(17)]
        public ProcessGroup ProcessGroup17 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol17", true) == 0);

        [Description("Settings for ProcessGroup 18")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(18)]
        public ProcessGroup ProcessGroup18 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol18", true) == 0);

        [Description("Settings for ProcessGroup 19")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(19)]
        public ProcessGroup ProcessGroup19 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol19", true) == 0);

        [Description("Settings for ProcessGroup 20")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [Category(GridCategory01to20)]
        [PropertyOrder(20)]
        public ProcessGroup ProcessGroup20 => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateCol20", true) == 0);

        [Category(GridCategoryRfMc)]
        [Description("Settings for ProcessGroup Mc [#New: 3.1232;02.03.2016;A.Dev]")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [PropertyOrder(1)]
        public ProcessGroup ProcessGroupMc => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateColMc", true) == 0);

        [Category(GridCategoryRfMc)]
        [Description("Settings for ProcessGroup Rf")]
        [TypeConverter(typeof(ProcessGroupConverter))]
        [PropertyOrder(2)]
        public ProcessGroup ProcessGroupRf => ProcessGroups.Find(pg => Operators.CompareString(pg.ProcStateCol, "ProcStateColRf", true) == 0);
    }
}
