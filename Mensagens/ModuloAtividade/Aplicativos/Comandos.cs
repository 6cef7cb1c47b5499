/*
 * Declares the commands and the one query that act on an application record, which is keyed by an
 * int identity. Each message takes all its values in the constructor and exposes them through
 * get-only properties, so it cannot change once built. No constructor checks its arguments, so a
 * null name or a zero identity passes through as given.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos
{
    public sealed class AlterarNomeAplicativo : Command
    {
        public AlterarNomeAplicativo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public class CadastrarAplicativo : Command
    {
        public CadastrarAplicativo(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// As a subclass, an instance also counts as a CadastrarAplicativo wherever that type is
    /// expected, and it carries a caller-chosen identity beside the name.
    /// </summary>
    public sealed class CadastrarAplicativoComIdentidade : CadastrarAplicativo
    {
        public CadastrarAplicativoComIdentidade(int identidade, string nome)
            : base(nome)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarAplicativo : Command
    {
        public DescadastrarAplicativo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// The generic argument binds this query to SomaReferenciasAplicativo as its answer type.
    /// </summary>
    public sealed class ObterSomaReferenciasAplicativo : Query<SomaReferenciasAplicativo>
    {
        public ObterSomaReferenciasAplicativo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
