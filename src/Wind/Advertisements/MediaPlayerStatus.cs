/*
 * Video player states with fixed numbers, from Initial 0 to Stoped 5.
 */
namespace Wind.Advertisements
{
    public enum MediaPlayerStatus
    {
        Initial = 0,
        Loading = 1,
        Started = 2,
        Paused = 3,
        Error = 4,
        Stoped = 5,
    }
}
