using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoTipoProduto
{
    /// <summary>A named type of product, within a product category.</summary>
    public sealed class TipoProduto
    {
        public TipoProduto(IdentidadeTipoProduto identidade, IdentidadeCategoriaProduto categoriaProduto, NomeEntidade nome)
        {
            Identidade = identidade;
            CategoriaProduto = categoriaProduto;
            Nome = nome;
        }

        public IdentidadeTipoProduto Identidade { get; }

        public IdentidadeCategoriaProduto CategoriaProduto { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the product type another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
