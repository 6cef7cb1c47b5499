/*
 * Maps role messages to sequences of Command objects, with one overload per message type.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    public interface ProvedorComandosSincronizacaoCargo
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelCargo mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeCargo mensagem);
        /// <summary>
        /// Registration also receives an int identidade with the message, so the caller must
        /// already hold that value before asking for the commands.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarCargo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarCargo mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelCargo mensagem);
    }
}
