/*
 * Declares the commands for the settings of an implement on an operation: create them, change the
 * eight numeric limits, change the recommendation text, and remove them. The record has no
 * identity of its own. It is named by the int pair Implemento and Operacao, which comes first, in
 * that order, in every constructor here. The limits are minimum and maximum rpm and speed for two
 * regimes, Translado and Trabalho, and each is a float?, so any of them may be null.
 */
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao
{
    public sealed class AlterarCaracteristicasImplementoOperacao : Command
    {
        /// <summary>
        /// Takes all eight limits at once: rpm min, rpm max, speed min, speed max for Translado,
        /// then the same four for Trabalho. Every argument after the pair is a float?, so a
        /// misplaced value compiles without complaint.
        /// </summary>
        public AlterarCaracteristicasImplementoOperacao(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho)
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

        /// <summary>
        /// Nothing here checks that a minimum stays below its maximum; for example,
        /// RpmMinimoTranslado 2000 with RpmMaximoTranslado 1500 is carried as is.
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
    /// Changes only the text; the eight limits are changed by
    /// AlterarCaracteristicasImplementoOperacao.
    /// </summary>
    public sealed class AlterarRecomendacaoImplemento : Command
    {
        public AlterarRecomendacaoImplemento(int implemento, int operacao, string recomendacaoImplemento)
        {
            Implemento = implemento;
            Operacao = operacao;
            RecomendacaoImplemento = recomendacaoImplemento;
        }

        public int Implemento { get; }

        public int Operacao { get; }

        public string RecomendacaoImplemento { get; }
    }

    public sealed class CadastrarImplementoOperacao : Command
    {
        /// <summary>
        /// Takes the same pair and eight limits, in the same order as
        /// AlterarCaracteristicasImplementoOperacao, plus the recommendation text last.
        /// </summary>
        public CadastrarImplementoOperacao(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimaTranslado, float? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimaTrabalho, float? velocidadeMaximaTrabalho, string recomendacaoImplemento)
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

    /// <summary>
    /// Only the pair is needed to name the record to remove.
    /// </summary>
    public sealed class DescadastrarImplementoOperacao : Command
    {
        public DescadastrarImplementoOperacao(int implemento, int operacao)
        {
            Implemento = implemento;
            Operacao = operacao;
        }

        public int Implemento { get; }

        public int Operacao { get; }
    }
}
