/*
 * Holds a tactical contract whose identity is fixed at construction, while its name, dates and
 * open flag change only through its methods. Each method compares the new value with the current
 * one and, when they match, returns NenhumaAlteracao without touching state. Otherwise it assigns
 * the value and returns Vazia, so callers can tell a no-op from a change.
 */
using System;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico
{
    /// <summary>
    /// A tactical contract: ties a micro-planning to an activity, with an optional name, optional dates, and whether it is open.
    /// </summary>
    public sealed class ContratoTatico
    {
        /// <summary>
        /// Any mix of null dates is accepted, and dataInicio is not compared with dataFim.
        /// </summary>
        public ContratoTatico(IdentidadeContratoTatico identidade, NomeEntidade nome, DateTime? dataInicio, DateTime? dataFim, bool estaAberto)
        {
            Identidade = identidade;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            EstaAberto = estaAberto;
        }

        public IdentidadeContratoTatico Identidade { get; }

        /// <summary>The name, or null when the contract has none.</summary>
        public NomeEntidade Nome { get; private set; }

        public DateTime? DataInicio { get; private set; }

        public DateTime? DataFim { get; private set; }

        public bool EstaAberto { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            // Static Equals treats two nulls as equal, so clearing a name that is already null is
            // a no-op.
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarDataInicio(DateTime? dataInicio)
        {
            // This is lifted DateTime? equality: null equals only null, and two dates compare by
            // ticks alone, so 10:00 Utc and 10:00 Local count as no change.
            if (DataInicio == dataInicio)
                return DomainEventCollection.NenhumaAlteracao;

            DataInicio = dataInicio;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarDataFim(DateTime? dataFim)
        {
            if (DataFim == dataFim)
                return DomainEventCollection.NenhumaAlteracao;

            DataFim = dataFim;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection Abrir()
        {
            if (EstaAberto)
                return DomainEventCollection.NenhumaAlteracao;

            EstaAberto = true;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection Fechar()
        {
            if (!EstaAberto)
                return DomainEventCollection.NenhumaAlteracao;

            EstaAberto = false;
            return DomainEventCollection.Vazia;
        }
    }
}
