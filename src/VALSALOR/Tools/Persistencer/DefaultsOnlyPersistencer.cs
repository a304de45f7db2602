/*
 * A persistencer that keeps nothing: every load returns null, every save is discarded, and only
 * the persistence URI is stored and returned.
 */
using System;

namespace VALSALOR.Tools.Persistencer
{
	public class DefaultsOnlyPersistencer<t> : Persistencer<t>
	{
		private Uri _persistenceURI;

		public DefaultsOnlyPersistencer()
		{
		}

    public override byte[] LoadValue(string valueName)
    {
        return null;
    }

    public override Uri PersistenceURI
    {
        get
        {
            return _persistenceURI;
        }
        set
        {
            _persistenceURI = value;
        }
    }

    public override void SaveValue(string valueName, byte[] value)
    {
    }
	}
}
