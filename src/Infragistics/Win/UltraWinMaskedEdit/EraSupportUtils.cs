/*
 * Helpers that answer era questions for the calendar of a format provider or DateTimeFormatInfo:
 * era counts, first and last era numbers, era names, neighbouring eras, and the first and last
 * dates of an era. The IFormatProvider overloads resolve a DateTimeFormatInfo through
 * EditorWithMask and pass it to the DateTimeFormatInfo overloads, which read its Calendar. Era
 * start and end dates are found by binary search over the calendar's supported range. The results
 * are cached in per-thread dictionaries keyed by calendar and era number, so each date is searched
 * for once per thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinMaskedEdit
{
	#region EraSupportUtils
	[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Scope="member", Target="Infragistics.Win.UltraWinMaskedEdit.EraSupportUtils.CalendarDataStorage.#focusedElt", Justification="This is a usage of a Flyweigh. Since each applicaation domain has a thread static instance of this object we will never have cross-thread access issue.",
		MessageId="Infragistics.Win.UltraWinMaskedEdit.EraSupportUtils.CalendarDataStorage.FocusedEltDisplayableItem")]
	[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Scope="member", Target="Infragistics.Win.UltraWinMaskedEdit.EraSupportUtils.CalendarDataStorage.#focusedElt", Justification="This is a usage of a Flyweigh. Since each applicaation domain has a thread static instance of this object we will never have cross-thread access issue.",
		MessageId="focusedElt")]
	internal static class EraSupportUtils
	{
		/// <summary>
		/// ThreadStatic gives each thread its own cache. The field initializers would run only on
		/// the first thread, so the fields start null and are created lazily by EraMinDates and
		/// EraMaxDates.
		/// </summary>
		[ThreadStatic]static Dictionary<Calendar, Dictionary<int, DateTime>> eraMinDates;
		[ThreadStatic]static Dictionary<Calendar, Dictionary<int, DateTime>> eraMaxDates;

		#region GetDateTimeFormatInfo
		[CLSCompliant(false)]
		static DateTimeFormatInfo GetDateTimeFormatInfo(IFormatProvider formatProvider)
		{
			return EditorWithMask.GetDateTimeFormatInfo(formatProvider);
		}
		#endregion //GetDateTimeFormatInfo
		
		#region GetCalendar
		[CLSCompliant(false)]
		internal static Calendar GetCalendar(DateTimeFormatInfo formatInfo)
		{
			return formatInfo.Calendar;
		}
		[CLSCompliant(false)]
		internal static Calendar GetCalendar(IFormatProvider formatProvider)
		{
			return GetCalendar(GetDateTimeFormatInfo(formatProvider));
		}
		#endregion //GetCalendar

		#region GetEra
		internal static int GetEra(IFormatProvider provider, string searchString)
		{
			return GetEra(EraSupportUtils.GetDateTimeFormatInfo(provider), searchString);
		}

		[CLSCompliant(false)]
		internal static int GetEra(DateTimeFormatInfo formatInfo, string searchString)
		{
			return formatInfo.GetEra(searchString);
		}

		#endregion //GetEra

		#region GetEraCount
		[CLSCompliant(false)]
		internal static int GetEraCount(DateTimeFormatInfo formatInfo)
		{
			Calendar calendar = EraSupportUtils.GetCalendar(formatInfo);
			// Counts the entries in Calendar.Eras, so a calendar with a single era returns 1.
			return calendar.Eras.Length;
		} 
		#endregion //GetEraCount

		#region GetEraName
		[CLSCompliant(false)]
		internal static string GetEraName(EraSection eraSection, DateTimeFormatInfo formatInfo, int eraNumber)
		{
			// The section's IsAbreviated flag chooses between the short and the full era name.
			if (eraSection.IsAbreviated)
				return formatInfo.GetAbbreviatedEraName(eraNumber);

			return formatInfo.GetEraName(eraNumber);
		}

		[CLSCompliant(false)]
		internal static string GetEraName(EraSection eraSection, DateTimeFormatInfo formatInfo, DateTime date)
		{
			// The calendar works out the era of the date, and the name is then looked up as for an
			// era number.
			int eraNumber = formatInfo.Calendar.GetEra(date);
			return EraSupportUtils.GetEraName(eraSection, formatInfo, eraNumber);
		}
		#endregion //GetEraName

		#region GetFirstEra
		internal static int GetFirstEra(IFormatProvider provider)
		{
			return GetFirstEra(EraSupportUtils.GetDateTimeFormatInfo(provider));
		}
		[CLSCompliant(false)]
		internal static int GetFirstEra(DateTimeFormatInfo formatInfo)
		{
			Calendar calendar = EraSupportUtils.GetCalendar(formatInfo);
			// Eras[0] is taken as the first era; a calendar with no eras gives -1, which
			// TryGetEraName rejects.
			if (calendar.Eras.Length != 0)
				return calendar.Eras[0];

			return -1;		
		} 
		#endregion //GetFirstEra

		#region GetFirstEraName
		internal static string GetFirstEraName(IFormatProvider provider)
		{
			return GetFirstEraName(GetDateTimeFormatInfo(provider));
		}

		[CLSCompliant(false)]
		internal static string GetFirstEraName(DateTimeFormatInfo formatInfo)
		{
			string eraName;
			// If the first era is -1 or has no name, the result is an empty string rather than
			// null.
			if (TryGetEraName(formatInfo, GetFirstEra(formatInfo), out eraName))
				return eraName;

			return string.Empty;
		}
		#endregion //GetFirstEraName

		#region GetLastEra    
		internal static int GetLastEra(IFormatProvider provider)
		{
			return GetLastEra(GetDateTimeFormatInfo(provider));
		}

		[CLSCompliant(false)]
		internal static int GetLastEra(DateTimeFormatInfo formatInfo)
		{
			Calendar calendar = EraSupportUtils.GetCalendar(formatInfo);
			int eraCount = calendar.Eras.Length;
			// The last entry of Eras is used; with Length 0 the method returns -1, like
			// GetFirstEra.
			if (eraCount > 0)
				return calendar.Eras[eraCount - 1];

			return -1;
		}
		#endregion //GetLastEra    

		#region GetLastEraName
		internal static string GetLastEraName(IFormatProvider provider)
		{
			return GetLastEraName(GetDateTimeFormatInfo(provider));
		}

		[CLSCompliant(false)]
		internal static string GetLastEraName(DateTimeFormatInfo formatInfo)
		{
			string eraName;
			if (TryGetEraName(formatInfo, GetLastEra(formatInfo), out eraName))
				return eraName;

            return string.Empty;
		}
		#endregion //GetLastEraName

		#region TryGetEraName
		
		internal static bool TryGetEraName(IFormatProvider provider, string searchString, out string eraName)
		{
			DateTimeFormatInfo formatInfo = EraSupportUtils.GetDateTimeFormatInfo(provider);
			return TryGetEraName(formatInfo, searchString, out eraName);
		}

		[CLSCompliant(false)]
		internal static bool TryGetEraName(DateTimeFormatInfo formatInfo, string searchString, out string eraName)
		{
			int eraNumber;
			// A numeric string such as "1" is used as an era number directly. Any other string is
			// treated as an era name, and DateTimeFormatInfo.GetEra returns -1 when the name is
			// unknown, which the range check below then rejects.
			if (!int.TryParse(searchString, out eraNumber))
				eraNumber = formatInfo.GetEra(searchString);

			return TryGetEraName(formatInfo, eraNumber, out eraName);
		}

		[CLSCompliant(false)]
		internal static bool TryGetEraName(DateTimeFormatInfo formatInfo, int eraNumber, out string eraName)
		{
			// Era numbers are accepted only from 1 up to the era count. With 4 eras, 4 passes,
			// while 0, 5 and -1 all give false and an empty name.
			if (eraNumber > 0 && eraNumber <= EraSupportUtils.GetEraCount(formatInfo))
			{
				eraName = formatInfo.GetEraName(eraNumber);
				// An era number in range can still fail if the calendar has an empty or null name
				// for it.
				return !string.IsNullOrEmpty(eraName);
			}

			eraName = string.Empty;
			return false;
		}
		#endregion //TryGetEraName

		#region GetRelatedEra
		[CLSCompliant(false)]
		[SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames", MessageId="bool", Justification="This matches the Try... pattern.")]
		internal static bool GetRelatedEra(DateTimeFormatInfo formatInfo, int eraNumber, bool up, out int relatedEraNumber)
		{
			Calendar calendar = formatInfo.Calendar;
			int eraIndex;
			// The era number is first turned into its position in Calendar.Eras; an unknown number
			// returns false and hands back the same number unchanged.
			bool hasEraIndex = EraSupportUtils.GetEraIndex(calendar, eraNumber, out eraIndex);
			if (!hasEraIndex)
			{
				// Something that we dont care about.
				relatedEraNumber = eraNumber;
				return false;
			}

			int relatedEraIndex;
			// When up is false the next index (+1) is used, and when up is true the previous one
			// (-1). For Eras {4,3,2,1} and era 3 (index 1), up=false gives 2 and up=true gives 4.
			if (!up)
			{
				// take the next one
				relatedEraIndex = eraIndex + 1;
			}
			else
			{
				// take the previous one
				relatedEraIndex = eraIndex - 1;
			}

			// is the related index withing the bounds
			if (relatedEraIndex < 0 || relatedEraIndex >= calendar.Eras.Length)
			{
				// Stepping past either end of Eras returns false and hands back the original era
				// number.
				relatedEraNumber = eraNumber;
				return false;
			}

			relatedEraNumber = calendar.Eras[relatedEraIndex];
			return true;
		}

		[CLSCompliant(false)]
		static bool GetEraIndex(DateTimeFormatInfo formatInfo, int eraNumber, out int eraIndex)
		{
			Calendar calendar = formatInfo.Calendar;
			return GetEraIndex(calendar, eraNumber, out eraIndex);
		}

		[CLSCompliant(false)]
		static bool GetEraIndex(Calendar calendar, int eraNumber, out int eraIndex)
		{
			// A linear scan that returns the index of the first entry equal to the era number, or
			// -1 with false.
			for (int i = 0; i < calendar.Eras.Length; i++)
			{
				if (eraNumber == calendar.Eras[i])
				{
					eraIndex = i;
					return true;
				}
			}

			eraIndex = -1;
			return false;
		} 
		#endregion //GetRelatedEra

		#region EraMinDates

		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Scope="member", Target="Infragistics.Win.UltraWinMaskedEdit.EraSupportUtils.#EraMinDates", Justification="This is a dictionary of class-level SWAGs so we always want these values being cached in memory.")]
		[CLSCompliant(false)]
		private static Dictionary<Calendar, Dictionary<int, DateTime>> EraMinDates
		{
			get
			{
				// The dictionary is created on the first access on each thread.
				if (eraMinDates == null)
				{
					eraMinDates = new Dictionary<Calendar, Dictionary<int, DateTime>>();
				}

				return eraMinDates;
			}
		}	

		[CLSCompliant(false)]
		[SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Scope="member", Target="Infragistics.Win.UltraWinMaskedEdit.EraSupportUtils.#EraMaxDates", Justification="This is a dictionary of class-level SWAGs so we always want these values being cached in memory.")]
		internal static Dictionary<Calendar, Dictionary<int, DateTime>> EraMaxDates
		{
			get
			{
				if (eraMaxDates == null)
				{
					eraMaxDates = new Dictionary<Calendar, Dictionary<int, DateTime>>();
				}

				return eraMaxDates;
			}
		}	 
		#endregion //EraMinDates

		#region GetEraMinDate
		[CLSCompliant(false)]
		internal static DateTime GetEraMinDate(Calendar calendar, int eraNumber)
		{
			Dictionary<int, DateTime> eraTable;
			// A stored date is returned at once. When the calendar has no table yet, one is
			// created now so the search below can store its result.
			if (EraMinDates.TryGetValue(calendar, out eraTable))
			{
				DateTime minDate;
				if (eraTable.TryGetValue(eraNumber, out minDate))
					return minDate;
			}
			else
			{
				eraTable = new Dictionary<int, DateTime>();
				EraMinDates[calendar] = eraTable;
			}

			// The search starts from the whole supported range of the calendar and narrows it
			// until the gap is 1 ms or less.
			DateTime d1 = calendar.MinSupportedDateTime;
			DateTime d2 = calendar.MaxSupportedDateTime;

			while (d1 != d2)
			{
				DateTime dateTime = FindMiddleDate(d1, d2);
				int calendarEra = calendar.GetEra(dateTime);
				// This relies on era numbers rising with date: a later era moves the upper bound
				// down to the middle and an earlier era moves the lower bound up.
				if (calendarEra > eraNumber)
				{
					d2 = dateTime;
				}
				else if (calendarEra < eraNumber)
				{
					d1 = dateTime;
				}
				else if (calendarEra == eraNumber)
				{
					// When the middle is inside the wanted era, the upper bound is pulled down to
					// it so the search keeps looking for the era's earliest instant.
					// calendarBefore is computed here but never read.
					int calendarEfter = calendar.GetEra(d2);
					int calendarBefore = calendar.GetEra(d1);
					
					if (calendarEfter >= calendarEra)
						d2 = dateTime;
				}

				TimeSpan difference = d2 - d1;
				// Once the bounds are 1 ms or less apart, d2 is taken as the first instant of the
				// era, cached and returned.
				if (difference.TotalMilliseconds <= 1)
				{
					eraTable[eraNumber] = d2;
					return d2;
				}
			}

			// Reached only when the minimum and maximum supported dates are equal, so the loop
			// never runs.
			return calendar.MaxSupportedDateTime;
		} 
		#endregion //GetEraMinDate

		#region GetEraMaxDate
		[CLSCompliant(false)]
		internal static DateTime GetEraMaxDate(Calendar calendar, int eraNumber)
		{
			Dictionary<int, DateTime> eraTable;
			if (EraMaxDates.TryGetValue(calendar, out eraTable))
			{
				DateTime maxDate;
				if (eraTable.TryGetValue(eraNumber, out maxDate))
					return maxDate;
			}
			else
			{
				eraTable = new Dictionary<int, DateTime>();
				EraMaxDates[calendar] = eraTable;
			}
			

			DateTime d1 = calendar.MinSupportedDateTime;
			DateTime d2 = calendar.MaxSupportedDateTime;

			while (d1 != d2)
			{
				DateTime dateTime = FindMiddleDate(d1, d2);
				int calendarEra = calendar.GetEra(dateTime);
				if (calendarEra > eraNumber)
				{
					d2 = dateTime;
				}
				else if (calendarEra < eraNumber)
				{
					d1 = dateTime;
				}
				else if (calendarEra == eraNumber)
				{
					int calendarEfter = calendar.GetEra(d2);
					int calendarBefore = calendar.GetEra(d1);
					
					// The mirror of the minimum search: a middle inside the era moves the lower
					// bound up so the search converges on the era's last instant, and d1 is the
					// result.
					if (calendarBefore <= calendarEra)
						d1 = dateTime;
				}

				TimeSpan difference = d2 - d1;
				if (difference.TotalMilliseconds <= 1)
				{
					eraTable[eraNumber] = d1;
					return d1;
				}
			}

			// Reached only when the supported range is a single instant.
			return calendar.MinSupportedDateTime;
		}
		#endregion //GetEraMaxDate

		#region FindMiddleDate
		static DateTime FindMiddleDate(DateTime dateTime1, DateTime dateTime2)
		{
			// The gap is taken as a positive value whichever argument is earlier.
			TimeSpan timeDifference = dateTime1 < dateTime2 
				? dateTime2 - dateTime1
				: dateTime1 - dateTime2;

			// Half the gap in minutes is added to the first date, so for bounds 10 days apart the
			// middle is 7200 minutes after dateTime1; AddMinutes rounds to the nearest
			// millisecond, so the gap keeps shrinking towards the 1 ms stop.
			DateTime middle = dateTime1.AddMinutes(timeDifference.TotalMinutes / 2);
			return middle;
		} 
		#endregion
	} 
	#endregion //EraSupportUtils
}
