using System;
using System.Reflection;
using System.Windows.Forms;

using VALSALOR.Tools.Persistencer.Contract;
namespace VALSALOR.Tools.Persistencer
{
    /// <summary>
    /// Shared reflection logic for load, save and reset; subclasses supply only the URI and raw
    /// byte storage per value name.
    /// </summary>
    public abstract class Persistencer<t> : IPersistencer<t>
    {
        private enum LoadSaveDefaultActions
        {
            Load,
            Save,
            Defaults
        }

        public abstract Uri PersistenceURI { get; set; }

        public abstract byte[] LoadValue(string valueName);
        public abstract void SaveValue(string valueName, byte[] value);

        protected Persistencer()
        {
        }

        public virtual void Load(t instance)
        {
            LoadSaveDefaultValues(LoadSaveDefaultActions.Load, instance);
        }

        public virtual void Save(t instance)
        {
            LoadSaveDefaultValues(LoadSaveDefaultActions.Save, instance);
        }

        public virtual void Defaults(t instance)
        {
            LoadSaveDefaultValues(LoadSaveDefaultActions.Defaults, instance);
        }

        /// <summary>
        /// Only public properties carrying PersistenceAttribute are touched. A failure on one
        /// property skips just that property, except for the two persistence exceptions, which
        /// abort the whole run.
        /// </summary>
        private void LoadSaveDefaultValues(LoadSaveDefaultActions action, t instance)
        {
            PersistenceAttribute PAttr = null;
            
            // Alle public liegenden Properties abfragen
            PropertyInfo[] props = instance.GetType().GetProperties();

            for (int i = 0; i <= props.Length - 1; i++)
            {
                PropertyInfo pInfo = props[i];

                // Über alle PropertyInfos iterieren, bei PropertyInfos mit unserem Attribut machen wir was
                try
                {
                    // existiert unser Attribut bei dieser PropertyInfo?
                    object[] pAttrs = pInfo.GetCustomAttributes(typeof(VALSALOR.Tools.Persistencer.Contract.PersistenceAttribute), false);

                    //// unser Attribut gibt es
                    if (pAttrs.Length > 0)
                    {
                        // Only the first attribute is used; GetCustomAttributes is called without
                        // inherit.
                        PAttr = (VALSALOR.Tools.Persistencer.Contract.PersistenceAttribute)pAttrs[0];

                        // Schlüsselname aus Attribut oder aus Name des Properties holen
                        string ValueName = null;
                        // An empty or null ValueName in the attribute falls back to the property
                        // name, so renaming the property changes the storage name.
                        if (string.IsNullOrEmpty(PAttr.ValueName))
                        {
                            ValueName = pInfo.Name;
                        }
                        else
                        {
                            ValueName = PAttr.ValueName;
                        }

                        switch (action)
                        {
                            case LoadSaveDefaultActions.Load:
                                {
                                    object valueObj = null;

                                    // Von der Registry laden
                                    valueObj = JF_Tools.ObjectFromBytes<object>(LoadValue(ValueName));

                                    // Wenn null, dann Default nehmen (aus Attribut)
                                    if (valueObj == null)
                                    {
                                        // A missing stored value (null bytes) yields the attribute
                                        // default, which may itself be null.
                                        valueObj = PAttr.DefaultValue;
                                    }

                                    // ins üBergebene Objekt schreiben
                                    try
                                    {
                                        // A null default on a value-type property makes SetValue
                                        // throw; the property then keeps its current value instead
                                        // of failing the load.
                                        pInfo.SetValue(instance, valueObj, null);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Problem beim laden --> Zielwert vermutlich Null, obwohl ValueType
                                        // Ignorieren wir, letztendlich kann das Laden eh nicht aus dem definierten Speicher erfolgen, da nicht gefunden, also
                                        // wird eh der Default genommen, das stimmt dann nicht mit dem Objekt überein, ist eine Exception also eher unerwünscht.
                                    }
                                    
                                    break;
                                }
                            case LoadSaveDefaultActions.Save:
                                {
                                    object valueObj = null;

                                    // Aus dem üBergebenen Objekt holen
                                    valueObj = pInfo.GetValue(instance, null);

                                    // A null property value turns into null bytes, which SaveValue
                                    // handles by deleting the stored value.
                                    SaveValue(ValueName, JF_Tools.ObjectToBytes<object>(valueObj));

                                    break;
                                }
                            case LoadSaveDefaultActions.Defaults:
                                {
                                    // A null default leaves the property unchanged, so Defaults
                                    // never writes null.
                                    if (PAttr.DefaultValue != null)
                                    {
                                        pInfo.SetValue(instance, PAttr.DefaultValue, null);
                                    }
                                    break;
                                }
                        }
                    }

                }
                catch (Exception ex)
                {
                    // Exact type comparison, so subclasses of these exceptions are swallowed like
                    // any other error.
                    if (ex.GetType() == typeof(VALSALOR.Tools.Persistencer.Contract.InvalidPersistenceUriException) || ex.GetType() == typeof(VALSALOR.Tools.Persistencer.Contract.PersistenceWriteErrorException))
                    {
                        // wenn eine von uns exception kam, dann diese weiterleiten
                        throw ex;
                    }
                    else
                    {
                        // ansonsten Property überspringen und weitermachen
                    }
                }

            }
        }
    }



}
