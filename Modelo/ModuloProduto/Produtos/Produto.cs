using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto
{
    /// <summary>A named product of a product type, measured in its unit.</summary>
    public sealed class Produto
    {
        public Produto(IdentidadeProduto identidade, IdentidadeTipoProduto tipoProduto, NomeEntidade nome, UnidadeProduto unidade)
        {
            Identidade = identidade;
            TipoProduto = tipoProduto;
            Nome = nome;
            Unidade = unidade;
        }

        public IdentidadeProduto Identidade { get; }

        public IdentidadeTipoProduto TipoProduto { get; }

        public NomeEntidade Nome { get; private set; }

        public UnidadeProduto Unidade { get; private set; }

        /// <summary>Gives the product another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Gives the product another unit; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarUnidade(UnidadeProduto unidade)
        {
            if (Equals(Unidade, unidade)) return DomainEventCollection.NenhumaAlteracao;

            Unidade = unidade;
            return DomainEventCollection.Vazia;
        }
    }
}
