/*
 * Keeps application settings in one static key/value dictionary that is persisted as XML.
 * `Initialize` must run first: it records the file path and loads any saved dictionary, falling
 * back to an empty one. Every other public call throws if the dictionary is still null. Typed
 * getters convert stored values and fall back to a default. Strings have CR/LF replaced by marker
 * text when stored and restored when read. Each `SetValue` starts a one-shot one-second timer that
 * writes the whole dictionary back to the file.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Timers;

namespace VALSALOR.PlmJobManager.JobServer
{
  public class UserSettings
  {
    /// <summary>
    /// Concrete dictionary type that the XML helpers serialize and deserialize.
    /// </summary>
    public class SettingsDictionary : VALSALOR.PlmJobManager.JobServer.SerializableDictionary<string, object>
    {
    }

    // file name to save user settings to
    private static string _DataFileDPNE;

    // our list of user settings
    private static SettingsDictionary _Values;

    // used to prevent the values from being saved more than once when the app
    // is closing and a pending save is triggered.
    private static readonly object ValuesLock = new object();

    private static System.Timers.Timer SaveValuesScheduleTimer;

    // prevent creating a UserSettings object
    private UserSettings()
    {
    }

    public static void Initialize(string dataFile)
    {

      // The path is stored before loading, so later saves go to this file even when it does not
      // exist yet.
      DataFileDPNE = dataFile;

      try
      {
        // Read or parse errors are swallowed. If loading fails on a repeat call, the previously
        // loaded dictionary stays in place.
        if (File.Exists(dataFile))
        {
          Values = VALSALOR.Tools.JF_Tools.ObjectFromXml<SettingsDictionary>(File.ReadAllText(dataFile));
        }
      }
      catch (Exception)
      {

      }

      if (Values == null)
      {
        // couldn't load the saved values, create a new list of values
        Values = new SettingsDictionary();
      }
    }

    private static string DataFileDPNE
    {
      get { return _DataFileDPNE; }
      set { _DataFileDPNE = value; }
    }

    private static SettingsDictionary Values
    {
      get { return _Values; }
      set { _Values = value; }
    }

    private static void EnsureInitialization()
    {
      if (Values == null)
      {
        throw new InvalidOperationException("UserSettings must be initialized before any other use.");
      }
    }

    public static string GetValueString(string key, string defaultValue = "")
    {
      object result = GetValue(key, defaultValue);
      return result != null ? result.ToString() : defaultValue;
    }

    /// <summary>
    /// Returns an int as stored, or parses its text. For example, "42" gives 42 and "abc" gives
    /// defaultValue.
    /// </summary>
    public static int GetValueInt(string key, int defaultValue = 0)
    {
      object result = GetValue(key, defaultValue);
      int @out;
      if (result != null)
      {
        if (result is int) return (int)result;
        if (Int32.TryParse(result.ToString(), out @out)) return @out;

      }

      return defaultValue;
    }

    public static bool GetValueBool(string key, bool defaultValue = false)
    {
      object result = GetValue(key, defaultValue);
      bool @out;
      int number;
      if (result != null)
      {
        if (result is Boolean) return (bool)result;
        if (Boolean.TryParse(result.ToString(), out @out)) return @out;
        // Besides "True"/"false", an integer string is accepted: "0" gives false and any other
        // number, such as "2", gives true.
        if (Int32.TryParse(result.ToString(), out number)) { return number == 0 ? false : true; }
      }
      return defaultValue;
    }

    public static DateTime GetValueDate(string key,
            [Optional()] [DateTimeConstant(599266080000000000L)] DateTime defaultValue)
    {
      object result = GetValue(key, defaultValue);
      DateTime @out;

      if (result != null)
      {
        if (result is DateTime) return (DateTime)result;

        if (DateTime.TryParse(result.ToString(), out @out)) return @out;
      }
      return defaultValue;
    }

    /// <summary>
    /// Returns the stored value when the key exists, otherwise defaultValue. Any string result,
    /// including a string default, has the CR/LF markers turned back into line breaks.
    /// </summary>
    public static object GetValue(string key, object defaultValue)
    {
      EnsureInitialization();
      object GetValue;
      if (Values.ContainsKey(key))
      {
        GetValue = Values[key];
      }
      else
      {
        GetValue = defaultValue;
      }

      if (GetValue != null && GetValue.GetType() == typeof(string))
      {
        GetValue = new StringBuilder(GetValue.ToString())
                   .Replace("[#xml-preserved-cr#]", "\r")
                   .Replace("[#xml-preserved-lf#]", "\n")
                   .ToString();
      }

      return GetValue;
    }

    public static void SetValue<T>(string key, T value)
    {
      EnsureInitialization();

      // Markers keep line breaks intact through the XML round trip, which can normalize raw CR/LF.
      // Encoding happens only when T is string, so a string passed as object is stored as it is.
      if (value != null && typeof(T) == typeof(string))
      {
        value = (T)(object)new StringBuilder(value.ToString())
          .Replace("\r", "[#xml-preserved-cr#]")
          .Replace("\n", "[#xml-preserved-lf#]")
          .ToString();
      }

      // Shares `ValuesLock` with `SaveValues`, so the dictionary is not changed while it is being
      // serialized.
      lock (ValuesLock)
      {
        // not all objects are serializable.  theoretically we could check to see if Value
        // is serializable...  then as long as all objects are either value or
        // reference types than everything should be fine.

        if (Values.ContainsKey(key))
        {
          Values[key] = value;
        }
        else
        {
          Values.Add(key, value);
        }
      }
      ScheduleSaveValues();
    }

    private static void ScheduleSaveValues()
    {
      // The timer is created on first use and reused for every later save request.
      if (SaveValuesScheduleTimer == null)
      {
        SaveValuesScheduleTimer = new System.Timers.Timer();
        SaveValuesScheduleTimer.Interval = 1000d;
        // One-shot: the timer fires once per `Start`, and its Elapsed handler runs `SaveValues` on
        // a thread-pool thread.
        SaveValuesScheduleTimer.AutoReset = false;
        SaveValuesScheduleTimer.Elapsed += delegate { SaveValues(); };
      }
      SaveValuesScheduleTimer.Start();
    }

    public static void SaveValues()
    {
      EnsureInitialization();

      lock (ValuesLock)
      {
        // The whole dictionary is serialized and overwrites the file.
        string strData = VALSALOR.Tools.JF_Tools.ObjectToXml(Values);
        File.WriteAllText(DataFileDPNE, strData);
      }

    }
  }
}
