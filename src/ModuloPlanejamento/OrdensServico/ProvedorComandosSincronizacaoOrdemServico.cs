/*
 * Maps service-order messages to sequences of Command objects: adding and removing a responsible,
 * name and short-name changes, registration and deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    public interface ProvedorComandosSincronizacaoOrdemServico
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelOrdemServico mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeOrdemServico mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeCurtoOrdemServico mensagem);
        /// <summary>
        /// Registration needs an int identidade next to the message; the other overloads take the
        /// message alone.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarOrdemServico mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarOrdemServico mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelOrdemServico mensagem);
    }
}
