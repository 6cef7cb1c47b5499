// Stand-in for the host's repositories of strategic, tactical and operational contracts and of
// the recipes of operational contracts, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoOperacional;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoTatico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoReceitaContratoOperacional;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;

namespace Hospedeiro
{
    public sealed class RepositorioContratoEstrategicoMemoria : RepositorioMemoria<ContratoEstrategico, IdentidadeContratoEstrategico>, RepositorioContratoEstrategico
    {
        public RepositorioContratoEstrategicoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioContratoTaticoMemoria : RepositorioMemoria<ContratoTatico, IdentidadeContratoTatico>, RepositorioContratoTatico
    {
        public RepositorioContratoTaticoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioContratoOperacionalMemoria : RepositorioMemoria<ContratoOperacional, IdentidadeContratoOperacional>, RepositorioContratoOperacional
    {
        public RepositorioContratoOperacionalMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioLeituraContratoOperacionalMemoria : RepositorioMemoria<ContratoOperacional, IdentidadeContratoOperacional>, RepositorioLeituraContratoOperacional
    {
        public RepositorioLeituraContratoOperacionalMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioReceitaContratoOperacionalMemoria : RepositorioMemoria<ReceitaContratoOperacional, IdentidadeReceitaContratoOperacional>, RepositorioReceitaContratoOperacional
    {
        public RepositorioReceitaContratoOperacionalMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
