/*
 * Models an expense event type whose identity never changes after construction, while AlterarNome
 * may replace its name. A name equal to the current one, null included, yields
 * DomainEventCollection.NenhumaAlteracao with nothing changed; any other name is stored and
 * DomainEventCollection.Vazia is returned.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto
{
    /// <summary>A type of expense event.</summary>
    public sealed class TipoEventoGasto
    {
        public TipoEventoGasto(IdentidadeTipoEventoGasto identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoEventoGasto Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }
    }
}
