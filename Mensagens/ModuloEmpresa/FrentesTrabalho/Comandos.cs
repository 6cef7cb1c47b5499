using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Dados;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho
{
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

    public sealed class CadastrarFrenteTrabalhoComIdentidade : CadastrarFrenteTrabalho
    {
        public CadastrarFrenteTrabalhoComIdentidade(int identidade, string nome, PermissaoPlanejamento permissaoPlanejamento, PermissaoVisualizacaoPlanejamento permissaoVisualizacaoPlanejamento)
            : base(nome, permissaoPlanejamento, permissaoVisualizacaoPlanejamento)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarFrenteTrabalho : Command
    {
        public DescadastrarFrenteTrabalho(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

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

    public sealed class ObterSomaReferenciasFrenteTrabalho : Query<SomaReferenciasFrenteTrabalho>
    {
        public ObterSomaReferenciasFrenteTrabalho(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
