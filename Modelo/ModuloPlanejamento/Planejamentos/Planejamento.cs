/*
 * A plan aggregate: the identity is fixed, and the name and responsible people change only through
 * methods that return NenhumaAlteracao when nothing would change and Vazia after a change.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento
{
    /// <summary>A plan: its name and the people responsible for it.</summary>
    public sealed class Planejamento
    {
        /// <summary>
        /// Holds each person at most once, and only the two responsible-person methods write it.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Planejamento(IdentidadePlanejamento identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadePlanejamento Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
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
