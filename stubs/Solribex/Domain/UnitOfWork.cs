// Stand-in for the maker's unit-of-work library: writes are enlisted in a WorkContext and applied
// together on Commit; a unit disposed without Commit applies nothing.
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;

namespace Solribex.Domain.Model
{
    /// <summary>
    /// Collects the writes of one unit of work. A context made by <see cref="WorkContextExtensions.ToWorkContext"/>
    /// writes at once.
    /// </summary>
    public sealed class WorkContext
    {
        private static readonly object CommitLock = new object();
        private readonly List<Action> pending = new List<Action>();
        private readonly bool immediate;

        public WorkContext(CancellationToken cancellationToken, bool immediate)
        {
            CancellationToken = cancellationToken;
            this.immediate = immediate;
        }

        public CancellationToken CancellationToken { get; }

        public void Enlist(Action write)
        {
            if (immediate)
            {
                lock (CommitLock)
                    write();
            }
            else
            {
                pending.Add(write);
            }
        }

        internal void Apply()
        {
            CancellationToken.ThrowIfCancellationRequested();
            lock (CommitLock)
            {
                foreach (var write in pending)
                    write();
            }

            pending.Clear();
        }
    }

    public static class WorkContextExtensions
    {
        public static WorkContext ToWorkContext(this CancellationToken cancellationToken)
        {
            return new WorkContext(cancellationToken, true);
        }
    }
}

namespace Solribex.Domain.Application
{
    public interface UnitOfWorkFactory
    {
        UnitOfWork Create(CancellationToken cancellationToken);
    }

    public interface UnitOfWork : IDisposable
    {
        WorkContext Context { get; }

        Task Begin();

        void Commit();
    }

    public sealed class WorkContextUnitOfWorkFactory : UnitOfWorkFactory
    {
        public UnitOfWork Create(CancellationToken cancellationToken)
        {
            return new WorkContextUnitOfWork(cancellationToken);
        }

        private sealed class WorkContextUnitOfWork : UnitOfWork
        {
            private readonly CancellationToken cancellationToken;
            private WorkContext context;
            private bool done;

            public WorkContextUnitOfWork(CancellationToken cancellationToken)
            {
                this.cancellationToken = cancellationToken;
            }

            public WorkContext Context => context ?? throw new InvalidOperationException("The unit of work has not begun.");

            public Task Begin()
            {
                if (context != null)
                    throw new InvalidOperationException("The unit of work has already begun.");
                context = new WorkContext(cancellationToken, false);
                return Task.CompletedTask;
            }

            public void Commit()
            {
                if (done)
                    throw new InvalidOperationException("The unit of work has already ended.");
                Context.Apply();
                done = true;
            }

            public void Dispose()
            {
                done = true;
            }
        }
    }
}
