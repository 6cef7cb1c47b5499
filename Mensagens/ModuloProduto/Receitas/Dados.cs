
namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas.Dados
{
    /// <summary>The number of records that refer to a recipe.</summary>
    public sealed class SomaReferenciasReceita
    {
        public SomaReferenciasReceita(long total)
        {
            Total = total;
        }

        public long Total { get; }
    }
}
