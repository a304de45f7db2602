/*
 * Plain data holders for a nested result. One CadiqResultForJobManager_cls holds a list of levels,
 * each level holds a list of checkers, and each level and checker carries a name and a
 * CadiqStatusEnum result. The classes only store values through get/set properties, and nothing
 * here fills or reads them.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

// ____________________________________________________________________

namespace JobManager.CmdTools
{
  public class CadiqResultForJobManager_cls
  {
    private List<CadiqLevelForJobmanager_cls> _CadiqLevelsForJobmanager;
    private bool _EmptyModel = default;

    /// <summary>
    /// Starts with an empty level list and EmptyModel false, so levels can be added to a fresh
    /// result directly. The setter still accepts any list, including null.
    /// </summary>
    public CadiqResultForJobManager_cls()
    {
      CadiqLevelsForJobmanager = new List<CadiqLevelForJobmanager_cls>();
      EmptyModel = false;
    }


    public List<CadiqLevelForJobmanager_cls> CadiqLevelsForJobmanager
    {
      get
      {
        return _CadiqLevelsForJobmanager;
      }

      set
      {
        _CadiqLevelsForJobmanager = value;
      }
    }

    public bool EmptyModel
    {
      get
      {
        return _EmptyModel;
      }

      set
      {
        _EmptyModel = value;
      }
    }
  }

  public class CadiqLevelForJobmanager_cls
  {
    private string _Name;
    private CadiqStatusEnum _Result;
    private string _Level;
    private List<CadiqCheckerForJobManager_cls> _CadiqCheckersForJobManager;

    /// <summary>
    /// Creates an empty checker list up front. Name, Level and Result keep their defaults (null,
    /// null and the enum's zero value) until they are set.
    /// </summary>
    public CadiqLevelForJobmanager_cls()
    {
      CadiqCheckersForJobManager = new List<CadiqCheckerForJobManager_cls>();
    }

    public string Name
    {
      get
      {
        return _Name;
      }

      set
      {
        _Name = value;
      }
    }

    public CadiqStatusEnum Result
    {
      get
      {
        return _Result;
      }

      set
      {
        _Result = value;
      }
    }

    public string Level
    {
      get
      {
        return _Level;
      }

      set
      {
        _Level = value;
      }
    }

    public List<CadiqCheckerForJobManager_cls> CadiqCheckersForJobManager
    {
      get
      {
        return _CadiqCheckersForJobManager;
      }

      set
      {
        _CadiqCheckersForJobManager = value;
      }
    }
  }

  public class CadiqCheckerForJobManager_cls
  {
    private string _Name;
    private CadiqStatusEnum _Result;
    /// <summary>
    /// ErrCount and MaxErr are nullable, so a checker can hold no value at all, which is distinct
    /// from zero. RunTime is a plain double starting at 0.
    /// </summary>
    private int? _ErrCount;
    private double? _MaxErr;
    private double _RunTime = 0;

    public string Name
    {
      get
      {
        return _Name;
      }

      set
      {
        _Name = value;
      }
    }

    public CadiqStatusEnum Result
    {
      get
      {
        return _Result;
      }

      set
      {
        _Result = value;
      }
    }

    public int? ErrCount
    {
      get
      {
        return _ErrCount;
      }

      set
      {
        _ErrCount = value;
      }
    }

    public double? MaxErr
    {
      get
      {
        return _MaxErr;
      }

      set
      {
        _MaxErr = value;
      }
    }

    public double RunTime
    {
      get
      {
        return _RunTime;
      }

      set
      {
        _RunTime = value;
      }
    }
  }
}
