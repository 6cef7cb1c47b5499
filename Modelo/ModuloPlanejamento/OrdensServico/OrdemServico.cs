/*
 * A service order aggregate tied to one micro-plan: the micro-plan identity is fixed at
 * construction. The creation date, name, short name and responsible people change only through
 * methods that return NenhumaAlteracao when the value is already held and Vazia after a change.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico
{
    /// <summary>A service order of a micro-plan: its name, optional short name, creation date and the people responsible for it.</summary>
    public sealed class OrdemServico
    {
        /// <summary>
        /// Holds each person at most once, and only the two responsible-person methods write it.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public OrdemServico(IdentidadeOrdemServico identidade, IdentidadeMicroPlanejamento microPlanejamento, NomeEntidade nome)
        {
            Identidade = identidade;
            MicroPlanejamento = microPlanejamento;
            Nome = nome;
        }

        public IdentidadeOrdemServico Identidade { get; }

        /// <summary>
        /// Get-only, so an order cannot be moved to another micro-plan.
        /// </summary>
        public IdentidadeMicroPlanejamento MicroPlanejamento { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Null when the order has no short name.</summary>
        public NomeCurtoEntidade NomeCurto { get; private set; }

        /// <summary>Null until a creation date is given.</summary>
        public DataCriacaoOrdemServico DataCriacao { get; private set; }

        public DomainEventCollection AlterarDataCriacao(DataCriacaoOrdemServico dataCriacao)
        {
            // The date record compares its DateTime by value, and DateTime equality compares ticks
            // only, so the same ticks with a different Kind count as no change.
            if (Equals(DataCriacao, dataCriacao))
                return DomainEventCollection.NenhumaAlteracao;
            DataCriacao = dataCriacao;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>A null short name clears it.</summary>
        public DomainEventCollection AlterarNomeCurto(NomeCurtoEntidade nomeCurto)
        {
            // Equals(null, null) is true, so clearing an already empty short name returns
            // NenhumaAlteracao.
            if (Equals(NomeCurto, nomeCurto))
                return DomainEventCollection.NenhumaAlteracao;
            NomeCurto = nomeCurto;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            // Identities compare by value, so adding the same person twice leaves one entry.
            if (responsaveis.Contains(pessoa))
                return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // List.Remove returns false for an absent person, which becomes NenhumaAlteracao.
            return responsaveis.Remove(pessoa) ? DomainEventCollection.Vazia : DomainEventCollection.NenhumaAlteracao;
        }
    }
}
