/*
 * Declares the storage contract for SensorSecaoProdutoAplicacao: restoring by identity and
 * checking names can be cancelled, while add, save and remove run within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao
{
    public interface RepositorioSensorSecaoProdutoAplicacao : RepositorioInicializavel
    {
        /// <summary>
        /// The identity is the SecaoProdutoAplicacao plus the sensor event; because it is a record,
        /// two identities built from equal parts are equal.
        /// </summary>
        Task<SensorSecaoProdutoAplicacao> Restaurar(IdentidadeSensorSecaoProdutoAplicacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao, WorkContext context);

        Task Salvar(SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao, WorkContext context);

        Task Remover(SensorSecaoProdutoAplicacao sensorSecaoProdutoAplicacao, WorkContext context);
    }
}
