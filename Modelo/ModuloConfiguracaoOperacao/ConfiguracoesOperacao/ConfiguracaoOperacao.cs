using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao
{
    /// <summary>
    /// An operation configuration: the named setup of an operation's equipment.
    /// </summary>
    public sealed class ConfiguracaoOperacao
    {
        public ConfiguracaoOperacao(IdentidadeConfiguracaoOperacao identidade, IdentidadeOperacao operacao, NomeEntidade nome)
        {
            Identidade = identidade;
            Operacao = operacao;
            Nome = nome;
        }

        public IdentidadeConfiguracaoOperacao Identidade { get; }

        public IdentidadeOperacao Operacao { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
