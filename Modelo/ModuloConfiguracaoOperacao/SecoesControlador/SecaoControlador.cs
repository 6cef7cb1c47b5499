using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador
{
    /// <summary>
    /// A section of a controller: its width and its offsets from the controller's origin.
    /// </summary>
    public sealed class SecaoControlador
    {
        public SecaoControlador(IdentidadeSecaoControlador identidade, IdentidadeControlador controlador, NomeEntidade nome, float deslocamentoX, float deslocamentoY, Metre largura)
        {
            Identidade = identidade;
            Controlador = controlador;
            Nome = nome;
            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            Largura = largura;
        }

        public IdentidadeSecaoControlador Identidade { get; }

        public IdentidadeControlador Controlador { get; }

        public NomeEntidade Nome { get; private set; }

        public float DeslocamentoX { get; private set; }

        public float DeslocamentoY { get; private set; }

        public Metre Largura { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the Largura; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarLargura(Metre largura)
        {
            if (Equals(Largura, largura))
                return DomainEventCollection.NenhumaAlteracao;

            Largura = largura;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets both offsets; reports no change when both already hold those values.</summary>
        public DomainEventCollection AlterarDeslocamentoSecao(float deslocamentoX, float deslocamentoY)
        {
            if (DeslocamentoX == deslocamentoX && DeslocamentoY == deslocamentoY)
                return DomainEventCollection.NenhumaAlteracao;

            DeslocamentoX = deslocamentoX;
            DeslocamentoY = deslocamentoY;
            return DomainEventCollection.Vazia;
        }
    }
}
