/*
 * Models a sensor event type whose identity is fixed by the constructor and whose name changes
 * only through AlterarNome. An equal name, compared by null-tolerant static Equals, returns
 * DomainEventCollection.NenhumaAlteracao; a different one is stored and
 * DomainEventCollection.Vazia is returned.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor
{
    /// <summary>A type of sensor event.</summary>
    public sealed class TipoEventoSensor
    {
        public TipoEventoSensor(IdentidadeTipoEventoSensor identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoEventoSensor Identidade { get; }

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
