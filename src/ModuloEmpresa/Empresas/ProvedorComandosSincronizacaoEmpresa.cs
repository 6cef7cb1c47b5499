/*
 * Maps company messages to sequences of Command objects, with one CriarComandos overload per
 * message type. The overloads cover adding and removing a responsible person, contact and name
 * changes, and registration and unregistration.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Empresas
{
    public interface ProvedorComandosSincronizacaoEmpresa
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelEmpresa mensagem);

        IEnumerable<Command> CriarComandos(AlterarContatoEmpresa mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeEmpresa mensagem);

        /// <summary>
        /// The registration overload also takes an int identidade, which the caller supplies
        /// alongside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarEmpresa mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarEmpresa mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelEmpresa mensagem);
    }
}
