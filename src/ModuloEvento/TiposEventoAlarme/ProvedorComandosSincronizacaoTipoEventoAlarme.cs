/*
 * Maps alarm-event-type messages to sequences of Command objects through three CriarComandos
 * overloads: rename, register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoAlarme
{
    public interface ProvedorComandosSincronizacaoTipoEventoAlarme
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoEventoAlarme mensagem);

        /// <summary>
        /// Registration carries an int identidade passed alongside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoEventoAlarme mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTipoEventoAlarme mensagem);
    }
}
