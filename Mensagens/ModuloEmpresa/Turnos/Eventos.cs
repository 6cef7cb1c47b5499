using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos
{
    /// <summary>
    /// A shift was moved to another company.
    /// </summary>
    public sealed class EmpresaTurnoReassociada : EventMessage
    {
        public EmpresaTurnoReassociada(int identidade, int identidadeEmpresa)
        {
            Identidade = identidade;
            IdentidadeEmpresa = identidadeEmpresa;
        }

        public int Identidade { get; }

        public int IdentidadeEmpresa { get; }
    }

    /// <summary>
    /// The start and end of a shift changed, in hours from midnight.
    /// </summary>
    public sealed class HorarioTurnoAlterado : EventMessage
    {
        public HorarioTurnoAlterado(int identidade, float horaInicio, float horaFim)
        {
            Identidade = identidade;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
        }

        public int Identidade { get; }

        public float HoraInicio { get; }

        public float HoraFim { get; }
    }

    /// <summary>
    /// A shift was renamed.
    /// </summary>
    public sealed class NomeTurnoAlterado : EventMessage
    {
        public NomeTurnoAlterado(int identidade, string nome)
        {
            Identidade = identidade;
            Nome = nome;
        }

        public int Identidade { get; }

        public string Nome { get; }
    }

    /// <summary>
    /// Another shift already has this name.
    /// </summary>
    public sealed class NomeTurnoJaExiste : EventMessage
    {
        public NomeTurnoJaExiste(string nome)
        {
            Nome = nome;
        }

        public string Nome { get; }
    }

    /// <summary>
    /// A person became one of those responsible for a shift.
    /// </summary>
    public sealed class ResponsavelTurnoAdicionado : EventMessage
    {
        public ResponsavelTurnoAdicionado(int identidadeTurno, int identidadePessoa)
        {
            IdentidadeTurno = identidadeTurno;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeTurno { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A person is no longer one of those responsible for a shift.
    /// </summary>
    public sealed class ResponsavelTurnoRemovido : EventMessage
    {
        public ResponsavelTurnoRemovido(int identidadeTurno, int identidadePessoa)
        {
            IdentidadeTurno = identidadeTurno;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeTurno { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// A shift was registered.
    /// </summary>
    public sealed class TurnoCadastrado : EventMessage
    {
        public TurnoCadastrado(int identidade, string nome, int empresa, float horaInicio, float horaFim)
        {
            Identidade = identidade;
            Nome = nome;
            Empresa = empresa;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
        }

        public int Identidade { get; }

        public string Nome { get; }

        public int Empresa { get; }

        public float HoraInicio { get; }

        public float HoraFim { get; }
    }

    /// <summary>
    /// A shift was unregistered.
    /// </summary>
    public sealed class TurnoDescadastrado : EventMessage
    {
        public TurnoDescadastrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// A shift with this identity already exists.
    /// </summary>
    public sealed class TurnoJaExiste : EventMessage
    {
        public TurnoJaExiste(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// No shift has this identity.
    /// </summary>
    public sealed class TurnoNaoEncontrado : EventMessage
    {
        public TurnoNaoEncontrado(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
