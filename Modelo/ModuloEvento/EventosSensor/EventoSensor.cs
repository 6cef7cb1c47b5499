/*
 * Holds a sensor event whose identity and type are fixed at construction, while its name, unit of
 * measure and default value change only through the Alterar methods. Each Alterar method compares
 * the new value with the current one. When they match it returns
 * DomainEventCollection.NenhumaAlteracao and leaves state untouched; otherwise it stores the value
 * and returns DomainEventCollection.Vazia. ValorPadrao starts null because the constructor never
 * sets it.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor
{
    /// <summary>A sensor event: its type, name, unit of measure and optional default value.</summary>
    public sealed class EventoSensor
    {
        public EventoSensor(IdentidadeEventoSensor identidade, IdentidadeTipoEventoSensor tipoEventoSensor, NomeEntidade nome, UnidadeMedida unidadeMedida)
        {
            Identidade = identidade;
            TipoEventoSensor = tipoEventoSensor;
            Nome = nome;
            UnidadeMedida = unidadeMedida;
        }

        public IdentidadeEventoSensor Identidade { get; }

        public IdentidadeTipoEventoSensor TipoEventoSensor { get; }

        public NomeEntidade Nome { get; private set; }

        public UnidadeMedida UnidadeMedida { get; private set; }

        /// <summary>Null when the event has no default value.</summary>
        public ValorPadrao ValorPadrao { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            // Static Equals tolerates nulls: null against null is no change, while null against a
            // name, either way round, is a change.
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarUnidadeMedida(UnidadeMedida novaUnidadeMedida)
        {
            if (UnidadeMedida == novaUnidadeMedida)
                return DomainEventCollection.NenhumaAlteracao;

            UnidadeMedida = novaUnidadeMedida;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the default value; null clears it.</summary>
        public DomainEventCollection AlterarValorPadrao(ValorPadrao novoValorPadrao)
        {
            // Null against null counts as equal, so clearing a default that is already absent
            // reports NenhumaAlteracao.
            if (Equals(ValorPadrao, novoValorPadrao))
                return DomainEventCollection.NenhumaAlteracao;

            ValorPadrao = novoValorPadrao;
            return DomainEventCollection.Vazia;
        }
    }
}
