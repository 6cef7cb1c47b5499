/*
 * Maps shift messages to sequences of Command objects through seven CriarComandos overloads picked
 * by message type. They cover schedule and name changes, responsible changes,
 * ReassociarEmpresaTurno and registration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    public interface ProvedorComandosSincronizacaoTurno
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelTurno mensagem);

        IEnumerable<Command> CriarComandos(AlterarHorarioTurno mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeTurno mensagem);

        IEnumerable<Command> CriarComandos(ReassociarEmpresaTurno mensagem);

        /// <summary>
        /// Registration is the only overload here that takes an int identidade beside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTurno mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTurno mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelTurno mensagem);
    }
}
