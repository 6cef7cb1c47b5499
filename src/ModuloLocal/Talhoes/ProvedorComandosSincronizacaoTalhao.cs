/*
 * Maps Talhao messages to sequences of Command objects with seven CriarComandos overloads,
 * mirroring the Bloco contract one for one. They cover responsible add and remove, area, outline,
 * name, register and unregister.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    public interface ProvedorComandosSincronizacaoTalhao
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelTalhao mensagem);

        IEnumerable<Command> CriarComandos(AlterarAreaTalhao mensagem);

        IEnumerable<Command> CriarComandos(AlterarContornoTalhao mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeTalhao mensagem);

        /// <summary>
        /// Registration needs an int identidade beside the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarTalhao mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarTalhao mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelTalhao mensagem);
    }
}
