using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico
{
    /// <summary>
    /// A service order of a micro-planning.
    /// </summary>
    public sealed class OrdemServico
    {
        public OrdemServico(IdentidadeOrdemServico identidade, IdentidadeMicroPlanejamento microPlanejamento, NomeEntidade nome)
        {
            Identidade = identidade;
            MicroPlanejamento = microPlanejamento;
            Nome = nome;
        }

        public IdentidadeOrdemServico Identidade { get; }

        /// <summary>The micro-planning it belongs to.</summary>
        public IdentidadeMicroPlanejamento MicroPlanejamento { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
