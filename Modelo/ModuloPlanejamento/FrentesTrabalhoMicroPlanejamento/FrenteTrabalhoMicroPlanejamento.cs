using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoMicroPlanejamento
{
    /// <summary>The link between a work front and a micro-plan; its identity is the whole of it.</summary>
    public sealed class FrenteTrabalhoMicroPlanejamento
    {
        public FrenteTrabalhoMicroPlanejamento(IdentidadeFrenteTrabalhoMicroPlanejamento identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeFrenteTrabalhoMicroPlanejamento Identidade { get; }
    }
}
