using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos
{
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
        public CaracteristicasTipoImplementoAtividadeAlteradas(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimaTranslado, double? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimaTrabalho, double? velocidadeMaximaTrabalho)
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

        public double? VelocidadeMinimaTranslado { get; }

        public double? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimaTrabalho { get; }

        public double? VelocidadeMaximaTrabalho { get; }
    }

    public sealed class RecomendacaoTipoImplementoAlterada : EventMessage
    {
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
        public TipoImplementoAtividadeCadastrado(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimoTranslado, double? velocidadeMaximoTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimoTrabalho, double? velocidadeMaximoTrabalho)
        {
            TipoImplemento = tipoImplemento;
            Atividade = atividade;
            RpmMinimoTranslado = rpmMinimoTranslado;
            RpmMaximoTranslado = rpmMaximoTranslado;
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

        public double? VelocidadeMinimoTranslado { get; }

        public double? VelocidadeMaximoTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimoTrabalho { get; }

        public double? VelocidadeMaximoTrabalho { get; }
    }

    public sealed class TipoImplementoAtividadeDescadastrado : EventMessage
    {
        public TipoImplementoAtividadeDescadastrado(int tipoImplemento, int atividade, float? rpmMinimoTranslado, float? rpmMaximoTranslado, double? velocidadeMinimaTranslado, double? velocidadeMaximaTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, double? velocidadeMinimaTrabalho, double? velocidadeMaximaTrabalho)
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

        public double? VelocidadeMinimaTranslado { get; }

        public double? VelocidadeMaximaTranslado { get; }

        public float? RpmMinimoTrabalho { get; }

        public float? RpmMaximoTrabalho { get; }

        public double? VelocidadeMinimaTrabalho { get; }

        public double? VelocidadeMaximaTrabalho { get; }
    }
}
