// Stand-in for the host's repositories of ModuloVeiculo: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;

namespace Hospedeiro
{
    public sealed class RepositorioFrotaMemoria : RepositorioMemoria<Frota, IdentidadeFrota>, RepositorioFrota
    {
        public RepositorioFrotaMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
