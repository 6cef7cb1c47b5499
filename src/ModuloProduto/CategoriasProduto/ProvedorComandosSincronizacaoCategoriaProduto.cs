/*
 * Maps product-category messages to sequences of Command objects: renaming, registration and
 * deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.CategoriasProduto;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.CategoriasProduto
{
    public interface ProvedorComandosSincronizacaoCategoriaProduto
    {
        IEnumerable<Command> CriarComandos(AlterarNomeCategoriaProduto mensagem);
        /// <summary>
        /// Registration also takes an int identidade, which the caller must supply with the
        /// message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarCategoriaProduto mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarCategoriaProduto mensagem);
    }
}
