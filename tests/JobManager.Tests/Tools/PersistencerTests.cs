/*
 * Saves and loads [Persistence]-marked properties through the registry. The test registers a
 * RegistryPersistencer in the Unity container under the name "reg". The factory then picks a
 * persistencer by the target URI's scheme. Load and Save read and write values under a per-test
 * subkey of HKEY_CURRENT_USER, and the subkey is deleted at the end. Properties without the
 * attribute are neither saved nor loaded.
 */
using System;
using Microsoft.Win32;
using VALSALOR.Tools;
using VALSALOR.Tools.Persistencer;
using VALSALOR.Tools.Persistencer.Contract;
using Xunit;

namespace JobManager.Tests.Tools
{
    /// <summary>
    /// [Persistence] properties saved to and loaded from the registry through the persistencer
    /// that the Unity container holds for the "reg" scheme.
    /// </summary>
    public class PersistencerTests
    {
        public class WindowSettings
        {
            /// <summary>
            /// This default is applied when the registry holds no value for the property.
            /// </summary>
            [Persistence(DefaultValue = 640)]
            public int Width { get; set; }

            /// <summary>
            /// ValueName sets the registry value name this property is stored under.
            /// </summary>
            [Persistence(ValueName = "LastFolder", DefaultValue = "C:\\jobs")]
            public string Folder { get; set; }

            public string NotPersisted { get; set; }
        }

        [Fact]
        public void PropertiesAreSavedAndLoadedThroughTheRegisteredPersistencer()
        {
            // The registration must happen before GetPersistencer, which looks up the persistencer
            // by the URI's scheme.
            JF_Unity.RegisterInstance<IPersistencer<WindowSettings>>(JF_Unity.GetUnityContainer(), "reg", new RegistryPersistencer<WindowSettings>());
            // A GUID subkey keeps runs apart, and "N" formats it without hyphens or braces.
            string subKey = "Software\\JobManagerV3Tests\\" + Guid.NewGuid().ToString("N");
            Uri target = PersistencerTools.UriFromRegistryKey(Registry.CurrentUser, subKey);
            try
            {
                var persistencer = (Persistencer<WindowSettings>)new PersistencerFactory<WindowSettings>().GetPersistencer(target);
                // PersistenceURI is set on the returned instance, so Load and Save use this key.
                persistencer.PersistenceURI = target;

                var fresh = new WindowSettings();
                // The new key holds no values yet, so both defaults must appear.
                persistencer.Load(fresh);
                Assert.Equal(640, fresh.Width);
                Assert.Equal("C:\\jobs", fresh.Folder);

                persistencer.Save(new WindowSettings { Width = 1024, Folder = "D:\\work", NotPersisted = "x" });
                var loaded = new WindowSettings();
                persistencer.Load(loaded);

                Assert.Equal(1024, loaded.Width);
                Assert.Equal("D:\\work", loaded.Folder);
                // NotPersisted was "x" when saved but is still null after loading, because it has
                // no attribute.
                Assert.Null(loaded.NotPersisted);
            }
            finally
            {
                // The false argument keeps the delete from throwing if the key was never created.
                Registry.CurrentUser.DeleteSubKeyTree(subKey, false);
            }
        }

        [Fact]
        public void ASchemeWithoutPersistencerIsReported()
        {
            // Nothing is registered for the ftp scheme, so the factory throws instead of returning
            // null.
            Assert.Throws<NoSuiteablePersistencerForUriSchemeFoundException>(
                () => new PersistencerFactory<WindowSettings>().GetPersistencer(new Uri("ftp://host/settings")));
        }
    }
}
