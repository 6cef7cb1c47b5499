using System;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento
{
    /// <summary>When a service order was created.</summary>
    public sealed record DataCriacaoOrdemServico(DateTime Valor);
}
