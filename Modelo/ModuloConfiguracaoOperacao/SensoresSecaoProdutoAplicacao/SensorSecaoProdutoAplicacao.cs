using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSensorSecaoProdutoAplicacao
{
    /// <summary>
    /// A sensor of a SecaoProdutoAplicacao: a sensor event read under a name and a sensor number.
    /// </summary>
    public sealed class SensorSecaoProdutoAplicacao
    {
        public SensorSecaoProdutoAplicacao(IdentidadeSensorSecaoProdutoAplicacao identidade, NomeEntidade nome, NumeroSensor numeroSensor)
        {
            Identidade = identidade;
            Nome = nome;
            NumeroSensor = numeroSensor;
        }

        public IdentidadeSensorSecaoProdutoAplicacao Identidade { get; }

        public NomeEntidade Nome { get; private set; }

        public NumeroSensor NumeroSensor { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }

        /// <summary>Sets the NumeroSensor; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNumeroSensor(NumeroSensor numeroSensor)
        {
            if (Equals(NumeroSensor, numeroSensor))
                return DomainEventCollection.NenhumaAlteracao;

            NumeroSensor = numeroSensor;
            return DomainEventCollection.Vazia;
        }
    }
}
