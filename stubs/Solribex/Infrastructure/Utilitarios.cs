// Stand-in for the maker's small utility libraries.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace System.Threading.Tasks
{
    public static class ThreadingExtensions
    {
        /// <summary>Awaits without coming back to the caller's synchronization context.</summary>
        public static ConfiguredTaskAwaitable NoSync(this Task task)
        {
            return task.ConfigureAwait(false);
        }

        public static ConfiguredTaskAwaitable<T> NoSync<T>(this Task<T> task)
        {
            return task.ConfigureAwait(false);
        }
    }
}

namespace Solribex.Collections
{
    public static class EnumerableFactory
    {
        public static IEnumerable<T> Create<T>(params T[] items)
        {
            return items;
        }
    }
}

namespace Solribex.Validation
{
    public static class Requires
    {
        public static void NotNull<T>(T value, string parameterName) where T : class
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }

        public static void NotNullAllowStructs<T>(T value, string parameterName)
        {
            if (value == null)
                throw new ArgumentNullException(parameterName);
        }
    }
}
