using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento
{
    /// <summary>
    /// A planning.
    /// </summary>
    public sealed class Planejamento
    {
        public Planejamento(IdentidadePlanejamento identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadePlanejamento Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
