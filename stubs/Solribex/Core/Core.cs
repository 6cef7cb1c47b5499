// Stand-in for the maker's Core library: the Core.Linq and Core.Threading namespaces that some
// handlers import; they call none of its members, so each holds one small helper.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Core.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>The sequence itself, or an empty one in place of null.</summary>
        public static IEnumerable<T> OrEmpty<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }
    }
}

namespace Core.Threading
{
    public static class TaskExtensions
    {
        /// <summary>A task already completed with the value.</summary>
        public static Task<T> AsCompletedTask<T>(this T value)
        {
            return Task.FromResult(value);
        }
    }
}
