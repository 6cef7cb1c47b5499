using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoPlanejamento
{
    /// <summary>The link between a work front and a plan; its identity is the whole of it.</summary>
    public sealed class FrenteTrabalhoPlanejamento
    {
        public FrenteTrabalhoPlanejamento(IdentidadeFrenteTrabalhoPlanejamento identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeFrenteTrabalhoPlanejamento Identidade { get; }
    }
}
