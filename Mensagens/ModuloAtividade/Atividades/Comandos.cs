/*
 * Declares the commands and one query for activity records. They create an activity under an
 * activity type and an application, rename it, move it to another application, change both at
 * once, add or remove a responsible person, and remove it. The int fields are references to other
 * records. Neither they nor the strings are checked here, and all values are fixed at
 * construction.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades
{
    /// <summary>
    /// Identidade names the activity and IdentidadePessoa the person; both are ints, so swapping
    /// them compiles without complaint.
    /// </summary>
    public sealed class AdicionarResponsavelAtividade : Command
    {
        public AdicionarResponsavelAtividade(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    public sealed class AlterarAplicativoAtividade : Command
    {
        public AlterarAplicativoAtividade(int identidade, int novoAplicativo)
        {
            Identidade = identidade;
            NovoAplicativo = novoAplicativo;
        }

        public int Identidade { get; }

        public int NovoAplicativo { get; }
    }

    /// <summary>
    /// Combines in a single message the changes that AlterarNomeAtividade and
    /// AlterarAplicativoAtividade carry separately.
    /// </summary>
    public sealed class AlterarAtividade : Command
    {
        public AlterarAtividade(int identidade, string novoNome, int novoAplicativo)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            NovoAplicativo = novoAplicativo;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public int NovoAplicativo { get; }
    }

    public sealed class AlterarNomeAtividade : Command
    {
        public AlterarNomeAtividade(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    /// <summary>
    /// Not sealed, so CadastrarAtividadeComIdentidade can extend it; Aplicativo is an int reference
    /// to the application, not its name.
    /// </summary>
    public class CadastrarAtividade : Command
    {
        public CadastrarAtividade(int identidadeTipoAtividade, string nome, int aplicativo)
        {
            IdentidadeTipoAtividade = identidadeTipoAtividade;
            Nome = nome;
            Aplicativo = aplicativo;
        }

        public int IdentidadeTipoAtividade { get; }

        public string Nome { get; }

        public int Aplicativo { get; }
    }

    /// <summary>
    /// Parameter order is the identity first, then the base's three. AtividadeCadastrada takes the
    /// type before the identity, and both are ints, so copying values between the two needs care.
    /// </summary>
    public sealed class CadastrarAtividadeComIdentidade : CadastrarAtividade
    {
        public CadastrarAtividadeComIdentidade(int identidade, int identidadeTipoAtividade, string nome, int aplicativo)
            : base(identidadeTipoAtividade, nome, aplicativo)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarAtividade : Command
    {
        public DescadastrarAtividade(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class RemoverResponsavelAtividade : Command
    {
        public RemoverResponsavelAtividade(int identidade, int identidadePessoa)
        {
            Identidade = identidade;
            IdentidadePessoa = identidadePessoa;
        }

        public int Identidade { get; }

        public int IdentidadePessoa { get; }
    }

    /// <summary>
    /// The generic argument ties this query to SomaReferenciasAtividade as its result.
    /// </summary>
    public sealed class ObterSomaReferenciasAtividade : Query<SomaReferenciasAtividade>
    {
        public ObterSomaReferenciasAtividade(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
