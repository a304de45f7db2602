/*
 * The factory returns a persistencer for a target Uri, which loads into, saves or resets to
 * defaults a given instance.
 */
using System;

namespace VALSALOR.Tools.Persistencer.Contract
{
    public interface IPersistencerFactory<t>
    {
        IPersistencer<t> GetPersistencer(Uri ForThisSaveTarget);
    }


    public interface IPersistencer<t>
    {
        void Load(t instance);

        void Save(t instance);

        void Defaults(t instance);
    }
}
