/*
 * Finds an IPersistencer<t> for a save target by handing the shared Unity container and the target
 * URI's scheme to JF_Unity.Resolve. Any failure comes back as
 * NoSuiteablePersistencerForUriSchemeFoundException.
 */
using System;

using Unity;

using VALSALOR.Tools.Persistencer.Contract;

namespace VALSALOR.Tools.Persistencer
{
    public class PersistencerFactory<t> : IPersistencerFactory<t>
    {
        public PersistencerFactory()
        {
        }

        public IPersistencer<t> GetPersistencer(Uri ForThisSaveTarget)
        {
            IPersistencer<t> r;

            try
            {
                // A null ForThisSaveTarget fails on .Scheme inside this try, so the general catch
                // below wraps it too. ResolutionFailedException is caught first so it gets its own
                // message.
                r = JF_Unity.Resolve<IPersistencer<t>>(JF_Unity.GetUnityContainer(),ForThisSaveTarget.Scheme);
            }
            catch (ResolutionFailedException ex)
            {
                throw new NoSuiteablePersistencerForUriSchemeFoundException("Für den Typ [" + typeof(t).Name + "] wurde keine IPersistencer-Klasse in Unity gefunden", ex);
            }
            catch (Exception ex)
            {
                throw new NoSuiteablePersistencerForUriSchemeFoundException("Unbekannter Fehler, see inner exception", ex);
            }

            return r;
        }
    }
}
