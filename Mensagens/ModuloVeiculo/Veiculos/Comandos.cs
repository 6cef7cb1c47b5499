/*
 * Defines immutable command messages that ask for changes to vehicles, plus a query for how many
 * records refer to one. Vehicle settings are split into groups that each have their own command:
 * characteristics, stop behaviour, telemetry behaviour, work front, name, company and fleet.
 * AlterarVeiculo sets all of them in one message, CadastrarVeiculoCompleto registers a vehicle
 * with all of them at once, and CadastrarVeiculo takes only name, company and fleet. Optional
 * numbers are float?, so a null can be told apart from a zero.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos
{
    /// <summary>Sets a vehicle's make, model, power (horsepower) and width (metres); a null value is stored as not given.</summary>
    public sealed class AlterarCaracteristicasVeiculo : Command
    {
        /// <summary>
        /// Both strings share a type and both floats share a type, so swapping make with model or
        /// power with width still compiles; keep the argument order.
        /// </summary>
        public AlterarCaracteristicasVeiculo(int identidade, string novaMarca, string novoModelo, float? novaPotencia, float? novaLargura)
        {
            Identidade = identidade;
            NovaMarca = novaMarca;
            NovoModelo = novoModelo;
            NovaPotencia = novaPotencia;
            NovaLargura = novaLargura;
        }

        public int Identidade { get; }

        public string NovaMarca { get; }

        public string NovoModelo { get; }

        public float? NovaPotencia { get; }

        public float? NovaLargura { get; }
    }

    /// <summary>Sets when a vehicle counts as stopped: times in seconds, speed in kilometres per hour.</summary>
    public sealed class AlterarComportamentoAtividadeVeiculo : Command
    {
        /// <summary>
        /// Three float? values in a row, entry time, exit time and then minimum speed, so a swapped
        /// pair compiles without any error.
        /// </summary>
        public AlterarComportamentoAtividadeVeiculo(int identidade, float? novoTempoEntrarParada, float? novoTempoSairParada, float? novaVelocidadeMinimaEntrarParada)
        {
            Identidade = identidade;
            NovoTempoEntrarParada = novoTempoEntrarParada;
            NovoTempoSairParada = novoTempoSairParada;
            NovaVelocidadeMinimaEntrarParada = novaVelocidadeMinimaEntrarParada;
        }

        public int Identidade { get; }

        public float? NovoTempoEntrarParada { get; }

        public float? NovoTempoSairParada { get; }

        public float? NovaVelocidadeMinimaEntrarParada { get; }
    }

    /// <summary>Sets a vehicle's telemetry sending and recording intervals, in seconds.</summary>
    public sealed class AlterarComportamentoTelemetriaVeiculo : Command
    {
        /// <summary>
        /// The first interval is for sending and the second for recording; the property names here
        /// end in Veiculo, while AlterarVeiculo and CadastrarVeiculoCompleto use
        /// IntervaloEnvioTelemetria and IntervaloRegistroTelemetria.
        /// </summary>
        public AlterarComportamentoTelemetriaVeiculo(int identidade, float? novoIntervaloEnvioTelemetriaVeiculo, float? novoIntervaloRegistroTelemetriaVeiculo)
        {
            Identidade = identidade;
            NovoIntervaloEnvioTelemetriaVeiculo = novoIntervaloEnvioTelemetriaVeiculo;
            NovoIntervaloRegistroTelemetriaVeiculo = novoIntervaloRegistroTelemetriaVeiculo;
        }

        public int Identidade { get; }

        public float? NovoIntervaloEnvioTelemetriaVeiculo { get; }

        public float? NovoIntervaloRegistroTelemetriaVeiculo { get; }
    }

    /// <summary>Puts a vehicle on a work front, or takes it off one when NovaFrenteTrabalho is null.</summary>
    public sealed class AlterarFrenteTrabalhoVeiculo : Command
    {
        public AlterarFrenteTrabalhoVeiculo(int identidade, int? novaFrenteTrabalho)
        {
            Identidade = identidade;
            NovaFrenteTrabalho = novaFrenteTrabalho;
        }

        public int Identidade { get; }

        public int? NovaFrenteTrabalho { get; }
    }

    public sealed class AlterarNomeVeiculo : Command
    {
        public AlterarNomeVeiculo(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>Changes every part of a vehicle at once.</summary>
    public sealed class AlterarVeiculo : Command
    {
        /// <summary>
        /// Takes fourteen positional arguments in this order: identity, name, fleet, make, model,
        /// power, width, the two telemetry intervals, the two stop times, the stop speed, company
        /// and work front. Seven of them are float?, so a misplaced value still compiles. The order
        /// also differs from CadastrarVeiculoCompleto, where company, fleet and work front come
        /// right after the name.
        /// </summary>
        public AlterarVeiculo(int identidade, string nome, int frota, string marca, string modelo, float? potencia, float? largura, float? intervaloEnvioTelemetria, float? intervaloRegistroTelemetria, float? tempoEntrarParada, float? tempoSairParada, float? velocidadeMinimaParaEntrarParada, int empresa, int? frenteTrabalho)
        {
            Identidade = identidade;
            Nome = nome;
            Frota = frota;
            Marca = marca;
            Modelo = modelo;
            Potencia = potencia;
            Largura = largura;
            IntervaloEnvioTelemetria = intervaloEnvioTelemetria;
            IntervaloRegistroTelemetria = intervaloRegistroTelemetria;
            TempoEntrarParada = tempoEntrarParada;
            TempoSairParada = tempoSairParada;
            VelocidadeMinimaParaEntrarParada = velocidadeMinimaParaEntrarParada;
            Empresa = empresa;
            FrenteTrabalho = frenteTrabalho;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public int Frota { get; }

        public string Marca { get; }

        public string Modelo { get; }

        public float? Potencia { get; }

        public float? Largura { get; }

        public float? IntervaloEnvioTelemetria { get; }

        public float? IntervaloRegistroTelemetria { get; }

        public float? TempoEntrarParada { get; }

        public float? TempoSairParada { get; }

        /// <summary>
        /// Named VelocidadeMinimaParaEntrarParada here but NovaVelocidadeMinimaEntrarParada in
        /// AlterarComportamentoAtividadeVeiculo, so a search for one name misses the other.
        /// </summary>
        public float? VelocidadeMinimaParaEntrarParada { get; }

        public int Empresa { get; }

        public int? FrenteTrabalho { get; }
    }

    /// <summary>Registers a vehicle of a company and a fleet.</summary>
    public class CadastrarVeiculo : Command
    {
        /// <summary>
        /// Carries no work front, characteristics or behaviours; CadastrarVeiculoCompleto carries
        /// those as well.
        /// </summary>
        public CadastrarVeiculo(string nome, int empresa, int frota)
        {
            Nome = nome;
            Empresa = empresa;
            Frota = frota;
        }

        public string Nome { get; }

        public int Empresa { get; }

        public int Frota { get; }
    }

    /// <summary>Registers a vehicle under the identity the caller gives.</summary>
    public sealed class CadastrarVeiculoComIdentidade : CadastrarVeiculo
    {
        /// <summary>
        /// Adds the identity as the first argument and passes name, company and fleet to
        /// CadastrarVeiculo unchanged.
        /// </summary>
        public CadastrarVeiculoComIdentidade(int identidade, string nome, int empresa, int frota)
            : base(nome, empresa, frota)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>Registers a vehicle together with its work front, characteristics and behaviours.</summary>
    public sealed class CadastrarVeiculoCompleto : Command
    {
        /// <summary>
        /// Does not derive from CadastrarVeiculo and has no Identidade property. Its arguments
        /// begin with name, company, fleet and work front, then the same nine settings as
        /// AlterarVeiculo, make through stop speed, in the same order.
        /// </summary>
        public CadastrarVeiculoCompleto(string nome, int empresa, int frota, int? frenteTrabalho, string marca, string modelo, float? potencia, float? largura, float? intervaloEnvioTelemetria, float? intervaloRegistroTelemetria, float? tempoEntrarParada, float? tempoSairParada, float? velocidadeMinimaParaEntrarParada)
        {
            Nome = nome;
            Empresa = empresa;
            Frota = frota;
            FrenteTrabalho = frenteTrabalho;
            Marca = marca;
            Modelo = modelo;
            Potencia = potencia;
            Largura = largura;
            IntervaloEnvioTelemetria = intervaloEnvioTelemetria;
            IntervaloRegistroTelemetria = intervaloRegistroTelemetria;
            TempoEntrarParada = tempoEntrarParada;
            TempoSairParada = tempoSairParada;
            VelocidadeMinimaParaEntrarParada = velocidadeMinimaParaEntrarParada;
        }

        public string Nome { get; }

        public int Empresa { get; }

        public int Frota { get; }

        public int? FrenteTrabalho { get; }

        public string Marca { get; }

        public string Modelo { get; }

        public float? Potencia { get; }

        public float? Largura { get; }

        public float? IntervaloEnvioTelemetria { get; }

        public float? IntervaloRegistroTelemetria { get; }

        public float? TempoEntrarParada { get; }

        public float? TempoSairParada { get; }

        public float? VelocidadeMinimaParaEntrarParada { get; }
    }

    public sealed class DescadastrarVeiculo : Command
    {
        public DescadastrarVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Changes only the company; ReassociarFrotaVeiculo does the same for the fleet.
    /// </summary>
    public sealed class ReassociarEmpresaVeiculo : Command
    {
        public ReassociarEmpresaVeiculo(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    public sealed class ReassociarFrotaVeiculo : Command
    {
        public ReassociarFrotaVeiculo(int identidade, int novaFrota)
        {
            Identidade = identidade;
            NovaFrota = novaFrota;
        }

        public int Identidade { get; }

        public int NovaFrota { get; }
    }

    /// <summary>Asks how many stored records refer to the vehicle.</summary>
    public sealed class ObterSomaReferenciasVeiculo : Query<SomaReferenciasVeiculo>
    {
        /// <summary>
        /// Answered with a SomaReferenciasVeiculo, the result type fixed by its Query base.
        /// </summary>
        public ObterSomaReferenciasVeiculo(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
