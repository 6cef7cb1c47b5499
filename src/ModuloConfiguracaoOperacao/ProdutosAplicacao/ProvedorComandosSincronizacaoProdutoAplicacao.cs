/*
 * Maps application-product messages for registering, unregistering and renaming to
 * IEnumerable<Command> for Sincronizador.Inicializar. Each overload takes only its message, so
 * registration carries no separate identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ProdutosAplicacao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ProdutosAplicacao
{
    public interface ProvedorComandosSincronizacaoProdutoAplicacao
    {
        IEnumerable<Command> CriarComandos(CadastrarProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarProdutoAplicacao mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeProdutoAplicacao mensagem);
    }
}
