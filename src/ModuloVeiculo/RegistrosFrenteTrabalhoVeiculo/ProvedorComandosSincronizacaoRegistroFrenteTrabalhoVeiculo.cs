/*
 * Maps the registration and deregistration messages for vehicle work-front records to sequences of
 * Command objects.
 */
using System.Collections.Generic;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo
{
    public interface ProvedorComandosSincronizacaoRegistroFrenteTrabalhoVeiculo
    {
        /// <summary>
        /// Registration takes the message alone, with no separate int identity.
        /// </summary>
        IEnumerable<Command> CriarComandos(CadastrarRegistroFrenteTrabalhoVeiculo mensagem);
        IEnumerable<Command> CriarComandos(DescadastrarRegistroFrenteTrabalhoVeiculo mensagem);
    }
}
