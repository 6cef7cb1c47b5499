using System.Collections.Generic;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso
{
    /// <summary>
    /// Enumerates a sequence while skipping any element whose retrieval throws, so one failing
    /// element does not abort the whole enumeration.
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
                        // If MoveNext throws, the element is dropped and the loop tries the next
                        // one; an enumerator that keeps throwing never ends the loop.
                        if (!enumerator.MoveNext())
                        {
                            break;
                        }
                    }
                    catch
                    {
                        continue;
                    }

                    yield return enumerator.Current;
                }
            }
        }
    }
}
