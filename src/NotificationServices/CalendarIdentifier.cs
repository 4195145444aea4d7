/*
 * Declares calendar system names and calendar units encoded as distinct single bits.
 */
using UnityEngine;

namespace peldador.NotificationServices
{
    public enum CalendarIdentifier
    {
        GregorianCalendar,
        BuddhistCalendar,
        ChineseCalendar,
        HebrewCalendar,
        IslamicCalendar,
        IslamicCivilCalendar,
        JapaneseCalendar,
        RepublicOfChinaCalendar,
        PersianCalendar,
        IndianCalendar,
        ISO8601Calendar
    }

    public enum CalendarUnit
    {
        /// <summary>
        /// Bits start at 1 &lt;&lt; 1, so Era is 2 and Quarter is 2048. Year | Month is 12, which
        /// ToString prints as a plain number because the enum lacks Flags.
        /// </summary>
        Era = 1 << 1,
        Year = 1 << 2,
        Month = 1 << 3,
        Day = 1 << 4,
        Hour = 1 << 5,
        Minute = 1 << 6,
        Second = 1 << 7,
        Week = 1 << 8,
        Weekday = 1 << 9,
        WeekdayOrdinal = 1 << 10,
        Quarter = 1 << 11
    }
}
