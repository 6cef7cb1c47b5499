/*
 * Maps the registration and deregistration messages for planning work fronts to sequences of
 * Command objects.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoPlanejamento
{
    public interface ProvedorComandosSincronizacaoFrenteTrabalhoPlanejamento
    {
        /// <summary>
        /// Registration takes the message alone, with no separate int identity.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarFrenteTrabalhoPlanejamento mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarFrenteTrabalhoPlanejamento mensagem);
    }
}
