namespace Solribex.Capacidade.Dominio.Estrutura.Modelo
{
    /// <summary>The number of a sensor on its device.</summary>
    public sealed record NumeroSensor(int Valor);
}
