using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato
{
    /// <summary>Identifies a strategic contract: the planning and the activity type it ties.</summary>
    public sealed record IdentidadeContratoEstrategico(IdentidadePlanejamento Planejamento, IdentidadeTipoAtividade TipoAtividade);
}
