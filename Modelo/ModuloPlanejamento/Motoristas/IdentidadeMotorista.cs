using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>A driver is the pair of a person and a vehicle.</summary>
    public sealed record IdentidadeMotorista(IdentidadePessoa Pessoa, IdentidadeVeiculo Veiculo);
}
