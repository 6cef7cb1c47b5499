/*
 * Builds synchronization commands for registering and unregistering an activity fleet. Both
 * overloads take only the message and return IEnumerable<Command>, the type
 * Sincronizador.Inicializar takes.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.FrotasAtividade
{
    public interface ProvedorComandosSincronizacaoFrotaAtividade
    {
        IEnumerable<Command> CriarComandos(CadastrarFrotaAtividade mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarFrotaAtividade mensagem);
    }
}
