// Stand-in for the maker's units library: power, holding its amount as a float in Value.
namespace Solribex.Mathematics.Model.Dimensions.Power
{
    public readonly record struct Horsepower(float Value);
}
