/*
 * Models an alarm event type whose identity is fixed at construction and whose name changes only
 * through AlterarNome. AlterarNome returns DomainEventCollection.NenhumaAlteracao when the new
 * name equals the current one under null-tolerant static Equals; otherwise it stores the name and
 * returns DomainEventCollection.Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme
{
    /// <summary>A type of alarm event.</summary>
    public sealed class TipoEventoAlarme
    {
        public TipoEventoAlarme(IdentidadeTipoEventoAlarme identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeTipoEventoAlarme Identidade { get; }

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
