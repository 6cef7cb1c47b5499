/*
 * Maps operational-contract messages to sequences of Command objects, with one CriarComandos
 * overload per message type. The compiler picks the overload from the static type of the message
 * passed in.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosOperacionais;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosOperacionais
{
    public interface ProvedorComandosSincronizacaoContratoOperacional
    {
        IEnumerable<Command> CriarComandos(AlterarNomeContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(AlterarMapaAplicacaoContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(AlterarDatasContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(AlterarStatusContratoOperacional mensagem);

        /// <summary>
        /// Registration here takes only the message, with no separate int identidade like the
        /// company or location contracts take.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarContratoOperacional mensagem);

        IEnumerable<Command> CriarComandos(DescadastrarContratoOperacional mensagem);
    }
}
