/*
 * Builds synchronization commands for operation messages, covering lifecycle, name, recommendation
 * and the adding or removing of responsible parties. Each overload yields IEnumerable<Command> for
 * Sincronizador.Inicializar. The CadastrarOperacao overload alone carries an extra int identidade
 * beside the message.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    public interface ProvedorComandosSincronizacaoOperacao
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarRecomendacaoOperacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeOperacao mensagem);
        IEnumerable<Command> CriarComandos(CadastrarOperacao mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarOperacao mensagem);
        IEnumerable<Command> CriarComandos(RemoverResponsavelOperacao mensagem);
    }
}
