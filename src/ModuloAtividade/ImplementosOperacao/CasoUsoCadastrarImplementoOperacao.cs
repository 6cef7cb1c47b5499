/*
 * Registers a new implement–operation pair with its rpm and speed ranges and a recommendation
 * text. The public Handle first converts the request into the Atributos struct, which holds typed
 * identities and KilometrePerHour speeds. PreValidacao then confirms that the operation and the
 * implement exist and returns the first not-found event or null. A non-null result is returned at
 * once. Otherwise the private Handle overload builds the aggregate, prepares a synchronization
 * from the request, adds the aggregate and saves the synchronization in one unit of work, and
 * returns ImplementoOperacaoCadastrado built from the new aggregate.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ImplementosOperacao
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Mathematics.Model.Dimensions.Speed;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoCadastrarImplementoOperacao : CommandHandler<CadastrarImplementoOperacao>
    {
        private readonly RepositorioImplementoOperacao repositorioImplementoOperacao;
        private readonly RepositorioOperacao repositorioOperacao;
        private readonly RepositorioImplemento repositorioImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;
        public CasoUsoCadastrarImplementoOperacao(RepositorioImplementoOperacao repositorioImplementoOperacao, RepositorioOperacao repositorioOperacao, RepositorioImplemento repositorioImplemento, Sincronizador sincronizador, ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioImplementoOperacao = repositorioImplementoOperacao;
            this.repositorioOperacao = repositorioOperacao;
            this.repositorioImplemento = repositorioImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarImplementoOperacao request, CancellationToken cancellationToken)
        {
            // Atributos takes the implement id before the operation id, matching its constructor.
            // The conversion to identities and speed types happens once here, so the validation
            // and the aggregate both use the same typed values.
            var atributos = new Atributos(request.Implemento, request.Operacao, request.RpmMinimoTranslado, request.RpmMaximoTranslado, request.VelocidadeMinimaTranslado, request.VelocidadeMaximaTranslado, request.RpmMinimoTrabalho, request.RpmMaximoTrabalho, request.VelocidadeMinimaTrabalho, request.VelocidadeMaximaTrabalho, request.RecomendacaoImplemento);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // By the contract with PreValidacao, null means both references exist. Any other value
            // is the error event list and is returned as the command's result.
            if (erros != null) return erros;
            // The composite identity takes implement first and operation second. The Atributos
            // fields are named so the order cannot be mixed up.
            var identidade = new IdentidadeImplementoOperacao(atributos.Implemento, atributos.Operacao);
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }
        /// <summary>
        /// The operation is checked before the implement, so when both are missing only
        /// OperacaoNaoEncontrada is reported. The events carry the plain int ids taken from the
        /// identities' Valor. Returning null rather than an empty list is what signals success to
        /// the caller.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool operacaoFoiEncontrada = await repositorioOperacao.Existe(atributos.Operacao, cancellationToken).NoSync();
            if (operacaoFoiEncontrada == false)
                return Resultado.Evento(new OperacaoNaoEncontrada(atributos.Operacao.Valor));
            bool implementoFoiEncontrada = await repositorioImplemento.Existe(atributos.Implemento, cancellationToken).NoSync();
            if (implementoFoiEncontrada == false)
                return Resultado.Evento(new ImplementoNaoEncontrado(atributos.Implemento.Valor));
            return null;
        }
        /// <summary>
        /// The request is still passed in because the synchronization commands are derived from the
        /// request itself, not from Atributos.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeImplementoOperacao identidade, CadastrarImplementoOperacao request, Atributos atributos, CancellationToken cancellationToken)
        {
            // The constructor receives the already converted values, so speeds arrive as
            // KilometrePerHour or null.
            var implementoOperacao = new ImplementoOperacao(identidade, atributos.RpmMinimoTranslado, atributos.RpmMaximoTranslado, atributos.VelocidadeMinimaTranslado, atributos.VelocidadeMaximaTranslado, atributos.RpmMinimoTrabalho, atributos.RpmMaximoTrabalho, atributos.VelocidadeMinimaTrabalho, atributos.VelocidadeMaximaTrabalho, atributos.RecomendacaoImplemento);
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used here for a new aggregate, where the change handlers call
                // Salvar on a restored one. It shares the unit-of-work context with the
                // synchronization save, so one Commit covers both.
                await repositorioImplementoOperacao.Adicionar(implementoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event is built from the aggregate's state rather than the request. Speeds are
            // unwrapped with ?.Value, so a null speed stays null and 8.0 km/h comes back as 8.0.
            // Note that this event takes the operation id before the implement id, the reverse of
            // the request order.
            return Resultado.Evento(new ImplementoOperacaoCadastrado(implementoOperacao.Identidade.Operacao.Valor, implementoOperacao.Identidade.Implemento.Valor, implementoOperacao.RpmMinimoTranslado, implementoOperacao.RpmMaximoTranslado, implementoOperacao.VelocidadeMinimaTranslado?.Value, implementoOperacao.VelocidadeMaximaTranslado?.Value, implementoOperacao.RpmMinimoTrabalho, implementoOperacao.RpmMaximoTrabalho, implementoOperacao.VelocidadeMinimaTrabalho?.Value, implementoOperacao.VelocidadeMaximaTrabalho?.Value));
        }
        /// <summary>
        /// An immutable bundle of the request values in domain types. The validation step and the
        /// aggregate constructor both read from it.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadeOperacao Operacao;
            public readonly IdentidadeImplemento Implemento;
            public readonly float? RpmMinimoTranslado;
            public readonly float? RpmMaximoTranslado;
            public readonly KilometrePerHour? VelocidadeMinimaTranslado;
            public readonly KilometrePerHour? VelocidadeMaximaTranslado;
            public readonly float? RpmMinimoTrabalho;
            public readonly float? RpmMaximoTrabalho;
            public readonly KilometrePerHour? VelocidadeMinimaTrabalho;
            public readonly KilometrePerHour? VelocidadeMaximaTrabalho;
            public readonly string RecomendacaoImplemento;
            /// <summary>
            /// Parameters come as implement then operation, followed by rpm and speed pairs for
            /// translado, the same for trabalho, and the recommendation. Each nullable speed is
            /// wrapped only when present, because .Value on an empty nullable throws.
            /// </summary>
            public Atributos(int implemento, int operacao, float? rpmMinimoTranslado, float? rpmMaximoTranslado, float? velocidadeMinimoTranslado, float? velocidadeMaximoTranslado, float? rpmMinimoTrabalho, float? rpmMaximoTrabalho, float? velocidadeMinimoTrabalho, float? velocidadeMaximoTrabalho, string recomendacaoImplemento)
            {
                this.Operacao = new IdentidadeOperacao(operacao);
                this.Implemento = new IdentidadeImplemento(implemento);
                this.RpmMinimoTranslado = rpmMinimoTranslado;
                this.RpmMaximoTranslado = rpmMaximoTranslado;
                this.VelocidadeMinimaTranslado = velocidadeMinimoTranslado.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(velocidadeMinimoTranslado.Value);
                this.VelocidadeMaximaTranslado = velocidadeMaximoTranslado.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(velocidadeMaximoTranslado.Value);
                this.RpmMinimoTrabalho = rpmMinimoTrabalho;
                this.RpmMaximoTrabalho = rpmMaximoTrabalho;
                this.RecomendacaoImplemento = recomendacaoImplemento;
                // All eleven fields are assigned in this constructor. Their order does not matter,
                // since each assignment reads only the parameters.
                this.VelocidadeMinimaTrabalho = velocidadeMinimoTrabalho.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(velocidadeMinimoTrabalho.Value);
                this.VelocidadeMaximaTrabalho = velocidadeMaximoTrabalho.HasValue == false ? (KilometrePerHour?)null : new KilometrePerHour(velocidadeMaximoTrabalho.Value);
            }
        }
    }
}
