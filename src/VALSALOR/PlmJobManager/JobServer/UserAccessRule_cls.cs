/*
 * Defines user access rules that map a user name to a semicolon-separated group filter, and turns
 * the current operating-system user's filter into an SQL condition on [ObjectGroup].
 * UserAccessRules scans its Rules list in order and takes the first rule whose source and
 * user-name patterns match. With no match it falls back to a new default rule whose filter is
 * empty. GroupFilterGet cleans that filter, and GroupFilterForWhereSQLGet builds the IN clause
 * from it. UserAccessRulesEditor lets the property grid edit a copy of the rule list in a modal
 * collection dialog, and keeps the original on cancel.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    using System.ComponentModel;
    using VALSALOR.Tools.OrderedPropertyGrid;
    using VALSALOR.Tools;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System;
    using VALSALOR.Tools.OrderedPropertyGrid;
    using VALSALOR.Tools;
    using System.Collections.Generic;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Windows.Forms;
    using JFCollectionEditor;
    [Serializable()]
    public class UserAccessRule
    {
        private const string Cat01 = "User Access Rule";
        private const string Cat02 = "User Name from OS: Filters";
        private string _RuleName;
        private UserNameFromEnum _UserNameFrom;
        /// <summary>
        /// The constructor leaves this null, and the lookup skips rules whose UserNames is null.
        /// </summary>
        private string[] _UserNames;
        private string _GroupFilterOS;
        public UserAccessRule()
        {
            RuleName = "";
            UserNameFrom = UserNameFromEnum.OS;
            GroupFilterOS = "";
        }
        [Category(Cat01), DisplayName("01 - Rule Name"), PropertyOrder(10), Description("defines the name of current User Access Rule")]
        public string RuleName
        {
            get { return _RuleName; }
            set { _RuleName = value; }
        }
        [Category(Cat01), DisplayName("02 - User Name from"), PropertyOrder(20), Description("defines the user name source\r\nOS         -> operating system user name will be used and compared against the defined user names in '02 - User Names' in this rule\r\n              filters have to be defined under 'User Name from OS: Filters' in this rule\r\n              if user name matches the defined filters in 'User Name from OS: Filters' will be set in JobManager for the current site\r\nTeamCenter -> filters for groups etc will be used from Team Center by the user names that are defined under '02 - User Names' in this rule\r\n              it is not neccessary to defin filters under 'User Name from OS: Filters' in this rule")]
        public UserNameFromEnum UserNameFrom
        {
            get { return _UserNameFrom; }
            set { _UserNameFrom = value; }
        }
        [Category(Cat01), DisplayName("03 - User Names"), PropertyOrder(30), Description("defines the user names that should be compared against\r\ndefine one user name per line, wildcards * can also be used\r\nAll Users should match: *\r\nEnvironment variable can be set with %var% -> %username% will match current os user name")]
        public string[] UserNames
        {
            get { return _UserNames; }
            set { _UserNames = value; }
        }
        [Category(Cat02), DisplayName("04 - Group Filter"), PropertyOrder(40), Description("defines the group filter that will be used for this site, when current OS User matches one of the user names definied in '03 - User Names' in this rule\r\nyou can define multiple groups by separating them with ';' and also use wildcards '*'\r\nExample: groupX;groupY;groupZ")]
        public string GroupFilterOS
        {
            get { return _GroupFilterOS; }
            set { _GroupFilterOS = value; }
        }
        public override string ToString()
        {
            return $"Rule: {RuleName}";
        }
    }
    [Serializable()]
    public class UserAccessRules
    {
        private List<UserAccessRule> _Rules;
        public UserAccessRules()
        {
            Rules = new List<UserAccessRule>();
        }
        public List<UserAccessRule> Rules
        {
            get { return _Rules; }
            set { _Rules = value; }
        }
        /// <summary>
        /// Returns the first rule in list order whose UserNameFrom equals the given source and one
        /// of whose UserNames matches userName_p. Otherwise it returns a new rule, so callers can
        /// read GroupFilterOS without a null check.
        /// </summary>
        private UserAccessRule UserRuleGetByUserName(string userName_p, UserNameFromEnum UserNameFrom)
        {
            foreach (var rule in Rules)
            {
                if (rule.UserNameFrom == UserNameFrom && rule.UserNames != null)
                {
                    foreach (string ruleUserName in rule.UserNames)
                    {
                        string ruleUserName2 = ruleUserName;
                        // A bare * matches any user at once, before any pattern comparison.
                        if (ruleUserName2.Equals("*"))
                        {
                            return rule;
                        }
                        // An entry that both starts and ends with % is passed through
                        // JF_ToolsString.StringEnvironValuesGet before it is compared.
                        if (ruleUserName2.StartsWith("%") & ruleUserName2.EndsWith("%"))
                        {
                            ruleUserName2 = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(ruleUserName2);
                        }
                        // Both sides are upper-cased and compared with the Visual Basic Like
                        // operator, so *, ? and # act as wildcards; e.g. the pattern "adm*"
                        // matches the user "Admin01".
                        if (LikeOperator.LikeString(userName_p.ToUpper(), ruleUserName2.ToUpper(), Microsoft.VisualBasic.CompareMethod.Text))
                        {
                            return rule;
                        }
                    }
                }
            }
            return new UserAccessRule();
        }
        private UserAccessRule UserRuleGetByOSUserName(string userName_p, UserNameFromEnum UserNameFrom)
        {
            return UserRuleGetByUserName(System.Environment.UserName, UserNameFromEnum.OS);
        }
        private string GroupFilterGetByOSUserName()
        {
            string groupFilter = UserRuleGetByUserName(System.Environment.UserName, UserNameFromEnum.OS).GroupFilterOS;
            return groupFilter.Trim(new char[] { ';' });
        }
        public string GroupFilterGet()
        {
            // Leading and trailing semicolons are stripped, e.g. ";grpA;grpB;" becomes
            // "grpA;grpB".
            string groupFilter1 = UserRuleGetByUserName(System.Environment.UserName, UserNameFromEnum.OS).GroupFilterOS.Trim(new char[] { ';' });
            string groupFilter2 = "".Trim(new char[] { ';' });

            // The join adds a separator before the second, empty part, and the final Trim removes
            // it, so the result equals groupFilter1.
            return string.Join(";", new string[] { groupFilter1, groupFilter2 }).Trim(new char[] { ';' });
        }
        public string GroupFilterForWhereSQLGet()
        {
            string groupFilter = GroupFilterGet();
            string groupFilterForSQL = "";
            // An empty filter makes the method return an empty string, so no IN condition is
            // produced.
            if (string.IsNullOrEmpty(groupFilter) == false)
            {
                foreach (string groupFilterItem in groupFilter.Split(new char[] { ';' }))
                {
                    // Each item is wrapped in single quotes with inner quotes doubled for SQL; an
                    // empty item between two semicolons becomes ''.
                    groupFilterForSQL = $"{groupFilterForSQL},'{groupFilterItem.Replace("'", "''")}'";
                }
                // The leading comma is trimmed, e.g. "grpA;O'B" yields [ObjectGroup] IN
                // ('grpA','O''B').
                groupFilterForSQL = $"[ObjectGroup] IN ({groupFilterForSQL.Trim(new char[] { ',' })})";
            }
            return groupFilterForSQL;
        }
        public override string ToString()
        {
            return $"{Rules.Count} User Access Rules defined";
        }
    }
    //UserAccessRules_Editor
    //for PropertyGitter Editor
    public class UserAccessRulesEditor : UITypeEditor
    {
        public UserAccessRulesEditor() { }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            //this method will be called when an editor is needed (editor will be shown, f.e. dropdown or dialog box etc)
            //provider: Represents an interface used by the EditValue method to allow a value editor to get services (edit service) from the object it is editing and display UI, if needed.
            //value    : return value from this call will be the new value

            UserAccessRules returnData = new UserAccessRules();
            //everything (all items) must be sent!!!
            UserAccessRules tList = (UserAccessRules)VALSALOR.Tools.JF_Tools.CloneObject(value);

            // The dialog works on a clone made by JF_Tools.CloneObject, so the grid's value
            // changes only when OK is chosen.
            JFCollectionEditorForm tForm = new JFCollectionEditorForm();
            tForm.JFCollectionEditorInitialize<UserAccessRule>(tList.Rules, ".xml", null, "", true, true, false);
            if (tForm.ShowDialog() == DialogResult.OK)
            {
                object returnValue = tForm.ValueGet();
                // On OK the dialog's items are copied into a new UserAccessRules; on cancel the
                // original object is returned instead.
                returnData.Rules.AddRange((IEnumerable<UserAccessRule>)returnValue);
            }
            else
            {
                //use original value, user clicked cancel
                returnData = (UserAccessRules)value;
            }
            tForm.Dispose();

            // The base UITypeEditor.EditValue returns the value it is given, so this returns
            // returnData.
            return base.EditValue(context, provider, returnData);
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal makes the grid show an ellipsis button that opens the dialog through
            // EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }
}
