using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao
{
    /// <summary>
    /// A section of an application product: its width and its offsets from the product's origin.
    /// </summary>
    public sealed class SecaoProdutoAplicacao
    {
        public SecaoProdutoAplicacao(IdentidadeSecaoProdutoAplicacao identidade, IdentidadeProdutoAplicacao produtoAplicacao, NomeEntidade nome, float deslocamentoX, float deslocamentoY, Metre largura)
        {
            Identidade = identidade;
            ProdutoAplicacao = produtoAplicacao;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public IdentidadeSecaoProdutoAplicacao Identidade { get; }

        public IdentidadeProdutoAplicacao ProdutoAplicacao { get; }

        public NomeEntidade Nome { get; private set; }

        public float DeslocamentoX { get; private set; }

        public float DeslocamentoY { get; private set; }

        public Metre Largura { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the Largura; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarLargura(Metre largura)
        {
            if (Equals(Largura, largura))
                return DomainEventCollection.NenhumaAlteracao;

            Largura = largura;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets both offsets; reports no change when both already hold those values.</summary>
        public DomainEventCollection AlterarDeslocamentoSecao(float deslocamentoX, float deslocamentoY)
        {
            if (DeslocamentoX == deslocamentoX && DeslocamentoY == deslocamentoY)
                return DomainEventCollection.NenhumaAlteracao;

            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            return DomainEventCollection.Vazia;
        }
    }
}
