using System;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMotorista
{
    /// <summary>A person registered as driver of a vehicle, since the date given.</summary>
    public sealed class Motorista
    {
        public Motorista(IdentidadeMotorista identidade, DateTime dataCriacao)
        {
            Identidade = identidade;
            DataCriacao = dataCriacao;
        }

        public IdentidadeMotorista Identidade { get; }

        public DateTime DataCriacao { get; }
    }
}
