namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>The number of a controller in an operation configuration.</summary>
    public sealed record NumeroControladorConfiguracao(short Valor);
}
