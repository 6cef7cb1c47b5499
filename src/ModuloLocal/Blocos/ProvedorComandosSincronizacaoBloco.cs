/*
 * Maps block messages to sequences of Command objects through seven CriarComandos overloads chosen
 * by message type. They cover adding and removing a responsible person, area, outline and name
 * changes, and registration and unregistration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    public interface ProvedorComandosSincronizacaoBloco
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelBloco mensagem);

        IEnumerable<Command> CriarComandos(AlterarAreaBloco mensagem);

        IEnumerable<Command> CriarComandos(AlterarContornoBloco mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeBloco mensagem);

        /// <summary>
        /// Registration takes an int identidade beside the message, and the other overloads take
        /// only their message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarBloco mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarBloco mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelBloco mensagem);
    }
}
