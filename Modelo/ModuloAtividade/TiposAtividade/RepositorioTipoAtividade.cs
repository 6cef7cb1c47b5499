/*
 * Persistence contract for TipoAtividade. CriarNovaIdentidade supplies the key a new TipoAtividade
 * needs for its constructor, Existe and NomeExiste look up by key and by name, and Restaurar loads
 * one. Reads accept a CancellationToken, while Adicionar, Salvar and Remover take a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade
{
    public interface RepositorioTipoAtividade
    {
        Task<IdentidadeTipoAtividade> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeTipoAtividade identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<TipoAtividade> Restaurar(IdentidadeTipoAtividade identidade, CancellationToken cancellationToken);

        Task Adicionar(TipoAtividade tipoAtividade, WorkContext context);

        Task Salvar(TipoAtividade tipoAtividade, WorkContext context);

        Task Remover(TipoAtividade tipoAtividade, WorkContext context);
    }
}
