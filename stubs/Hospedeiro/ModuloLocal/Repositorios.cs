// Stand-in for the host's repositories of farms, blocks and fields, kept in the in-memory store.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;

namespace Hospedeiro
{
    public sealed class RepositorioFazendaMemoria : RepositorioMemoria<Fazenda, IdentidadeFazenda>, RepositorioFazenda
    {
        public RepositorioFazendaMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioBlocoMemoria : RepositorioMemoria<Bloco, IdentidadeBloco>, RepositorioBloco
    {
        public RepositorioBlocoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }

    public sealed class RepositorioTalhaoMemoria : RepositorioMemoria<Talhao, IdentidadeTalhao>, RepositorioTalhao
    {
        public RepositorioTalhaoMemoria(ArmazemMemoria armazem) : base(armazem) { }
    }
}
