using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoOrdemServico
{
    /// <summary>The link between a work front and a service order; its identity is the whole of it.</summary>
    public sealed class FrenteTrabalhoOrdemServico
    {
        public FrenteTrabalhoOrdemServico(IdentidadeFrenteTrabalhoOrdemServico identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeFrenteTrabalhoOrdemServico Identidade { get; }
    }
}
