using System;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo
{
    /// <summary>A vehicle's stay on a work front, identified by the UTC date it began.</summary>
    public sealed record IdentidadeRegistroFrenteTrabalhoVeiculo(DateTime Data, IdentidadeFrenteTrabalho FrenteTrabalho, IdentidadeVeiculo Veiculo);
}
