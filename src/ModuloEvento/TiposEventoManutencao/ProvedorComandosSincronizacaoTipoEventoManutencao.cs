/*
 * Maps maintenance-event-type messages to sequences of Command objects through three CriarComandos
 * overloads: rename, register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoManutencao
{
    public interface ProvedorComandosSincronizacaoTipoEventoManutencao
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoEventoManutencao mensagem);

        /// <summary>
        /// Registration is the overload that also receives an int identidade.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoEventoManutencao mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTipoEventoManutencao mensagem);
    }
}
