/*
 * Maps farm messages to sequences of Command objects through eight CriarComandos overloads. They
 * are the same set as the Bloco and Talhao contracts plus ReassociarEmpresaFazenda, which those
 * two contracts lack.
 */
using System.Collections.Generic;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    public interface ProvedorComandosSincronizacaoFazenda
    {
        IEnumerable<Command> CriarComandos(AdicionarResponsavelFazenda mensagem);

        IEnumerable<Command> CriarComandos(AlterarAreaFazenda mensagem);

        IEnumerable<Command> CriarComandos(AlterarContornoFazenda mensagem);

        IEnumerable<Command> CriarComandos(AlterarNomeFazenda mensagem);

        /// <summary>
        /// Registration is the one overload that takes an int identidade as well as the message.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFazenda mensagem, int identidade);

        IEnumerable<Command> CriarComandos(DescadastrarFazenda mensagem);

        IEnumerable<Command> CriarComandos(ReassociarEmpresaFazenda mensagem);

        IEnumerable<Command> CriarComandos(RemoverResponsavelFazenda mensagem);
    }
}
