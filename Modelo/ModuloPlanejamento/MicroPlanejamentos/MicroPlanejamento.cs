using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento
{
    /// <summary>
    /// A micro-planning of a planning.
    /// </summary>
    public sealed class MicroPlanejamento
    {
        public MicroPlanejamento(IdentidadeMicroPlanejamento identidade, IdentidadePlanejamento planejamento, NomeEntidade nome)
        {
            Identidade = identidade;
            Planejamento = planejamento;
            Nome = nome;
        }

        public IdentidadeMicroPlanejamento Identidade { get; }

        /// <summary>The planning it belongs to.</summary>
        public IdentidadePlanejamento Planejamento { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
