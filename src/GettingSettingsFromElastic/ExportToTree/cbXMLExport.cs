using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;

namespace GettingSettingsFromElastic.ExportToTree
{
    /// <summary>
    /// Exports a job's settings into the settings tree: the tree's nodes, columns and job details.
    /// </summary>
    public class cbXMLExport
    {
        /// <summary>
        /// A column of the settings grid: its guide (node group, column group, property) and header.
        /// </summary>
        public class UIColumn
        {
            public string[] colGuide { get; set; }
            public string headerText { get; set; }
        }

        /// <summary>
        /// A node of the settings tree; childNodes is where AddChild puts nodes, its own nodes unless set (as for
        /// the top of a tree view).
        /// </summary>
        public class UIControlElement : TreeNode
        {
            private TreeNodeCollection ownChildNodes;

            public UIControlElement()
            {
            }

            public UIControlElement(string text) : base(text)
            {
                Name = text;
            }

            public TreeNodeCollection childNodes
            {
                get { return ownChildNodes ?? Nodes; }
                set { ownChildNodes = value; }
            }

            /// <summary>
            /// Adds the node unless it already stands in a tree.
            /// </summary>
            public void AddChild(TreeNode node)
            {
                if (node.Parent == null && node.TreeView == null)
                    childNodes.Add(node);
            }
        }

        public class CbImportException : Exception
        {
            public bool Recoverable { get; }

            public CbImportException(bool recoverable, string message) : base(message)
            {
                Recoverable = recoverable;
            }
        }

        /// <summary>
        /// A job as the settings tree shows it: its type, component type and assembly ids (the tree levels),
        /// its properties by tree path key (forTreenodeMap1) and its field values.
        /// </summary>
        public class XMLJobDetails
        {
            public string Id_Scheduler { get; set; }
            public string[] Id_Type { get; set; }
            public string[] Id_ComponentType { get; set; }
            public string[] Id_ComponentAssembly { get; set; }
            public Dictionary<string, string> forTreenodeMap1 { get; set; } = new Dictionary<string, string>();
            public Dictionary<string, string> fields { get; set; } = new Dictionary<string, string>();
            public string topNode { get; set; }

            public void fixup(string top)
            {
                topNode = top;
            }

            /// <summary>
            /// The field a column header shows: for a job whose top node is set (fixup), the header's field of that
            /// node, named as a tree path key names a property's field ("&lt;field&gt;_&lt;node&gt;"); else the header.
            /// </summary>
            public string fieldname(string headerText)
            {
                return string.IsNullOrEmpty(topNode) ? headerText : headerText + "_" + topNode;
            }

            public string fieldval(string headerText)
            {
                string value;
                return fields.TryGetValue(fieldname(headerText), out value) ? value : "";
            }
        }

        /// <summary>
        /// The node reached from nodes by the path's parts and then the names, or null.
        /// </summary>
        public UIControlElement GetTreeNode(TreeNodeCollection nodes, string treePath, string[] names)
        {
            TreeNode node = null;
            foreach (var part in treePath.Split(new[] {'\\'}, StringSplitOptions.RemoveEmptyEntries).Concat(names))
            {
                node = nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == part);
                if (node == null)
                    return null;
                nodes = node.Nodes;
            }

            return node as UIControlElement;
        }

        /// <summary>
        /// The pane path (type, component type and assembly ids) of the last export, for a job that reuses its tree.
        /// </summary>
        private string[] panes = new string[0];

        /// <summary>
        /// Binds the job to the tree: each of its property nodes, found in treenodeMap, and the top node hold it.
        /// The pane stack, emptied, gives the path of the job's node below the top node. An "export" then writes
        /// the fields the fields configuration names (elements with sysFieldName, and trueFieldName and
        /// tagAttribute when they differ) below that node: a node per tag, in it a node per field named as the
        /// exported file names it, with the job's value as its tag. Other operations only bind the job.
        /// </summary>
        public void CBXmlExport(string fieldsConfig, XMLJobDetails jobDetails, string operation,
            Dictionary<string, UIControlElement> treenodeMap, Stack<string> paneStack, UIControlElement topNode)
        {
            if (jobDetails?.forTreenodeMap1 != null)
                foreach (var property in jobDetails.forTreenodeMap1.Values)
                {
                    UIControlElement node;
                    if (treenodeMap.TryGetValue(property, out node))
                        node.Tag = jobDetails;
                }

            if (topNode != null)
                topNode.Tag = jobDetails;

            if (paneStack.Count > 0)
                panes = paneStack.Reverse().ToArray();
            paneStack.Clear();

            var paneNode = topNode == null ? null : GetTreeNode(topNode.childNodes, "", panes);
            if (jobDetails == null || paneNode == null || string.IsNullOrEmpty(fieldsConfig) ||
                !string.Equals(operation, "export", StringComparison.OrdinalIgnoreCase))
                return;

            foreach (var field in XDocument.Parse(fieldsConfig).Descendants().Where(e => e.Attribute("sysFieldName") != null))
            {
                string value;
                if (!jobDetails.fields.TryGetValue((string) field.Attribute("sysFieldName"), out value))
                    continue;

                TreeNode parent = paneNode;
                var tag = (string) field.Attribute("tagAttribute");
                if (!string.IsNullOrEmpty(tag))
                    parent = SchedulerMethods.insertNodebyNo(parent, tag, null, true);
                SchedulerMethods.insertNodebyNo(parent, (string) field.Attribute("trueFieldName") ?? (string) field.Attribute("sysFieldName"), null, true)
                    .Tag = value;
            }
        }
    }
}
