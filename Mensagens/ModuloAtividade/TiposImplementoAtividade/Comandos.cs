/*
 * Commands for the link between an implement type and an activity, which is identified by the int
 * pair TipoImplemento and Atividade. Registration carries the link's operating bounds, minimum and
 * maximum RPM and speed for translado and for trabalho, plus a recommendation text. Separate
 * commands can later change the bounds or the text, and removal needs only the pair. No
 * constructor here checks its values: every bound is a nullable float stored as given.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade
{
    public sealed class AlterarCaracteristicasTipoImplementoAtividade : Command
    {
        /// <summary>
        /// Eight float? bounds follow in a fixed order: RPM min, RPM max, speed min, speed max for
        /// translado, then the same four for trabalho. They all share one type, so a swapped pair
        /// compiles, and nothing here checks that a minimum is no greater than its maximum.
        /// </summary>
        public AlterarCaracteristicasTipoImplementoAtividade(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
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

        /// <summary>
        /// Each of the eight bounds is nullable on its own, so a range can hold only a minimum,
        /// only a maximum, or neither.
        /// </summary>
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
    /// Changes only the recommendation text and leaves the bounds to
    /// AlterarCaracteristicasTipoImplementoAtividade; the pair names which link to change.
    /// </summary>
    public sealed class AlterarRecomendacaoTipoImplemento : Command
    {
        public AlterarRecomendacaoTipoImplemento(int tipoImplemento, int atividade, string recomendacaoTipoImplemento)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RecomendacaoTipoImplemento = recomendacaoTipoImplemento;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }

        public string RecomendacaoTipoImplemento { get; }
    }

    public sealed class CadastrarTipoImplementoAtividade : Command
    {
        /// <summary>
        /// Takes its arguments in the same order as AlterarCaracteristicasTipoImplementoAtividade,
        /// with the recommendation text added last, so a call to one converts to the other by
        /// adding or dropping that final argument.
        /// </summary>
        public CadastrarTipoImplementoAtividade(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho, string recomendacaoTipoImplemento)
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
            RecomendacaoTipoImplemento = recomendacaoTipoImplemento;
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

        public string RecomendacaoTipoImplemento { get; }
    }

    /// <summary>
    /// Only the pair is needed to name the link being removed.
    /// </summary>
    public sealed class DescadastrarTipoImplementoAtividade : Command
    {
        public DescadastrarTipoImplementoAtividade(int tipoImplemento, int atividade)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
        }

        public int TipoImplemento { get; }

        public int Atividade { get; }
    }
}
