/*
 * Keeps a shift's name, owning company, daily start and end times, and its responsible people.
 * Each change method compares against the current state. When the values are equal it returns
 * NenhumaAlteracao and leaves state alone; otherwise it assigns and returns Vazia.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.TimeDate;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno
{
    /// <summary>
    /// A shift of a company: its name, start and end times of day, and the people responsible for
    /// it.
    /// </summary>
    public sealed class Turno
    {
        /// <summary>
        /// Never holds a person twice, because AdicionarResponsavel checks Contains before adding.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        /// <summary>
        /// No check relates inicio to fim here, so any pair, including an end earlier than the
        /// start, is stored as given.
        /// </summary>
        public Turno(IdentidadeTurno identidade, NomeEntidade nome, IdentidadeEmpresa empresa, TimeOfDay inicio, TimeOfDay fim)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            Inicio = inicio;
            Fim = fim;
        }

        public IdentidadeTurno Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeEmpresa Empresa { get; private set; }

        public TimeOfDay Inicio { get; private set; }

        public TimeOfDay Fim { get; private set; }

        /// <summary>
        /// A read-only wrapper over the live list; it reflects later adds and removes.
        /// </summary>
        public IReadOnlyList<IdentidadePessoa> Responsaveis => responsaveis.AsReadOnly();

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;
            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarEmpresa(IdentidadeEmpresa empresa)
        {
            if (Equals(Empresa, empresa)) return DomainEventCollection.NenhumaAlteracao;
            Empresa = empresa;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarHorario(TimeOfDay inicio, TimeOfDay fim)
        {
            // Both times are replaced together, and a change in either one is enough: the same
            // inicio with a new fim assigns both and returns Vazia.
            if (Inicio == inicio && Fim == fim) return DomainEventCollection.NenhumaAlteracao;
            Inicio = inicio;
            Fim = fim;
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
            // For an absent person, Remove returns false and the call reports NenhumaAlteracao.
            if (!responsaveis.Remove(pessoa)) return DomainEventCollection.NenhumaAlteracao;
            return DomainEventCollection.Vazia;
        }
    }
}
