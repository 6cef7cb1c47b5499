using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos
{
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

    public sealed class CaracteristicasImplementoOperacaoAlteradas : EventMessage
    {
        public CaracteristicasImplementoOperacaoAlteradas(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimaTranslado, double? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimaTrabalho, double? velocidadeMaximaTrabalho)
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

        public double? VelocidadeMinimaTranslado { get; }

        public double? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimaTrabalho { get; }

        public double? VelocidadeMaximaTrabalho { get; }
    }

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

    public sealed class ImplementoOperacaoCadastrado : EventMessage
    {
        public ImplementoOperacaoCadastrado(int operacao, int implemento, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimaTranslado, double? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimaTrabalho, double? velocidadeMaximaTrabalho)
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

        public double? VelocidadeMinimaTranslado { get; }

        public double? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimaTrabalho { get; }

        public double? VelocidadeMaximaTrabalho { get; }
    }

    public sealed class ImplementoOperacaoDescadastrado : EventMessage
    {
        public ImplementoOperacaoDescadastrado(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimaTranslado, double? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimaTrabalho, double? velocidadeMaximaTrabalho, string recomendacaoImplemento)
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

        public double? VelocidadeMinimaTranslado { get; }

        public double? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimaTrabalho { get; }

        public double? VelocidadeMaximaTrabalho { get; }

        public string RecomendacaoImplemento { get; }
    }
}
