using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace GettingSettingsFromElastic.ExportToTree
{
    partial class SchedulerMethods
    {
        /// <summary>The tree view the settings tree stands in, and its top node.</summary>
        public static TreeView globalTreeModel;
        public static TreeNode globalTopNode;
        /// <summary>The master node the job trees hang under, once found or made.</summary>
        public static cbXMLExport.UIControlElement globalPTopNode;
        /// <summary>The property nodes of the tree by property name.</summary>
        public static Dictionary<string, cbXMLExport.UIControlElement> globalTreenodeMap =
            new Dictionary<string, cbXMLExport.UIControlElement>();
        /// <summary>The job details saved per property node, put back when a cached tree is reused.</summary>
        public static Dictionary<string, cbXMLExport.XMLJobDetails> globalSnapshotMap =
            new Dictionary<string, cbXMLExport.XMLJobDetails>();
        /// <summary>The property names of the cached tree by tree path key, and its job.</summary>
        public static Dictionary<string, string> forCacheTreenodeMap = new Dictionary<string, string>();
        public static cbXMLExport.XMLJobDetails forCacheJD;
        /// <summary>The job of the previous export, whose tree the next job may reuse.</summary>
        public static cbXMLExport.XMLJobDetails cachedJD;
        public static Stack<string> globalTPaneStack = new Stack<string>();
        public static Stack<string> globalSubPropTypeStack = new Stack<string>();
        public static Stack<string> globalSubPropValueStack = new Stack<string>();
        /// <summary>The values of the guide columns, by property, and the grid's table of them.</summary>
        public static DataSet globalBGridDatasetTree = new DataSet();
        public static cbXMLExport globalCBXmlExport = new cbXMLExport();
        /// <summary>The contents of the fields configuration file the export follows.</summary>
        public static string globalFieldsConfigFile = "";

        /// <summary>
        /// The child of parent (or the tree's top level, with no parent) named name; made with its name and
        /// path key as its tag when missing and create is set. A node with a path key is a property node.
        /// </summary>
        internal static TreeNode insertNodebyNo(TreeNode parent, string name, string key, bool create)
        {
            var nodes = parent != null ? parent.Nodes : globalTreeModel?.Nodes;
            var node = nodes?.Cast<TreeNode>().FirstOrDefault(n => n.Text == name);
            if (node == null && create)
            {
                node = new cbXMLExport.UIControlElement(name) {Tag = new[] {name, key}};
                nodes?.Add(node);
            }

            var element = node as cbXMLExport.UIControlElement;
            if (element != null && key != null)
                globalTreenodeMap[name] = element;
            return node ?? parent;
        }

        internal static void printSnippet(string snippet)
        {
            Console.WriteLine(snippet);
        }

        /// <summary>
        /// A tree path with its parts joined by backslashes.
        /// </summary>
        internal static string treePathToString(string path)
        {
            return string.Join("\\", path.Split(new[] {'/', '\\'}, StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Gives the job the value of one guide column and keeps it under the column's property and in the grid's
        /// table of the tree: in the column of the field, captioned with the header, which a new column takes at
        /// columnNo (the number of guide columns kept before it).
        /// </summary>
        internal static void processGuideCols(cbXMLExport.XMLJobDetails jd, string[] colGuide, string headerText,
            string name, string value, int columnNo)
        {
            jd.fields[name] = value;
            globalBGridDatasetTree.ExtendedProperties[colGuide[2]] = value;

            var table = globalBGridDatasetTree.Tables["GuideCols"] ?? globalBGridDatasetTree.Tables.Add("GuideCols");
            var column = table.Columns[name];
            if (column == null)
            {
                column = table.Columns.Add(name);
                column.SetOrdinal(Math.Min(columnNo, table.Columns.Count - 1));
            }

            column.Caption = headerText;
            (table.Rows.Count > 0 ? table.Rows[0] : table.Rows.Add())[column] = value;
        }

        /// <summary>
        /// The job the node or its nearest ancestor holds, kept as forCacheJD, with the property nodes below the
        /// node in forCacheTreenodeMap; null when none holds a job.
        /// </summary>
        internal static cbXMLExport.XMLJobDetails getForCacheJD(TreeNode node)
        {
            var holder = node;
            while (holder != null && !(holder.Tag is cbXMLExport.XMLJobDetails))
                holder = holder.Parent;
            if (holder == null)
                return null;

            forCacheTreenodeMap.Clear();
            var below = new Stack<TreeNode>(new[] {node});
            while (below.Count > 0)
            {
                var n = below.Pop();
                var tag = n.Tag as string[];
                if (tag != null && tag[1] != null)
                    forCacheTreenodeMap[tag[1]] = tag[0];
                foreach (TreeNode child in n.Nodes)
                    below.Push(child);
            }

            forCacheJD = (cbXMLExport.XMLJobDetails) holder.Tag;
            return forCacheJD;
        }
    }
}
