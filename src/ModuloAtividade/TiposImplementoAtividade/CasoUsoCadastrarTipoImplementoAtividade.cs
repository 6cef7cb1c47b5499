/*
 * Registers the link between an implement type and an activity, with optional RPM and speed ranges
 * for transfer and for work, and reports the outcome as event messages. The public Handle first
 * packs the raw command into the private Atributos struct, which turns integer ids into identity
 * types and nullable floats into nullable KilometrePerHour values. PreValidacao then confirms that
 * both the activity and the implement type exist, and any non-null result from it ends the
 * handler. On success a composite identity is built from the two ids. The private Handle overload
 * then creates the aggregate, adds it inside a unit of work and reports
 * TipoImplementoAtividadeCadastrado.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplemento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposImplementoAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoImplementoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Mathematics.Model.Dimensions.Speed;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.TiposImplementoAtividade
{
    internal sealed class CasoUsoCadastrarTipoImplementoAtividade
        : CommandHandler<CadastrarTipoImplementoAtividade>
    {
        /// <summary>
        /// Store for the link aggregate itself; the other two repositories are only asked whether
        /// an id exists.
        /// </summary>
        private readonly RepositorioTipoImplementoAtividade

            repositorioTipoImplementoAtividade;

        private readonly RepositorioAtividade repositorioAtividade;
        private readonly RepositorioTipoImplemento repositorioTipoImplemento;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoImplementoAtividade(
            RepositorioTipoImplementoAtividade

                repositorioTipoImplementoAtividade,

            RepositorioAtividade repositorioAtividade,
            RepositorioTipoImplemento repositorioTipoImplemento,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoImplementoAtividade =

                repositorioTipoImplementoAtividade;

            this.repositorioAtividade = repositorioAtividade;
            this.repositorioTipoImplemento = repositorioTipoImplemento;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            CadastrarTipoImplementoAtividade request,
            CancellationToken cancellationToken)
        {
            // Null optional values pass through as null; for example VelocidadeMinimaTranslado
            // 12.5 becomes KilometrePerHour(12.5), while a null speed stays null.
            var atributos =
                new Atributos(
                    tipoImplemento: request.TipoImplemento,
                    atividade: request.Atividade,
                    rpmMinimoTranslado: request.RpmMinimoTranslado,
                    rpmMaximoTranslado: request.RpmMaximoTranslado,
                    velocidadeMinimoTranslado: request.VelocidadeMinimaTranslado,
                    velocidadeMaximoTranslado: request.VelocidadeMaximaTranslado,
                    rpmMinimoTrabalho: request.RpmMinimoTrabalho,
                    rpmMaximoTrabalho: request.RpmMaximoTrabalho,
                    velocidadeMinimoTrabalho: request.VelocidadeMinimaTrabalho,
                    velocidadeMaximoTrabalho: request.VelocidadeMaximaTrabalho,
                    recomendacaoTipoImplemento: request.RecomendacaoTipoImplemento);

            // PreValidacao returns null to mean valid and an event list to mean the first failed
            // check, so this null test decides whether to stop.
            var erros = await this.PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // The identity combines implement type and activity, so the pair, not either id alone,
            // identifies the record.
            var identidade = new IdentidadeTipoImplementoAtividade(atributos.TipoImplemento, atributos
               .Atividade);

            return await Handle(identidade, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// The checks run in order and stop at the first miss: a missing activity yields
        /// AtividadeNaoEncontrada and the implement type is then not queried. It returns null only
        /// when both exist, and each check is a separate repository call made outside any unit of
        /// work.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(
            Atributos atributos,
            CancellationToken cancellationToken)
        {
            var operacaoFoiEncontrada =
                await
                    this
                       .repositorioAtividade
                       .Existe(atributos.Atividade, cancellationToken)
                       .NoSync();

            if (!operacaoFoiEncontrada)
                return Resultado.Evento(new AtividadeNaoEncontrada(atributos.Atividade.Valor));

            var implementoFoiEncontrada =
                await
                    this
                       .repositorioTipoImplemento
                       .Existe(atributos.TipoImplemento, cancellationToken)
                       .NoSync();

            if (!implementoFoiEncontrada)
                return Resultado.Evento(new TipoImplementoNaoEncontrado(atributos.TipoImplemento.Valor));

            return null;
        }

        /// <summary>
        /// This overload takes the validated inputs and is reached from the public Handle through
        /// its different parameter list.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeTipoImplementoAtividade

                identidade,

            Atributos atributos,
            CancellationToken cancellationToken)
        {
            // The RPM and speed bounds go straight to the aggregate constructor; this handler does
            // not compare minimums with maximums.
            var tipoImplementoAtividade = new TipoImplementoAtividade

            (
                identidade,

                rpmMinimoTranslado: atributos.RpmMinimoTranslado,
                rpmMaximoTranslado: atributos.RpmMaximoTranslado,
                velocidadeMinimaTranslado: atributos.VelocidadeMinimaTranslado,
                velocidadeMaximaTranslado: atributos.VelocidadeMaximaTranslado,
                rpmMinimoTrabalho: atributos.RpmMinimoTrabalho,
                rpmMaximoTrabalho: atributos.RpmMaximoTrabalho,
                velocidadeMinimaTrabalho: atributos.VelocidadeMinimaTrabalho,
                velocidadeMaximaTrabalho: atributos.VelocidadeMaximaTrabalho,
                recomendacao: atributos.RecomendacaoTipoImplemento);

            // Adicionar writes through the unit-of-work context and becomes durable only at
            // Commit; an exception before Commit means Commit is never called.
            using (UnitOfWork unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await
                    this.repositorioTipoImplementoAtividade
                        .Adicionar(tipoImplementoAtividade, unitOfWork.Context)
                        .NoSync();

                unitOfWork.Commit();
            }

            // The event values are read back from the created aggregate; speeds are unwrapped with
            // ?.Value, so a null bound is sent as null.
            return Resultado.Evento(new TipoImplementoAtividadeCadastrado

            (
                tipoImplementoAtividade.Identidade.TipoImplemento.Valor,
                tipoImplementoAtividade.Identidade.Atividade.Valor,

                rpmMinimoTranslado: tipoImplementoAtividade.RpmMinimoTranslado,
                rpmMaximoTranslado: tipoImplementoAtividade.RpmMaximoTranslado,
                velocidadeMinimoTranslado: tipoImplementoAtividade.VelocidadeMinimaTranslado?.Value,
                velocidadeMaximoTranslado: tipoImplementoAtividade.VelocidadeMaximaTranslado?.Value,
                rpmMinimoTrabalho: tipoImplementoAtividade.RpmMinimoTrabalho,
                rpmMaximoTrabalho: tipoImplementoAtividade.RpmMaximoTrabalho,
                velocidadeMinimoTrabalho: tipoImplementoAtividade.VelocidadeMinimaTrabalho?.Value,
                velocidadeMaximoTrabalho: tipoImplementoAtividade.VelocidadeMaximaTrabalho?.Value));
        }

        /// <summary>
        /// Immutable carrier for the converted command values, passed by value from the public
        /// Handle to PreValidacao and to the private overload.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeAtividade Atividade;
            public readonly IdentidadeTipoImplemento TipoImplemento;
            public readonly float? RpmMinimoTranslado;
            public readonly float? RpmMaximoTranslado;
            public readonly KilometrePerHour? VelocidadeMinimaTranslado;
            public readonly KilometrePerHour? VelocidadeMaximaTranslado;
            public readonly float? RpmMinimoTrabalho;
            public readonly float? RpmMaximoTrabalho;
            public readonly KilometrePerHour? VelocidadeMinimaTrabalho;
            public readonly KilometrePerHour? VelocidadeMaximaTrabalho;
            public readonly string RecomendacaoTipoImplemento;

            public Atributos(
                int tipoImplemento,
                int atividade,
                float? rpmMinimoTranslado,
                float? rpmMaximoTranslado,
                float? velocidadeMinimoTranslado,
                float? velocidadeMaximoTranslado,
                float? rpmMinimoTrabalho,
                float? rpmMaximoTrabalho,
                float? velocidadeMinimoTrabalho,
                float? velocidadeMaximoTrabalho,
                string recomendacaoTipoImplemento)
            {
                this.Atividade = new IdentidadeAtividade(atividade);
                this.TipoImplemento = new IdentidadeTipoImplemento(tipoImplemento);
                this.RpmMinimoTranslado = rpmMinimoTranslado;
                this.RpmMaximoTranslado = rpmMaximoTranslado;

                // The cast gives both branches of the conditional the type KilometrePerHour?, so
                // null maps to null and any number maps to a wrapped speed.
                this.VelocidadeMinimaTranslado =
                    velocidadeMinimoTranslado == null
                        ?
                        (KilometrePerHour?)null
                        :
                        new KilometrePerHour(velocidadeMinimoTranslado.Value);

                this.VelocidadeMaximaTranslado =
                    velocidadeMaximoTranslado == null
                        ?
                        (KilometrePerHour?)null
                        :
                        new KilometrePerHour(velocidadeMaximoTranslado.Value);

                this.RpmMinimoTrabalho = rpmMinimoTrabalho;
                this.RpmMaximoTrabalho = rpmMaximoTrabalho;
                this.RecomendacaoTipoImplemento = recomendacaoTipoImplemento;

                // The work speeds use the same null-preserving conversion as the transfer speeds.
                this.VelocidadeMinimaTrabalho =
                    velocidadeMinimoTrabalho == null
                        ?
                        (KilometrePerHour?)null
                        :
                        new KilometrePerHour(velocidadeMinimoTrabalho.Value);

                this.VelocidadeMaximaTrabalho =
                    velocidadeMaximoTrabalho == null
                        ?
                        (KilometrePerHour?)null
                        :
                        new KilometrePerHour(velocidadeMaximoTrabalho.Value);
            }
        }
    }
}
