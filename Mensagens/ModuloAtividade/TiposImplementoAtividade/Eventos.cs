/*
 * Outcome events for implement-type/activity links, each naming the link by TipoImplemento and
 * Atividade. The change, registration and removal events repeat the eight nullable bounds, while
 * the recommendation event carries only its text. Property names differ between them: the
 * registration event spells its speed bounds VelocidadeMinimo and VelocidadeMaximo, while the
 * command and the other events use VelocidadeMinima and VelocidadeMaxima. Mapping code must
 * therefore name each property explicitly.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos
{
    /// <summary>
    /// The only refusal event in this group; it carries the pair that matched no link.
    /// </summary>
    public sealed class TipoImplementoAtividadeNaoEncontrado : EventMessage
    {
        public TipoImplementoAtividadeNaoEncontrado(int tipoImplemento, int atividade)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }
    }

    public sealed class CaracteristicasTipoImplementoAtividadeAlteradas : EventMessage
    {
        /// <summary>
        /// The arguments match AlterarCaracteristicasTipoImplementoAtividade in order, so a handler
        /// can pass the command's ten properties through in sequence.
        /// </summary>
        public CaracteristicasTipoImplementoAtividadeAlteradas(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimaTranslado { get; }

        public float? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimaTrabalho { get; }

        public float? VelocidadeMaximaTrabalho { get; }
    }

    public sealed class RecomendacaoTipoImplementoAlterada : EventMessage
    {
        /// <summary>
        /// Carries the new text only; the bounds are not repeated.
        /// </summary>
        public RecomendacaoTipoImplementoAlterada(int tipoImplemento, int atividade, string recomendacaoTipoImplemento)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RecomendacaoTipoImplemento = recomendacaoTipoImplemento;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }

        public string RecomendacaoTipoImplemento { get; }
    }

    public sealed class TipoImplementoAtividadeCadastrado : EventMessage
    {
        /// <summary>
        /// Takes the first ten values of CadastrarTipoImplementoAtividade in the same order, but
        /// not its RecomendacaoTipoImplemento, so a consumer of this event alone does not receive
        /// the recommendation text.
        /// </summary>
        public TipoImplementoAtividadeCadastrado(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimoTranslado, float? velocidadeMaximoTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimoTrabalho, float? velocidadeMaximoTrabalho)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            // The speed properties here are VelocidadeMinimoTranslado and
            // VelocidadeMaximoTranslado, while the command names them VelocidadeMinimaTranslado
            // and VelocidadeMaximaTranslado. A copy must map across the spelling, for example
            // command.VelocidadeMinimaTranslado into velocidadeMinimoTranslado, and likewise for
            // the trabalho pair.
            VelocidadeMinimoTranslado = velocidadeMinimoTranslado;
            VelocidadeMaximoTranslado = velocidadeMaximoTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimoTrabalho = velocidadeMinimoTrabalho;
            VelocidadeMaximoTrabalho = velocidadeMaximoTrabalho;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimoTranslado { get; }

        public float? VelocidadeMaximoTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimoTrabalho { get; }

        public float? VelocidadeMaximoTrabalho { get; }
    }

    public sealed class TipoImplementoAtividadeDescadastrado : EventMessage
    {
        /// <summary>
        /// Carries all eight bounds, although DescadastrarTipoImplementoAtividade holds only the
        /// pair, so whoever raises this event must supply the bounds from somewhere other than that
        /// command. The bounds follow the same order and spelling as in the change event.
        /// </summary>
        public TipoImplementoAtividadeDescadastrado(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }

        public float? RpmMinimoTranslado { get; }

        public float? RpmMaximoTranslado { get; }

        public float? VelocidadeMinimaTranslado { get; }

        public float? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public float? VelocidadeMinimaTrabalho { get; }

        public float? VelocidadeMaximaTrabalho { get; }
    }
}
