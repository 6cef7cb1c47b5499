// Stand-in for the host's version table: one record in the in-memory store.
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao.Versionamento;

namespace Hospedeiro.ModuloVersionamento
{
    /// <summary>A store whose structure was never created has no version.</summary>
    public sealed class RepositorioVersaoMemoria : RepositorioVersao, RepositorioLeituraVersao, RepositorioInicializavel
    {
        private const string Chave = "Versao";
        private readonly ArmazemMemoria armazem;

        public RepositorioVersaoMemoria(ArmazemMemoria armazem)
        {
            this.armazem = armazem;
        }

        public Task CriarEstrutura(CancellationToken cancellationToken)
        {
            armazem.CriarTabela(typeof(Versao));
            return Task.CompletedTask;
        }

        public Task<Versao> Restaurar(CancellationToken cancellationToken)
        {
            return Task.FromResult(armazem.TemTabela(typeof(Versao)) ? (Versao)armazem.Ler(typeof(Versao), Chave) : null);
        }

        public Task Adicionar(Versao versao, WorkContext context)
        {
            context.Enlist(() => armazem.Gravar(typeof(Versao), Chave, versao));
            return Task.CompletedTask;
        }

        public Task Salvar(Versao versao, WorkContext context)
        {
            return Adicionar(versao, context);
        }
    }
}
