/*
 * Holds an alarm event whose identity and type are fixed at construction. Its name, unit of
 * measure and default value change through methods that return NenhumaAlteracao for an unchanged
 * value and Vazia after assigning a new one.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme
{
    /// <summary>An alarm event: its type, name, unit of measure and optional default value.</summary>
    public sealed class EventoAlarme
    {
        /// <summary>
        /// ValorPadrao is not a constructor argument, so a new event starts with no default value.
        /// </summary>
        public EventoAlarme(IdentidadeEventoAlarme identidade, IdentidadeTipoEventoAlarme tipoEventoAlarme, NomeEntidade nome, UnidadeMedida unidadeMedida)
        {
            Identidade = identidade;
            TipoEventoAlarme = tipoEventoAlarme;
            Nome = nome;
            UnidadeMedida = unidadeMedida;
        }

        public IdentidadeEventoAlarme Identidade { get; }

        /// <summary>
        /// Has no setter and no change method, so an event keeps the type it was built with.
        /// </summary>
        public IdentidadeTipoEventoAlarme TipoEventoAlarme { get; }

        public NomeEntidade Nome { get; private set; }

        public UnidadeMedida UnidadeMedida { get; private set; }

        /// <summary>Null when the event has no default value.</summary>
        public ValorPadrao ValorPadrao { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarUnidadeMedida(UnidadeMedida novaUnidadeMedida)
        {
            // Compared with == where the other members use Equals; an equal unit returns
            // NenhumaAlteracao.
            if (UnidadeMedida == novaUnidadeMedida)
                return DomainEventCollection.NenhumaAlteracao;

            UnidadeMedida = novaUnidadeMedida;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the default value; null clears it.</summary>
        public DomainEventCollection AlterarValorPadrao(ValorPadrao novoValorPadrao)
        {
            // Static Equals makes null against null a no-op, so clearing an absent default returns
            // NenhumaAlteracao.
            if (Equals(ValorPadrao, novoValorPadrao))
                return DomainEventCollection.NenhumaAlteracao;

            ValorPadrao = novoValorPadrao;
            return DomainEventCollection.Vazia;
        }
    }
}
