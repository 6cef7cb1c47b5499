namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    /// <summary>Identifies an activity type.</summary>
    public sealed record IdentidadeTipoAtividade(int Valor);
}
