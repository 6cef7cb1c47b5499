/*
 * Maps vehicle messages to sequences of Command objects: renaming, registration, deregistration,
 * company and fleet reassignment, work-front changes, characteristics, and activity and telemetry
 * behaviour. The compiler picks the overload from the message's static type.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    public interface ProvedorComandosSincronizacaoVeiculo
    {
        IEnumerable<Command> CriarComandos(AlterarNomeVeiculo mensagem);
        /// <summary>
        /// Registration is the one overload here that also takes an int identidade, which the
        /// caller must supply with the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarVeiculo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarVeiculo mensagem);
        IEnumerable<Command> CriarComandos(ReassociarEmpresaVeiculo mensagem);
        IEnumerable<Command> CriarComandos(ReassociarFrotaVeiculo mensagem);
        IEnumerable<Command> CriarComandos(AlterarFrenteTrabalhoVeiculo mensagem);
        IEnumerable<Command> CriarComandos(AlterarCaracteristicasVeiculo mensagem);
        IEnumerable<Command> CriarComandos(AlterarComportamentoAtividadeVeiculo mensagem);
        IEnumerable<Command> CriarComandos(AlterarComportamentoTelemetriaVeiculo mensagem);
    }
}
