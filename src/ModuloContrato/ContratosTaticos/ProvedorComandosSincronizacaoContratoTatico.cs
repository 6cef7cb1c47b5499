/*
 * Maps tactical-contract messages to sequences of Command objects through five CriarComandos
 * overloads, chosen by the message's static type.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosTaticos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosTaticos
{
    public interface ProvedorComandosSincronizacaoContratoTatico
    {
        IEnumerable<Command> CriarComandos(AlterarNomeContratoTatico mensagem);

        IEnumerable<Command> CriarComandos(AlterarDatasContratoTatico mensagem);

        IEnumerable<Command> CriarComandos(AlterarStatusContratoTatico mensagem);

        /// <summary>
        /// Unlike the operational contract, no overload here handles an application-map change, and
        /// registration takes only the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarContratoTatico mensagem);

        IEnumerable<Command> CriarComandos(DescadastrarContratoTatico mensagem);
    }
}
