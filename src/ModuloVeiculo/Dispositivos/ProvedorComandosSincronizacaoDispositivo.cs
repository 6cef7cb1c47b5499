/*
 * Maps device messages to sequences of Command objects: renaming, registration, deregistration,
 * company reassignment and work-front changes.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    public interface ProvedorComandosSincronizacaoDispositivo
    {
        IEnumerable<Command> CriarComandos(AlterarNomeDispositivo mensagem);
        /// <summary>
        /// Registration needs an int identidade next to the message; the other overloads take the
        /// message alone.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarDispositivo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarDispositivo mensagem);
        IEnumerable<Command> CriarComandos(ReassociarEmpresaDispositivo mensagem);
        IEnumerable<Command> CriarComandos(AlterarFrenteTrabalhoDispositivo mensagem);
    }
}
