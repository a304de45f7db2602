using Microsoft.Win32;
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// This class contains all business relevant definitions for the extensions
    /// of the JobServer system specifig settings files.
    /// </summary>
    public class SettingsStorageExtensions
    {
        /// <summary>
        /// This is the file extension (including period) for JobServer GridLayout files.
        /// </summary>
        public static string ExtensionForGridLayout
        {
            get
            {
                return ".jsGridLayout";
            }
        }
        /// <summary>
        /// This is the file extension (including period) for JobServer PivotLayout files.
        /// </summary>
        public static string ExtensionForPivotLayout
        {
            get
            {
                return ".jsPivotLayout";
            }
        }
        /// <summary>
        /// This is the file extension (including period) for JobServer ObjectsFilter files.
        /// </summary>
        public static string ExtensionForObjectsFilter
        {
            get
            {
                return ".jsObjectsFilter";
            }
        }
        /// <summary>
        /// Extension used only for save under customized ObjectsFilter save, and for the
        /// description lookup; it is never registered.
        /// </summary>
        public static string ExtensionForObjectsFilterIncludingGridLayout
        {
            get
            {
                return ".jsObjectsFilterGL";
            }
        }
        /// <summary>
        /// This returns the file description (e. g. "JobServer ObjectsFilter")
        /// matching the file's extension.
        /// </summary>
        /// <param name="extension_p">
        /// This is the file's extension (including period).
        /// </param>
        /// <returns></returns>
        public static string FileDescriptionByExtensionGet(string extension_p)
        {
            // Comparison ignores case, so ".JSGRIDLAYOUT" matches too. There is no pivot layout
            // branch, so that extension falls through to "Unknown file type".
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForGridLayout, true) == 0)
            {
                return "JobServer Grid Layout";
            }
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForObjectsFilter, true) == 0)
            {
                return "JobServer ObjectsFilter";
            }
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForObjectsFilterIncludingGridLayout, true) == 0)
            {
                return "JobServer ObjectsFilter and GridLayout";
            }
            return "Unknown file type";
        }
        /// <summary>
        /// This returns the CLASS name for a specific extension.
        /// </summary>
        /// <param name="extension_p">
        /// This is the extension (including period) for which the
        /// CLASS name is returned.
        /// </param>
        /// <returns></returns>
        public static string FileClassNameByExtensionGet(string extension_p)
        {
            // The filter and the filter-with-grid-layout extensions share one class name, so both
            // would open through the same registry class.
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForGridLayout, true) == 0)
            {
                return "JobServer.GridLayout";
            }
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForObjectsFilter, true) == 0)
            {
                return "JobServer.ObjectsFilter";
            }
            if (String.Compare(extension_p, SettingsStorageExtensions.ExtensionForObjectsFilterIncludingGridLayout, true) == 0)
            {
                return "JobServer.ObjectsFilter";
            }
            return "Unknown file type";
        }
        /// <summary>
        /// This registers the JobServer files extension in the registry for current user.
        /// </summary>
        public static void RegisterJobServerFileExtensions()
        {
            // Any failure is swallowed, so registration is best effort and never stops the caller.
            try
            {
                SettingsStorageExtensions.RegisterExtension(SettingsStorageExtensions.ExtensionForGridLayout);
                // Only grid layout and objects filter are registered; the pivot and combined
                // extensions get no registry entries.
                SettingsStorageExtensions.RegisterExtension(SettingsStorageExtensions.ExtensionForObjectsFilter);
            }
            catch (Exception exc_l)
            {
                // No problem, should only occur for second JobServer process
            }
        }
        /// <summary>
        /// Writes HKCU\Software\Classes\&lt;extension&gt; with default value = class name, and
        /// HKCU\Software\Classes\&lt;class name&gt; with default value = description.
        /// </summary>
        private static void RegisterExtension(string extension_p)
        {
            string fileClassName_l = FileClassNameByExtensionGet(extension_p);
            string fileDescription_l = FileDescriptionByExtensionGet(extension_p);
            // Get a top-level key.
            RegistryKey classRoot = Registry.CurrentUser.OpenSubKey("Software").OpenSubKey("Classes", true);
            // CreateSubKey opens an existing key, so calling this again overwrites values rather
            // than failing.
            RegistryKey keyExtension = classRoot.CreateSubKey(extension_p, RegistryKeyPermissionCheck.Default);
            RegistryKey clsKey = classRoot.CreateSubKey(fileClassName_l);
            // The empty value name sets the key's default value, which Windows reads for the
            // extension-to-class link.
            keyExtension.SetValue("", fileClassName_l, RegistryValueKind.String);
            clsKey.SetValue("", fileDescription_l, RegistryValueKind.String);
        }
    }
}
