/*
 * Models an occupancy event type with a fixed identity, a name and a classification, both required
 * by the constructor. AlterarNome and AlterarClassificacao each compare the new value with the
 * current one. On a match they return DomainEventCollection.NenhumaAlteracao without touching
 * state; otherwise they store the value and return DomainEventCollection.Vazia.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao
{
    /// <summary>A type of occupancy event, with its classification.</summary>
    public sealed class TipoEventoOcupacao
    {
        public TipoEventoOcupacao(IdentidadeTipoEventoOcupacao identidade, NomeEntidade nome, ClassificacaoTipoEventoOcupacao classificacao)
        {
            Identidade = identidade;
            Nome = nome;
            Classificacao = classificacao;
        }

        public IdentidadeTipoEventoOcupacao Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public ClassificacaoTipoEventoOcupacao Classificacao { get; private set; }

        public DomainEventCollection AlterarNome(NomeEntidade novoNome)
        {
            if (Equals(Nome, novoNome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = novoNome;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarClassificacao(ClassificacaoTipoEventoOcupacao novaClassificacao)
        {
            // Enum values compare by value, so moving Produtiva to Produtiva reports
            // NenhumaAlteracao while Produtiva to Auxiliar stores Auxiliar and reports Vazia.
            if (Classificacao == novaClassificacao)
                return DomainEventCollection.NenhumaAlteracao;

            Classificacao = novaClassificacao;
            return DomainEventCollection.Vazia;
        }
    }
}
