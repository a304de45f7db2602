using System;

namespace VALSALOR.Tools
{
    /// <summary>
    /// What a settings load/save call shall do: load or save, in which storage scope (the
    /// user's own settings, the customer's standards, the application's settings or the
    /// application defaults), and whether the default file name is used or the user picks one.
    /// The named actions are single instances, so callers compare them with ==.
    /// </summary>
    public class LoadOrSave_Action
    {
        public enum StorageScope_Enum
        {
            User = 0,
            Customer = 1,
            Application = 2,
            ApplicationDefault = 3
        }

        public static readonly LoadOrSave_Action UserDefaultLoad = new LoadOrSave_Action(true, StorageScope_Enum.User);
        public static readonly LoadOrSave_Action UserDefaultSave = new LoadOrSave_Action(false, StorageScope_Enum.User);
        public static readonly LoadOrSave_Action ApplicationDefaultLoad = new LoadOrSave_Action(true, StorageScope_Enum.ApplicationDefault);
        public static readonly LoadOrSave_Action ApplicationDefaultSave = new LoadOrSave_Action(false, StorageScope_Enum.ApplicationDefault);
        /// <summary>
        /// The load at start-up; it reads the user's values like UserDefaultLoad.
        /// </summary>
        public static readonly LoadOrSave_Action LoadDefault = new LoadOrSave_Action(true, StorageScope_Enum.User);

        public LoadOrSave_Action(bool Is_Load_p, StorageScope_Enum StorageScope_p, bool UseDefaultFileName_p = true)
        {
            Is_Load = Is_Load_p;
            StorageScope = StorageScope_p;
            UseDefaultFileName = UseDefaultFileName_p;
        }

        public bool Is_Load { get; }

        public bool Is_Save
        {
            get { return !Is_Load; }
        }

        public StorageScope_Enum StorageScope { get; }

        /// <summary>
        /// True: the default file of the scope is used; false: the user is asked for a file.
        /// </summary>
        public bool UseDefaultFileName { get; }

        public bool Is_StorageScope_User
        {
            get { return StorageScope == StorageScope_Enum.User; }
        }

        public bool Is_StorageScope_ApplicationDefault
        {
            get { return StorageScope == StorageScope_Enum.ApplicationDefault; }
        }

        /// <summary>
        /// The same action one scope further out, where a load looks when the file of this scope
        /// is missing: User, then Customer, then Application, then ApplicationDefault. The
        /// application defaults have no fallback (InvalidOperationException).
        /// </summary>
        public LoadOrSave_Action StorageScopeFallbackGet()
        {
            if (StorageScope == StorageScope_Enum.ApplicationDefault)
            {
                throw new InvalidOperationException($"The StorageScope {StorageScope} has no fallback.");
            }
            return new LoadOrSave_Action(Is_Load, StorageScope + 1, UseDefaultFileName);
        }

        public override string ToString()
        {
            return (Is_Load ? "Load" : "Save") + ":" + StorageScope.ToString();
        }
    }
}
