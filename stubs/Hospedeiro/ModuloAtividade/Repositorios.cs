// Stand-in for the host's repositories of the activity module.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

namespace Hospedeiro
{
    public sealed class RepositorioOperacaoMemoria : RepositorioMemoria<Operacao, IdentidadeOperacao>, RepositorioOperacao
    {
        public RepositorioOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
