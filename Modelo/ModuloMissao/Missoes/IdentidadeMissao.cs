using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;

namespace Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao
{
    /// <summary>Identifies a mission: the operational contract and the field it is carried out on.</summary>
    public sealed record IdentidadeMissao
    {
        public IdentidadeMissao(IdentidadeContratoOperacional identidadeContrato, IdentidadeTalhao identidadeTalhao)
        {
            ContratoOperacional = identidadeContrato;
            Talhao = identidadeTalhao;
        }

        public IdentidadeContratoOperacional ContratoOperacional { get; }

        public IdentidadeTalhao Talhao { get; }
    }
}
