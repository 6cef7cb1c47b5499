/*
 * Immutable event messages for drivers, each deriving from EventMessage and keyed by the pair
 * IdentidadePessoa and IdentidadeVeiculo. They report an identity clash, registration, a failed
 * lookup, a refused removal and a completed removal. Both MotoristaCadastrado and
 * MotoristaDescadastrado carry DataCriacao, so a removal event still holds the driver's creation
 * date.
 */
using System;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Eventos
{
    /// <summary>
    /// Reports the clash with both ids, since the pair together is what names a driver in these
    /// messages.
    /// </summary>
    public sealed class IdentidadeMotoristaJaExiste : EventMessage
    {
        public IdentidadeMotoristaJaExiste(int identidadePessoa, int identidadeVeiculo)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }
    }

    public sealed class MotoristaCadastrado : EventMessage
    {
        public MotoristaCadastrado(int identidadePessoa, int identidadeVeiculo, DateTime dataCriacao)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
            DataCriacao = dataCriacao;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }

        public DateTime DataCriacao { get; }
    }

    public sealed class MotoristaNaoEncontrado : EventMessage
    {
        public MotoristaNaoEncontrado(int identidadePessoa, int identidadeVeiculo)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }
    }

    /// <summary>
    /// Carries the pair of ids only, with no count of the records that refer to the driver.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarMotoristaComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarMotoristaComSubordinados(int identidadePessoa, int identidadeVeiculo)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }
    }

    /// <summary>
    /// The constructor takes its arguments in the same order as MotoristaCadastrado: person, then
    /// vehicle, then date.
    /// </summary>
    public sealed class MotoristaDescadastrado : EventMessage
    {
        public MotoristaDescadastrado(int identidadePessoa, int identidadeVeiculo, DateTime dataCriacao)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
            DataCriacao = dataCriacao;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }

        public DateTime DataCriacao { get; }
    }
}
