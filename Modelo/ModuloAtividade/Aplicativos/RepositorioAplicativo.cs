/*
 * RepositorioAplicativo only declares storage for Aplicativo. The reads CriarNovaIdentidade,
 * Existe, NomeExiste and Restaurar take a CancellationToken, while the writes Adicionar, Salvar
 * and Remover take a WorkContext in its place. NomeExiste checks a NomeEntidade, so a caller can
 * test a name before using it.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo
{
    public interface RepositorioAplicativo
    {
        Task<IdentidadeAplicativo> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeAplicativo identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Aplicativo> Restaurar(IdentidadeAplicativo identidade, CancellationToken cancellationToken);

        Task Adicionar(Aplicativo aplicativo, WorkContext context);

        Task Salvar(Aplicativo aplicativo, WorkContext context);

        Task Remover(Aplicativo aplicativo, WorkContext context);
    }
}
