using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoSensor
{
    /// <summary>
    /// A kind of reading a sensor gives.
    /// </summary>
    public sealed class EventoSensor
    {
        public EventoSensor(IdentidadeEventoSensor identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeEventoSensor Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
