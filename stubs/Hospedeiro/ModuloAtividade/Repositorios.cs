// Stand-in for the host's repositories of ModuloAtividade: one in-memory repository per repository interface.
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoReceitaOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;

namespace Hospedeiro
{
    public sealed class RepositorioAplicativoMemoria : RepositorioMemoria<Aplicativo, IdentidadeAplicativo>, RepositorioAplicativo
    {
        public RepositorioAplicativoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioAtividadeMemoria : RepositorioMemoria<Atividade, IdentidadeAtividade>, RepositorioAtividade
    {
        public RepositorioAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioFrotaAtividadeMemoria : RepositorioMemoria<FrotaAtividade, IdentidadeFrotaAtividade>, RepositorioFrotaAtividade
    {
        public RepositorioFrotaAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioImplementoMemoria : RepositorioMemoria<Implemento, IdentidadeImplemento>, RepositorioImplemento
    {
        public RepositorioImplementoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioImplementoOperacaoMemoria : RepositorioMemoria<ImplementoOperacao, IdentidadeImplementoOperacao>, RepositorioImplementoOperacao
    {
        public RepositorioImplementoOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioOperacaoMemoria : RepositorioMemoria<Operacao, IdentidadeOperacao>, RepositorioOperacao
    {
        public RepositorioOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioReceitaOperacaoMemoria : RepositorioMemoria<ReceitaOperacao, IdentidadeReceitaOperacao>, RepositorioReceitaOperacao
    {
        public RepositorioReceitaOperacaoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoAtividadeMemoria : RepositorioMemoria<TipoAtividade, IdentidadeTipoAtividade>, RepositorioTipoAtividade
    {
        public RepositorioTipoAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoImplementoMemoria : RepositorioMemoria<TipoImplemento, IdentidadeTipoImplemento>, RepositorioTipoImplemento
    {
        public RepositorioTipoImplementoMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }

    public sealed class RepositorioTipoImplementoAtividadeMemoria : RepositorioMemoria<TipoImplementoAtividade, IdentidadeTipoImplementoAtividade>, RepositorioTipoImplementoAtividade
    {
        public RepositorioTipoImplementoAtividadeMemoria(ArmazemMemoria armazem) : base(armazem)
        {
        }
    }
}
