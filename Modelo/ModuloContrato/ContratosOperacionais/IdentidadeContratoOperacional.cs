/*
 * Pairs a service-order identity with an operation identity; as a record it compares equal to
 * another exactly when both parts are equal.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato
{
    /// <summary>Identifies an operational contract: the service order and the operation it ties.</summary>
    public sealed record IdentidadeContratoOperacional
    {
        /// <summary>
        /// Neither argument is checked; a null part is kept as given.
        /// </summary>
        public IdentidadeContratoOperacional(IdentidadeOrdemServico identidadeOrdemServico, IdentidadeOperacao identidadeOperacao)
        {
            OrdemServico = identidadeOrdemServico;
            Operacao = identidadeOperacao;
        }

        public IdentidadeOrdemServico OrdemServico { get; }

        public IdentidadeOperacao Operacao { get; }
    }
}
