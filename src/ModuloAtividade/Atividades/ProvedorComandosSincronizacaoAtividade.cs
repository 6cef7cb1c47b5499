/*
 * Builds synchronization commands for activity messages, covering the activity's lifecycle, its
 * name, its application and its responsible parties. Each overload returns IEnumerable<Command>,
 * the type Sincronizador.Inicializar accepts. Only the CadastrarAtividade overload also takes an
 * int identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    public interface ProvedorComandosSincronizacaoAtividade
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelAtividade mensagem);
        IEnumerable<Command> CriarComandos(AlterarAplicativoAtividade mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeAtividade mensagem);
        IEnumerable<Command> CriarComandos(CadastrarAtividade mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarAtividade mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelAtividade mensagem);
    }
}
