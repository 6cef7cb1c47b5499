namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>The default value an event takes when none is given.</summary>
    public sealed record ValorPadrao(float Valor);
}
