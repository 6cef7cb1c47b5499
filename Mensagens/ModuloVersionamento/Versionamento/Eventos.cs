/*
 * DadosInicializados and DadosAtualizados have the same shape, one version string set by the
 * constructor, so only the type tells an initialisation from an update.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVersionamento.Versionamento.Eventos
{
    public sealed class DadosInicializados : EventMessage
    {
        public DadosInicializados(string versao)
        {
            Versao = versao;
        }

        public string Versao { get; }
    }

    public sealed class DadosAtualizados : EventMessage
    {
        public DadosAtualizados(string versao)
        {
            Versao = versao;
        }

        public string Versao { get; }
    }
}
