using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos
{
    /// <summary>
    /// A work front was registered.
    /// </summary>
    public sealed class FrenteTrabalhoCadastrada : EventMessage
    {
        public FrenteTrabalhoCadastrada(int identidade, string nome, PermissaoPlanejamento permissaoPlanejamento, PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
            Nome = nome;
            PermissaoPlanejamento = permissaoPlanejamento;
            PermissaoVisualizacaoPlanejamento = permissaoVisualizacaoPlanejamento;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public PermissaoPlanejamento PermissaoPlanejamento { get; }

        public PermissaoVisualizacaoPlanejamento PermissaoVisualizacaoPlanejamento { get; }
    }

    /// <summary>
    /// A work front was unregistered.
    /// </summary>
    public sealed class FrenteTrabalhoDescadastrada : EventMessage
    {
        public FrenteTrabalhoDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A work front with this identity already exists.
    /// </summary>
    public sealed class FrenteTrabalhoJaExiste : EventMessage
    {
        public FrenteTrabalhoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// No work front has this identity.
    /// </summary>
    public sealed class FrenteTrabalhoNaoEncontrada : EventMessage
    {
        public FrenteTrabalhoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A work front that other records refer to was not unregistered.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarFrenteTrabalhoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A work front was renamed.
    /// </summary>
    public sealed class NomeFrenteTrabalhoAlterado : EventMessage
    {
        public NomeFrenteTrabalhoAlterado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Another work front already has this name.
    /// </summary>
    public sealed class NomeFrenteTrabalhoJaExiste : EventMessage
    {
        public NomeFrenteTrabalhoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Whether a work front may plan changed.
    /// </summary>
    public sealed class PermissaoPlanejamentoFrenteTrabalhoAlterada : EventMessage
    {
        public PermissaoPlanejamentoFrenteTrabalhoAlterada(int identidade, PermissaoPlanejamento permissaoPlanejamento)
        {
            Identidade = identidade;
            PermissaoPlanejamento = permissaoPlanejamento;
        }

        public int Identidade { get; }

        public PermissaoPlanejamento PermissaoPlanejamento { get; }
    }

    /// <summary>
    /// Whether a work front may view planning changed.
    /// </summary>
    public sealed class PermissaoVisualizacaoPlanejamentoFrenteTrabalhoAlterada : EventMessage
    {
        public PermissaoVisualizacaoPlanejamentoFrenteTrabalhoAlterada(int identidade, PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
            PermissaoVisualizacaoPlanejamento = permissaoVisualizacaoPlanejamento;
        }

        public int Identidade { get; }

        public PermissaoVisualizacaoPlanejamento PermissaoVisualizacaoPlanejamento { get; }
    }

    /// <summary>
    /// A person became one of those responsible for a work front.
    /// </summary>
    public sealed class ResponsavelFrenteTrabalhoAdicionado : EventMessage
    {
        public ResponsavelFrenteTrabalhoAdicionado(int identidadeFrenteTrabalho, int identidadePessoa)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person is no longer one of those responsible for a work front.
    /// </summary>
    public sealed class ResponsavelFrenteTrabalhoRemovido : EventMessage
    {
        public ResponsavelFrenteTrabalhoRemovido(int identidadeFrenteTrabalho, int identidadePessoa)
        {
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeFrenteTrabalho { get; }

        public int IdentidadePessoa { get; }
    }
}
