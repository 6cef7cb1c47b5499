/*
 * Declares the storage contract for SensorProdutoAplicacao: restore one by identity, check a name,
 * and add, save or remove it within a WorkContext.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao
{
    public interface RepositorioSensorProdutoAplicacao : RepositorioInicializavel
    {
        /// <summary>
        /// The identity pairs the ProdutoAplicacao with the sensor event, so restoring needs both.
        /// The caller builds it rather than asking the repository for one.
        /// </summary>
        Task<SensorProdutoAplicacao> Restaurar(IdentidadeSensorProdutoAplicacao identidade, CancellationToken cancellationToken);

        Task<bool> NomeExiste(NomeEntidade nome, CancellationToken cancellationToken);

        Task Adicionar(SensorProdutoAplicacao sensorProdutoAplicacao, WorkContext context);

        Task Salvar(SensorProdutoAplicacao sensorProdutoAplicacao, WorkContext context);

        Task Remover(SensorProdutoAplicacao sensorProdutoAplicacao, WorkContext context);
    }
}
