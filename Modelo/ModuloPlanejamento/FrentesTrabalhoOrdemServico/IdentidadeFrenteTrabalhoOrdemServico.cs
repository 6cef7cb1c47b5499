using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>A link is the pair of a work front and its service order.</summary>
    public sealed record IdentidadeFrenteTrabalhoOrdemServico(IdentidadeFrenteTrabalho FrenteTrabalho, IdentidadeOrdemServico OrdemServico);
}
