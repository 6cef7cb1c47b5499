/*
 * Models a maintenance event type: its identity is set once by the constructor, and its name can
 * be replaced only by AlterarNome. That method compares names with static Equals, returning
 * DomainEventCollection.NenhumaAlteracao on a match and DomainEventCollection.Vazia after storing
 * a different name.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao
{
    /// <summary>A type of maintenance event.</summary>
    public sealed class TipoEventoManutencao
    {
        public TipoEventoManutencao(IdentidadeTipoEventoManutencao identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoEventoManutencao Identidade { get; }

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
