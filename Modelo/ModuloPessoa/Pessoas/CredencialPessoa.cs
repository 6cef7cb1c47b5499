using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    /// <summary>The login and password a person signs in with.</summary>
    public sealed record CredencialPessoa(LoginUsuario Login, SenhaUsuario Senha);
}
