/*
 * Atividade holds a fixed Identidade and TipoAtividade, a changeable Nome and Aplicativo, and a
 * list of responsible people kept free of duplicates. Each change method first compares the
 * incoming value with the current one: equal input returns NenhumaAlteracao and changes nothing,
 * otherwise the state is updated and Vazia returned.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade
{
    public sealed class Atividade
    {
        /// <summary>
        /// Starts empty, since the constructor takes no people; entries come only through
        /// AdicionarResponsavel.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Atividade(IdentidadeAtividade identidade, IdentidadeTipoAtividade tipoAtividade, NomeEntidade nome, IdentidadeAplicativo aplicativo)
        {
            Identidade = identidade;
            TipoAtividade = tipoAtividade;
            Nome = nome;
            Aplicativo = aplicativo;
        }

        public IdentidadeAtividade Identidade { get; }

        public IdentidadeTipoAtividade TipoAtividade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeAplicativo Aplicativo { get; private set; }

        /// <summary>
        /// Hands out the live list typed as read-only, so a caller holding it sees later additions
        /// and removals.
        /// </summary>
        public IReadOnlyCollection<IdentidadePessoa> Responsaveis => responsaveis;

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarAplicativo(IdentidadeAplicativo aplicativo)
        {
            if (Equals(Aplicativo, aplicativo))
                return DomainEventCollection.NenhumaAlteracao;
            Aplicativo = aplicativo;
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// Contains uses the equality IdentidadePessoa defines, so adding a person already present
        /// returns NenhumaAlteracao and the list keeps a single entry.
        /// </summary>
        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            if (responsaveis.Contains(pessoa))
                return DomainEventCollection.NenhumaAlteracao;
            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        /// <summary>
        /// List.Remove returns false when the person is absent, which maps to NenhumaAlteracao;
        /// when present, the one entry is dropped.
        /// </summary>
        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            if (!responsaveis.Remove(pessoa))
                return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
