namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.ComponenteRegistrador
{
    /// <summary>A percentage, such as a product's concentration in a recipe.</summary>
    public sealed record Porcentagem(double Valor);
}
