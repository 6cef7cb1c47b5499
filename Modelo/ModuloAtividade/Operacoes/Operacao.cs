/*
 * A mutable operation aggregate, tied for life to one IdentidadeAtividade, with a changeable name,
 * an optional PrevencaoDeRisco and a set of responsible people. Every mutator first checks whether
 * the call would change anything. If not, it leaves the state untouched and returns
 * NenhumaAlteracao; otherwise it applies the change and returns Vazia, so callers can tell a no-op
 * from a real update.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao
{
    public sealed class Operacao
    {
        /// <summary>
        /// AdicionarResponsavel keeps this list free of duplicates, and Responsaveis exposes this
        /// same list, so readers see later changes.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Operacao(IdentidadeOperacao identidade, IdentidadeAtividade atividade, NomeEntidade nome)
        {
            Identidade = identidade;
            Atividade = atividade;
            Nome = nome;
        }

        public IdentidadeOperacao Identidade { get; }

        public IdentidadeAtividade Atividade { get; }

        public NomeEntidade Nome { get; private set; }

        public PrevencaoDeRisco Recomendacao { get; private set; }

        public IReadOnlyCollection<IdentidadePessoa> Responsaveis => responsaveis;

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection DefinirRecomendacao(PrevencaoDeRisco recomendacao)
        {
            // Static Equals tolerates null on either side. Because PrevencaoDeRisco is a record,
            // it matches on both strings by value, so setting an equal copy counts as no change.
            if (Equals(Recomendacao, recomendacao))
                return DomainEventCollection.NenhumaAlteracao;
            Recomendacao = recomendacao;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverRecomendacao()
        {
            if (Recomendacao == null)
                return DomainEventCollection.NenhumaAlteracao;
            Recomendacao = null;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            if (responsaveis.Contains(pessoa))
                return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // Remove returns false when the person is absent, which doubles as the no-change
            // check.
            if (!responsaveis.Remove(pessoa))
                return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
