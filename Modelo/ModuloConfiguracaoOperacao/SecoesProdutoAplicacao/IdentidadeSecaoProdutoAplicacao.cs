namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SecaoProdutoAplicacao.</summary>
    public sealed record IdentidadeSecaoProdutoAplicacao(int Valor);
}
