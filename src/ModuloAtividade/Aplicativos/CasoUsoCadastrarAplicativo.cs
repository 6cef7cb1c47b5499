/*
 * Registers a new application, either with an identity the repository generates or with one
 * supplied by the caller. Both entry points build the name value, reject a name that already
 * exists, and then share one private Handle. That Handle creates the aggregate, initializes
 * synchronization commands for it and writes both through a single unit of work. The
 * caller-supplied path also rejects an identity the repository already reports as existing.
 * Failures and success are all reported as returned events.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Aplicativos
{
    internal sealed class CasoUsoCadastrarAplicativo :
        CommandHandler<CadastrarAplicativo>,
        CommandHandler<CadastrarAplicativoComIdentidade>
    {
        private readonly RepositorioAplicativo _repositorioAplicativo;
        private readonly Sincronizador _sincronizador;
        private readonly ProvedorComandosSincronizacaoAplicativo _comandosSincronizacao;
        private readonly UnitOfWorkFactory _unitOfWorkFactory;

        public CasoUsoCadastrarAplicativo(
            RepositorioAplicativo repositorioAplicativo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAplicativo comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            _repositorioAplicativo = repositorioAplicativo;
            _sincronizador = sincronizador;
            _comandosSincronizacao = comandosSincronizacao;
            _unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarAplicativo request, CancellationToken cancellationToken)
        {
            // The raw name is wrapped in NomeEntidade once, so the name check and the aggregate
            // creation use the same value object.
            var atributos = new Atributos(request.Nome);

            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A non-null result from PreValidacao is the rejection event; null means the name was
            // not found.
            if (erros != null) return erros;

            // A new identity is requested only after the name check passes, so none is requested
            // for a rejected name.
            var identidade = await _repositorioAplicativo.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarAplicativoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // The name is checked before the identity, so a request that fails both reports only
            // the name conflict.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null) return erros;

            var identidade = new IdentidadeAplicativo(request.Identidade);
            var identidadeEncontrada = await _repositorioAplicativo.Existe(identidade, cancellationToken).NoSync();

            if (identidadeEncontrada) return Resultado.Evento(new AplicativoJaExiste(request.Identidade));

            // The request is passed on as a CadastrarAplicativo, so both command types go through
            // the same command-building and save path.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null, not an empty sequence, when the name is free. Callers test for null, so an
        /// empty result here would be returned as a rejection carrying no events.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await _repositorioAplicativo.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeAplicativoJaExiste(atributos.Nome.Valor));
            return null;
        }

        /// <summary>
        /// Sync commands receive the identity's raw Valor alongside the request, so they refer to
        /// the same identity as the new aggregate.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeAplicativo identidade, Atributos atributos, CadastrarAplicativo request, CancellationToken cancellationToken)
        {
            var aplicativo = new Aplicativo(identidade, atributos.Nome);

            var sincronizacao = await _sincronizador.Inicializar(_comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (var unitOfWork = _unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The new aggregate goes through Adicionar rather than Salvar. It and the sync
                // record share one context and one Commit.
                await _repositorioAplicativo.Adicionar(aplicativo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event's values are read from the created aggregate rather than from the request.
            return Resultado.Evento(new AplicativoCadastrado(aplicativo.Identidade.Valor, aplicativo.Nome.Valor));
        }

        /// <summary>
        /// Holds the name value object built once per request and passed through PreValidacao and
        /// Handle.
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
