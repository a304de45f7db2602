/*
 * Holds the list of open-file rules and returns the first one that applies to a site and object
 * type, so the order of the list decides precedence. OpenFileRulesEditor edits the list in a modal
 * collection-editor dialog, working on the object returned by JF_Tools.CloneObject. OK builds a
 * new OpenFileRules from the dialog's items, while cancel hands back the original value.
 */
using Valsalor.InfoSys;
using JFCollectionEditor;
using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable]
    public class OpenFileRules
    {
        private List<OpenFileRule> _Rules;

        public List<OpenFileRule> Rules
        {
            get
            {
                return this._Rules;
            }
            set
            {
                this._Rules = value;
            }
        }

        public OpenFileRules()
        {
            this.Rules = new List<OpenFileRule>();
        }

        /// <summary>
        /// Returns the first active rule whose SiteIDs match and whose ObjectTypes contain a
        /// matching pattern, or null when no rule applies. For example, a pattern "UG*" matches
        /// "ugmaster", because both sides are upper-cased before the Like test.
        /// </summary>
        public OpenFileRule OpenFileRuleByObjectTypeGet(string FromSiteID_P, string ObjectType_p)
        {
            using (List<OpenFileRule>.Enumerator enumerator = this.Rules.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    OpenFileRule Current = enumerator.Current;
                    // A rule with null ObjectTypes never matches.
                    if (Current.Active && this.FromSiteIDMatches(Current, FromSiteID_P) && Current.ObjectTypes != null)
                    {
                        foreach (string str in Current.ObjectTypes)
                        {
                            if (LikeOperator.LikeString(ObjectType_p.ToUpper(), str.ToUpper(), CompareMethod.Text) | str.Equals("*"))
                                return Current;
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Site IDs are compared ignoring case, and "*" matches any site. A rule with null SiteIDs
        /// matches no site.
        /// </summary>
        private bool FromSiteIDMatches(OpenFileRule rule_p, string fromSiteID_p)
        {
            if (rule_p.SiteIDs != null)
            {
                foreach (string str in rule_p.SiteIDs)
                {
                    if (str.ToUpper().Equals(fromSiteID_p.ToUpper()) | str.Equals("*"))
                        return true;
                }
            }
            return false;
        }

        public override string ToString()
        {
            return string.Format("{0} Open File Rules defined", this.Rules.Count);
        }
    }

    public class OpenFileRulesEditor : UITypeEditor
    {
        public OpenFileRulesEditor()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            OpenFileRules openFileRules = new OpenFileRules()
            {
                Rules = new List<OpenFileRule>()
            };
            OpenFileRules Rules = (OpenFileRules)JF_Tools.CloneObject(RuntimeHelpers.GetObjectValue(value));
            using (JFCollectionEditorForm collectionEditorForm = new JFCollectionEditorForm())
            {
                collectionEditorForm.JFCollectionEditorInitialize<OpenFileRule>(Rules.Rules, ".xml", null, "", true, true, false);
                collectionEditorForm.Text = "Setup - Open File Rules";
                // On OK, a fresh OpenFileRules receives the items returned by the dialog.
                // Otherwise the value passed in is returned.
                if (collectionEditorForm.ShowDialog() == DialogResult.OK)
                {
                    object obj = RuntimeHelpers.GetObjectValue(collectionEditorForm.ValueGet());
                    openFileRules.Rules.AddRange((IEnumerable<OpenFileRule>)RuntimeHelpers.GetObjectValue(obj));
                }
                else
                    openFileRules = (OpenFileRules)value;
            }
            // The base UITypeEditor.EditValue returns the value it is given, so this returns
            // openFileRules.
            return base.EditValue(context, provider, openFileRules);
        }

        /// <summary>
        /// Modal style makes the property grid show an ellipsis button that opens the dialog.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
    }
}
