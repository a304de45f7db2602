using System;


using VALSALOR.Tools.Persistencer.Contract;

using Microsoft.Win32;
namespace VALSALOR.Tools.Persistencer {
    public static class PersistencerTools {
        public static Uri UriFromRegistryKey(RegistryKey RegKey)
        {
            return PersistencerTools.UriFromRegistryKey(RegKey, "");
        }

        public static Uri UriFromRegistryKey(RegistryKey RegKey, string SubKeyPath)
        {
            // z.B. HKEY_LOCAL_MACHINE\SOFTWARE\xxx

            string _RegKeyPath = RegKey.Name;
            _RegKeyPath = _RegKeyPath.TrimEnd('\\');

            _RegKeyPath = _RegKeyPath + "\\" + SubKeyPath;
            // Collapses the doubled separator left when SubKeyPath starts with a backslash.
            _RegKeyPath = _RegKeyPath.Replace(@"\\", @"\");
            _RegKeyPath = _RegKeyPath.Replace('\\', '/');
            _RegKeyPath = _RegKeyPath.Trim('/');

            return new Uri(@"reg://" + _RegKeyPath);
        }

    }
}
