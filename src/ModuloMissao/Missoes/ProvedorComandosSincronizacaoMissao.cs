/*
 * Maps mission messages to sequences of Command objects with six CriarComandos overloads chosen by
 * message type. Registration takes only the message, with no int identidade.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloMissao.Missoes;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoMissao;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloMissao.Missoes
{
    public interface ProvedorComandosSincronizacaoMissao
    {
        IEnumerable<Command> CriarComandos(AlterarNomeMissao mensagem);

        IEnumerable<Command> CriarComandos(AlterarDatasMissao mensagem);

        /// <summary>
        /// The status change is the only overload here that also receives the Missao aggregate, so
        /// the caller has to supply a Missao instance before asking for commands.
        /// </summary>
        IEnumerable<Command> CriarComandos(AlterarStatusMissao mensagem, Missao agregadoMissao);

        IEnumerable<Command> CriarComandos(AlterarMapaAplicacaoMissao mensagem);

        IEnumerable<Command> CriarComandos(CadastrarMissao mensagem);

        IEnumerable<Command> CriarComandos(DescadastrarMissao mensagem);
    }
}
