/*
 * Contract for storing people. CriarNovaIdentidade supplies the identity for a new Pessoa, the
 * Existe queries answer checks, Restaurar loads one, and writes go through a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa
{
    /// <summary>Stores the people.</summary>
    public interface RepositorioPessoa : RepositorioInicializavel
    {
        Task<IdentidadePessoa> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadePessoa identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Takes only the name, so it cannot tell which person holds it.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        /// <summary>
        /// Checks a login on its own, apart from the password it is paired with in
        /// CredencialPessoa.
        /// </summary>
        Task<bool> LoginExiste(LoginUsuario login, CancellationToken cancellationToken);

        Task<Pessoa> Restaurar(IdentidadePessoa identidade, CancellationToken cancellationToken);

        Task Adicionar(Pessoa pessoa, WorkContext context);

        Task Salvar(Pessoa pessoa, WorkContext context);

        Task Remover(Pessoa pessoa, WorkContext context);
    }
}
