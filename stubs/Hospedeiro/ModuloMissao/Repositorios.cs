// Stand-in for the host's repositories of missions and of their recipes, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;

namespace Hospedeiro
{
    public sealed class RepositorioMissaoMemoria : RepositorioMemoria<Missao, IdentidadeMissao>, RepositorioMissao
    {
        public RepositorioMissaoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioLeituraMissaoMemoria : RepositorioMemoria<Missao, IdentidadeMissao>, RepositorioLeituraMissao
    {
        public RepositorioLeituraMissaoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioReceitaMissaoMemoria : RepositorioMemoria<ReceitaMissao, IdentidadeReceitaMissao>, RepositorioReceitaMissao
    {
        public RepositorioReceitaMissaoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
