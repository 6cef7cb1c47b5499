/*
 * Maps implement-checklist messages for renaming, registering and unregistering to synchronization
 * commands of type IEnumerable<Command>. Registration also takes an int identidade, which the
 * other two overloads do not receive.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ChecklistsImplemento;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ChecklistsImplemento
{
    public interface ProvedorComandosSincronizacaoChecklistImplemento
    {
        IEnumerable<Command> CriarComandos(AlterarNomeChecklistImplemento mensagem);
        IEnumerable<Command> CriarComandos(CadastrarChecklistImplemento mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarChecklistImplemento mensagem);
    }
}
