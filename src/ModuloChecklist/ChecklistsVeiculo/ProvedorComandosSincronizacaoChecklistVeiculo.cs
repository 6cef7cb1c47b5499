/*
 * Has the same shape as the implement-checklist provider, but for vehicle checklists. Rename,
 * registration with an extra int identidade, and unregistration each yield an IEnumerable<Command>
 * for synchronization.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsVeiculo;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsVeiculo
{
    public interface ProvedorComandosSincronizacaoChecklistVeiculo
    {
        IEnumerable<Command> CriarComandos(AlterarNomeChecklistVeiculo mensagem);
        IEnumerable<Command> CriarComandos(CadastrarChecklistVeiculo mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarChecklistVeiculo mensagem);
    }
}
