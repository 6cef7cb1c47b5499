/*
 * Contract for storing drivers. There is no CriarNovaIdentidade because the identity is the pair
 * of person and vehicle, and no Salvar because a Motorista has nothing to change after
 * construction.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista
{
    public interface RepositorioMotorista
    {
        Task<bool> Existe(IdentidadeMotorista identidade, CancellationToken cancellationToken);

        Task<Motorista> Restaurar(IdentidadeMotorista identidade, CancellationToken cancellationToken);

        Task Adicionar(Motorista motorista, WorkContext context);

        Task Remover(Motorista motorista, WorkContext context);
    }
}
