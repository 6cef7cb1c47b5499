/*
 * Maps work-front messages to sequences of Command objects through seven CriarComandos overloads
 * selected by message type. They include two separate permission changes, one for planning and one
 * for viewing planning.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    public interface ProvedorComandosSincronizacaoFrenteTrabalho
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelFrenteTrabalho mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeFrenteTrabalho mensagem);

        IEnumerable<Command> CriarComandos(AlterarPermissaoPlanejamentoFrenteTrabalho mensagem);

        IEnumerable<Command> CriarComandos(AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho mensagem);

        /// <summary>
        /// Registration needs an int identidade from the caller in addition to the message, while
        /// the other overloads take the message only.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFrenteTrabalho mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarFrenteTrabalho mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelFrenteTrabalho mensagem);
    }
}
