/*
 * Declares the option enums, two one-member interfaces and two event delegates used by the date
 * chooser and its calendar. Every enum here gives 0 to its first member except
 * CalendarPresetNextPrevFormat, which starts at minus one. PostChange is internal, so it is
 * visible only inside this assembly.
 */
using System;
namespace Infragistics.WebUI.WebSchedule
{
   
	public enum BrowserTarget
    {
        UpLevel                      = 0x00,

        DownLevel                    = 0x01,

        Auto                         = 0x02
    }

    public enum CalendarPresetNextPrevFormat
    {
        /// <summary>
        /// NoChange is -1, outside the 0 to 4 range of the real formats, so a field left at its
        /// default of 0 reads as CustomText, not NoChange.
        /// </summary>
        NoChange            = -0x01,
        CustomText          = 0x00,
        ShortMonth          = 0x01,
        FullMonth           = 0x02,
        SmallTriangle       = 0x03,
        Triangle            = 0x04
    }

    public enum CalendarStylePreset
    {
        /// <summary>
        /// Here NoChange is 0, so a field left at its default holds NoChange.
        /// </summary>
        NoChange            = 0,
        Default             = 1,
        Simple              = 2,
        Professional1       = 3,
        Professional2       = 4,
        Classic             = 5,
        Colorful1           = 6,
        Colorful2           = 7,
        Blue1               = 8,
        Blue2               = 9,
        Blue3               = 10,
        Rose                = 11,
        Silver              = 12,
        Metal               = 13,
        LightGray1          = 14,
        LightGray2          = 15,
        LightGray3          = 16,
        LightGrayWithBorders= 17,
        BlueWithBorders     = 18,
        Black               = 19
    }
   
    public enum DateFormat
    {
       Short                    = 0x00,
        Long                      = 0x01
    }

    public enum GridLinesType
    {
        None                     = 0x00,
        Vertical                 = 0x01,
        Horizontal               = 0x02,
        /// <summary>
        /// Both equals Vertical combined with Horizontal (1 | 2 = 3), so the values can be tested
        /// as bits even without a Flags attribute.
        /// </summary>
        Both                     = 0x03
    }
   
	public interface ICalendar
    {
        DateTime SelectedDate { get; set; }
    }

	public interface ICanDropDown
	{
		bool DropDownVisible{get;set;}
	}



	internal   enum PostChange 
	{
		None, On, Off
	}

    public delegate void ValueChangedHandler(object sender, ValueChangedEventArgs e);
	
	public enum VisibleDays
	{
		AllDays	 = 0x00,
	
		WeekDays = 0x01,
	
		None	 = 0x02
	}

    public delegate void VisibleMonthChangedHandler(object sender, VisibleMonthChangedEventArgs e);

}
