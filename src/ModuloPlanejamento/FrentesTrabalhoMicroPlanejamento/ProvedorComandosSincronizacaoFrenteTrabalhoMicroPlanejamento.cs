/*
 * Maps the registration and deregistration messages for micro-planning work fronts to sequences of
 * Command objects.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoMicroPlanejamento
{
    public interface ProvedorComandosSincronizacaoFrenteTrabalhoMicroPlanejamento
    {
        /// <summary>
        /// Registration takes the message alone, with no separate int identity.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFrenteTrabalhoMicroPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarFrenteTrabalhoMicroPlanejamento mensagem);
    }
}
