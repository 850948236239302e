using System;
using System.Globalization;

namespace Infragistics.WebUI.WebSchedule.Util
{
	/// <summary>
	/// Date helpers for the client script arrays.
	/// </summary>
	internal sealed class DateUtil
	{
		private DateUtil()
		{
		}

		/// <summary>
		/// The date as {year, month, day} in invariant digits, the month 1-based (the client
		/// script subtracts 1 for a script Date).
		/// </summary>
		internal static string[] ConvertDateToStringArray(DateTime date)
		{
			return new string[] {
				date.Year.ToString(CultureInfo.InvariantCulture),
				date.Month.ToString(CultureInfo.InvariantCulture),
				date.Day.ToString(CultureInfo.InvariantCulture) };
		}
	}
}
