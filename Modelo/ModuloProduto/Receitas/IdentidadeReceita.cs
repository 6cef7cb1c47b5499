namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloProduto
{
    public sealed record IdentidadeReceita(int Valor);
}
