/*
 * Holds an application product whose identity and owning configuration are fixed at construction;
 * only its name can change, through AlterarNome.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoProdutoAplicacao
{
    /// <summary>
    /// An application product of an operation configuration.
    /// </summary>
    public sealed class ProdutoAplicacao
    {
        /// <summary>
        /// Stores the arguments as given, with no checks.
        /// </summary>
        public ProdutoAplicacao(IdentidadeProdutoAplicacao identidade, IdentidadeConfiguracaoOperacao configuracaoOperacao, NomeEntidade nome)
        {
            Identidade = identidade;
            ConfiguracaoOperacao = configuracaoOperacao;
            Nome = nome;
        }

        public IdentidadeProdutoAplicacao Identidade { get; }

        public IdentidadeConfiguracaoOperacao ConfiguracaoOperacao { get; }

        public NomeEntidade Nome { get; private set; }

        /// <summary>Sets the Nome; reports no change when it already holds that value.</summary>
        public DomainEventCollection AlterarNome(NomeEntidade nome)
        {
            // The static object.Equals tolerates nulls: two nulls count as equal, and a null on
            // one side never throws. Returning NenhumaAlteracao instead of Vazia lets the caller
            // tell a no-op from an applied change.
            if (Equals(Nome, nome))
                return DomainEventCollection.NenhumaAlteracao;

            Nome = nome;
            return DomainEventCollection.Vazia;
        }
    }
}
