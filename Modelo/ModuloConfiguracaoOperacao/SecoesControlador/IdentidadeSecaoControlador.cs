namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a SecaoControlador.</summary>
    public sealed record IdentidadeSecaoControlador(int Valor);
}
