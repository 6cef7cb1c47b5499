/*
 * Maps occupancy-event messages to sequences of Command objects through four CriarComandos
 * overloads. Unlike the other event contracts, it has no default-value change.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    public interface ProvedorComandosSincronizacaoEventoOcupacao
    {
        IEnumerable<Command> CriarComandos(AlterarNomeEventoOcupacao mensagem);

        IEnumerable<Command> CriarComandos(AlterarUnidadeMedidaEventoOcupacao mensagem);

        /// <summary>
        /// Registration takes an int identidade as well as the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEventoOcupacao mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEventoOcupacao mensagem);
    }
}
