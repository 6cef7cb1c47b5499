using System;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional
{
    /// <summary>
    /// An operational contract: ties a service order to an operation, with an optional name, optional dates, whether it is open, and an optional application map.
    /// </summary>
    public sealed class ContratoOperacional
    {
        /// <param name="mapaAplicacao">The application map as messages carry it (a string), or null.</param>
        public ContratoOperacional(IdentidadeContratoOperacional identidade, NomeEntidade nome, DateTime? dataInicio, DateTime? dataFim, bool estaAberto, object mapaAplicacao)
        {
            Identidade = identidade;
            Nome = nome;
            DataInicio = dataInicio;
            DataFim = dataFim;
            EstaAberto = estaAberto;
            MapaAplicacao = (string)mapaAplicacao;
        }

        public IdentidadeContratoOperacional Identidade { get; }

        /// <summary>The name, or null when the contract has none.</summary>
        public NomeEntidade Nome { get; private set; }

        public DateTime? DataInicio { get; private set; }

        public DateTime? DataFim { get; private set; }

        public bool EstaAberto { get; private set; }

        /// <summary>The application map, or null when there is none.</summary>
        public string MapaAplicacao { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarDataInicio(DateTime? dataInicio)
        {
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

        public DomainEventCollection AlterarMapaAplicacao(string mapaAplicacao)
        {
            if (MapaAplicacao == mapaAplicacao)
                return DomainEventCollection.NenhumaAlteracao;

            MapaAplicacao = mapaAplicacao;
            return DomainEventCollection.Vazia;
        }
    }
}
