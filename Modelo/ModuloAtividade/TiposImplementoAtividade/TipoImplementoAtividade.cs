/*
 * Settings for one implement type within one activity. It holds a pair of RPM and speed ranges,
 * one for Translado and one for Trabalho, plus a free-text recommendation, and every one of these
 * values is nullable. DefinirCaracteristicas replaces all eight limits as one unit, while
 * DefinirRecomencaoTipoImplemento changes only the text. Both return NenhumaAlteracao when nothing
 * differs and Vazia after a change.
 */
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Speed;

namespace Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade
{
    public sealed class TipoImplementoAtividade
    {
        /// <summary>
        /// Stores every value as given, without comparing any minimum with its maximum; each limit
        /// and the recommendation may be null.
        /// </summary>
        public TipoImplementoAtividade(
            IdentidadeTipoImplementoAtividade identidade,
            float? rpmMinimoTranslado,
            float? rpmMaximoTranslado,
            KilometrePerHour? velocidadeMinimaTranslado,
            KilometrePerHour? velocidadeMaximaTranslado,
            float? rpmMinimoTrabalho,
            float? rpmMaximoTrabalho,
            KilometrePerHour? velocidadeMinimaTrabalho,
            KilometrePerHour? velocidadeMaximaTrabalho,
            string recomendacao)
        {
            Identidade = identidade;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
            Recomendacao = recomendacao;
        }

        public IdentidadeTipoImplementoAtividade Identidade { get; }

        /// <summary>
        /// The eight limits below change after construction only together, through
        /// DefinirCaracteristicas.
        /// </summary>
        public float? RpmMinimoTranslado { get; private set; }

        public float? RpmMaximoTranslado { get; private set; }

        public KilometrePerHour? VelocidadeMinimaTranslado { get; private set; }

        public KilometrePerHour? VelocidadeMaximaTranslado { get; private set; }

        public float? RpmMinimoTrabalho { get; private set; }

        public float? RpmMaximoTrabalho { get; private set; }

        public KilometrePerHour? VelocidadeMinimaTrabalho { get; private set; }

        public KilometrePerHour? VelocidadeMaximaTrabalho { get; private set; }

        /// <summary>
        /// Free text, changed only by DefinirRecomencaoTipoImplemento and never by
        /// DefinirCaracteristicas.
        /// </summary>
        public string Recomendacao { get; private set; }

        public DomainEventCollection DefinirCaracteristicas(
            float? rpmMinimoTranslado,
            float? rpmMaximoTranslado,
            KilometrePerHour? velocidadeMinimaTranslado,
            KilometrePerHour? velocidadeMaximaTranslado,
            float? rpmMinimoTrabalho,
            float? rpmMaximoTrabalho,
            KilometrePerHour? velocidadeMinimaTrabalho,
            KilometrePerHour? velocidadeMaximaTrabalho)
        {
            // Lifted nullable equality applies: two nulls match, a null against a value does not,
            // and floats compare exactly. For example, with RpmMinimoTrabalho stored as 1800,
            // passing 1800.5 with every other argument equal gives a mismatch, so all eight limits
            // are rewritten. Passing the same eight values returns NenhumaAlteracao.
            if (RpmMinimoTranslado == rpmMinimoTranslado
                && RpmMaximoTranslado == rpmMaximoTranslado
                && VelocidadeMinimaTranslado == velocidadeMinimaTranslado
                && VelocidadeMaximaTranslado == velocidadeMaximaTranslado
                && RpmMinimoTrabalho == rpmMinimoTrabalho
                && RpmMaximoTrabalho == rpmMaximoTrabalho
                && VelocidadeMinimaTrabalho == velocidadeMinimaTrabalho
                && VelocidadeMaximaTrabalho == velocidadeMaximaTrabalho)
                return DomainEventCollection.NenhumaAlteracao;
            // Every limit is overwritten, so a caller changing one limit must pass the other seven
            // unchanged, or they are cleared or altered.
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
            VelocidadeMinimaTranslado = velocidadeMinimaTranslado;
            VelocidadeMaximaTranslado = velocidadeMaximaTranslado;
            RpmMinimoTrabalho = rpmMinimoTrabalho;
            RpmMaximoTrabalho = rpmMaximoTrabalho;
            VelocidadeMinimaTrabalho = velocidadeMinimaTrabalho;
            VelocidadeMaximaTrabalho = velocidadeMaximaTrabalho;
            return DomainEventCollection.Vazia;
        }

        public DomainEventCollection DefinirRecomencaoTipoImplemento(string recomendacao)
        {
            // String == compares by content, ordinally, and null and an empty string differ, so
            // switching between them counts as a change.
            if (Recomendacao == recomendacao)
                return DomainEventCollection.NenhumaAlteracao;
            Recomendacao = recomendacao;
            return DomainEventCollection.Vazia;
        }
    }
}
