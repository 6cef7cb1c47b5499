/*
 * Registers a new maintenance event type under an identity the repository generates or one the
 * caller supplies. Both public Handle overloads build the attributes and reject a name already in
 * use. The caller-supplied path also rejects an identity already taken. Both then share the
 * private Handle that creates the aggregate, starts a synchronization session, and adds the
 * aggregate and saves the session in one unit of work before committing. Each rejection comes back
 * as a single result event, not an exception.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoManutencao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoManutencao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using static System.Threading.Tasks.ThreadingExtensions;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoManutencao
{
    internal sealed class CasoUsoCadastrarTipoEventoManutencao :
        CommandHandler<CadastrarTipoEventoManutencao>,
        CommandHandler<CadastrarTipoEventoManutencaoComIdentidade>
    {
        private readonly RepositorioTipoEventoManutencao repositorioTipoEventoManutencao;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoEventoManutencao(RepositorioTipoEventoManutencao repositorioTipoEventoManutencao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTipoEventoManutencao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoManutencao = repositorioTipoEventoManutencao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoManutencao request, System.Threading.CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // A non-null result means the name check failed and holds the event to return; null
            // means the attributes passed.
            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            // The identity is requested only after validation, so a rejected name never obtains a
            // new identity.
            IdentidadeTipoEventoManutencao identidade = await repositorioTipoEventoManutencao.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoManutencaoComIdentidade request, System.Threading.CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            IEnumerable<EventMessage> erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            var identidade = new IdentidadeTipoEventoManutencao(request.Identidade);

            // A caller-supplied identity must not belong to an existing type; the name was already
            // checked above, so a request failing both checks reports only the name conflict.
            bool identidadeEncontrada = await repositorioTipoEventoManutencao.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new IdentidadeTipoEventoManutencaoJaExiste(request.Identidade));

            // This request is passed where a CadastrarTipoEventoManutencao is expected, so the
            // private overload sees it only through that type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, System.Threading.CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioTipoEventoManutencao.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeTipoEventoManutencaoJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// The synchronization commands are built from the request together with the resolved
        /// identity value, so both public paths synchronize the same way once the identity is
        /// known.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoEventoManutencao identidade, Atributos atributos, CadastrarTipoEventoManutencao request, System.Threading.CancellationToken cancellationToken)
        {
            var tipoEventoManutencao = new TipoEventoManutencao(identidade, atributos.Nome);

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTipoEventoManutencao.Adicionar(tipoEventoManutencao, unitOfWork.Context).NoSync();

                // The session is saved through the same context as the new aggregate, so both
                // writes fall under the one Commit, which is reached only if both awaits complete
                // without throwing.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event reports the aggregate's identity and name values rather than the raw
            // request text.
            return Resultado.Evento(new TipoEventoManutencaoCadastrado(tipoEventoManutencao.Identidade.Valor, tipoEventoManutencao.Nome.Valor));
        }

        /// <summary>
        /// Groups the value objects built from the request so both public paths construct them the
        /// same way before any repository call.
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
