// Stand-in for the maker's units library: each unit holds its amount as a double in Value.
using System;

namespace Solribex.Mathematics.Model.Dimensions.Length
{
    public readonly record struct Metre(double Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Area
{
    public readonly record struct Hectare(double Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly record struct KilometrePerHour(double Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Time
{
    public readonly record struct Second(double Value);

    public readonly record struct Hour(double Value);

    public static class Conversion
    {
        public static Hour ToHour(double milliseconds)
        {
            return new Hour(TimeSpan.FromMilliseconds(milliseconds).TotalHours);
        }
    }
}

namespace Solribex.Mathematics.Model.TimeDate
{
    using Solribex.Mathematics.Model.Dimensions.Time;

    /// <summary>A time of day, kept as the milliseconds elapsed since midnight.</summary>
    public readonly record struct TimeOfDay(double TotalMilliseconds)
    {
        public static TimeOfDay FromTimeElapsedFromMidnight(Hour hour)
        {
            return new TimeOfDay(TimeSpan.FromHours(hour.Value).TotalMilliseconds);
        }
    }
}
