/*
 * Declares the storage contract for Controlador: reserve an identity, look it up by identity or by
 * name, then add, save or remove within a WorkContext. Reads take a CancellationToken, while
 * writes take the WorkContext instead.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador
{
    public interface RepositorioControlador : RepositorioInicializavel
    {
        /// <summary>
        /// Identities are handed out by the repository rather than made by the caller.
        /// </summary>
        Task<IdentidadeControlador> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeControlador identidade, CancellationToken cancellationToken);

        Task<Controlador> Restaurar(IdentidadeControlador identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(Controlador controlador, WorkContext context);

        Task Salvar(Controlador controlador, WorkContext context);

        Task Remover(Controlador controlador, WorkContext context);
    }
}
