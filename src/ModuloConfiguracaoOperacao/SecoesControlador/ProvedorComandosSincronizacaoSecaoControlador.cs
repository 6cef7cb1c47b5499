/*
 * Builds synchronization commands for controller-section messages, covering the section's
 * lifecycle, its name and its configuration. Each overload returns an IEnumerable<Command> that
 * can be passed to Sincronizador.Inicializar, and none takes an identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesControlador
{
    public interface ProvedorComandosSincronizacaoSecaoControlador
    {
        IEnumerable<Command> CriarComandos(CadastrarSecaoControlador mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSecaoControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSecaoControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarConfiguracaoSecaoControlador mensagem);
    }
}
