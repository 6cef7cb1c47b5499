/*
 * InicializarDados is a command carrying one bool, PreencherComDados; ObterVersao is a query with
 * no input whose result is a Dados.Versao.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento
{
    public sealed class InicializarDados : Command
    {
        public InicializarDados(bool preencherComDados)
        {
            PreencherComDados = preencherComDados;
        }

        public bool PreencherComDados { get; }
    }

    public sealed class ObterVersao : Query<Dados.Versao>
    {
    }
}
