namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa
{
    /// <summary>A person's password, compared as written.</summary>
    public sealed record SenhaUsuario(string Valor);
}
