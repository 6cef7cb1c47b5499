// Stand-in for the host's repositories of the operation configurations, their products, sections, controllers and sensors.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorProdutoAplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;

namespace Hospedeiro
{
    public sealed class RepositorioConfiguracaoOperacaoMemoria : RepositorioMemoria<ConfiguracaoOperacao, IdentidadeConfiguracaoOperacao>, RepositorioConfiguracaoOperacao
    {
        public RepositorioConfiguracaoOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioProdutoAplicacaoMemoria : RepositorioMemoria<ProdutoAplicacao, IdentidadeProdutoAplicacao>, RepositorioProdutoAplicacao
    {
        public RepositorioProdutoAplicacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSecaoProdutoAplicacaoMemoria : RepositorioMemoria<SecaoProdutoAplicacao, IdentidadeSecaoProdutoAplicacao>, RepositorioSecaoProdutoAplicacao
    {
        public RepositorioSecaoProdutoAplicacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioControladorMemoria : RepositorioMemoria<Controlador, IdentidadeControlador>, RepositorioControlador
    {
        public RepositorioControladorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSecaoControladorMemoria : RepositorioMemoria<SecaoControlador, IdentidadeSecaoControlador>, RepositorioSecaoControlador
    {
        public RepositorioSecaoControladorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSensorConfiguracaoOperacaoMemoria : RepositorioMemoria<SensorConfiguracaoOperacao, IdentidadeSensorConfiguracaoOperacao>, RepositorioSensorConfiguracaoOperacao
    {
        public RepositorioSensorConfiguracaoOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSensorControladorMemoria : RepositorioMemoria<SensorControlador, IdentidadeSensorControlador>, RepositorioSensorControlador
    {
        public RepositorioSensorControladorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSensorProdutoAplicacaoMemoria : RepositorioMemoria<SensorProdutoAplicacao, IdentidadeSensorProdutoAplicacao>, RepositorioSensorProdutoAplicacao
    {
        public RepositorioSensorProdutoAplicacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioSensorSecaoProdutoAplicacaoMemoria : RepositorioMemoria<SensorSecaoProdutoAplicacao, IdentidadeSensorSecaoProdutoAplicacao>, RepositorioSensorSecaoProdutoAplicacao
    {
        public RepositorioSensorSecaoProdutoAplicacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
