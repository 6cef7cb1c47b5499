/*
 * Builds synchronization commands for controller messages, covering registration, unregistration,
 * and changes to the controller's name or number. Each overload returns IEnumerable<Command>, the
 * input type of Sincronizador.Inicializar, and none takes an identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.Controladores
{
    public interface ProvedorComandosSincronizacaoControlador
    {
        IEnumerable<Command> CriarComandos(CadastrarControlador mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeControlador mensagem);
        IEnumerable<Command> CriarComandos(AlterarNumeroControlador mensagem);
    }
}
