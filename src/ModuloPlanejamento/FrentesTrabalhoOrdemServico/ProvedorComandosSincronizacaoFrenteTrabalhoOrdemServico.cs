/*
 * Maps the registration and deregistration messages for service-order work fronts to sequences of
 * Command objects.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoOrdemServico;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoOrdemServico
{
    public interface ProvedorComandosSincronizacaoFrenteTrabalhoOrdemServico
    {
        /// <summary>
        /// Registration takes the message alone, with no separate int identity.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFrenteTrabalhoOrdemServico mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarFrenteTrabalhoOrdemServico mensagem);
    }
}
