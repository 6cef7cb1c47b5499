using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoReceita
{
    /// <summary>
    /// A recipe of products.
    /// </summary>
    public sealed class Receita
    {
        public Receita(IdentidadeReceita identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeReceita Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
