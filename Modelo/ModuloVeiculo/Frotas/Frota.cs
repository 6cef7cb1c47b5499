/*
 * Models a fleet with a name, an optional vehicle checklist and a set of responsible people. Name
 * and checklist changes compare through object.Equals and assign only when the value differs.
 * People are kept in a private list, and the add and remove methods keep each person in it at most
 * once. Every method returns NenhumaAlteracao when nothing changed and Vazia after a change.
 */
using System.Collections.Generic;
using System.Linq;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota
{
    /// <summary>
    /// A fleet of vehicles: its name, the vehicle checklist its vehicles follow (none when null)
    /// and the people in charge of it.
    /// </summary>
    public sealed class Frota
    {
        /// <summary>
        /// Starts empty, as the constructor takes no people; AdicionarResponsavel is the only
        /// method that adds to it.
        /// </summary>
        private readonly List<IdentidadePessoa> responsaveis = new List<IdentidadePessoa>();

        public Frota(IdentidadeFrota identidade, NomeEntidade nome, IdentidadeChecklistVeiculo checklistVeiculo)
        {
            Identidade = identidade;
            Nome = nome;
            ChecklistVeiculo = checklistVeiculo;
        }

        public IdentidadeFrota Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public IdentidadeChecklistVeiculo ChecklistVeiculo { get; private set; }

        /// <summary>
        /// ToList makes a fresh copy on each read, so casting the result back to List cannot alter
        /// the fleet, and a copy taken earlier does not follow later changes.
        /// </summary>
        public IReadOnlyList<IdentidadePessoa> Responsaveis => responsaveis.ToList();

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the fleet's vehicle checklist, or clears it when given null.</summary>
        public DomainEventCollection ReassociarChecklist(IdentidadeChecklistVeiculo novoChecklistVeiculo)
        {
            if (Equals(ChecklistVeiculo, novoChecklistVeiculo))
                return DomainEventCollection.NenhumaAlteracao;

            ChecklistVeiculo = novoChecklistVeiculo;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AdicionarResponsavel(IdentidadePessoa pessoa)
        {
            // Contains uses IdentidadePessoa's equality, so adding the same person a second time
            // returns NenhumaAlteracao and leaves the list unchanged.
            if (responsaveis.Contains(pessoa))
                return DomainEventCollection.NenhumaAlteracao;

            responsaveis.Add(pessoa);
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoverResponsavel(IdentidadePessoa pessoa)
        {
            // List.Remove reports whether it found the person, so this one call both tests and
            // removes.
            if (!responsaveis.Remove(pessoa))
                return DomainEventCollection.NenhumaAlteracao;

            return DomainEventCollection.Vazia;
        }
    }
}
