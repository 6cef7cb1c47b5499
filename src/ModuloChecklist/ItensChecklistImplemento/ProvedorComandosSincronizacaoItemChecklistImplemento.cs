/*
 * Builds synchronization commands for items of an implement checklist when they are renamed,
 * registered or unregistered. Each overload returns IEnumerable<Command>, and registration alone
 * takes an additional int identidade alongside its message.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistImplemento;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistImplemento
{
    public interface ProvedorComandosSincronizacaoItemChecklistImplemento
    {
        IEnumerable<Command> CriarComandos(AlterarNomeItemChecklistImplemento mensagem);
        IEnumerable<Command> CriarComandos(CadastrarItemChecklistImplemento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarItemChecklistImplemento mensagem);
    }
}
