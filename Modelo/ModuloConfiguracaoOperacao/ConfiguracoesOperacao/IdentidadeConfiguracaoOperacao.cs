namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a ConfiguracaoOperacao.</summary>
    public sealed record IdentidadeConfiguracaoOperacao(int Valor);
}
