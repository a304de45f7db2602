// Stand-in for the Solid Edge host program (reached through COM as "SolidEdge.Application"; it can't be had here).
// Under Mono, Interaction.CreateObject("SolidEdge.Application") makes this class through its ProgId. A Solid Edge
// document is an OLE compound file; this stand-in reads documents kept as XML instead:
//   <SolidEdgeDocument><PropertySet Name="SummaryInformation"><Property Name="Title">...</Property>...</PropertySet>
//   ...<Occurrence FileName="part.par"/></SolidEdgeDocument>
// (occurrence file names relative to the document's folder). Values stay text, as read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Xml.Linq;

namespace Stubs.SolidEdge
{
    /// <summary>
    /// Open parses the file as XML and keeps the document in a shared list that Close and Quit
    /// remove it from. Each Document serves as the assembly document and as its own collection of
    /// property sets. Each set yields Property objects, and each Occurrence element yields a path
    /// in the document's folder.
    /// </summary>
    [ComVisible(true)]
    [ProgId("SolidEdge.Application")]
    public class SolidEdgeApplication : SolidEdgeFramework.Application, SolidEdgeFramework.Documents
    {
        private readonly List<Document> open = new List<Document>();

        public SolidEdgeFramework.Documents Documents => this;

        public object Open(string Filename)
        {
            if (!File.Exists(Filename)) throw new COMException("File not found: " + Filename);
            var document = new Document(Path.GetFullPath(Filename), XDocument.Load(Filename).Root, open);
            open.Add(document);
            return document;
        }

        public void Quit()
        {
            open.Clear();
        }

        private sealed class Document : SolidEdgeAssembly.AssemblyDocument, SolidEdgeFramework.PropertySets
        {
            private readonly XElement root;
            private readonly List<Document> open;

            public Document(string fullName_p, XElement root_p, List<Document> open_p)
            {
                fullName = fullName_p;
                root = root_p;
                open = open_p;
            }

            private readonly string fullName;

            public object Properties => this;

            /// <summary>
            /// SaveChanges is ignored and nothing is written back, whereas Solid Edge saves the
            /// document when asked to.
            /// </summary>
            public void Close(object SaveChanges) => open.Remove(this);

            IEnumerator IEnumerable.GetEnumerator() => root.Elements("PropertySet").Select(s => new PropertySet(s)).GetEnumerator();

            public SolidEdgeAssembly.Occurrences Occurrences => new OccurrenceList(root.Elements("Occurrence")
                .Select(o => (SolidEdgeAssembly.Occurrence)new Occurrence(Path.Combine(Path.GetDirectoryName(fullName), (string)o.Attribute("FileName")))).ToList());
        }

        private sealed class OccurrenceList : SolidEdgeAssembly.Occurrences
        {
            private readonly List<SolidEdgeAssembly.Occurrence> occurrences;

            public OccurrenceList(List<SolidEdgeAssembly.Occurrence> occurrences_p) { occurrences = occurrences_p; }

            public IEnumerator GetEnumerator() => occurrences.GetEnumerator();
        }

        private sealed class PropertySet : SolidEdgeFramework.Properties
        {
            private readonly XElement set;

            public PropertySet(XElement set_p) { set = set_p; }

            public string Name => (string)set.Attribute("Name");

            public IEnumerator GetEnumerator() => set.Elements("Property").Select(p => (SolidEdgeFramework.Property)new Property((string)p.Attribute("Name"), p.Value)).GetEnumerator();
        }

        private sealed class Property : SolidEdgeFramework.Property
        {
            public Property(string name_p, object value_p) { Name = name_p; Value = value_p; }
            public string Name { get; }
            public object Value { get; }
        }

        private sealed class Occurrence : SolidEdgeAssembly.Occurrence
        {
            public Occurrence(string fileName_p) { OccurrenceFileName = fileName_p; }
            public string OccurrenceFileName { get; }
        }
    }
}
