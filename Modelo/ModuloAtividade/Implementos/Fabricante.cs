namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade
{
    /// <summary>The maker of an implement, compared as written.</summary>
    public sealed record Fabricante(string Valor);
}
