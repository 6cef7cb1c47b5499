using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloProduto.AgregadoProduto;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloMissao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloMissao.AgregadoReceitaMissao
{
    /// <summary>
    /// A recipe tied to a mission, with its optional controller number, dosage per hectare and product total.
    /// </summary>
    public sealed class ReceitaMissao
    {
        public ReceitaMissao(IdentidadeReceitaMissao identidade)
        {
            Identidade = identidade;
        }

        public IdentidadeReceitaMissao Identidade { get; }

        /// <summary>The controller number, or null when not set.</summary>
        public NumeroControladorConfiguracao NumeroControlador { get; private set; }

        /// <summary>The dosage per hectare, or null when not set.</summary>
        public Dosagem Dosagem { get; private set; }

        /// <summary>The product total, or null when not set.</summary>
        public QuantidadeProduto TotalProduto { get; private set; }

        public DomainEventCollection AlterarNumeroControlador(NumeroControladorConfiguracao numeroControlador)
        {
            if (Equals(NumeroControlador, numeroControlador))
                return DomainEventCollection.NenhumaAlteracao;

            NumeroControlador = numeroControlador;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarDosagem(Dosagem dosagem)
        {
            if (Equals(Dosagem, dosagem))
                return DomainEventCollection.NenhumaAlteracao;

            Dosagem = dosagem;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection AlterarTotalProduto(QuantidadeProduto totalProduto)
        {
            if (Equals(TotalProduto, totalProduto))
                return DomainEventCollection.NenhumaAlteracao;

            TotalProduto = totalProduto;
            return DomainEventCollection.Vazia;
        }
    }
}
