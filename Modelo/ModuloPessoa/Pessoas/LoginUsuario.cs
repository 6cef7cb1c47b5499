namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>A person's login, compared as written.</summary>
    public sealed record LoginUsuario(string Valor);
}
