/*
 * Registers a new TipoEventoGasto through two commands: one where the repository creates the
 * identity, and one where the caller supplies it. Both public Handle overloads wrap the name in
 * Atributos and run the PreValidacao name check. They then obtain an identity and pass control to
 * the private Handle, which builds the aggregate, prepares synchronization commands, and writes
 * both in one unit of work. Rejections come back as events rather than exceptions. Success returns
 * TipoEventoGastoCadastrado, built from the new aggregate.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoGasto
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoGasto.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoGasto;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;

    internal sealed class CasoUsoCadastrarTipoEventoGasto : CommandHandler<CadastrarTipoEventoGasto>, 
                                                            CommandHandler<CadastrarTipoEventoGastoComIdentidade>
    {
        private readonly RepositorioTipoEventoGasto repositorioTipoEventoGasto;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoEventoGasto(RepositorioTipoEventoGasto repositorioTipoEventoGasto, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoGasto comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoGasto = repositorioTipoEventoGasto;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoGasto request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // PreValidacao returns null when the name is free. Any non-null list is the rejection
            // and is returned unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros is not null)
                return erros;

            // A new identity is requested only after the name check passes, so a rejected name
            // never asks the repository for one.
            var identidade = await repositorioTipoEventoGasto.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoGastoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // The name is checked before the identity. A request whose name and identity are both
            // taken therefore gets only NomeTipoEventoGastoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros is not null)
                return erros;

            var identidade = new IdentidadeTipoEventoGasto(request.Identidade);
            // A caller-supplied identity that is already stored is refused with
            // IdentidadeTipoEventoGastoJaExiste, and nothing is added.
            var identidadeEncontrada = await repositorioTipoEventoGasto.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeTipoEventoGastoJaExiste(request.Identidade));

            // This overload's request is passed where the private Handle expects
            // CadastrarTipoEventoGasto, so by the language this command must convert to that type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// The nullable result encodes the outcome: null means the name is unused, and a list means
        /// stop. Both public Handle methods test it with is not null.
        /// </summary>
        private async Task<IEnumerable<EventMessage>?> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioTipoEventoGasto.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeTipoEventoGastoJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoEventoGasto identidade, Atributos atributos, CadastrarTipoEventoGasto request, CancellationToken cancellationToken)
        {
            // The aggregate is built from the same NomeEntidade that PreValidacao checked, so the
            // stored name matches the validated one.
            var tipoEventoGasto = new TipoEventoGasto(identidade, atributos.Nome);

            // CriarComandos receives the resolved identity value separately from the request,
            // because the plain command carries no identity of its own.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used instead of Salvar because the aggregate is new. It shares the
                // unit-of-work context with the synchronization save.
                await repositorioTipoEventoGasto.Adicionar(tipoEventoGasto, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit comes only after both writes succeed. An exception skips Commit, and the
                // using block disposes the unit of work.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new TipoEventoGastoCadastrado(tipoEventoGasto.Identidade.Valor, tipoEventoGasto.Nome.Valor));
        }

        /// <summary>
        /// Holds the name wrapped once as NomeEntidade, so the validation and construction steps
        /// reuse one value instead of wrapping the raw string twice.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;

            public Atributos(string nome)
            {
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
