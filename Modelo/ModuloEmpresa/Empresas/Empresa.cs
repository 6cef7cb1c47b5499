/*
 * Keeps a company's name, optional address and list of responsible people. These change only
 * through methods that return NenhumaAlteracao when the call would change nothing and Vazia after
 * a change.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa
{
    /// <summary>A company: its name, address and the people responsible for it.</summary>
    public sealed class Empresa
    {
        /// <summary>
        /// Starts empty and never holds the same identity twice, since AdicionarResponsavel checks
        /// Contains first.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Empresa(IdentidadeEmpresa identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeEmpresa Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>
        /// Not set by the constructor, so it is null until AlterarEndereco gives it a value.
        /// </summary>
        public EnderecoSimplificado Endereco { get; private set; }

        /// <summary>
        /// A read-only wrapper over the live list, not a copy; a later add or remove shows through
        /// it.
        /// </summary>
        public IReadOnlyList<IdentidadePessoa> Responsaveis => responsaveis.AsReadOnly();

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarEndereco(EnderecoSimplificado endereco)
        {
            if (Equals(Endereco, endereco)) return DomainEventCollection.NenhumaAlteracao;
            Endereco = endereco;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            if (responsaveis.Contains(pessoa)) return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // Remove reports false when the person is absent; since there are no duplicates, one
            // call clears the person entirely.
            if (!responsaveis.Remove(pessoa)) return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
