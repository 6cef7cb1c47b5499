/*
 * Declares the commands and one query for implement records. An implement is created under an
 * implement type and a company, with a name, maker, width and manoeuvre time. Any of these can be
 * changed alone or all at once, the implement can be moved to another company, and it can be
 * removed. Values are fixed at construction and nothing is validated here, so a null or negative
 * width, an empty name or a zero reference passes through unchanged.
 */
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Dados;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos
{
    public sealed class AlterarFabricanteImplemento : Command
    {
        public AlterarFabricanteImplemento(int identidade, string fabricante)
        {
            Identidade = identidade;
            Fabricante = fabricante;
        }

        public int Identidade { get; }

        public string Fabricante { get; }
    }

    /// <summary>
    /// Carries every editable field, including the company, in one message; the single-field
    /// commands in this file each carry one of these.
    /// </summary>
    public sealed class AlterarImplemento : Command
    {
        public AlterarImplemento(int identidade, string novoNome, string fabricante, float? largura, float? tempoManobra, int novaEmpresa)
        {
            Identidade = identidade;
            NovoNome = novoNome;
            Fabricante = fabricante;
            Largura = largura;
            TempoManobra = tempoManobra;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public string NovoNome { get; }

        public string Fabricante { get; }

        /// <summary>
        /// A float? admits null as well as a number; this class gives null no special meaning of
        /// its own.
        /// </summary>
        public float? Largura { get; }

        public float? TempoManobra { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// Carries the width alone as a nullable float, so null can be sent as the new value.
    /// </summary>
    public sealed class AlterarLarguraImplemento : Command
    {
        public AlterarLarguraImplemento(int identidade, float? largura)
        {
            Identidade = identidade;
            Largura = largura;
        }

        public int Identidade { get; }

        public float? Largura { get; }
    }

    public sealed class AlterarNomeImplemento : Command
    {
        public AlterarNomeImplemento(int identidade, string novoNome)
        {
            Identidade = identidade;
            NovoNome = novoNome;
        }

        public int Identidade { get; }

        public string NovoNome { get; }
    }

    public sealed class AlterarTempoManobraImplemento : Command
    {
        public AlterarTempoManobraImplemento(int identidade, float? tempoManobra)
        {
            Identidade = identidade;
            TempoManobra = tempoManobra;
        }

        public int Identidade { get; }

        public float? TempoManobra { get; }
    }

    /// <summary>
    /// Not sealed, so CadastrarImplementoComIdentidade can extend it. Its order is type, company,
    /// name, maker, which differs from the order ImplementoCadastrado uses.
    /// </summary>
    public class CadastrarImplemento : Command
    {
        public CadastrarImplemento(int tipoImplemento, int empresa, string nome, string fabricante, float? largura, float? tempoManobra)
        {
            TipoImplemento = tipoImplemento;
            Empresa = empresa;
            Nome = nome;
            Fabricante = fabricante;
            Largura = largura;
            TempoManobra = tempoManobra;
        }

        public int TipoImplemento { get; }

        public int Empresa { get; }

        public string Nome { get; }

        public string Fabricante { get; }

        public float? Largura { get; }

        public float? TempoManobra { get; }
    }

    /// <summary>
    /// Adds a caller-chosen identity in front of the base arguments; as a subclass it is accepted
    /// wherever CadastrarImplemento is expected.
    /// </summary>
    public sealed class CadastrarImplementoComIdentidade : CadastrarImplemento
    {
        public CadastrarImplementoComIdentidade(int identidade, int tipoImplemento, int empresa, string nome, string fabricante, float? largura, float? tempoManobra)
            : base(tipoImplemento, empresa, nome, fabricante, largura, tempoManobra)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    public sealed class DescadastrarImplemento : Command
    {
        public DescadastrarImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }

    /// <summary>
    /// Moves the implement to another company without touching its other fields; AlterarImplemento
    /// can do the same together with them.
    /// </summary>
    public sealed class ReassociarEmpresaImplemento : Command
    {
        public ReassociarEmpresaImplemento(int identidade, int novaEmpresa)
        {
            Identidade = identidade;
            NovaEmpresa = novaEmpresa;
        }

        public int Identidade { get; }

        public int NovaEmpresa { get; }
    }

    /// <summary>
    /// The generic argument makes SomaReferenciasImplemento this query's result type.
    /// </summary>
    public sealed class ObterSomaReferenciasImplemento : Query<SomaReferenciasImplemento>
    {
        public ObterSomaReferenciasImplemento(int identidade)
        {
            Identidade = identidade;
        }

        public int Identidade { get; }
    }
}
