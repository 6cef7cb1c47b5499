using System;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.RegistrosFrenteTrabalhoVeiculo
{
    /// <summary>Records that a vehicle was put on a work front at a UTC date.</summary>
    public sealed class CadastrarRegistroFrenteTrabalhoVeiculo : Command
    {
        public CadastrarRegistroFrenteTrabalhoVeiculo(DateTime data, int frenteTrabalho, int veiculo)
        {
            Data = data;
            FrenteTrabalho = frenteTrabalho;
            Veiculo = veiculo;
        }

        public DateTime Data { get; }

        public int FrenteTrabalho { get; }

        public int Veiculo { get; }
    }

    /// <summary>Removes the record of a vehicle put on a work front at a UTC date.</summary>
    public sealed class DescadastrarRegistroFrenteTrabalhoVeiculo : Command
    {
        public DescadastrarRegistroFrenteTrabalhoVeiculo(DateTime data, int frenteTrabalho, int veiculo)
        {
            Data = data;
            FrenteTrabalho = frenteTrabalho;
            Veiculo = veiculo;
        }

        public DateTime Data { get; }

        public int FrenteTrabalho { get; }

        public int Veiculo { get; }
    }
}
