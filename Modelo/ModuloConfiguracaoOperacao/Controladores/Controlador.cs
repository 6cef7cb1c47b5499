using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador
{
    /// <summary>
    /// A controller of an application product section, known by its number.
    /// </summary>
    public sealed class Controlador
    {
        public Controlador(IdentidadeControlador identidade, IdentidadeSecaoProdutoAplicacao secaoProdutoAplicacao, NomeEntidade nome, NumeroControladorConfiguracao numeroControlador)
        {
            Identidade = identidade;
            SecaoProdutoAplicacao = secaoProdutoAplicacao;
            Nome = nome;
            NumeroControlador = numeroControlador;
        }

        public IdentidadeControlador Identidade { get; }

        public IdentidadeSecaoProdutoAplicacao SecaoProdutoAplicacao { get; }

        public NomeEntidade Nome { get; private set; }

        public NumeroControladorConfiguracao NumeroControlador { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the NumeroControlador; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNumeroControlador(NumeroControladorConfiguracao numeroControlador)
        {
            if (Equals(NumeroControlador, numeroControlador))
                return DomainEventCollection.NenhumaAlteracao;

            NumeroControlador = numeroControlador;
            return DomainEventCollection.Vazia;
        }
    }
}
