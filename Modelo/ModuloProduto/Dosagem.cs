namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>A dosage of product per hectare.</summary>
    public sealed record Dosagem(float Valor);
}
