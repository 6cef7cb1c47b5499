// Stand-in for the host's repositories of the event module.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;

namespace Hospedeiro
{
    public sealed class RepositorioEventoSensorMemoria : RepositorioMemoria<EventoSensor, IdentidadeEventoSensor>, RepositorioEventoSensor
    {
        public RepositorioEventoSensorMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
