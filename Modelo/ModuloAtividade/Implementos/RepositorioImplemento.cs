/*
 * RepositorioImplemento only declares storage for Implemento. The reads CriarNovaIdentidade,
 * Existe, NomeExiste and Restaurar take a CancellationToken, while Adicionar, Salvar and Remover
 * take a WorkContext in its place. NomeExiste checks a NomeEntidade, so a caller can test a name
 * before using it.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento
{
    public interface RepositorioImplemento
    {
        Task<IdentidadeImplemento> CriarNovaIdentidade(CancellationToken cancellationToken);

        Task<bool> Existe(IdentidadeImplemento identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task<Implemento> Restaurar(IdentidadeImplemento identidade, CancellationToken cancellationToken);

        Task Adicionar(Implemento implemento, WorkContext context);

        Task Salvar(Implemento implemento, WorkContext context);

        Task Remover(Implemento implemento, WorkContext context);
    }
}
