/*
 * Maps product messages to sequences of Command objects: name and unit changes, registration and
 * deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Produtos;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Produtos
{
    public interface ProvedorComandosSincronizacaoProduto
    {
        IEnumerable<Command> CriarComandos(AlterarNomeProduto mensagem);
        IEnumerable<Command> CriarComandos(AlterarUnidadeProduto mensagem);
        /// <summary>
        /// Registration also takes an int identidade, which the caller must supply with the
        /// message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarProduto mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarProduto mensagem);
    }
}
