using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosGasto
{
    /// <summary>Changes the name, default value and unit of measure of an expense event in one request.</summary>
    public sealed class AlterarEventoGasto : Command
    {
        public AlterarEventoGasto(int identidade, string novoNome, float? valorPadrao, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            ValorPadrao = valorPadrao;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public float? ValorPadrao { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Renames an expense event.</summary>
    public sealed class AlterarNomeEventoGasto : Command
    {
        public AlterarNomeEventoGasto(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the default value of an expense event; null clears it.</summary>
    public sealed class AlterarValorPadraoEventoGasto : Command
    {
        public AlterarValorPadraoEventoGasto(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>Changes the unit of measure of an expense event.</summary>
    public sealed class AlterarUnidadeMedidaEventoGasto : Command
    {
        public AlterarUnidadeMedidaEventoGasto(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Registers an expense event with an identity the repository gives.</summary>
    public class CadastrarEventoGasto : Command
    {
        public CadastrarEventoGasto(string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
        {
            Nome = nome;
            UnidadeMedida = unidadeMedida;
            ValorPadrao = valorPadrao;
            IdentidadeTipo = identidadeTipo;
        }

        public string Nome { get; }

        public UnidadeMedida UnidadeMedida { get; }

        public float? ValorPadrao { get; }

        public int IdentidadeTipo { get; }
    }

    /// <summary>Registers an expense event with the identity the caller gives.</summary>
    public sealed class CadastrarEventoGastoComIdentidade : CadastrarEventoGasto
    {
        public CadastrarEventoGastoComIdentidade(int identidade, string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
            : base(nome, unidadeMedida, valorPadrao, identidadeTipo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes an expense event.</summary>
    public sealed class DescadastrarEventoGasto : Command
    {
        public DescadastrarEventoGasto(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
