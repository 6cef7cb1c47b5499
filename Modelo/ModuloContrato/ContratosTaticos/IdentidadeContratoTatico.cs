using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato
{
    /// <summary>Identifies a tactical contract: the micro-planning and the activity it ties.</summary>
    public sealed record IdentidadeContratoTatico(IdentidadeMicroPlanejamento MicroPlanejamento, IdentidadeAtividade Atividade);
}
