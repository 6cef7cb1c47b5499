using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>A link is the pair of a work front and its plan.</summary>
    public sealed record IdentidadeFrenteTrabalhoPlanejamento(IdentidadeFrenteTrabalho FrenteTrabalho, IdentidadePlanejamento Planejamento);
}
