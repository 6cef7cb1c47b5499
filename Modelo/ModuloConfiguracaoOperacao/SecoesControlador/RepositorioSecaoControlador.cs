/*
 * Declares the storage contract for SecaoControlador: identities come from CriarNovaIdentidade, a
 * section is restored by identity or its name is checked, and writes go through a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador
{
    public interface RepositorioSecaoControlador : RepositorioInicializavel
    {
        /// <summary>
        /// The returned identity is what a new SecaoControlador is built with, since its
        /// constructor takes the identity as its first argument.
        /// </summary>
        Task<IdentidadeSecaoControlador> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<SecaoControlador> Restaurar(IdentidadeSecaoControlador identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SecaoControlador secaoControlador, WorkContext context);

        Task Salvar(SecaoControlador secaoControlador, WorkContext context);

        Task Remover(SecaoControlador secaoControlador, WorkContext context);
    }
}
