/*
 * Maps occupancy-event-type messages to sequences of Command objects through four CriarComandos
 * overloads. It is the only event-type contract with a classification change besides renaming.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoOcupacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoOcupacao
{
    public interface ProvedorComandosSincronizacaoTipoEventoOcupacao
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoEventoOcupacao mensagem);

        IEnumerable<Command> CriarComandos(AlterarClassificacaoTipoEventoOcupacao mensagem);

        /// <summary>
        /// Registration takes an int identidade along with the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoEventoOcupacao mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTipoEventoOcupacao mensagem);
    }
}
