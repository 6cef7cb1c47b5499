/*
 * Maps person messages to sequences of Command objects: contact, language, name, access level,
 * company and role reassignment, login and password. The compiler picks the overload from the
 * message's static type.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    public interface ProvedorComandosSincronizacaoPessoa
    {
        IEnumerable<Command> CriarComandos(AlterarContatoPessoa mensagem);
        IEnumerable<Command> CriarComandos(AlterarIdiomaPessoa mensagem);
        IEnumerable<Command> CriarComandos(AlterarNomePessoa mensagem);
        IEnumerable<Command> CriarComandos(AlterarNivelAcessoPessoa mensagem);
        /// <summary>
        /// Registration is the one overload here that also takes an int identidade, which the
        /// caller must supply with the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarPessoa mensagem, int identidade);
        IEnumerable<Command> CriarComandos(DescadastrarPessoa mensagem);
        IEnumerable<Command> CriarComandos(ReassociarCargoPessoa mensagem);
        IEnumerable<Command> CriarComandos(ReassociarEmpresaPessoa mensagem);
        IEnumerable<Command> CriarComandos(RedefinirLoginPessoa mensagem);
        IEnumerable<Command> CriarComandos(RedefinirSenhaPessoa mensagem);
    }
}
