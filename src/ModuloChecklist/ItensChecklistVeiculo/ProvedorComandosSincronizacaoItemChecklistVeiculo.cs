/*
 * Is the vehicle-checklist item equivalent of the implement-checklist item provider. Rename,
 * registration and unregistration messages become IEnumerable<Command> for synchronization, and
 * the registration overload is the only one that also receives an int identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistVeiculo
{
    public interface ProvedorComandosSincronizacaoItemChecklistVeiculo
    {
        IEnumerable<Command> CriarComandos(AlterarNomeItemChecklistVeiculo mensagem);
        IEnumerable<Command> CriarComandos(CadastrarItemChecklistVeiculo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarItemChecklistVeiculo mensagem);
    }
}
