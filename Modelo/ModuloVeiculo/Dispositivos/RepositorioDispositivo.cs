/*
 * Declares storage for Dispositivo aggregates, made initializable by extending
 * RepositorioInicializavel. Reads take a CancellationToken; Adicionar, Salvar and Remover take a
 * WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo
{
    public interface RepositorioDispositivo : RepositorioInicializavel
    {
        Task<IdentidadeDispositivo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeDispositivo identidade, CancellationToken cancellationToken);

        /// <summary>
        /// Checks by NomeEntidade only, not per company, because the signature carries no
        /// IdentidadeEmpresa.
        /// </summary>
        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Dispositivo> Restaurar(IdentidadeDispositivo identidade, CancellationToken cancellationToken);

        Task Adicionar(Dispositivo dispositivo, WorkContext context);

        Task Salvar(Dispositivo dispositivo, WorkContext context);

        Task Remover(Dispositivo dispositivo, WorkContext context);
    }
}
