/*
 * Maps product-type messages to sequences of Command objects: renaming, registration and
 * deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.TiposProduto;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.TiposProduto
{
    public interface ProvedorComandosSincronizacaoTipoProduto
    {
        IEnumerable<Command> CriarComandos(AlterarNomeTipoProduto mensagem);
        /// <summary>
        /// Registration also takes an int identidade, which the caller must supply with the
        /// message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTipoProduto mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarTipoProduto mensagem);
    }
}
