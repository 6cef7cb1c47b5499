/*
 * Is the application-product-section counterpart of the controller-section provider. Lifecycle,
 * name and configuration messages each become an IEnumerable<Command> for
 * Sincronizador.Inicializar, with the message as the only input and no identidade, even on
 * registration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao
{
    public interface ProvedorComandosSincronizacaoSecaoProdutoAplicacao
    {
        IEnumerable<Command> CriarComandos(CadastrarSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeSecaoProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarConfiguracaoSecaoProdutoAplicacao mensagem);
    }
}
