namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa
{
    /// <summary>Identifies a work front.</summary>
    public sealed record IdentidadeFrenteTrabalho(int Valor);
}
