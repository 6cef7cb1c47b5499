/*
 * Persistence contract for TipoImplemento. CriarNovaIdentidade gives the key its constructor
 * requires, Existe and NomeExiste look up by key and by name, and Restaurar loads one. Reads
 * accept a CancellationToken, while Adicionar, Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento
{
    public interface RepositorioTipoImplemento
    {
        Task<IdentidadeTipoImplemento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoImplemento identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<TipoImplemento> Restaurar(IdentidadeTipoImplemento identidade, CancellationToken cancellationToken);

        Task Adicionar(TipoImplemento tipoImplemento, WorkContext context);

        Task Salvar(TipoImplemento tipoImplemento, WorkContext context);

        Task Remover(TipoImplemento tipoImplemento, WorkContext context);
    }
}
