/*
 * Commands and a query for activity types: rename, register with or without a chosen identity,
 * remove, and ask for the reference total, which comes back as SomaReferenciasTipoAtividade.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade
{
    public sealed class AlterarNomeTipoAtividade : Command
    {
        public AlterarNomeTipoAtividade(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public class CadastrarTipoAtividade : Command
    {
        public CadastrarTipoAtividade(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Derives from CadastrarTipoAtividade, so any type test or cast against the base also matches
    /// this command; where the two must be told apart, test for this derived type first.
    /// </summary>
    public sealed class CadastrarTipoAtividadeComIdentidade : CadastrarTipoAtividade
    {
        public CadastrarTipoAtividadeComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarTipoAtividade : Command
    {
        public DescadastrarTipoAtividade(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// The Query&lt;T&gt; type argument fixes the reply type, so a handler must answer with
    /// SomaReferenciasTipoAtividade.
    /// </summary>
    public sealed class ObterSomaReferenciasTipoAtividade : Query<SomaReferenciasTipoAtividade>
    {
        public ObterSomaReferenciasTipoAtividade(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
