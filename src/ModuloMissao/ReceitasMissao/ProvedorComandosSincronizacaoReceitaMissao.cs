/*
 * Maps mission-recipe messages to sequences of Command objects, with one overload per message
 * type; the compiler picks the overload from the message's static type.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.ReceitasMissao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.ReceitasMissao
{
    public interface ProvedorComandosSincronizacaoReceitaMissao
    {
        IEnumerable<Command> CriarComandos(AlterarNumeroControladorReceitaMissao mensagem);
        IEnumerable<Command> CriarComandos(AlterarDosagemHectareReceitaMissao mensagem);
        IEnumerable<Command> CriarComandos(AlterarTotalProdutoReceitaMissao mensagem);
        /// <summary>
        /// Registration takes the message alone, with no separate int identity.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarReceitaMissao mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarReceitaMissao mensagem);
    }
}
