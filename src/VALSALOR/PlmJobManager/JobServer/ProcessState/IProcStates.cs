/*
 * An enumerable set of ProcState values with Basic, Common and IncludingCommon subsets, and lookup
 * by name through TryGet with a ref result.
 */
namespace VALSALOR.PlmJobManager.JobServer.ProcessState
{

    public interface IProcStates : System.Collections.Generic.IEnumerable<ProcState>
    {
        IProcStates Basic { get; }

        IProcStates Common { get; }

        IProcStates IncludingCommon { get; }

        bool TryGet(string byProcStateName, ref ProcState procState);
    }
}
