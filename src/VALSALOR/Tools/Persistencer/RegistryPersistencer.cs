using System;

using System.Windows.Forms;

using VALSALOR.Tools.Persistencer.Contract;
using Microsoft.Win32;
namespace VALSALOR.Tools.Persistencer
{
    public class RegistryPersistencer<t> : Persistencer<t>
    {
        private Uri _persistenceURI = null;
        /// <summary>
        /// Null until the PersistenceURI setter has opened a key. LoadValue and SaveValue test this
        /// field, not _persistenceURI, to decide whether a URI was given.
        /// </summary>
        private RegistryKey regKey;

        public RegistryPersistencer()
        {
        }

        /// <summary>
        /// Called by LoadValue and SaveValue when regKey is null, so neither returns normally in
        /// that case.
        /// </summary>
        public void ThrowNoUriException()
        {
            throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Schema reg:// übergeben werden!");
        }

        public override Uri PersistenceURI
        {
            get
            {
                return _persistenceURI;
            }
            set
            {
                // Each exception thrown below, including the specific
                // InvalidPersistenceUriException ones, is wrapped again by the catch at the end.
                // Callers therefore find the detailed message in InnerException.
                try
                {
                    // auf gültigkeit prüfen
                    if (value.Scheme.ToLower().StartsWith("reg"))
                    {
                        // Einstellungsregistry
                        //        z.B.    reg://HKLM/Software/xxx = HKEY_LOCAL_MACHINE\Software\xxx
                        //        z.B.    reg://HKCU/Software/xxx = HKEY_CURRENT_USER\Software\xxx
                        string RootKey = value.Host.ToUpper();
                        RegistryKey RootRegKey;
                        // Host is upper-cased first, so hkcu and HKCU both match. Each of the
                        // three roots accepts its short and long name; any other host is rejected.
                        switch (RootKey)
                        {
                            case "HKCU":
                            case "HKEY_CURRENT_USER":
                                RootRegKey = Registry.CurrentUser;
                                break;
                            case "HKLM":
                            case "HKEY_LOCAL_MACHINE":
                                RootRegKey = Registry.LocalMachine;
                                break;
                            case "HKCR":
                            case "HKEY_CLASSES_ROOT":
                                RootRegKey = Registry.ClassesRoot;
                                break;
                            default:
                                throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Host als RegistryRootKey übergeben werden, z.B. reg://HKEY_LOCAL_MACHINE/xxx, [" + value.ToString() + "] ist nicht gültig");
                        }

                        // Pfad ex. ?
                        string KeyPath = value.LocalPath.Replace('/','\\').Substring(1);
                        if (KeyPath.Length == 0)
                        {
                            throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Pfad in dem Registry-Key übergeben werden, z.B. reg://ROOT_KEY/Pfad/SubPfad, [" + value.ToString() + "] ist nicht gültig");
                        }
                        
                        // Pfad im RegKey öffnen bzw. anlegen
                        try
                        {
                            // CreateSubKey opens the key if it exists or creates it, so a first
                            // save needs no setup. Both a null result and thrown errors, such as
                            // missing rights under HKLM, become InvalidPersistenceUriException.
                            this.regKey = RootRegKey.CreateSubKey(KeyPath);
                            if (this.regKey == null)
                            {
                                throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Pfad in dem Registry-Key übergeben werden, z.B. reg://ROOT_KEY/Pfad/SubPfad, [" + value.ToString() + "] ist nicht gültig");
                            }
                        }
                        catch (Exception ex)
                        {
                            throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Pfad in dem Registry-Key übergeben werden, z.B. reg://ROOT_KEY/Pfad/SubPfad, [" + value.ToString() + "] ist nicht gültig", ex);
                        }

                        // URI ok
                        _persistenceURI = value;
                    }
                    else
                    {
                        throw new InvalidPersistenceUriException("Für den RegistryPersistencer muss eine URI mit dem Schema reg:// übergeben werden, [" + value.ToString() + "] ist nicht gültig");
                    }
                }
                catch (Exception ex)
                {
                    throw new InvalidPersistenceUriException("Ungültige URI [" + value.ToString() + "]", ex);
                }
            }
        }

        public override byte[] LoadValue(string valueName)
        {
            byte[] r = null;

            if (regKey != null)
            {
                try
                {
                    // GetValue returns null for a missing name, so the caller gets null. A stored
                    // value that is not binary fails the cast; that exception is rethrown, and the
                    // base loop then skips the property.
                    r = (byte[])(regKey.GetValue(valueName));
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
            else
            {
                ThrowNoUriException();
            }

            return r;
        }

        public override void SaveValue(string valueName, byte[] value)
        {
            if (regKey != null)
            {
                try
                {
                    // A null value deletes the name, so a later LoadValue returns null. Passing
                    // false to DeleteValue keeps a missing name from throwing.
                    if (value != null)
                    {
                        regKey.SetValue(valueName, value, RegistryValueKind.Binary);
                    } 
                    else
                    {
                        regKey.DeleteValue(valueName, false);
                    }
                }
                catch (Exception ex)
                {
                    // Wrapping in PersistenceWriteErrorException matters: the base Persistencer
                    // rethrows that type instead of silently skipping the property.
                    throw new PersistenceWriteErrorException("Schreiben des Wertes für [" + valueName + "] in den RegistryKey [" + regKey.Name + "] fehlgeschlagen, see inner exception", ex);
                }
            }
            else
            {
                ThrowNoUriException();
            }
        }

    }
    
}
