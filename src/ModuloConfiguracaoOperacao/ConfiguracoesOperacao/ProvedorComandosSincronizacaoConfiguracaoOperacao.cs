/*
 * Produces synchronization commands for operation-configuration messages, covering registration,
 * unregistration and renaming. Every overload returns IEnumerable<Command> and takes only the
 * message, so no identidade is passed even on registration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ConfiguracoesOperacao
{
    public interface ProvedorComandosSincronizacaoConfiguracaoOperacao
    {
        IEnumerable<Command> CriarComandos(CadastrarConfiguracaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarConfiguracaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeConfiguracaoOperacao mensagem);
    }
}
