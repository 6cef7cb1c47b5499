// Stand-in for the host's repositories of the activity module.
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;

namespace Hospedeiro
{
    public sealed class RepositorioOperacaoMemoria : RepositorioMemoria<Operacao, IdentidadeOperacao>, RepositorioOperacao
    {
        public RepositorioOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoAtividadeMemoria : RepositorioMemoria<TipoAtividade, IdentidadeTipoAtividade>, RepositorioTipoAtividade
    {
        public RepositorioTipoAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioAtividadeMemoria : RepositorioMemoria<Atividade, IdentidadeAtividade>, RepositorioAtividade
    {
        public RepositorioAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
