/*
 * Produces synchronization commands for implement-operation messages, covering registration,
 * removal, characteristic changes and implement recommendations. Results are IEnumerable<Command>,
 * matching Sincronizador.Inicializar's input. Every overload takes only the message, including the
 * one for registration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ImplementosOperacao
{
    public interface ProvedorComandosSincronizacaoImplementoOperacao
    {
        IEnumerable<Command> CriarComandos(CadastrarImplementoOperacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarImplementoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarCaracteristicasImplementoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarRecomendacaoImplemento mensagem);
    }
}
