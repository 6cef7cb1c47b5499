using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos
{
    /// <summary>
    /// Makes a person one of those responsible for a shift.
    /// </summary>
    public sealed class AdicionarResponsavelTurno : Command
    {
        public AdicionarResponsavelTurno(int identidadeTurno, int identidadePessoa)
        {
            IdentidadeTurno = identidadeTurno;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeTurno { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// Changes the start and end of a shift, in hours from midnight.
    /// </summary>
    public sealed class AlterarHorarioTurno : Command
    {
        public AlterarHorarioTurno(int identidade, float horaInicio, float horaFim)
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
    /// Renames a shift.
    /// </summary>
    public sealed class AlterarNomeTurno : Command
    {
        public AlterarNomeTurno(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Changes several details of a shift at once, each through its own command.
    /// </summary>
    public sealed class AlterarTurno : Command
    {
        public AlterarTurno(int identidade, string novoNome, float horaInicio, float horaFim, int novaEmpresa)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public float HoraInicio { get; }

        public float HoraFim { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// Registers a shift under a new identity.
    /// </summary>
    public class CadastrarTurno : Command
    {
        public CadastrarTurno(string nome, int empresa, float horaInicio, float horaFim)
        {
            Nome = nome;
            Empresa = empresa;
            HoraInicio = horaInicio;
            HoraFim = horaFim;
        }

        public string Nome { get; }

        public int Empresa { get; }

        public float HoraInicio { get; }

        public float HoraFim { get; }
    }

    /// <summary>
    /// Registers a shift under the identity the caller gives.
    /// </summary>
    public sealed class CadastrarTurnoComIdentidade : CadastrarTurno
    {
        public CadastrarTurnoComIdentidade(int identidade, string nome, int empresa, float horaInicio, float horaFim)
            : base(nome, empresa, horaInicio, horaFim)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Unregisters a shift that nothing refers to.
    /// </summary>
    public sealed class DescadastrarTurno : Command
    {
        public DescadastrarTurno(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Moves a shift to another company.
    /// </summary>
    public sealed class ReassociarEmpresaTurno : Command
    {
        public ReassociarEmpresaTurno(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// Removes a person from those responsible for a shift.
    /// </summary>
    public sealed class RemoverResponsavelTurno : Command
    {
        public RemoverResponsavelTurno(int identidadeTurno, int identidadePessoa)
        {
            IdentidadeTurno = identidadeTurno;
            IdentidadePessoa = identidadePessoa;
        }

        public int IdentidadeTurno { get; }

        public int IdentidadePessoa { get; }
    }
}
