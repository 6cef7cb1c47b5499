/*
 * Builds synchronization commands when an operation recipe is registered or unregistered. Both
 * overloads take only the message and return IEnumerable<Command>, the type
 * Sincronizador.Inicializar accepts.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ReceitasOperacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ReceitasOperacao
{
    public interface ProvedorComandosSincronizacaoReceitaOperacao
    {
        IEnumerable<Command> CriarComandos(CadastrarReceitaOperacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarReceitaOperacao mensagem);
    }
}
