/*
 * Declares the events for an implement's settings on an operation: not found, limits changed,
 * recommendation changed, registered and removed. Each names the record by the Implemento and
 * Operacao pair and repeats the values involved. The events that carry all eight limits keep them
 * as float?, so null is reported as it came.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos
{
    /// <summary>
    /// Both ints are needed, since the record has no single identity.
    /// </summary>
    public sealed class ImplementoOperacaoNaoEncontrado : EventMessage
    {
        public ImplementoOperacaoNaoEncontrado(int implemento, int operacao)
        {
            Implemento = implemento;
            Operacao = operacao;
        }

        public int Implemento { get; }

        public int Operacao { get; }
    }

    /// <summary>
    /// Repeats the eight new limits in the command's order: rpm min, rpm max, speed min, speed max
    /// for Translado, then for Trabalho. The recommendation is not part of it.
    /// </summary>
    public sealed class CaracteristicasImplementoOperacaoAlteradas : EventMessage
    {
        /// <summary>
        /// Like every constructor here, it does no range check, so a value such as a negative speed
        /// passes through.
        /// </summary>
        public CaracteristicasImplementoOperacaoAlteradas(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
        {
            Implemento = implemento;
            Operacao = operacao;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
        }

        public int Implemento { get; }

        public int Operacao { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimaTranslado { get; }

        public float? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimaTrabalho { get; }

        public float? VelocidadeMaximaTrabalho { get; }
    }

    /// <summary>
    /// Reports only the new recommendation text, together with the pair that names the record.
    /// </summary>
    public sealed class RecomendacaoImplementoAlterada : EventMessage
    {
        public RecomendacaoImplementoAlterada(int implemento, int operacao, string recomendacaoImplemento)
        {
            Implemento = implemento;
            Operacao = operacao;
            RecomendacaoImplemento = recomendacaoImplemento;
        }

        public int Implemento { get; }

        public int Operacao { get; }

        public string RecomendacaoImplemento { get; }
    }

    /// <summary>
    /// Its constructor takes operacao before implemento, the reverse of the other messages in this
    /// file and its commands. Both are ints, so swapped arguments compile and yield a record named
    /// by the wrong pair.
    /// </summary>
    public sealed class ImplementoOperacaoCadastrado : EventMessage
    {
        /// <summary>
        /// Carries the eight limits but no recommendation text, though CadastrarImplementoOperacao
        /// includes one, so a reader of this event alone does not receive that text.
        /// </summary>
        public ImplementoOperacaoCadastrado(int operacao, int implemento, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
        {
            Operacao = operacao;
            Implemento = implemento;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
        }

        public int Operacao { get; }

        public int Implemento { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimaTranslado { get; }

        public float? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimaTrabalho { get; }

        public float? VelocidadeMaximaTrabalho { get; }
    }

    /// <summary>
    /// Unlike the registration event, it carries all eight limits and the recommendation text, in
    /// the same order as CadastrarImplementoOperacao.
    /// </summary>
    public sealed class ImplementoOperacaoDescadastrado : EventMessage
    {
        public ImplementoOperacaoDescadastrado(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho, string recomendacaoImplemento)
        {
            Implemento = implemento;
            Operacao = operacao;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
            RecomendacaoImplemento = recomendacaoImplemento;
        }

        public int Implemento { get; }

        public int Operacao { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimaTranslado { get; }

        public float? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimaTrabalho { get; }

        public float? VelocidadeMaximaTrabalho { get; }

        public string RecomendacaoImplemento { get; }
    }
}
