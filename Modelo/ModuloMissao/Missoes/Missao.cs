/*
 * Models a mission identified by an IdentidadeMissao. It starts open, with no name, dates or
 * application map. Name, start and end dates, open state and map change only through its methods.
 * Each returns DomainEventCollection.NenhumaAlteracao when the requested state is already in
 * place, and otherwise DomainEventCollection.Vazia after updating. RemoveNome and
 * RemoveMapaAplicacao pass null to the matching Alterar method, so they follow its comparison
 * rules.
 */
using System;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao
{
    /// <summary>
    /// A mission: an operational contract carried out on a field, with an optional name, optional
    /// dates, whether it is open, and an optional application map. A new mission is open.
    /// </summary>
    public sealed class Missao
    {
        public Missao(IdentidadeMissao identidade)
        {
            Identidade = identidade;
            EstaAberta = true;
        }

        public IdentidadeMissao Identidade { get; }

        /// <summary>The name, or null when the mission has none.</summary>
        public NomeEntidade Nome { get; private set; }

        public DateTime? DataInicio { get; private set; }

        public DateTime? DataFim { get; private set; }

        public bool EstaAberta { get; private set; }

        /// <summary>The application map, or null when there is none.</summary>
        public string MapaAplicacao { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoveNome()
        {
            // On a mission with no name, null equals null, so this returns NenhumaAlteracao.
            return AlterarNome(null);
        }

        public DomainEventCollection AlterarDataInicio(DateTime? dataInicio)
        {
            // Lifted == on DateTime?: two nulls are equal, and null against a date differs. Two
            // dates compare by ticks only, so the same ticks with a different DateTimeKind count
            // as no change.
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
            // Right after construction the mission is already open, so calling Abrir then returns
            // NenhumaAlteracao.
            if (EstaAberta)
                return DomainEventCollection.NenhumaAlteracao;

            EstaAberta = true;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection Fechar()
        {
            if (!EstaAberta)
                return DomainEventCollection.NenhumaAlteracao;

            EstaAberta = false;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarMapaAplicacao(string mapaAplicacao)
        {
            // String == compares content ordinally, so a separate string with the same characters
            // reports NenhumaAlteracao. Null against any non-null string is a change.
            if (MapaAplicacao == mapaAplicacao)
                return DomainEventCollection.NenhumaAlteracao;

            MapaAplicacao = mapaAplicacao;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection RemoveMapaAplicacao()
        {
            return AlterarMapaAplicacao(null);
        }
    }
}
