/*
 * Maps sensor-event-type messages to sequences of Command objects through three CriarComandos
 * overloads: rename, register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoSensor;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoSensor
{
    public interface ProvedorComandosSincronizacaoTipoEventoSensor
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoEventoSensor mensagem);

        /// <summary>
        /// Registration carries an int identidade passed alongside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoEventoSensor mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTipoEventoSensor mensagem);
    }
}
