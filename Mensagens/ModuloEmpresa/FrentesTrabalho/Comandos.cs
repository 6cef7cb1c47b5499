using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho
{
    /// <summary>
    /// Makes a person one of those responsible for a work front.
    /// </summary>
    public sealed class AdicionarResponsavelFrenteTrabalho : Command
    {
        public AdicionarResponsavelFrenteTrabalho(int identidadeFrenteTrabalho, int identidadePessoa)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Renames a work front.
    /// </summary>
    public sealed class AlterarNomeFrenteTrabalho : Command
    {
        public AlterarNomeFrenteTrabalho(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes whether a work front may plan.
    /// </summary>
    public sealed class AlterarPermissaoPlanejamentoFrenteTrabalho : Command
    {
        public AlterarPermissaoPlanejamentoFrenteTrabalho(int identidade, PermissaoPlanejamento novaPermissaoPlanejamento)
        {
            Identidade = identidade;
            NovaPermissaoPlanejamento = novaPermissaoPlanejamento;
        }

        public int Identidade { get; }

        public PermissaoPlanejamento NovaPermissaoPlanejamento { get; }
    }

    /// <summary>
    /// Changes whether a work front may view planning.
    /// </summary>
    public sealed class AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho : Command
    {
        public AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho(int identidade, PermissaoVisualizacaoPlanejamento novaPermissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
            NovaPermissaoVisualizacaoPlanejamento = novaPermissaoVisualizacaoPlanejamento;
        }

        public int Identidade { get; }

        public PermissaoVisualizacaoPlanejamento NovaPermissaoVisualizacaoPlanejamento { get; }
    }

    /// <summary>
    /// Registers a work front under a new identity.
    /// </summary>
    public class CadastrarFrenteTrabalho : Command
    {
        public CadastrarFrenteTrabalho(string nome, PermissaoPlanejamento permissaoPlanejamento, PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
        {
            Nome = nome;
            PermissaoPlanejamento = permissaoPlanejamento;
            PermissaoVisualizacaoPlanejamento = permissaoVisualizacaoPlanejamento;
        }

        public string Nome { get; }

        public PermissaoPlanejamento PermissaoPlanejamento { get; }

        public PermissaoVisualizacaoPlanejamento PermissaoVisualizacaoPlanejamento { get; }
    }

    /// <summary>
    /// Registers a work front under the identity the caller gives.
    /// </summary>
    public sealed class CadastrarFrenteTrabalhoComIdentidade : CadastrarFrenteTrabalho
    {
        public CadastrarFrenteTrabalhoComIdentidade(int identidade, string nome, PermissaoPlanejamento permissaoPlanejamento, PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
            : base(nome, permissaoPlanejamento, permissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Unregisters a work front that nothing refers to.
    /// </summary>
    public sealed class DescadastrarFrenteTrabalho : Command
    {
        public DescadastrarFrenteTrabalho(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Removes a person from those responsible for a work front.
    /// </summary>
    public sealed class RemoverResponsavelFrenteTrabalho : Command
    {
        public RemoverResponsavelFrenteTrabalho(int identidadeFrenteTrabalho, int identidadePessoa)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Asks how many stored records refer to a work front.
    /// </summary>
    public sealed class ObterSomaReferenciasFrenteTrabalho : Query<SomaReferenciasFrenteTrabalho>
    {
        public ObterSomaReferenciasFrenteTrabalho(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
