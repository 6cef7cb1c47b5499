/*
 * Declares the events for implement records. Rejections cover an unknown identity, an identity or
 * name already taken, and a removal blocked by subordinates, and there is a confirmation for each
 * kind of change. Each is an immutable EventMessage that repeats the values applied. The width and
 * manoeuvre-time events keep the nullable float of their commands, so null travels through
 * unchanged.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos
{
    public sealed class ImplementoNaoEncontrado : EventMessage
    {
        public ImplementoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class ImplementoJaExiste : EventMessage
    {
        public ImplementoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Identifies the clash by name, not by identity.
    /// </summary>
    public sealed class NomeImplementoJaExiste : EventMessage
    {
        public NomeImplementoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    public sealed class NomeImplementoAlterado : EventMessage
    {
        public NomeImplementoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class FabricanteImplementoAlterado : EventMessage
    {
        public FabricanteImplementoAlterado(int identidade, string fabricante)
        {
            Identidade = identidade;
            Fabricante = fabricante;
        }

        public int Identidade { get; }

        public string Fabricante { get; }
    }

    /// <summary>
    /// Largura is a float?, so this event may report null as the new width.
    /// </summary>
    public sealed class LarguraImplementoAlterada : EventMessage
    {
        public LarguraImplementoAlterada(int identidade, float? largura)
        {
            Identidade = identidade;
            Largura = largura;
        }

        public int Identidade { get; }

        public float? Largura { get; }
    }

    /// <summary>
    /// Same shape as the width event, for the manoeuvre time.
    /// </summary>
    public sealed class TempoManobraImplementoAlterado : EventMessage
    {
        public TempoManobraImplementoAlterado(int identidade, float? tempoManobra)
        {
            Identidade = identidade;
            TempoManobra = tempoManobra;
        }

        public int Identidade { get; }

        public float? TempoManobra { get; }
    }

    /// <summary>
    /// NovaEmpresa is the int reference of the company the implement moved to.
    /// </summary>
    public sealed class EmpresaImplementoReassociada : EventMessage
    {
        public EmpresaImplementoReassociada(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    public sealed class ImplementoCadastrado : EventMessage
    {
        /// <summary>
        /// Order is identity, type, name, company, then maker, width, time. CadastrarImplemento
        /// puts the company before the name, and identity and type are both ints, so mixing them up
        /// compiles.
        /// </summary>
        public ImplementoCadastrado(int identidade, int tipoImplemento, string nome, int empresa, string fabricante, float? largura, float? tempoManobra)
        {
            Identidade = identidade;
            TipoImplemento = tipoImplemento;
            Nome = nome;
            Empresa = empresa;
            Fabricante = fabricante;
            Largura = largura;
            TempoManobra = tempoManobra;
        }

        public int Identidade { get; }

        public int TipoImplemento { get; }

        public string Nome { get; }

        public int Empresa { get; }

        public string Fabricante { get; }

        public float? Largura { get; }

        public float? TempoManobra { get; }
    }

    /// <summary>
    /// Reports only the identity of the implement whose removal was refused.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarImplementoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarImplementoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Carries only the identity, not the removed record's values.
    /// </summary>
    public sealed class ImplementoDescadastrado : EventMessage
    {
        public ImplementoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
