/*
 * Accepts work-front history entries for storage; it declares no method to read, update or remove
 * them.
 */
using System.Threading.Tasks;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoRegistroFrenteTrabalhoVeiculo
{
    public interface RepositorioRegistroFrenteTrabalhoVeiculo : RepositorioInicializavel
    {
        Task Adicionar(RegistroFrenteTrabalhoVeiculo registro, WorkContext context);
    }
}
