/*
 * A micro-plan aggregate tied to one plan: the plan identity is fixed at construction. The name,
 * short name and responsible people change only through methods that return NenhumaAlteracao when
 * nothing would change and Vazia after a change.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento
{
    /// <summary>A micro-plan of a plan: its name, optional short name and the people responsible for it.</summary>
    public sealed class MicroPlanejamento
    {
        /// <summary>
        /// Holds each person at most once, and only the two responsible-person methods write it.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public MicroPlanejamento(IdentidadeMicroPlanejamento identidade, IdentidadePlanejamento planejamento, NomeEntidade nome)
        {
            Identidade = identidade;
            Planejamento = planejamento;
            Nome = nome;
        }

        public IdentidadeMicroPlanejamento Identidade { get; }

        /// <summary>
        /// Get-only, so a micro-plan cannot be moved to another plan after construction.
        /// </summary>
        public IdentidadePlanejamento Planejamento { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Null when the micro-plan has no short name.</summary>
        public NomeCurtoEntidade NomeCurto { get; private set; }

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
            // List.Remove returns false for a person not in the list, which becomes
            // NenhumaAlteracao.
            return responsaveis.Remove(pessoa) ? DomainEventCollection.Vazia : DomainEventCollection.NenhumaAlteracao;
        }
    }
}
