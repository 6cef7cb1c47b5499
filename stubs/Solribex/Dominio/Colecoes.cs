// Stand-in for the maker's application library: sequence helpers.
using System.Collections.Generic;
using System.Linq;

namespace Solribex.Dominio.Aplicacao
{
    public static class EnumerableExtensions
    {
        /// <summary>The sequence itself, or an empty one when it is null.</summary>
        public static IEnumerable<T> OrEmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? Enumerable.Empty<T>();
        }
    }
}
