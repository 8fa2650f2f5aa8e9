/*
 * Time frames with explicit values, from Seconds at -2 to Hourly at 5.
 */
namespace Chime.Utils
{
   public enum TimeFrames
    {
        Seconds = -2,
        Minutes = -1,
        Hour = 0,
        Day = 1,
        Week = 2,
        Month = 3,
        Year = 4,
        Hourly = 5
    }    
}
