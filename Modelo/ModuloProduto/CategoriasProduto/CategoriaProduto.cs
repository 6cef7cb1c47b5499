using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoCategoriaProduto
{
    /// <summary>A named category of product types.</summary>
    public sealed class CategoriaProduto
    {
        public CategoriaProduto(IdentidadeCategoriaProduto identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeCategoriaProduto Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Gives the product category another name; nothing changes when it already has this one.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome)) return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
