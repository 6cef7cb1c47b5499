/*
 * Vehicle messages, each an EventMessage whose properties are get-only and set once by its
 * constructor, with no other logic. Vehicles, companies, fleets and work fronts are referred to by
 * plain int values, not by the domain identity records, so no message depends on a domain type.
 * Messages about a change carry the new values only and never the previous ones. A receiver tells
 * several messages apart only by their type, because their shapes are the same.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos
{
    /// <summary>
    /// Carries the whole starting state in one message: identity, name, company and fleet, each as
    /// an int except the name.
    /// </summary>
    public sealed class VeiculoCadastrado : EventMessage
    {
        public VeiculoCadastrado(int identidade, string nome, int empresa, int frota)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            Frota = frota;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public int Empresa { get; }

        public int Frota { get; }
    }

    /// <summary>
    /// VeiculoJaExiste, VeiculoNaoEncontrado, VeiculoDescadastrado and
    /// NaoPermitidoDescadastrarVeiculoComSubordinados share one shape, a single int Identidade, so
    /// only the class tells them apart.
    /// </summary>
    public sealed class VeiculoJaExiste : EventMessage
    {
        public VeiculoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class VeiculoNaoEncontrado : EventMessage
    {
        public VeiculoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class VeiculoDescadastrado : EventMessage
    {
        public VeiculoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NaoPermitidoDescadastrarVeiculoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarVeiculoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeVeiculoAlterado : EventMessage
    {
        public NomeVeiculoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Unlike the other vehicle messages it holds no Identidade, only the name string as given.
    /// </summary>
    public sealed class NomeVeiculoJaExiste : EventMessage
    {
        public NomeVeiculoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// EmpresaVeiculoReassociada and FrotaVeiculoReassociada each pair the vehicle's Identidade
    /// with the new int value only; the previous company or fleet is not in the message.
    /// </summary>
    public sealed class EmpresaVeiculoReassociada : EventMessage
    {
        public EmpresaVeiculoReassociada(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    public sealed class FrotaVeiculoReassociada : EventMessage
    {
        public FrotaVeiculoReassociada(int identidade, int novaFrota)
        {
            Identidade = identidade;
            NovaFrota = novaFrota;
        }

        public int Identidade { get; }

        public int NovaFrota { get; }
    }

    /// <summary>A vehicle's work front changed; IdentidadeFrenteTrabalho is null when it was taken off one.</summary>
    public sealed class FrenteTrabalhoVeiculoAlterada : EventMessage
    {
        public FrenteTrabalhoVeiculoAlterada(int identidade, int? identidadeFrenteTrabalho)
        {
            Identidade = identidade;
            IdentidadeFrenteTrabalho = identidadeFrenteTrabalho;
        }

        public int Identidade { get; }

        public int? IdentidadeFrenteTrabalho { get; }
    }

    /// <summary>
    /// Brand, model, power and width travel together as given, any of them possibly null, and
    /// nothing in the message marks which of them actually changed.
    /// </summary>
    public sealed class CaracteristicasVeiculoAlterado : EventMessage
    {
        public CaracteristicasVeiculoAlterado(int identidade, string novaMarca, string novoModelo, float? novaPotencia, float? novaLargura)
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

    /// <summary>
    /// The three float? values are sent together and any may be null; no range or unit is set here.
    /// </summary>
    public sealed class ComportamentoAtividadeVeiculoAlterado : EventMessage
    {
        public ComportamentoAtividadeVeiculoAlterado(int identidade, float? novoTempoEntrarParada, float? novoTempoSairParada, float? novaVelocidadeMinimaEntrarParada)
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

    /// <summary>
    /// Both intervals are float? and may be null; Identidade is the only value that is always
    /// present.
    /// </summary>
    public sealed class ComportamentoTelemetriaVeiculoAlterado : EventMessage
    {
        public ComportamentoTelemetriaVeiculoAlterado(int identidade, float? novoIntervaloEnvioTelemetriaVeiculo, float? novoIntervaloRegistroTelemetriaVeiculo)
        {
            Identidade = identidade;
            NovoIntervaloEnvioTelemetriaVeiculo = novoIntervaloEnvioTelemetriaVeiculo;
            NovoIntervaloRegistroTelemetriaVeiculo = novoIntervaloRegistroTelemetriaVeiculo;
        }

        public int Identidade { get; }

        public float? NovoIntervaloEnvioTelemetriaVeiculo { get; }

        public float? NovoIntervaloRegistroTelemetriaVeiculo { get; }
    }
}
