/*
 * Maps planning messages to sequences of Command objects: adding and removing a responsible,
 * renaming, registration and deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Planejamentos
{
    public interface ProvedorComandosSincronizacaoPlanejamento
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomePlanejamento mensagem);
        /// <summary>
        /// Registration needs an int identidade next to the message; the other overloads take the
        /// message alone.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarPlanejamento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelPlanejamento mensagem);
    }
}
