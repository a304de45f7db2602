/*
 * Defines a serializable list of user access rules, each mapping user name patterns to a group
 * filter, and a modal property-grid editor for that list. At lookup time, the OS user name is
 * matched against the rules with Source OS, in list order. The first matching rule's
 * `GroupFilterOS` becomes a ';'-separated filter. That filter can be turned into a SQL `IN` clause
 * on `[ObjectGroup]`. The editor works on a clone, so the stored rules change only when the dialog
 * is confirmed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms.Design;

namespace VALSALOR.PlmJobManager.JobServer
{
  /// <summary>
  /// One rule; the attributes order and describe its properties in the property grid.
  /// </summary>
  [Serializable]
  public class UserAccessRule
  {
    private const string Cat01 = "User Access Rule";
    private const string Cat02 = "User Name from OS: Filters";

    /// <summary>
    /// `UserNames` stays null here; matching treats a null list as empty.
    /// </summary>
    public UserAccessRule()
    {
      RuleName = "";
      UserNameFrom = UserNameFromEnum.OS;
      GroupFilterOS = "";
    }

    private string _RuleName;
    [System.ComponentModel.Category(Cat01)]
    [System.ComponentModel.DisplayName("01 - Rule Name")]
    [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(10)]
    [Description("defines the name of current User Access Rule")]
    public string RuleName
    {
      get { return _RuleName; }
      set { _RuleName = value; }
    }

    private UserNameFromEnum _UserNameFrom;
    [System.ComponentModel.Category(Cat01)]
    [System.ComponentModel.DisplayName("02 - User Name from")]
    [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(20)]
    [Description(@"defines the user name source
OS         -> operating system user name will be used and compared against the defined user names in '02 - User Names' in this rule
              filters have to be defined under 'User Name from OS: Filters' in this rule
              if user name matches the defined filters in 'User Name from OS: Filters' will be set in JobManager for the current site
TeamCenter -> filters for groups etc will be used from Team Center by the user names that are defined under '02 - User Names' in this rule
              it is not neccessary to defin filters under 'User Name from OS: Filters' in this rule")]
    public UserNameFromEnum UserNameFrom
    {
      get { return _UserNameFrom; }
      set { _UserNameFrom = value; }
    }

    private string[] _UserNames;
    [System.ComponentModel.Category(Cat01)]
    [System.ComponentModel.DisplayName("03 - User Names")]
    [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(30)]
    [Description(@"defines the user names that should be compared against
define one user name per line, wildcards * can also be used
All Users should match: *
Environment variable can be set with %var% -> %username% will match current os user name")]
    public string[] UserNames
    {
      get { return _UserNames; }
      set { _UserNames = value; }
    }

    private string _GroupFilterOS;
    [System.ComponentModel.Category(Cat02)]
    [System.ComponentModel.DisplayName("04 - Group Filter")]
    [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(40)]
    [System.ComponentModel.Description(@"defines the group filter that will be used for this site, when current OS User matches one of the user names definied in '03 - User Names' in this rule
you can define multiple groups by separating them with ';' and also use wildcards '*'
Example: groupX;groupY;groupZ")]
    public string GroupFilterOS
    {
      get { return _GroupFilterOS; }
      set { _GroupFilterOS = value; }
    }

    public override string ToString()
    {
      return string.Format("Rule: {0}", RuleName);
    }
  }

  /// <summary>
  /// Serializable container for the rules; list order decides which rule wins when several match.
  /// </summary>
  [Serializable]
  public class UserAccessRules
  {
    public UserAccessRules()
    {
      Rules = new List<UserAccessRule>();
    }

    private List<UserAccessRule> _Rules;

    public List<UserAccessRule> Rules
    {
      get { return _Rules; }
      set { _Rules = value; }
    }

    /// <summary>
    /// Returns the first rule of the given source whose user names match; order of Rules decides
    /// ties. With no match an empty rule is returned, never null, so callers can read GroupFilterOS
    /// directly. A rule with null UserNames matches no user.
    /// </summary>
    private UserAccessRule UserRuleGetByUserName(string userName_p, UserNameFromEnum UserNameFrom)
    {
      foreach (UserAccessRule rule in Rules)
      {
        if (rule.UserNameFrom == UserNameFrom)
        {
          foreach (string userName in rule.UserNames ?? new string[0])
          {
            // A bare "*" matches any user at once, before any environment expansion or pattern
            // test.
            if (userName.Equals("*")) return rule;

            var userName_p_local = userName;
            // An entry wrapped in '%', such as "%username%", is first replaced with its
            // environment value by `StringEnvironValuesGet`.
            if (userName_p_local.StartsWith("%") & userName_p_local.EndsWith("%"))
            {
              userName_p_local = VALSALOR.Tools.JF_ToolsString.StringEnvironValuesGet(userName_p_local);
            }

            // The user name is the subject and the entry is a Visual Basic `Like` pattern, so '*',
            // '?', '#' and [ ] work. Both sides are upper-cased, so case is ignored.
            if (Microsoft.VisualBasic.CompilerServices.LikeOperator.LikeString(userName_p.ToUpper(), userName_p_local.ToUpper(), Microsoft.VisualBasic.CompareMethod.Text))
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
      return UserRuleGetByUserName(System.Environment.UserName, UserNameFromEnum.OS).GroupFilterOS.Trim(';');
    }

    public string GroupFilterGet()
    {
      // Trimming ';' removes leading and trailing separators, e.g. "a;b;" becomes "a;b".
      String ruleGroupFilter = UserRuleGetByUserName(System.Environment.UserName, UserNameFromEnum.OS).GroupFilterOS.Trim(';');
      String AddGroupFilter = "".Trim(';');
      // Joining with ";" and trimming again keeps the result free of a dangling separator when one
      // part is empty.
      return String.Join(";", new String[] { ruleGroupFilter, AddGroupFilter }).Trim(';');
    }

    /// <summary>
    /// Returns an empty string when there is no filter. Otherwise it returns a SQL condition such
    /// as "[ObjectGroup] IN ('a','O''Neil')" for the filter "a;O'Neil".
    /// </summary>
    public string GroupFilterForWhereSQLGet()
    {
      string groups = GroupFilterGet();
      string GroupFilterForWhere = "";
      if (!String.IsNullOrEmpty(groups))
      {
        string[] groupArray = groups.Split(';');
        foreach (string group in groupArray)
        {
          // Single quotes are doubled so that each group is a valid SQL string literal. Each value
          // is prefixed with a comma, which leaves one leading comma to trim. A '*' is kept as a
          // literal value.
          GroupFilterForWhere = string.Format("{0},'{1}'", GroupFilterForWhere, @group.Replace("'", "''"));
        }
        GroupFilterForWhere = $"[ObjectGroup] IN ({GroupFilterForWhere.Trim(',')})";
      }
      return GroupFilterForWhere;
    }

    public override string ToString()
    {
      return string.Format("{0} User Access Rules defined", Rules.Count);
    }

  }

  /// <summary>
  /// Modal editor that edits a `UserAccessRules` value through the collection editor form.
  /// </summary>
  public class UserAccessRulesEditor : System.Drawing.Design.UITypeEditor
  {
    public UserAccessRulesEditor() : base()
    {
    }


    public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
    {
      UserAccessRules users = new UserAccessRules();
      // Edits a clone, so changes made in the dialog do not reach the original object unless it is
      // confirmed.
      UserAccessRules userAccessRules = (UserAccessRules)VALSALOR.Tools.JF_Tools.CloneObject(value);
      JFCollectionEditor.JFCollectionEditorForm frm = new JFCollectionEditor.JFCollectionEditorForm();
      frm.JFCollectionEditorInitialize<UserAccessRule>(userAccessRules.Rules, ".xml", null, "", true, true, false);
      if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
      {
        object value2 = frm.ValueGet();
        // On OK, a fresh container is filled from the collection that the form returns.
        users.Rules.AddRange((IEnumerable<UserAccessRule>)value2);
      }
      else
      {
        // On cancel, the original object is returned untouched.
        users = (UserAccessRules)value;
      }
      frm.Dispose();
      // The base `UITypeEditor.EditValue` returns the value it receives, so users is the result.
      return base.EditValue(context, provider, users);
    }

    public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
    {
      // Modal style makes the grid show a button that opens the dialog.
      return UITypeEditorEditStyle.Modal;
    }


  }

}
