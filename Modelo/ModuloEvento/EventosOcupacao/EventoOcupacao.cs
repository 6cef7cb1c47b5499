/*
 * Holds an occupancy event with identity and type fixed at construction and, unlike the other
 * event kinds, no default value. Its name and unit of measure change through methods that return
 * NenhumaAlteracao for an unchanged value and Vazia after assigning.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao
{
    /// <summary>An occupancy event: its type, name, unit of measure.</summary>
    public sealed class EventoOcupacao
    {
        public EventoOcupacao(IdentidadeEventoOcupacao identidade, IdentidadeTipoEventoOcupacao tipoEventoOcupacao, NomeEntidade nome, UnidadeMedida unidadeMedida)
        {
            Identidade = identidade;
            TipoEventoOcupacao = tipoEventoOcupacao;
            Nome = nome;
            UnidadeMedida = unidadeMedida;
        }

        public IdentidadeEventoOcupacao Identidade { get; }

        /// <summary>
        /// Has no setter and no change method, so the type stays as constructed.
        /// </summary>
        public IdentidadeTipoEventoOcupacao TipoEventoOcupacao { get; }

        public NomeEntidade Nome { get; private set; }

        public UnidadeMedida UnidadeMedida { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            // Under static Equals two nulls are equal; otherwise NomeEntidade's own Equals
            // decides.
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarUnidadeMedida(UnidadeMedida novaUnidadeMedida)
        {
            // Compared with ==; an equal unit returns NenhumaAlteracao.
            if (UnidadeMedida == novaUnidadeMedida)
                return DomainEventCollection.NenhumaAlteracao;

            UnidadeMedida = novaUnidadeMedida;
            return DomainEventCollection.Vazia;
        }
    }
}
