using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosSensor
{
    /// <summary>Changes the name, default value and unit of measure of a sensor event in one request.</summary>
    public sealed class AlterarEventoSensor : Command
    {
        public AlterarEventoSensor(int identidade, string novoNome, float? valorPadrao, UnidadeMedida novoUnidadeMedida)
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

    /// <summary>Renames a sensor event.</summary>
    public sealed class AlterarNomeEventoSensor : Command
    {
        public AlterarNomeEventoSensor(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes the default value of a sensor event; null clears it.</summary>
    public sealed class AlterarValorPadraoEventoSensor : Command
    {
        public AlterarValorPadraoEventoSensor(int identidade, float? novoValorPadrao)
        {
            Identidade = identidade;
            NovoValorPadrao = novoValorPadrao;
        }

        public int Identidade { get; }

        public float? NovoValorPadrao { get; }
    }

    /// <summary>Changes the unit of measure of a sensor event.</summary>
    public sealed class AlterarUnidadeMedidaEventoSensor : Command
    {
        public AlterarUnidadeMedidaEventoSensor(int identidade, UnidadeMedida novoUnidadeMedida)
        {
            Identidade = identidade;
            NovoUnidadeMedida = novoUnidadeMedida;
        }

        public int Identidade { get; }

        public UnidadeMedida NovoUnidadeMedida { get; }
    }

    /// <summary>Registers a sensor event with an identity the repository gives.</summary>
    public class CadastrarEventoSensor : Command
    {
        public CadastrarEventoSensor(string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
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

    /// <summary>Registers a sensor event with the identity the caller gives.</summary>
    public sealed class CadastrarEventoSensorComIdentidade : CadastrarEventoSensor
    {
        public CadastrarEventoSensorComIdentidade(int identidade, string nome, UnidadeMedida unidadeMedida, float? valorPadrao, int identidadeTipo)
            : base(nome, unidadeMedida, valorPadrao, identidadeTipo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Removes a sensor event.</summary>
    public sealed class DescadastrarEventoSensor : Command
    {
        public DescadastrarEventoSensor(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
