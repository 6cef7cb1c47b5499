// Stand-in for the host's repositories: the generic in-memory base that each repository class
// of a module derives from.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Hospedeiro
{
    /// <summary>
    /// Keeps aggregates of one type in the store's table, keyed by their Identidade. Writes are
    /// enlisted in the work context, so they reach the store on commit; reads hand out copies.
    /// </summary>
    public abstract class RepositorioMemoria<TAgregado, TIdentidade> : RepositorioInicializavel where TAgregado : class
    {
        protected RepositorioMemoria(ArmazemMemoria armazem)
        {
            Armazem = armazem;
        }

        protected ArmazemMemoria Armazem { get; }

        public Task CriarEstrutura(CancellationToken cancellationToken)
        {
            Armazem.CriarTabela(typeof(TAgregado));
            return Task.CompletedTask;
        }

        public Task<TIdentidade> CriarNovaIdentidade(CancellationToken cancellationToken)
        {
            return Task.FromResult((TIdentidade)Activator.CreateInstance(typeof(TIdentidade), Armazem.ProximoNumero(typeof(TAgregado))));
        }

        public Task<bool> Existe(TIdentidade identidade, CancellationToken cancellationToken)
        {
            return Task.FromResult(Armazem.Ler(typeof(TAgregado), identidade) != null);
        }

        public Task<TAgregado> Restaurar(TIdentidade identidade, CancellationToken cancellationToken)
        {
            return Task.FromResult((TAgregado)Armazem.Ler(typeof(TAgregado), identidade));
        }

        public Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken)
        {
            return Task.FromResult(Todos().Any(agregado => Equals(Propriedade(agregado, "Nome"), nome)));
        }

        public Task Adicionar(TAgregado agregado, WorkContext context)
        {
            if (Armazem.Ler(typeof(TAgregado), Identidade(agregado)) != null)
                throw new InvalidOperationException($"{typeof(TAgregado).Name} {Identidade(agregado)} is already stored.");
            return Salvar(agregado, context);
        }

        public Task Salvar(TAgregado agregado, WorkContext context)
        {
            var copia = (TAgregado)Copia.Profunda(agregado);
            context.Enlist(() => Armazem.Gravar(typeof(TAgregado), Identidade(copia), copia));
            return Task.CompletedTask;
        }

        public Task Remover(TAgregado agregado, WorkContext context)
        {
            var identidade = Identidade(agregado);
            context.Enlist(() => Armazem.Apagar(typeof(TAgregado), identidade));
            return Task.CompletedTask;
        }

        /// <summary>Copies of every stored aggregate of this type.</summary>
        protected IEnumerable<TAgregado> Todos()
        {
            return Armazem.Todos(typeof(TAgregado)).Cast<TAgregado>();
        }

        protected static object Identidade(TAgregado agregado)
        {
            return Propriedade(agregado, "Identidade");
        }

        private static object Propriedade(TAgregado agregado, string nome)
        {
            return typeof(TAgregado).GetProperty(nome)?.GetValue(agregado)
                ?? (typeof(TAgregado).GetProperty(nome) == null ? throw new InvalidOperationException($"{typeof(TAgregado).Name} has no {nome}.") : null);
        }
    }
}
