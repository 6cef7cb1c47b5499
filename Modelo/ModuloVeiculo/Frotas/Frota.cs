using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota
{
    public sealed class Frota
    {
        public Frota(IdentidadeFrota identidade, NomeEntidade nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public IdentidadeFrota Identidade { get; }

        public NomeEntidade Nome { get; private set; }
    }
}
