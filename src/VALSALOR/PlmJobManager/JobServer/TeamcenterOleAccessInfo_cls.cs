/*
 * Parses an indented bill-of-materials text into a tree and computes quantity and distinct-name
 * statistics for each node and for the whole tree. Each line reads a name, then " x ", then a
 * count, and its leading whitespace gives its depth. NxBOMReader_cls parses the lines into
 * NxBOMLine_cls records, drops the ones that don't match, and then nests NxBOMNode_cls objects
 * recursively by comparing indentation. NxBOM_cls holds the root nodes and totals over them.
 * Flattened descendant lists and distinct-name lists are built on first read and then kept.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using VALSALOR.PlmJobManager.JobServer;


namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// One parsed line plus its child nodes; ChildNodes must be assigned before any computed
    /// property is read, since each of them enumerates it.
    /// </summary>
    public class NxBOMNode_cls
    {
        private NxBOMLine_cls _Part;
        private ICollection<NxBOMNode_cls> _ChildNodes;

        public NxBOMNode_cls(NxBOMLine_cls part)
        {
            _Part = part;
        }

        public NxBOMLine_cls Part {
            get { return _Part; }
        }

        public ICollection<NxBOMNode_cls> ChildNodes {
            get { return _ChildNodes; }
            set { _ChildNodes = value; }
        }

        // this will be a flat list representing our entire subtree, including our children, their children, etc.
        private ICollection<NxBOMNode_cls> treeSubNodes_lp;

        /// <summary>
        /// Built on first read from the direct children plus each child's own flattened subtree,
        /// sorted by LineNumber into text order; the node itself is excluded, and later changes to
        /// ChildNodes are not reflected in the kept list.
        /// </summary>
        public ICollection<NxBOMNode_cls> AllSubNodesFlat
        {
            get
            {
                if (treeSubNodes_lp == null)
                {
                    treeSubNodes_lp = this.ChildNodes.Concat(ChildNodes.SelectMany(node => node.AllSubNodesFlat)).OrderBy(n => n.Part.LineNumber).ToList();
                }

                return treeSubNodes_lp;
            }
        }

        #region SubtreeComputedProperties

        /// <summary>
        /// Measured in whitespace characters, not tree depth: a node at indent 0 whose deepest
        /// descendant sits at indent 4 gives 4, even with only two levels. A node without
        /// descendants gives 0.
        /// </summary>
        public int LevelsN
        {
            get
            {
                return AllSubNodesFlat.ToList().Any()
                           ? AllSubNodesFlat.Max(node => node.Part.NestingLevel) - this.Part.NestingLevel
                           : 0;
            }
        }

        /// <summary>
        /// Counts child nodes, not names, so two children with the same name count twice.
        /// </summary>
        public int Lev1CompUniqueN
        {
            get { return this.ChildNodes.Count; }
        }

        /// <summary>
        /// Sums the quantities of direct children only, with no multiplication by deeper levels.
        /// </summary>
        public int Lev1CompN
        {
            get { return ChildNodes.Sum(cn => cn.Part.Count); }
        }

        public int CompsUniqueN
        {
            get { return UniquePartList.Count; }
        }

        private ICollection<string> UniquePartList_lp;

        /// <summary>
        /// Distinct names among all descendants, excluding this node's own name, kept after the
        /// first read.
        /// </summary>
        public ICollection<string> UniquePartList
        {
            get
            {
                if (UniquePartList_lp == null)
                {
                    UniquePartList_lp =
                        AllSubNodesFlat.Select(BOMSubNotes_p => BOMSubNotes_p.Part.Name).Distinct().ToList();
                }

                return UniquePartList_lp;
            }
        }

        public int CompsN
        {
            get { return ChildNodes.Sum(cn => cn.CompNForParentNode); }
        }

        private int CompsNIncludingCurrentNode
        {
            get { return this.CompsN + 1; }
        }

        /// <summary>
        /// Quantity times one plus the children's totals. Example: B x2 with child C x3 gives C = 3
        /// and B = 2*(1+3) = 8, i.e. two B plus six C.
        /// </summary>
        private int CompNForParentNode
        {
            get 
            { 
                return 1 * this.Part.Count + ChildNodes.Sum(cn => cn.CompNForParentNode) * this.Part.Count; 
            }
        }

        #endregion
        #region ToString implementation

        /// <summary>
        /// Reading every statistic walks the whole subtree.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Part: {0} (LevelsN={1}, Lev1CompN={2}, Lev1CompUniqueN={3}, CompsN={4}, CompsUniqueN={5})", this.Part, this.LevelsN, this.Lev1CompN, this.Lev1CompUniqueN, this.CompsN, this.CompsUniqueN);
        }

        #endregion
    }


    public class NxBOMReader_cls
    {
        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls _NXBOM_Struc_fp;
        private List<NxBOMLine_cls> _BOMParts;


        public NxBOMReader_cls(VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NXBOM_Struc_fp_p)
        {
            this._NXBOM_Struc_fp = NXBOM_Struc_fp_p;
        }

        private VALSALOR.Tools.JF_ToolsFile.JF_FileProcessing_cls NXBOM_Struc_fp
        {
            get { return _NXBOM_Struc_fp; }
        }

        private List<NxBOMLine_cls> BOMParts
        {
            get { return _BOMParts; }
            set { _BOMParts = value; }
        }
        /// <summary>
        /// Line numbers are 1-based positions in the line list before non-matching lines are
        /// removed, so LineNumber can differ from the BOMParts position that GetChildNodes indexes.
        /// </summary>
        public NxBOM_cls ReadBOM()
        {
            BOMParts = NXBOM_Struc_fp.ListOfString_LinesWithOutEmptyOrCommentOut_TextLines.Select((line, lineIndex) => NxBOMLine_cls.ParseFrom(line, lineIndex + 1)).Where(part => part != null).Select(part => part).ToList();

            var nxStruc = new NxBOM_cls();
            int lineNum = 1;
            int lastLineNum = -1;
            // With no parent, the parent level is -1, so every parsed line at any indent qualifies
            // as a root.
            nxStruc.Tree = GetChildNodes(null, lineNum, ref lastLineNum);

            return nxStruc;
        }

        /// <summary>
        /// Collects consecutive lines from nextLineNum_in (1-based into BOMParts) that are indented
        /// deeper than the parent, giving each one the nested lines that follow it. Example: A(0),
        /// B(1), C(0) yields roots A and C, with B under A.
        /// </summary>
        public ICollection<NxBOMNode_cls> GetChildNodes(NxBOMNode_cls parentBOMNode, int nextLineNum_in, [Optional, DefaultParameterValue(-1)] ref int nextLineNum_out)
        {
            List<NxBOMNode_cls> retL = new List<NxBOMNode_cls>();
            int parentLevel = parentBOMNode == null ? -1 : parentBOMNode.Part.NestingLevel;

            int curLineNum = nextLineNum_in;
            while (true)
            {

                // Set on every pass, so when the loop stops the caller learns which line ended
                // this level and resumes there.
                nextLineNum_out = curLineNum;
                if (curLineNum > BOMParts.Count)
                {
                    break;
                }

                var thisPart = BOMParts[curLineNum - 1];

                // Any deeper line counts as a child, so siblings may have different indents:
                // indents 0, 2, 1 give the root two children.
                if (thisPart.NestingLevel <= parentLevel)
                {
                    // Return when you hit a level lower or equal to the current level(the parent)
                    break;
                }

                var newCompBOM_Part = new NxBOMNode_cls(thisPart);
                retL.Add(newCompBOM_Part);

                // Recursive call to this method!
                newCompBOM_Part.ChildNodes = GetChildNodes(newCompBOM_Part, curLineNum + 1, ref curLineNum);

            }

            return retL;
        }
    }




    // Manages the NXBOM.txt file content and methods in one object
    public class NxBOM_cls 
    {
        private ICollection<NxBOMNode_cls> _Tree;


        public NxBOM_cls()
        {
        }

        public ICollection<NxBOMNode_cls> Tree
        {
            get { return _Tree; }
            set { _Tree = value; }
        }

        private ICollection<NxBOMNode_cls> allNodesFlat_lp;

        public ICollection<NxBOMNode_cls> AllNodesFlat
        {
            get
            {
                if (allNodesFlat_lp == null)
                {
                    allNodesFlat_lp = Tree.Concat(Tree.SelectMany(n => n.AllSubNodesFlat)).OrderBy(n => n.Part.LineNumber).ToList();
                }

                return allNodesFlat_lp;
            }
        }

        #region SubtreeComputedProperties

        /// <summary>
        /// Adds one for the root level itself; an empty tree gives 0, while a null Tree throws.
        /// </summary>
        public int LevelsN
        {
            get
            {
                return Tree.Count > 0
                    ? Tree.Max(n => n.LevelsN) + 1
                    : 0;
            }
        }

        public int Lev1CompUniqueN
        {
            get { return this.Tree.Count; }
        }

        public int Lev1CompN
        {
            get { return Tree.Sum(n => n.Part.Count); }
        }

        /// <summary>
        /// Each root adds one for itself plus its distinct descendant names; names are deduplicated
        /// only within each root's subtree, not across roots.
        /// </summary>
        public int CompsUniqueN
        {
            get { return Tree.Sum(n => n.CompsUniqueN + 1); }
        }

        /// <summary>
        /// Example: root A x2 whose CompsN is 8 contributes (8+1)*2 = 18.
        /// </summary>
        public int CompsN
        {
            get { return Tree.Sum(n => (n.CompsN + 1) * n.Part.Count); }
        }
        #endregion
    }

    public class NxBOMLine_cls
    {
        private NxBOMLine_cls(int lineNumber, string name, int count, int nestingLevel)
        {
            this._LineNumber = lineNumber;
            this._Name = name;
            this._Count = count;
            this._NestingLevel = nestingLevel;
        }

        public int LineNumber {
            get { return _LineNumber; }
        }


        public string Name
        {
            get { return _Name; }
        }

        public int Count
        {
            get { return _Count; }
        }

        public int NestingLevel
        {
            get { return _NestingLevel; }
        }

        /// <summary>
        /// Parse a NXBomLine_cls from a line in a NXBOM.txt-file
        /// </summary>
        /// <param name="partLine_p">The NX file line</param>
        /// <param name="partLineNumber_p">The part's line number it the compose file</param>
        /// <returns>Returns NXBomLine_cls or null if the line wasn't a component line but e.g. the declaration line</returns>
        public static NxBOMLine_cls ParseFrom(string partLine_p, int partLineNumber_p)
        {
            // Leading whitespace becomes the nesting level, and the greedy name keeps everything
            // before the last " x digits". Example: "  Bolt x 4" gives level 2, name "Bolt", count
            // 4; lines without that ending give null.
            var match = System.Text.RegularExpressions.Regex.Match(partLine_p, @"^(?<nesting>\s*)(?<name>.+)\s+x\s+(?<count>\d+)$");
            // A digit run too large for int makes int.Parse throw OverflowException.
            return !match.Success
                       ? null : new NxBOMLine_cls(partLineNumber_p, match.Groups["name"].Value, int.Parse(match.Groups["count"].Value), int.Parse(match.Groups["nesting"].Value.Length.ToString()));
        }
        public override string ToString()
        {
            return String.Format("#{3}: {0}, Count: {1}, CurLevel: {2}", this.Name, this.Count, this.NestingLevel, this.LineNumber);
        }

        private int _LineNumber;

        private string _Name;

        private int _Count;

        private int _NestingLevel;

    }

}
