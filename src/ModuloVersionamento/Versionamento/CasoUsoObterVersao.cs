/*
 * Answers a version query from the read repository, giving the stored version as text with its
 * last update time, or an empty result when no version is stored.
 */
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVersionamento.AgregadoVersao;
using Dados = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVersionamento.Versionamento
{
    internal sealed class CasoUsoObterVersao : QueryHandler<ObterVersao, Dados.Versao>
    {
        private readonly RepositorioLeituraVersao repositorioVersao;

        public CasoUsoObterVersao(RepositorioLeituraVersao repositorioVersao)
        {
            this.repositorioVersao = repositorioVersao;
        }

        public async Task<Dados.Versao> Handle(ObterVersao request, CancellationToken cancellationToken)
        {
            var versao = await repositorioVersao.Restaurar(cancellationToken).NoSync();

            // With no stored version the parameterless Dados.Versao is returned instead of null,
            // so the caller always receives an object.
            return versao != null ? new Dados.Versao(versao.Valor.ToString(), versao.UltimaAtualizacao) : new Dados.Versao();
        }
    }
}
