/*
 * Immutable command and query messages for drivers. A driver is addressed by the pair
 * IdentidadePessoa and IdentidadeVeiculo rather than by a single id. CadastrarMotorista also
 * carries a DataCriacao supplied by the sender, and the query's answer is a
 * SomaReferenciasMotorista.
 */
using System;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Motoristas
{
    public sealed class CadastrarMotorista : Command
    {
        public CadastrarMotorista(int identidadePessoa, int identidadeVeiculo, DateTime dataCriacao)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
            DataCriacao = dataCriacao;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }

        public DateTime DataCriacao { get; }
    }

    /// <summary>
    /// Takes only the pair of ids, with no date; the date appears again in MotoristaDescadastrado.
    /// </summary>
    public sealed class DescadastrarMotorista : Command
    {
        public DescadastrarMotorista(int identidadePessoa, int identidadeVeiculo)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }
    }

    /// <summary>
    /// Takes the same pair of ids as the commands, because no message here gives a driver a single
    /// id.
    /// </summary>
    public sealed class ObterSomaReferenciasMotorista : Query<SomaReferenciasMotorista>
    {
        public ObterSomaReferenciasMotorista(int identidadePessoa, int identidadeVeiculo)
        {
            IdentidadePessoa = identidadePessoa;
            IdentidadeVeiculo = identidadeVeiculo;
        }

        public int IdentidadePessoa { get; }

        public int IdentidadeVeiculo { get; }
    }
}
