namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>The amount of a recipe applied per hectare.</summary>
    public sealed record Dosagem(float Valor);
}
