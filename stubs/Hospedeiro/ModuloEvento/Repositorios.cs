// Stand-in for the host's repositories of ModuloEvento: the event types and events kept in the in-memory store.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoAlarme;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoGasto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoManutencao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoOcupacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoSensor;

namespace Hospedeiro
{
    public sealed class RepositorioEventoAlarmeMemoria : RepositorioMemoria<EventoAlarme, IdentidadeEventoAlarme>, RepositorioEventoAlarme
    {
        public RepositorioEventoAlarmeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioEventoGastoMemoria : RepositorioMemoria<EventoGasto, IdentidadeEventoGasto>, RepositorioEventoGasto
    {
        public RepositorioEventoGastoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioEventoManutencaoMemoria : RepositorioMemoria<EventoManutencao, IdentidadeEventoManutencao>, RepositorioEventoManutencao
    {
        public RepositorioEventoManutencaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioEventoOcupacaoMemoria : RepositorioMemoria<EventoOcupacao, IdentidadeEventoOcupacao>, RepositorioEventoOcupacao
    {
        public RepositorioEventoOcupacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioEventoSensorMemoria : RepositorioMemoria<EventoSensor, IdentidadeEventoSensor>, RepositorioEventoSensor
    {
        public RepositorioEventoSensorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoEventoAlarmeMemoria : RepositorioMemoria<TipoEventoAlarme, IdentidadeTipoEventoAlarme>, RepositorioTipoEventoAlarme
    {
        public RepositorioTipoEventoAlarmeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoEventoGastoMemoria : RepositorioMemoria<TipoEventoGasto, IdentidadeTipoEventoGasto>, RepositorioTipoEventoGasto
    {
        public RepositorioTipoEventoGastoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoEventoManutencaoMemoria : RepositorioMemoria<TipoEventoManutencao, IdentidadeTipoEventoManutencao>, RepositorioTipoEventoManutencao
    {
        public RepositorioTipoEventoManutencaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoEventoOcupacaoMemoria : RepositorioMemoria<TipoEventoOcupacao, IdentidadeTipoEventoOcupacao>, RepositorioTipoEventoOcupacao
    {
        public RepositorioTipoEventoOcupacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoEventoSensorMemoria : RepositorioMemoria<TipoEventoSensor, IdentidadeTipoEventoSensor>, RepositorioTipoEventoSensor
    {
        public RepositorioTipoEventoSensorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
