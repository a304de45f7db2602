// Stand-in for Solid Edge's automation interfaces (outside code: the type library of the Solid Edge host program,
// whose interop assemblies come with a Solid Edge install). Only the members SolidEdge2TC calls: the application
// with its documents and Quit, a document with its property sets and Close, and an assembly's occurrences.
// SolidEdgeApplication (beside this file) is the host itself, found by Interaction.CreateObject through its ProgId.
using System.Collections;

namespace SolidEdgeFramework
{
    public interface Application
    {
        Documents Documents { get; }
        void Quit();
    }

    public interface Documents
    {
        /// <summary>Opens a document: a SolidEdgeDocument (an AssemblyDocument for an assembly).</summary>
        object Open(string Filename);
    }

    public interface SolidEdgeDocument
    {
        /// <summary>The document's property sets (PropertySets).</summary>
        object Properties { get; }
        void Close(object SaveChanges);
    }

    /// <summary>The property sets of a document, each a Properties.</summary>
    public interface PropertySets : IEnumerable
    {
    }

    public interface Properties : IEnumerable
    {
        string Name { get; }
    }

    public interface Property
    {
        string Name { get; }
        object Value { get; }
    }
}

namespace SolidEdgeAssembly
{
    public interface AssemblyDocument : SolidEdgeFramework.SolidEdgeDocument
    {
        Occurrences Occurrences { get; }
    }

    public interface Occurrences : IEnumerable
    {
    }

    public interface Occurrence
    {
        string OccurrenceFileName { get; }
    }
}
