/*
 * Defines immutable event messages about devices, each deriving from EventMessage and setting its
 * read-only properties once in its constructor. Change events carry the device identity plus any
 * new values. Refusals carry only the identity, except NomeDispositivoJaExiste, which carries only
 * the name that clashed. Refusals are separate types rather than flags on a success event, so each
 * outcome is told apart by its type alone.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos
{
    /// <summary>
    /// Carries the same company, name and work front fields as CadastrarDispositivo, together with
    /// the identity the device was registered under; FrenteTrabalho stays nullable as in the
    /// command.
    /// </summary>
    public sealed class DispositivoCadastrado : EventMessage
    {
        public DispositivoCadastrado(int identidade, string nome, int empresa, int? frenteTrabalho)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            FrenteTrabalho = frenteTrabalho;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public int Empresa { get; }

        public int? FrenteTrabalho { get; }
    }

    /// <summary>
    /// Reports a clash of identity by the identity alone; a clash of names is reported by
    /// NomeDispositivoJaExiste instead.
    /// </summary>
    public sealed class DispositivoJaExiste : EventMessage
    {
        public DispositivoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DispositivoNaoEncontrado : EventMessage
    {
        public DispositivoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DispositivoDescadastrado : EventMessage
    {
        public DispositivoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Holds no reference count; the number of referring records is asked for through
    /// ObterSomaReferenciasDispositivo.
    /// </summary>
    public sealed class NaoPermitidoDescadastrarDispositivoComSubordinados : EventMessage
    {
        public NaoPermitidoDescadastrarDispositivoComSubordinados(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class NomeDispositivoAlterado : EventMessage
    {
        public NomeDispositivoAlterado(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Holds the clashing name and no device identity, so a receiver cannot tell from this message
    /// which device already holds the name.
    /// </summary>
    public sealed class NomeDispositivoJaExiste : EventMessage
    {
        public NomeDispositivoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// Carries only the new company; name and work front changes are told by their own events.
    /// </summary>
    public sealed class EmpresaDispositivoReassociada : EventMessage
    {
        public EmpresaDispositivoReassociada(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>A device's work front changed; NovaFrenteTrabalho is null when it was taken off one.</summary>
    public sealed class FrenteTrabalhoDispositivoAlterada : EventMessage
    {
        public FrenteTrabalhoDispositivoAlterada(int identidade, int? novaFrenteTrabalho)
        {
            Identidade = identidade;
            NovaFrenteTrabalho = novaFrenteTrabalho;
        }

        public int Identidade { get; }

        public int? NovaFrenteTrabalho { get; }
    }
}
