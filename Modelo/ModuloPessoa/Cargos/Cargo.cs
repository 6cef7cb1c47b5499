/*
 * A role aggregate whose name and responsible people change only through methods. Each method
 * compares first, returns NenhumaAlteracao when the value is already held, and otherwise changes
 * it and returns Vazia.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo
{
    /// <summary>A role: its name and the people responsible for it.</summary>
    public sealed class Cargo
    {
        /// <summary>
        /// Holds each person at most once, because AdicionarResponsavel checks before adding.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Cargo(IdentidadeCargo identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeCargo Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>
        /// A read-only wrapper over the same list, so it shows later changes but callers cannot add
        /// or remove through it.
        /// </summary>
        public IReadOnlyList<IdentidadePessoa> Responsaveis => responsaveis.AsReadOnly();

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa identidade)
        {
            // Records compare by value, so a second new IdentidadePessoa(7) is found and nothing
            // is added.
            if (responsaveis.Contains(identidade)) return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(identidade);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa identidade)
        {
            if (!responsaveis.Remove(identidade)) return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
