/*
 * Immutable event messages for service orders, each deriving from EventMessage and filled once
 * through its constructor. They report failed lookups, clashes on identity, name or short name,
 * registration, renames, responsible people added or removed, and refused or completed removal.
 * The two name-clash events carry only the clashing string. Every other event carries the order's
 * int Identidade. Only OrdemServicoCadastrada carries a DateTime, the System import's one use
 * here.
 */
using System;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos
{
    public sealed class OrdemServicoNaoEncontrada : EventMessage
    {
        public OrdemServicoNaoEncontrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Reports a clash on the int Identidade, unlike the name and short name clashes below, which
    /// carry only strings.
    /// </summary>
    public sealed class OrdemServicoJaExiste : EventMessage
    {
        public OrdemServicoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries the name alone, so it does not say which service order already holds it.
    /// </summary>
    public sealed class NomeOrdemServicoJaExiste : EventMessage
    {
        public NomeOrdemServicoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeCurtoOrdemServicoJaExiste : EventMessage
    {
        public NomeCurtoOrdemServicoJaExiste(string nomeCurto)
        {
            NomeCurto = nomeCurto;
        }

        public string NomeCurto { get; }
    }

    /// <summary>
    /// The constructor takes the parent IdentidadeMicroPlanejamento before Identidade, the reverse
    /// of MicroPlanejamentoCadastrado's order. Because both are ints, swapped arguments still
    /// compile. CadastrarOrdemServico carries no date, so DataCriacao is not taken from that
    /// command.
    /// </summary>
    public sealed class OrdemServicoCadastrada : EventMessage
    {
        public OrdemServicoCadastrada(int identidadeMicroPlanejamento, int identidade, string nome, string nomeCurto, DateTime dataCriacao)
        {
            IdentidadeMicroPlanejamento = identidadeMicroPlanejamento;
            Identidade = identidade;
            Nome = nome;
            NomeCurto = nomeCurto;
            DataCriacao = dataCriacao;
        }

        public int IdentidadeMicroPlanejamento { get; }

        public int Identidade { get; }

        public string Nome { get; }

        public string NomeCurto { get; }

        public DateTime DataCriacao { get; }
    }

    /// <summary>
    /// This event and NomeCurtoOrdemServicoAlterado each carry one new value; no event here carries
    /// both names at once.
    /// </summary>
    public sealed class NomeOrdemServicoAlterado : EventMessage
    {
        public NomeOrdemServicoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class NomeCurtoOrdemServicoAlterado : EventMessage
    {
        public NomeCurtoOrdemServicoAlterado(int identidade, string novoNomeCurto)
        {
            Identidade = identidade;
            NovoNomeCurto = novoNomeCurto;
        }

        public int Identidade { get; }

        public string NovoNomeCurto { get; }
    }

    /// <summary>
    /// Pairs the service order Identidade with the person's IdentidadePessoa, in the same shape as
    /// ResponsavelOrdemServicoRemovido.
    /// </summary>
    public sealed class ResponsavelOrdemServicoAdicionado : EventMessage
    {
        public ResponsavelOrdemServicoAdicionado(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class ResponsavelOrdemServicoRemovido : EventMessage
    {
        public ResponsavelOrdemServicoRemovido(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Carries only the Identidade, with no count of the referring records.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarOrdemServicoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarOrdemServicoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries only the Identidade, so the names, parent and date from registration cannot be read
    /// from it.
    /// </summary>
    public sealed class OrdemServicoDescadastrada : EventMessage
    {
        public OrdemServicoDescadastrada(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
