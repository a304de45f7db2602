using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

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
            /// The field a column header shows.
            /// </summary>
            public string fieldname(string headerText)
            {
                return headerText;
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
        /// Binds the job to the tree: each of its property nodes, found in treenodeMap, and the top node hold it.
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
        }
    }
}
