/*
 * Keeps a work front's name, two planning permission flags and a list of responsible people.
 * Identity is fixed at construction. Every other member changes only through an Alterar or
 * responsavel method, which returns NenhumaAlteracao when the call would change nothing and Vazia
 * after applying it.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho
{
    /// <summary>A work front: its name, planning permissions and the people responsible for it.</summary>
    public sealed class FrenteTrabalho
    {
        /// <summary>
        /// Holds each person at most once, because AdicionarResponsavel refuses an identity already
        /// present by IdentidadePessoa's Equals.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        /// <summary>
        /// The two permissions are set independently; nothing here ties the viewing permission to
        /// the planning permission, so Permitida planning with Negada viewing is accepted.
        /// </summary>
        public FrenteTrabalho(
            IdentidadeFrenteTrabalho identidade,
            NomeEntidade nome,
            PermissaoPlanejamento permissaoPlanejamento,
            PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
            Nome = nome;
            PermissaoPlanejamento = permissaoPlanejamento;
            PermissaoVisualizacaoPlanejamento = permissaoVisualizacaoPlanejamento;
        }

        public IdentidadeFrenteTrabalho Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public PermissaoPlanejamento PermissaoPlanejamento { get; private set; }

        public PermissaoVisualizacaoPlanejamento PermissaoVisualizacaoPlanejamento { get; private set; }

        /// <summary>
        /// A read-only view over the live list; callers cannot add through it, but they see later
        /// changes.
        /// </summary>
        public IReadOnlyList<IdentidadePessoa> Responsaveis => responsaveis.AsReadOnly();

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarPermissaoPlanejamento(PermissaoPlanejamento permissao)
        {
            if (PermissaoPlanejamento == permissao) return DomainEventCollection.NenhumaAlteracao;
            PermissaoPlanejamento = permissao;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarPermissaoVisualizacaoPlanejamento(PermissaoVisualizacaoPlanejamento permissao)
        {
            if (PermissaoVisualizacaoPlanejamento == permissao) return DomainEventCollection.NenhumaAlteracao;
            PermissaoVisualizacaoPlanejamento = permissao;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            // Adding P twice: the first call stores P and returns Vazia, and the second finds P
            // and returns NenhumaAlteracao, leaving one entry.
            if (responsaveis.Contains(pessoa)) return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // Remove returns false for an absent person, which maps to NenhumaAlteracao with the
            // list untouched.
            if (!responsaveis.Remove(pessoa)) return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
