/*
 * Maps driver registration and deregistration messages to sequences of Command objects.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.Motoristas
{
    public interface ProvedorComandosSincronizacaoMotorista
    {
        /// <summary>
        /// No separate int identity is passed at registration.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarMotorista mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarMotorista mensagem);
    }
}
