/*
 * Maps micro-planning messages to sequences of Command objects: adding and removing a responsible,
 * name and short-name changes, registration and deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{
    public interface ProvedorComandosSincronizacaoMicroPlanejamento
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelMicroPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeMicroPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeCurtoMicroPlanejamento mensagem);
        /// <summary>
        /// Registration needs an int identidade next to the message; the other overloads take the
        /// message alone.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarMicroPlanejamento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarMicroPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelMicroPlanejamento mensagem);
    }
}
