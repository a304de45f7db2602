/*
 * Defines site groups and the property-grid editors used to configure them. SiteGroupsDef_cls owns
 * a list of SiteGroupDef_cls entries and finds the first active group that contains a given site.
 * Two static lists are shared across all instances. CurrentSitesInJobManager supplies the choices
 * for the members drop-down editor. CurrentMembersOfSiteGroup is overwritten each time any group's
 * Members property is set. Each group also decides, through a Like-pattern match on the machine
 * name, whether the current client may run the multisite check.
 */
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Holds the Site Group configuration with details
    /// for <br/>
    /// 1.) Site Group name<br/>
    /// 2.) Site Group Type<br/>
    /// 3.) leading site of the Site Group<br/>
    /// </summary>
    /// <remarks></remarks>
    [Serializable()]
    public class SiteGroupsDef_cls
    {
        /// <summary>
        /// Fixed key that identifies this configuration class.
        /// </summary>
        public const string ClassKey = "SiteGroupsDef";
        private List<SiteGroupDef_cls> _SiteGroups = null;
        /// <summary>
        /// Static and shared by every instance. It stays null until assigned, and while it is null
        /// the members editor shows an empty list.
        /// </summary>
        private static List<string> _CurrentSitesInJobManager = null;
        /// <summary>
        /// Static. Each call to a SiteGroupDef_cls.Members setter replaces it with that group's
        /// list, so it holds the list from the most recent assignment.
        /// </summary>
        private static List<string> _CurrentMembersOfSiteGroup = new List<string>();

        public SiteGroupsDef_cls()
        {
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Reset the instance of the class back to default values
        /// </summary>
        /// <remarks></remarks>
        public void ResetToDefaultValues()
        {
            // Replaces the list with a new empty one, dropping every configured group.
            this.SiteGroups = new List<SiteGroupDef_cls>();
        }

        public List<SiteGroupDef_cls> SiteGroups
        {
            get { return _SiteGroups; }
            set { _SiteGroups = value; }
        }


        public static List<string> CurrentSitesInJobManager
        {
            get { return _CurrentSitesInJobManager; }
            set { _CurrentSitesInJobManager = value; }
        }

        public static List<string> CurrentMembersOfSiteGroup
        {
            get { return _CurrentMembersOfSiteGroup; }
            set { _CurrentMembersOfSiteGroup = value; }
        }


        /// <summary>
        /// Fetch a SiteGroupDef if the current instance of SiteGroupsDef_cls contains the specified siteID
        /// </summary>
        /// <param name="siteId_p">SiteID to fetch the site group</param>
        /// <returns>SiteGroupDef_cls</returns>
        public SiteGroupDef_cls SiteGroupDefGetBySiteID(string siteId_p)
        {
            SiteGroupDef_cls rtnSiteGroupDef = null;

            // Groups are scanned in list order, and inactive groups are skipped. The first active
            // group with a member equal to siteId_p, ignoring case, is returned. For example, for
            // "site2" and groups [inactive {SITE2}, active {Site1, Site2}], the second group is
            // returned. If nothing matches, the result is null. A null siteId_p throws once an
            // active group has a member to compare.
            foreach (SiteGroupDef_cls sg in SiteGroups)
            {
                if (sg.Activ)
                {
                    bool foundSiteID = false;
                    foreach (string m in sg.Members)
                    {
                        if (m.ToUpper().Equals(siteId_p.ToUpper()))
                        {
                            foundSiteID = true;
                            break;
                        }
                    }

                    if (foundSiteID)
                    {
                        rtnSiteGroupDef = sg;
                        break;
                    }
                }
            }

            return rtnSiteGroupDef;
        }


    }

    /// <summary>
    /// Properties carry PropertyOrder values from 5 to 44, used together with the PropertySorter
    /// converter.
    /// </summary>
    [Serializable()]
    [TypeConverter(typeof(PropertySorter))]
    public class SiteGroupDef_cls
    {
        private const string Cat01_SiteGroupSection = "Site Group settings";



        private bool _Activ = false;
        private string _Name = null;
        private SiteGroupTypesEnum _Type = SiteGroupTypesEnum.EachToEach;
        private string _HubLeadSite = null;
        private List<string> Members_lp = null;
        private List<string> _MembersToCheck = null;
        private string[] _ClientsToExecuteTCMultiSiteCheck = null;



        public SiteGroupDef_cls()
        {
            // This is set before the reset, and ResetToDefaultValues does not touch it. A later
            // reset therefore keeps the current client list.
            this.ClientsToExecuteTCMultiSiteCheck = new string[1] { "*" };
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Reset the instance of the class back to default values
        /// </summary>
        /// <remarks></remarks>
        public void ResetToDefaultValues()
        {
            // The field starts false, but every new or reset group becomes active.
            this.Activ = true;
            this.Name = SiteGroupNamesEnum.Test.ToString();
            // The backing field is set directly, so the reset does not change the static
            // CurrentMembersOfSiteGroup.
            this.Members_lp = new List<string>();
            this.MembersToCheck = new List<string>();
            this.Type = SiteGroupTypesEnum.EachToEach;
            this.HubLeadSite = "";
        }

        [DisplayName("Site Group Activ")]
        [Description("defines if the site group is activ or not")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(5)]
        public bool Activ
        {
            get { return _Activ; }
            set { _Activ = value; }
        }


        [DisplayName("Site Group Name")]
        [Description("defines the name of the Site Group (default: Test)")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(10)]
        [Editor(typeof(SiteGroupNamesList_Editor_cls), typeof(UITypeEditor))]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [DisplayName("Site Group Type")]
        [Description("defines the Site Group type\r\nEachToEach: all sites are equal (default)\r\nHUB: there is one lead site, all objects have to be refferenced to the HUB lead site")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(20)]
        public SiteGroupTypesEnum Type
        {
            get { return _Type; }
            set { _Type = value; }
        }

        [DisplayName("HUB Lead Site")]
        [Description("defines the leading site in a HUB Site Group\r\nif Site group type is set to EachToEach then you don't need to set the HUB Lead Site")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(30)]
        public string HubLeadSite
        {
            get { return _HubLeadSite; }
            set { _HubLeadSite = value; }
        }

        [DisplayName("Site Group Members")]
        [Description("defines the members of the current Site Group")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(40)]
        [Editor(typeof(SiteGroupMembersList_Editor_cls), typeof(UITypeEditor))]
        public List<string> Members
        {
            get
            {
                return Members_lp;
            }
            set
            {
                // The static then refers to this same list object, so later changes to the list
                // are visible through both references.
                Members_lp = value;
                // Publishes the list to the static shared by all groups.
                SiteGroupsDef_cls.CurrentMembersOfSiteGroup = Members_lp;
            }
        }

        [DisplayName("Sites to check")]
        [Description("defines the sites which will be checked")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(41)]
        [Editor(typeof(SiteGroupMembersList_Editor_cls), typeof(UITypeEditor))]
        public List<string> MembersToCheck
        {
            get
            {
                return _MembersToCheck;
            }
            set
            {
                _MembersToCheck = value;
            }
        }

        [DisplayName("Clients to execute check")]
        [Description("defines a list of clients that are allowed to execute the tc multisite check\r\ndefault: * --> any client is allowed to do the check")]
        [Category(Cat01_SiteGroupSection)]
        [PropertyOrder(44)]
        public string[] ClientsToExecuteTCMultiSiteCheck
        {
            get
            {
                return _ClientsToExecuteTCMultiSiteCheck;
            }
            set
            {
                _ClientsToExecuteTCMultiSiteCheck = value;
            }
        }

        public override string ToString()
        {
            return (!string.IsNullOrEmpty(Name) ? $"Site Group: {Name}" : base.ToString());
        }

        /// <summary>
        /// Returns true as soon as one entry is "*" or matches this machine's name. An empty array
        /// returns false.
        /// </summary>
        public bool ClientCanExecuteCheck()
        {
            bool rtn = false;
            foreach (string MachineName in ClientsToExecuteTCMultiSiteCheck)
            {
                // Both sides are upper-cased, and the VB Like operator runs in text mode, so
                // patterns are case-insensitive. For example, the entry "BUILD*" matches machine
                // "build01". Because the | operator is not short-circuit, LikeString is evaluated
                // even when the entry is "*".
                if (MachineName.Equals("*") | LikeOperator.LikeString(Environment.MachineName.ToUpper(), MachineName.ToUpper(), Microsoft.VisualBasic.CompareMethod.Text))
                {
                    rtn = true;
                    break;
                }
            }
            return rtn;
        }
    }

    /// <summary>
    /// Provide a dropdown list witch uses SiteGroupNamesEnum Names
    /// </summary>
    public class SiteGroupNamesList_Editor_cls : UITypeEditor
    {
        // Define the editor service as a class member
        private IWindowsFormsEditorService EditorService;

        public SiteGroupNamesList_Editor_cls() : base()
        {

        }

        /// <summary>
        /// Makes the grid show a drop-down arrow for the property.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Without the editor service, the call falls back to the base editor. Otherwise, a list
        /// box of SiteGroupNamesEnum names is shown. DropDownControl blocks until the drop-down
        /// closes.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Grab the editor service
            EditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (EditorService == null)
            {
                return base.EditValue(provider, value);
            }

            object rtn;
            var myListbox = new ListBox();
            myListbox.BorderStyle = BorderStyle.None;
            // Closing on selection change lets a single click choose a name and end the edit.
            myListbox.SelectedIndexChanged += Listbox_ItemSelected;
            myListbox.Items.AddRange(Enum.GetNames(typeof(SiteGroupNamesEnum)));
            EditorService.DropDownControl(myListbox);
            // If nothing was picked, the existing value is returned as text, so an open-and-close
            // leaves the name unchanged.
            rtn = myListbox.SelectedItem == null ? value.ToString() : myListbox.SelectedItem.ToString();
            myListbox.Dispose();

            // The value that goes into DisplayString property
            return rtn;
        }

        // Close the drop down after selection
        private void Listbox_ItemSelected(object sender, EventArgs e)
        {
            EditorService.CloseDropDown();
        }
    }

    /// <summary>
    /// Provide a dropdown list of checkboxes with the sites currently known in the job manager
    /// </summary>
    public class SiteGroupMembersList_Editor_cls : UITypeEditor
    {
        // Define the editor service as a class member
        private IWindowsFormsEditorService EditorService;

        public SiteGroupMembersList_Editor_cls() : base()
        {

        }

        /// <summary>
        /// Makes the grid show a drop-down arrow for the property.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        /// <summary>
        /// Builds and returns a new list from the checked items. The list passed in is not changed,
        /// and unchecking everything returns an empty list.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var currentListOfValues = value as List<string>;
            var rtn_list = new List<string>();

            // Grab the editor service
            EditorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            if (EditorService == null)
            {
                return base.EditValue(provider, value);
            }

            var _checkedlistbox = new CheckedListBox();
            // A single click toggles a check box without first selecting the row.
            _checkedlistbox.CheckOnClick = true;
            _checkedlistbox.BorderStyle = BorderStyle.None;
            // Only sites in the shared CurrentSitesInJobManager list are offered. A current member
            // missing from that list is dropped from the result. For example, known sites {A, B,
            // C} with current {B, X} show B checked, and X is gone after editing.
            if (SiteGroupsDef_cls.CurrentSitesInJobManager != null)
            {
                foreach (string _sitename in SiteGroupsDef_cls.CurrentSitesInJobManager)
                {
                    bool isChecked = false;
                    if (currentListOfValues != null && currentListOfValues.Contains(_sitename))
                    {
                        isChecked = true;
                    }
                    _checkedlistbox.Items.Add(_sitename, isChecked);
                }
            }
            EditorService.DropDownControl(_checkedlistbox);
            if (_checkedlistbox.CheckedItems != null && _checkedlistbox.CheckedItems.Count > 0)
            {
                foreach (var myvar in _checkedlistbox.CheckedItems)
                {
                    // Turns each checked item into its string form for the result list.
                    rtn_list.Add(Conversions.ToString(myvar));
                }
            }
            // The control is created for each edit and released once the result is read.
            _checkedlistbox.Dispose();

            // The value that goes into DisplayString property
            return rtn_list;
        }
    }
}
