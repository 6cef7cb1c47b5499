/*
 * Maps fleet messages to sequences of Command objects: adding and removing a responsible,
 * renaming, checklist reassignment, registration and deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Frotas
{
    public interface ProvedorComandosSincronizacaoFrota
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelFrota mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeFrota mensagem);
        /// <summary>
        /// This overload accepts a vehicle checklist reassignment message, so that message type is
        /// also handled through the fleet provider.
        /// </summary>
        IEnumerable<Command> CriarComandos(ReassociarChecklistVeiculo mensagem);
        /// <summary>
        /// Registration needs an int identidade next to the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFrota mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarFrota mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelFrota mensagem);
    }
}
