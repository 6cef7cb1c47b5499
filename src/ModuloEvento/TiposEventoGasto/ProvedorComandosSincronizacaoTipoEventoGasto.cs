/*
 * Maps expense-event-type messages to sequences of Command objects through three CriarComandos
 * overloads: rename, register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoGasto
{
    public interface ProvedorComandosSincronizacaoTipoEventoGasto
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoEventoGasto mensagem);

        /// <summary>
        /// Registration carries an int identidade passed alongside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoEventoGasto mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTipoEventoGasto mensagem);
    }
}
