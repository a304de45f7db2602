/*
 * Finds the *.iqw watch files in one job subfolder, sends each to one of three result objects by a
 * marker in its file name, and parses its lines into levels, checkers and run values such as
 * status and times. Both constructors do all of this work, and the three properties expose the
 * filled results. After the lines are read, each checker is merged into the level with the same
 * Level text; statuses are escalated and counts are summed. An optional stopwatch collection times
 * the folder lookup and each parse. CadiqLogFileParse is called separately and needs an object
 * whose WatchFile_DPNE was set by this parsing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;


namespace JobManager.CmdTools
{
	
	public class LOTAR_2014_02_01_Cadiq_cls
	{
		/// <summary>
		/// Each of the three fields holds the result for one watch-file kind; both constructors
		/// create all three before parsing, so they are non-null once a constructor returns unless
		/// a setter assigns null.
		/// </summary>
		private CadiqWatchFile_cls _CadiqWatchFile_compare_stp;

		private CadiqWatchFile_cls _CadiqWatchFile_compare_jt;

		private CadiqWatchFile_cls _CadiqWatchFile_capture_prt;

		/// <summary>
		/// Passes a null stopwatch collection, so no timing is recorded.
		/// </summary>
		public LOTAR_2014_02_01_Cadiq_cls(string CadiqJobFolder_DP_p, ref ObjectData_cls ObjectData_obj_p)
		{
			CadiqWatchFile_compare_stp = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.compare_stp);
			CadiqWatchFile_compare_jt = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.compare_jt);
			CadiqWatchFile_capture_prt = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.capture_prt);
			JF_Stopwatchs_cls stopWatchesObj = null;
			CadiqWatchFileParseInit(CadiqJobFolder_DP_p, ref ObjectData_obj_p, ref stopWatchesObj);
		}

		/// <summary>
		/// Each timed step adds its own named stopwatch to StopWatchesObj_p.
		/// </summary>
		public LOTAR_2014_02_01_Cadiq_cls(string CadiqJobFolder_DP_p, ref ObjectData_cls ObjectData_obj_p, ref JF_Stopwatchs_cls StopWatchesObj_p)
		{
			CadiqWatchFile_compare_stp = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.compare_stp);
			CadiqWatchFile_compare_jt = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.compare_jt);
			CadiqWatchFile_capture_prt = new CadiqWatchFile_cls(CadiqWatchFileTypeEnum.capture_prt);
			CadiqWatchFileParseInit(CadiqJobFolder_DP_p, ref ObjectData_obj_p, ref StopWatchesObj_p);
		}

		public CadiqWatchFile_cls CadiqWatchFile_compare_stp
		{
			get
			{
				return _CadiqWatchFile_compare_stp;
			}
			set
			{
				_CadiqWatchFile_compare_stp = value;
			}
		}

		public CadiqWatchFile_cls CadiqWatchFile_compare_jt
		{
			get
			{
				return _CadiqWatchFile_compare_jt;
			}
			set
			{
				_CadiqWatchFile_compare_jt = value;
			}
		}

		public CadiqWatchFile_cls CadiqWatchFile_capture_prt
		{
			get
			{
				return _CadiqWatchFile_capture_prt;
			}
			set
			{
				_CadiqWatchFile_capture_prt = value;
			}
		}

		/// <summary>
		/// Finding the files is timed apart from parsing them, and each parsed file gets its own
		/// stopwatch.
		/// </summary>
		private void CadiqWatchFileParseInit(string CadiqJobFolder_DP_p, ref ObjectData_cls ObjectData_obj_p, ref JF_Stopwatchs_cls StopWatchesObj_p)
		{
			JF_Stopwatch_cls jF_Stopwatch_cls = null;
			if (StopWatchesObj_p != null)
			{
				jF_Stopwatch_cls = StopWatchesObj_p.AddNewStopWatch("Get watch files from CADIQ folder");
			}
			if (jF_Stopwatch_cls != null)
			{
				jF_Stopwatch_cls.Start(true);
			}
			ReadOnlyCollection<string> readOnlyCollection = CadiqWatchfilesGet(CadiqJobFolder_DP_p, ref ObjectData_obj_p);
			if (jF_Stopwatch_cls != null)
			{
				jF_Stopwatch_cls.Stop();
			}
			// num counts every file found, including those that match no marker, so stopwatch
			// labels follow the listing order; for example, a third file that is parsed as JT is
			// labelled "Parse JT watch file 3".
			int num = 0;
			IEnumerator<string> enumerator = readOnlyCollection.GetEnumerator();
			while (enumerator.MoveNext())
			{
				string current = enumerator.Current;
				num = checked(num + 1);
				JF_Stopwatch_cls jF_Stopwatch_cls2 = null;
				// Markers are matched as case-sensitive substrings of the value returned here.
				string watchFileName = JF_ToolsFile.ParsePath_N(current);
				CadiqWatchFile_cls cadiqWatchFile_property_p;
				// The three checks are separate ifs, not an else-if chain, so a name holding more
				// than one marker is parsed into each matching object.
				if (watchFileName.Contains("compare_stp"))
				{
					// The flag is set before parsing, so it stays true even when the file later
					// fails to read.
					CadiqWatchFile_compare_stp.IqwFileExists = true;
					jF_Stopwatch_cls2 = null;
					if (StopWatchesObj_p != null)
					{
						jF_Stopwatch_cls2 = StopWatchesObj_p.AddNewStopWatch("Parse Step watch file " + num);
					}
					if (jF_Stopwatch_cls2 != null)
					{
						jF_Stopwatch_cls2.Start(true);
					}
					// A property cannot be passed by ref, so the object is copied into a local and
					// written back after the parse.
					cadiqWatchFile_property_p = CadiqWatchFile_compare_stp;
					CadiqWatchFileParse(current, ref cadiqWatchFile_property_p);
					CadiqWatchFile_compare_stp = cadiqWatchFile_property_p;
					if (jF_Stopwatch_cls2 != null)
					{
						jF_Stopwatch_cls2.Stop();
					}
				}
				if (watchFileName.Contains("compare_jt"))
				{
					CadiqWatchFile_compare_jt.IqwFileExists = true;
					jF_Stopwatch_cls2 = null;
					if (StopWatchesObj_p != null)
					{
						jF_Stopwatch_cls2 = StopWatchesObj_p.AddNewStopWatch("Parse JT watch file " + num);
					}
					if (jF_Stopwatch_cls2 != null)
					{
						jF_Stopwatch_cls2.Start(true);
					}
					cadiqWatchFile_property_p = CadiqWatchFile_compare_jt;
					CadiqWatchFileParse(current, ref cadiqWatchFile_property_p);
					CadiqWatchFile_compare_jt = cadiqWatchFile_property_p;
					if (jF_Stopwatch_cls2 != null)
					{
						jF_Stopwatch_cls2.Stop();
					}
				}
				// Files with no capture_prt marker skip to the next file here.
				if (!watchFileName.Contains("capture_prt"))
				{
					continue;
				}
				CadiqWatchFile_capture_prt.IqwFileExists = true;
				jF_Stopwatch_cls2 = null;
				if (StopWatchesObj_p != null)
				{
					jF_Stopwatch_cls2 = StopWatchesObj_p.AddNewStopWatch("Parse NX watch file " + num);
				}
				if (jF_Stopwatch_cls2 != null)
				{
					jF_Stopwatch_cls2.Start(true);
				}
				cadiqWatchFile_property_p = CadiqWatchFile_capture_prt;
				CadiqWatchFileParse(current, ref cadiqWatchFile_property_p);
				CadiqWatchFile_capture_prt = cadiqWatchFile_property_p;
				if (jF_Stopwatch_cls2 != null)
				{
					jF_Stopwatch_cls2.Stop();
				}
			}
		}

		/// <summary>
		/// Works in two passes. The first pass sorts each line by its prefix into levels, checkers
		/// or single values. The second pass folds the checkers into their levels. If the file
		/// cannot be read, the catch leaves a single empty line, so nothing is parsed and only the
		/// path is recorded.
		/// </summary>
		private void CadiqWatchFileParse(string cadiqWatchFile_DPNE_p, ref CadiqWatchFile_cls cadiqWatchFile_property_p)
		{
			cadiqWatchFile_property_p.WatchFile_DPNE = cadiqWatchFile_DPNE_p;
			string[] array = new string[1] { "" };
			try
			{
				array = File.ReadAllLines(cadiqWatchFile_DPNE_p);
			}
			catch (Exception ex)
			{
				ProjectData.SetProjectError(ex);
				ProjectData.ClearProjectError();
			}
			List<CadiqChecker_cls> list = new List<CadiqChecker_cls>();
			string[] array2 = array;
			foreach (string rawLine in array2)
			{
				// Trailing commas are stripped first, so value fields never end with the line's
				// separator.
				string text = rawLine.TrimEnd(',');
				if (text.StartsWith("'Level "))
				{
					CadiqLevel_cls cadiqLevel_cls = CadiqLevelParse(text);
					cadiqWatchFile_property_p.Levels.Add(cadiqLevel_cls);
				}
				else if ((text.StartsWith("'Diag ") && !text.Contains("'Level': 1")) || (text.StartsWith("'Diag ") && text.Contains("'Level': 1") && text.Contains("'Name': 'Empty Model'")))
				{
					// Reached for Diag lines without "'Level': 1", and for the level-1 line named
					// 'Empty Model'; all other level-1 diagnostics are dropped.
					CadiqChecker_cls item = CadiqCheckerParse(text);
					list.Add(item);
				}
				else if (text.StartsWith("'CommandTime' :"))
				{
					try
					{
						// The value is parsed with the invariant culture, so a dot is the decimal
						// separator; on a failed parse TryParse leaves 0.
						string value = text.Split(':')[1].Trim();
						double commandTime;
						double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out commandTime);
						cadiqWatchFile_property_p.CommandTime = commandTime;
					}
					catch (Exception ex3)
					{
						ProjectData.SetProjectError(ex3);
						ProjectData.ClearProjectError();
					}
				}
				else if (text.StartsWith("'Status' :"))
				{
					try
					{
						// Only the text between the first and second colon is kept; for example,
						// "'Status' : 'done'" gives "done".
						string status = text.Split(':')[1];
						status = status.Trim();
						status = status.Trim(',');
						status = status.Trim('\'');
						cadiqWatchFile_property_p.Status = status;
					}
					catch (Exception ex4)
					{
						ProjectData.SetProjectError(ex4);
						ProjectData.ClearProjectError();
					}
				}
				else if (text.StartsWith("'StatusExit' :"))
				{
					try
					{
						string statusExit = text.Split(':')[1];
						statusExit = statusExit.Trim();
						statusExit = statusExit.Trim(',');
						statusExit = statusExit.Trim('\'');
						cadiqWatchFile_property_p.StatusExit = statusExit;
					}
					catch (Exception ex5)
					{
						ProjectData.SetProjectError(ex5);
						ProjectData.ClearProjectError();
					}
				}
				else if (text.StartsWith("'StatusPercent' :"))
				{
					try
					{
						string statusPercent = text.Split(':')[1];
						statusPercent = statusPercent.Trim();
						statusPercent = statusPercent.Trim(',');
						statusPercent = statusPercent.Trim('\'');
						cadiqWatchFile_property_p.StatusPercent = statusPercent;
					}
					catch (Exception ex6)
					{
						ProjectData.SetProjectError(ex6);
						ProjectData.ClearProjectError();
					}
				}
				else if (text.StartsWith("'ExecTime' :"))
				{
					// Not wrapped in a try: the prefix already holds a colon, so index 1 always
					// exists. A failed TryParse stores 0.
					string value2 = text.Split(':')[1].Trim().Trim(',')
						.Trim('\'');
					double execTime;
					double.TryParse(value2, NumberStyles.Float, CultureInfo.InvariantCulture, out execTime);
					cadiqWatchFile_property_p.ExecTime = execTime;
				}
			}
			// A checker whose Level matches no parsed level is never added to any level.
			foreach (CadiqLevel_cls current in cadiqWatchFile_property_p.Levels)
			{
				List<CadiqChecker_cls>.Enumerator enumerator = list.GetEnumerator();
				while (enumerator.MoveNext())
				{
					CadiqChecker_cls current2 = enumerator.Current;
					// Levels are matched by exact, case-sensitive string equality.
					if (!current.Level.Equals(current2.Level))
					{
						continue;
					}
					// An empty Code falls back to the checker's name. That key is written back so
					// later matches compare the same value.
					string text2 = current2.Code;
					if (text2.Equals(""))
					{
						text2 = current2.CadiqName;
					}
					current2.Code = text2;
					int index_p = 0;
					List<CadiqChecker_cls> list2 = current.CadiqCheckers;
					bool found = CheckerNameIsInList(text2, ref list2, ref index_p);
					current.CadiqCheckers = list2;
					if (found)
					{
						// The existing status is replaced when it is pass, or when it is warning
						// and the incoming one is not pass. For example, warning plus pass stays
						// warning, and warning plus fail becomes fail. Among these three statuses,
						// a fail is never replaced.
						if (current.CadiqCheckers[index_p].JobMgrStatus == CadiqStatusEnum.pass || (current.CadiqCheckers[index_p].JobMgrStatus == CadiqStatusEnum.warning && current2.JobMgrStatus != CadiqStatusEnum.pass))
						{
							current.CadiqCheckers[index_p].JobMgrStatus = current2.JobMgrStatus;
						}
						CadiqChecker_cls cadiqChecker_cls = current.CadiqCheckers[index_p];
						CadiqChecker_cls cadiqChecker_cls2 = cadiqChecker_cls;
						// Counts are summed under checked arithmetic, so an int overflow throws
						// OverflowException, which is not caught in this method.
						cadiqChecker_cls.Total = checked(cadiqChecker_cls2.Total + current2.Total);
						CadiqChecker_cls cadiqChecker_cls3 = current.CadiqCheckers[index_p];
						cadiqChecker_cls2 = cadiqChecker_cls3;
						cadiqChecker_cls3.Hot = checked(cadiqChecker_cls2.Hot + current2.Hot);
						CadiqChecker_cls cadiqChecker_cls4 = current.CadiqCheckers[index_p];
						cadiqChecker_cls2 = cadiqChecker_cls4;
						cadiqChecker_cls4.Warm = checked(cadiqChecker_cls2.Warm + current2.Warm);
						CadiqChecker_cls cadiqChecker_cls5 = current.CadiqCheckers[index_p];
						cadiqChecker_cls2 = cadiqChecker_cls5;
						cadiqChecker_cls5.Time = cadiqChecker_cls2.Time + current2.Time;
						double result = 0.0;
						double result2 = 0.0;
						// The larger numeric Extreme is kept; for example, "0.5" against "1.2"
						// becomes "1.2". If either value fails to parse, the existing text stays.
						if (double.TryParse(current.CadiqCheckers[index_p].Extreme, NumberStyles.Float, CultureInfo.InvariantCulture, out result2) && double.TryParse(current2.Extreme, NumberStyles.Float, CultureInfo.InvariantCulture, out result) && result > result2)
						{
							current.CadiqCheckers[index_p].Extreme = result.ToString(CultureInfo.InvariantCulture);
						}
					}
					else
					{
						// The first checker for a key is stored as the same instance, so later
						// merges change that object.
						current.CadiqCheckers.Add(current2);
					}
				}
			}
		}

		/// <summary>
		/// Builds the log path by replacing every ".iqw" in the watch-file path with ".iql". A
		/// missing or unreadable log leaves LogFileException unchanged.
		/// </summary>
		public static void CadiqLogFileParse(ref CadiqWatchFile_cls cadiqWatchFile_property_p)
		{
			string path = cadiqWatchFile_property_p.WatchFile_DPNE.Replace(".iqw", ".iql");
			string[] array = new string[1] { "" };
			if (File.Exists(path))
			{
				try
				{
					array = File.ReadAllLines(path);
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
			string[] array2 = array;
			foreach (string text in array2)
			{
				if (text.Contains("IQException: "))
				{
					// 12 is the length of "IQException:", and Trim removes the space after it; for
					// example, "x IQException: bad face" gives "bad face".
					string logFileException = text.Substring(checked(text.IndexOf("IQException:") + 12)).Trim();
					cadiqWatchFile_property_p.LogFileException = logFileException;
					// Only the first matching line is used.
					break;
				}
			}
		}

		/// <summary>
		/// Runs a linear, case-sensitive scan on Code and returns the first match. index_p is
		/// written only when a match is found, and the list itself is never reassigned.
		/// </summary>
		private bool CheckerNameIsInList(string name_p, ref List<CadiqChecker_cls> cadiqCheckers_p, ref int index_p)
		{
			List<CadiqChecker_cls>.Enumerator enumerator = cadiqCheckers_p.GetEnumerator();
			int num = default(int);
			while (enumerator.MoveNext())
			{
				if (enumerator.Current.Code.Equals(name_p))
				{
					index_p = num;
					return true;
				}
				num = checked(num + 1);
			}
			return false;
		}

		/// <summary>
		/// The level key is the text from the first space to the first colon; for example, "'Level
		/// 2': {...}" becomes " 2':", then "2" after trimming. The body between the first "{" and
		/// the first "}" is split on commas into key:value pairs.
		/// </summary>
		private CadiqLevel_cls CadiqLevelParse(string line_p)
		{
			int num = default(int);
			int index = default(int);
			// Commas inside the colour brackets become semicolons so that the later comma split
			// keeps the triple together; for example, "[255, 0, 0]" becomes "[255; 0; 0]".
			if (line_p.Contains("'Color':") && line_p.Contains("[") && line_p.Contains("]"))
			{
				num = line_p.IndexOf("[");
				index = checked(line_p.IndexOf("]") - num + 1);
				string text = line_p.Substring(num, index);
				string newValue = text.Replace(',', ';');
				line_p = line_p.Replace(text, newValue);
			}
			CadiqLevel_cls cadiqLevel_cls = new CadiqLevel_cls();
			num = line_p.IndexOf(" ");
			index = checked(line_p.IndexOf(":") - num + 1);
			string level = line_p.Substring(num, index).Trim(':').Trim()
				.Trim('\'');
			cadiqLevel_cls.Level = level;
			num = line_p.IndexOf("{");
			index = checked(line_p.IndexOf("}") - num + 1);
			string[] array = line_p.Substring(num, index).Trim('{').Trim('}')
				.Split(',');
			foreach (string text2 in array)
			{
				try
				{
					// A pair without a colon throws at index 1, and the catch skips that pair. A
					// value that itself contains a colon is cut at that colon.
					string text3 = text2.Split(':')[0].Trim().Trim('\'');
					string text4 = text2.Split(':')[1].Trim().Trim('\'');
					// CompareString with TextCompare false is a case-sensitive binary compare. The
					// nested switches act as an if/else chain over the key, and unknown keys are
					// ignored.
					switch (Operators.CompareString(text3, "Name", TextCompare: false))
					{
					case 0:
						cadiqLevel_cls.Name = text4;
						break;
					default:
						switch (Operators.CompareString(text3, "Color", TextCompare: false))
						{
						case 0:
						{
							string[] array2 = text4.TrimStart('[').TrimEnd(']').Split(';');
							// A part that fails to parse gives 0. Fewer than three parts, or a
							// value outside 0 to 255 in Color.FromArgb, throws; the catch then
							// leaves Color unset.
							int.TryParse(array2[0].Trim(), out int result);
							int.TryParse(array2[1].Trim(), out int result2);
							int.TryParse(array2[2].Trim(), out int result3);
							cadiqLevel_cls.Color = Color.FromArgb(result, result2, result3);
							break;
						}
						default:
							switch (Operators.CompareString(text3, "Time", TextCompare: false))
							{
							case 0:
							{
								double time;
								double.TryParse(text4, NumberStyles.Float, CultureInfo.InvariantCulture, out time);
								cadiqLevel_cls.Time = time;
								break;
							}
							default:
								switch (Operators.CompareString(text3, "Hot", TextCompare: false))
								{
								case 0:
								{
									int hot;
									int.TryParse(text4, out hot);
									cadiqLevel_cls.Hot = hot;
									break;
								}
								default:
									switch (Operators.CompareString(text3, "Warm", TextCompare: false))
									{
									case 0:
									{
										int warm;
										int.TryParse(text4, out warm);
										cadiqLevel_cls.Warm = warm;
										break;
									}
									default:
										switch (Operators.CompareString(text3, "Error", TextCompare: false))
										{
										case 0:
										{
											int cadiqError;
											int.TryParse(text4, out cadiqError);
											cadiqLevel_cls.CadiqError = cadiqError;
											break;
										}
										default:
											if (Operators.CompareString(text3, "Total", TextCompare: false) == 0)
											{
												int total;
												int.TryParse(text4, out total);
												cadiqLevel_cls.Total = total;
											}
											break;
										}
										break;
									}
									break;
								}
								break;
							}
							break;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
			// Any Hot count means fail, otherwise any Error means warning, otherwise pass; for
			// example, Hot=3 gives fail.
			if (cadiqLevel_cls.Hot != 0)
			{
				cadiqLevel_cls.JobMgrStatus = CadiqStatusEnum.fail;
			}
			else if (cadiqLevel_cls.CadiqError != 0)
			{
				cadiqLevel_cls.JobMgrStatus = CadiqStatusEnum.warning;
			}
			else
			{
				cadiqLevel_cls.JobMgrStatus = CadiqStatusEnum.pass;
			}
			// Level "1" is capped at warning, so the Hot=3 example gives warning there instead of
			// fail.
			if (Operators.CompareString(cadiqLevel_cls.Level.ToUpper(), "1".ToUpper(), TextCompare: false) == 0)
			{
				if (cadiqLevel_cls.Hot != 0 || cadiqLevel_cls.CadiqError != 0)
				{
					cadiqLevel_cls.JobMgrStatus = CadiqStatusEnum.warning;
				}
				else
				{
					cadiqLevel_cls.JobMgrStatus = CadiqStatusEnum.pass;
				}
			}
			return cadiqLevel_cls;
		}

		/// <summary>
		/// Same line shape as CadiqLevelParse. The name comes from between the first space and the
		/// first colon, and the body pairs are read the same way.
		/// </summary>
		private CadiqChecker_cls CadiqCheckerParse(string line_p)
		{
			int num = default(int);
			int index = default(int);
			CadiqChecker_cls cadiqChecker_cls = new CadiqChecker_cls();
			num = line_p.IndexOf(" ");
			index = checked(line_p.IndexOf(":") - num + 1);
			string cadiqName = line_p.Substring(num, index).Trim(':').Trim()
				.Trim('\'');
			cadiqChecker_cls.CadiqName = cadiqName;
			num = line_p.IndexOf("{");
			index = checked(line_p.IndexOf("}") - num + 1);
			string[] array = line_p.Substring(num, index).Trim('{').Trim('}')
				.Split(',');
			foreach (string text in array)
			{
				try
				{
					string text2 = text.Split(':')[0].Trim().Trim('\'');
					// A pair without a colon gets the value "unk" instead of throwing, so its key
					// can still be matched.
					string text3 = "unk";
					if (text.Contains(":"))
					{
						text3 = text.Split(':')[1].Trim().Trim('\'');
					}
					switch (Operators.CompareString(text2, "Status", TextCompare: false))
					{
					case 0:
						cadiqChecker_cls.Status = text3;
						break;
					default:
						switch (Operators.CompareString(text2, "Code", TextCompare: false))
						{
						case 0:
							cadiqChecker_cls.Code = text3;
							break;
						default:
							switch (Operators.CompareString(text2, "Name", TextCompare: false))
							{
							case 0:
								cadiqChecker_cls.Name = text3;
								break;
							default:
								switch (Operators.CompareString(text2, "Level", TextCompare: false))
								{
								case 0:
									cadiqChecker_cls.Level = text3;
									break;
								default:
									switch (Operators.CompareString(text2, "Error", TextCompare: false))
									{
									case 0:
									{
										int cadiqError;
										int.TryParse(text3, out cadiqError);
										cadiqChecker_cls.CadiqError = cadiqError;
										break;
									}
									default:
										switch (Operators.CompareString(text2, "Label", TextCompare: false))
										{
										case 0:
											cadiqChecker_cls.Label = text3;
											break;
										default:
											switch (Operators.CompareString(text2, "Hot", TextCompare: false))
											{
											case 0:
											{
												int hot;
												int.TryParse(text3, out hot);
												cadiqChecker_cls.Hot = hot;
												break;
											}
											default:
												switch (Operators.CompareString(text2, "Warm", TextCompare: false))
												{
												case 0:
												{
													int warm;
													int.TryParse(text3, out warm);
													cadiqChecker_cls.Warm = warm;
													break;
												}
												default:
													switch (Operators.CompareString(text2, "Time", TextCompare: false))
													{
													case 0:
													{
														double time;
														double.TryParse(text3, NumberStyles.Float, CultureInfo.InvariantCulture, out time);
														cadiqChecker_cls.Time = time;
														break;
													}
													default:
														switch (Operators.CompareString(text2, "Units", TextCompare: false))
														{
														case 0:
															cadiqChecker_cls.Units = text3;
															break;
														default:
															if (Operators.CompareString(text2, "Total", TextCompare: false) == 0)
															{
																int total;
																int.TryParse(text3, out total);
																cadiqChecker_cls.Total = total;
															}
															else if (Operators.CompareString(text2, "Extreme", TextCompare: false) == 0)
															{
																// Extreme is kept as text and compared numerically
																// only during merging.
																cadiqChecker_cls.Extreme = text3;
															}
															break;
														}
														break;
													}
													break;
												}
												break;
											}
											break;
										}
										break;
									}
									break;
								}
								break;
							}
							break;
						}
						break;
					}
				}
				catch (Exception ex)
				{
					ProjectData.SetProjectError(ex);
					ProjectData.ClearProjectError();
				}
			}
			// Same fail/warning/pass rule as for levels.
			if (cadiqChecker_cls.Hot != 0)
			{
				cadiqChecker_cls.JobMgrStatus = CadiqStatusEnum.fail;
			}
			else if (cadiqChecker_cls.CadiqError != 0)
			{
				cadiqChecker_cls.JobMgrStatus = CadiqStatusEnum.warning;
			}
			else
			{
				cadiqChecker_cls.JobMgrStatus = CadiqStatusEnum.pass;
			}
			// The name is compared without regard to case by upper-casing both sides. This level-1
			// cap applies only to the 'Empty Model' checker, which is the one level-1 diagnostic
			// the line filter lets through.
			if (cadiqChecker_cls.Name.ToUpper().Equals("Empty Model".ToUpper()) && Operators.CompareString(cadiqChecker_cls.Level.ToUpper(), "1".ToUpper(), TextCompare: false) == 0)
			{
				if (cadiqChecker_cls.Hot != 0 || cadiqChecker_cls.CadiqError != 0)
				{
					cadiqChecker_cls.JobMgrStatus = CadiqStatusEnum.warning;
				}
				else
				{
					cadiqChecker_cls.JobMgrStatus = CadiqStatusEnum.pass;
				}
			}
			return cadiqChecker_cls;
		}

		/// <summary>
		/// Searches only the top level of the subfolder named item plus "_" plus revision; for
		/// example, item "A100" at revision "B" gives "&lt;job folder&gt;\A100_B".
		/// </summary>
		private ReadOnlyCollection<string> CadiqWatchfilesGet(string CadiqJobFolder_DP_p, ref ObjectData_cls ObjectData_obj_p)
		{
			ReadOnlyCollection<string> readOnlyCollection = JF_ToolsFile.FileFindAllFilesInSubDir(Path.Combine(CadiqJobFolder_DP_p, ObjectData_obj_p.ObjectIr.ItemName + "_" + ObjectData_obj_p.ObjectIr.Rev), "*.iqw", Microsoft.VisualBasic.FileIO.SearchOption.SearchTopLevelOnly);
			if (readOnlyCollection == null)
			{
				// A null result becomes an empty collection, so the caller's loop runs zero times.
				return new ReadOnlyCollection<string>(new List<string>());
			}
			return readOnlyCollection;
		}
	}
}
