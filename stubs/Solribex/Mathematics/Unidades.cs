// Stand-in for the maker's units library: each unit holds its amount as a float in Value.
using System;

namespace Solribex.Mathematics.Model.Dimensions.Length
{
    public readonly record struct Metre(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Area
{
    public readonly record struct Hectare(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Speed
{
    public readonly record struct KilometrePerHour(float Value);
}

namespace Solribex.Mathematics.Model.Dimensions.Time
{
    public readonly record struct Second(float Value);

    public readonly record struct Hour(float Value);

    public static class Conversion
    {
        public static Hour ToHour(double milliseconds)
        {
            return new Hour((float)TimeSpan.FromMilliseconds(milliseconds).TotalHours);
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
