/*
 * Wraps the shared event manager base with ToolbarEventIds, so events can be enabled, disabled and
 * tracked by id. It also adds switching for groups of events. AllEvents maps to the base's
 * all-events flag. BeforeEvents and AfterEvents use two fixed index arrays, each built on first
 * use and shared by every instance.
 */
namespace Infragistics.Win.UltraWinToolbars
{
  /// <summary>
  /// Enables, disables and tracks the toolbar events.
  /// </summary>
  public class ToolbarsEventManager : Infragistics.Shared.EventManagerBase
  {
    private static int[] beforeEventIndexes;
    private static int[] afterEventIndexes;

    public ToolbarsEventManager(UltraToolbarsManager manager) : base(75)
    {
    }

    public bool InProgress(ToolbarEventIds eventid)
    {
      return base.InProgress((int)eventid);
    }

    public bool IsEnabled(ToolbarEventIds eventid)
    {
      return base.IsEnabled((int)eventid);
    }

    public void SetEnabled(ToolbarEventIds eventid, bool enabled)
    {
      base.SetEnabled((int)eventid, enabled);
    }

    public bool IsEnabled(EventGroups group)
    {
      switch (group)
      {
        case EventGroups.AllEvents:
          return AllEventsEnabled;
        case EventGroups.BeforeEvents:
          return IsEnabled(BeforeEventIndexes);
        case EventGroups.AfterEvents:
          return IsEnabled(AfterEventIndexes);
        // Any other group value reports false here, and SetEnabled ignores it.
        default:
          return false;
      }
    }

    public void SetEnabled(EventGroups group, bool enabled)
    {
      switch (group)
      {
        case EventGroups.AllEvents:
          AllEventsEnabled = enabled;
          break;
        case EventGroups.BeforeEvents:
          SetEnabled(BeforeEventIndexes, enabled);
          break;
        case EventGroups.AfterEvents:
          SetEnabled(AfterEventIndexes, enabled);
          break;
      }
    }

    private static int[] AfterEventIndexes
    {
      get
      {
        // Built on first use and cached in a static field, so every instance and call shares this
        // one array.
        if (afterEventIndexes == null)
          afterEventIndexes = new int[] { 2, 3, 4, 7, 5, 6, 15, 25, 28, 31, 33, 36, 40, 41, 49, 48, 46, 45, 56, 57, 60, 65, 64 };

        return afterEventIndexes;
      }
    }

    private static int[] BeforeEventIndexes
    {
      get
      {
        if (beforeEventIndexes == null)
          beforeEventIndexes = new int[] { 8, 9, 10, 11, 12, 13, 14, 24, 27, 29, 30, 32, 35, 42, 47, 44, 55, 58, 59, 63 };

        return beforeEventIndexes;
      }
    }

    /// <summary>
    /// Increment and decrement are meant to be paired around raising an event, so that InProgress
    /// reflects it.
    /// </summary>
    internal void IncrementInProgress(ToolbarEventIds eventid)
    {
      base.IncrementInProgress((int)eventid);
    }

    internal void DecrementInProgress(ToolbarEventIds eventid)
    {
      base.DecrementInProgress((int)eventid);
    }

    internal bool CanFireEvent(ToolbarEventIds eventid)
    {
      // Checks only the enabled flag. Whether the event is already in progress is not considered.
      return IsEnabled(eventid);
    }
  }
}
