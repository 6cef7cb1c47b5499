using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosAlarme
{
    /// <summary>Changes the name, default value and unit of measure of an alarm event in one request.</summary>
    public sealed class AlterarEventoAlarme : Command
    {
        public AlterarEventoAlarme(int identidade, string novoNome, float? valorPadrao, UnidadeMedida novoUnidadeMedida)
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

    /// <summary>Renames an alarm event.</summary>
    public sealed class AlterarNomeEventoAlarme : Command
    {
        public AlterarNomeEventoAlarme(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the default value of an alarm event; null clears it.</summary>
    public sealed class AlterarValorPadraoEventoAlarme : Command
    {
        public AlterarValorPadraoEventoAlarme(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>Changes the unit of measure of an alarm event.</summary>
    public sealed class AlterarUnidadeMedidaEventoAlarme : Command
    {
        public AlterarUnidadeMedidaEventoAlarme(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Registers an alarm event with an identity the repository gives.</summary>
    public class CadastrarEventoAlarme : Command
    {
        public CadastrarEventoAlarme(string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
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

    /// <summary>Registers an alarm event with the identity the caller gives.</summary>
    public sealed class CadastrarEventoAlarmeComIdentidade : CadastrarEventoAlarme
    {
        public CadastrarEventoAlarmeComIdentidade(int identidade, string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
            : base(nome, unidadeMedida, valorPadrao, identidadeTipo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes an alarm event.</summary>
    public sealed class DescadastrarEventoAlarme : Command
    {
        public DescadastrarEventoAlarme(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
