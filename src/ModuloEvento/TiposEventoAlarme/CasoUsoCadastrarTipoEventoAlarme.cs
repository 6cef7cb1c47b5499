/*
 * Registers a new alarm event type through two commands: one where the repository creates the
 * identity and one where the caller supplies it. Both wrap the name in Atributos and reject a name
 * already in use, and the caller-supplied path also rejects an existing identity. Both then
 * converge on one private Handle that builds the aggregate and adds it with a synchronization
 * session in a single unit of work.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme;
using Eventos = Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.TiposEventoAlarme.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoTipoEventoAlarme;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoAlarme
{
    internal sealed class CasoUsoCadastrarTipoEventoAlarme
        : CommandHandler<CadastrarTipoEventoAlarme>, CommandHandler<CadastrarTipoEventoAlarmeComIdentidade>
    {
        private readonly RepositorioTipoEventoAlarme repositorioTipoEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTipoEventoAlarme(RepositorioTipoEventoAlarme repositorioTipoEventoAlarme,
                                                Sincronizador sincronizador,
                                                ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao,
                                                UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoAlarme = repositorioTipoEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoAlarme request,
                                                            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // PreValidacao returns null when the name is free and an event list when it is taken,
            // so any non-null value is handed back to the caller as is.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            // A new identity is requested only after validation passes, so a rejected name never
            // asks the repository for one.
            var identidade = await repositorioTipoEventoAlarme.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTipoEventoAlarmeComIdentidade request,
                                                            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // The name is checked before the identity, so a request whose name and identity both
            // already exist gets only the name event.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            var identidade = new IdentidadeTipoEventoAlarme(request.Identidade);

            var identidadeEncontrada = await repositorioTipoEventoAlarme.Existe(identidade, cancellationToken).NoSync();

            if (identidadeEncontrada)
                return Resultado.Evento(new Eventos.IdentidadeTipoEventoAlarmeJaExiste(request.Identidade));

            // This overload passes its request where a CadastrarTipoEventoAlarme is expected, so
            // the command with identity must convert to that type.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Null is the no-error signal here, not an empty list. Callers test for null, so an empty
        /// list returned here would end registration with no event at all.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos,
                                                                   CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioTipoEventoAlarme.NomeExiste(atributos.Nome, cancellationToken).NoSync();

            if (nomeFoiEncontrado)
                return Resultado.Evento(new Eventos.NomeTipoEventoAlarmeJaExiste(atributos.Nome.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTipoEventoAlarme identidade,
                                                             Atributos atributos,
                                                             CadastrarTipoEventoAlarme request,
                                                             CancellationToken cancellationToken)
        {
            var tipoEventoAlarme = new TipoEventoAlarme(identidade, atributos.Nome);

            // The identity value is passed separately because in the generated-identity path it is
            // not part of the request.
            var sessao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor),
                                                    cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // The new aggregate goes in through Adicionar, and then the session is saved with
                // the same context. Commit runs only if neither call throws.
                await repositorioTipoEventoAlarme.Adicionar(tipoEventoAlarme, unitOfWork.Context).NoSync();
                await sessao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event takes the identity and name from the aggregate, so a generated identity is
            // reported back to the caller.
            return Resultado.Evento(new Eventos.TipoEventoAlarmeCadastrado(tipoEventoAlarme.Identidade.Valor,
                                                                           tipoEventoAlarme.Nome.Valor));
        }

        /// <summary>
        /// Bundles the command's name as a NomeEntidade so both entry points build it the same way,
        /// before any repository call.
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
