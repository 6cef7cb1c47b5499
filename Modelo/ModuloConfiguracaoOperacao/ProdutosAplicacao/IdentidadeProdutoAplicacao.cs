namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a ProdutoAplicacao.</summary>
    public sealed record IdentidadeProdutoAplicacao(int Valor);
}
