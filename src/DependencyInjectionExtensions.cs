using System.Collections.Generic;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso
{
    /// <summary>
    /// Enumerates a sequence and ends it quietly where retrieving the next element throws, so a
    /// failing element does not abort the caller; the elements before it are kept.
    /// </summary>
    internal static class DependencyInjectionExtensions
    {
        public static IEnumerable<T> IgnoreErrors<T>(this IEnumerable<T> source)
        {
            using (var enumerator = source.GetEnumerator())
            {
                while (true)
                {
                    try
                    {
                        // An enumerator that has thrown may not have moved on, so it is not asked
                        // again; the enumeration ends there.
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }
                    }
                    catch
                    {
                        break;
                    }

                    yield return enumerator.Current;
                }
            }
        }
    }
}
