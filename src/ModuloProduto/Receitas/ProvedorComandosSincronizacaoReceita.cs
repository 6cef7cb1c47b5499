/*
 * Maps recipe messages to sequences of Command objects: item and name changes, registration and
 * deregistration.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloProduto.Receitas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloProduto.Receitas
{
    public interface ProvedorComandosSincronizacaoReceita
    {
        IEnumerable<Command> CriarComandos(AlterarItemsReceita mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomeReceita mensagem);
        /// <summary>
        /// Registration also takes an int identidade, which the caller must supply with the
        /// message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarReceita mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarReceita mensagem);
    }
}
