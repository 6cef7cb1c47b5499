namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao
{
    /// <summary>Identifies a Controlador.</summary>
    public sealed record IdentidadeControlador(int Valor);
}
