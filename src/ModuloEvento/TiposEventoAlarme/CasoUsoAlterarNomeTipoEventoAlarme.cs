/*
 * Renames an alarm event type in a fixed sequence: restore the aggregate, apply the name, check
 * uniqueness, prepare synchronization, then persist the aggregate and the sync session together.
 * Outcomes come back as events (not found, no change with an empty result, name already in use, or
 * renamed), and only the last one writes anything.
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
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.TiposEventoAlarme
{
    internal sealed class CasoUsoAlterarNomeTipoEventoAlarme
        : CommandHandler<AlterarNomeTipoEventoAlarme>
    {
        private readonly RepositorioTipoEventoAlarme repositorioTipoEventoAlarme;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeTipoEventoAlarme(RepositorioTipoEventoAlarme repositorioTipoEventoAlarme,
                                                  Sincronizador sincronizador,
                                                  ProvedorComandosSincronizacaoTipoEventoAlarme comandosSincronizacao,
                                                  UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTipoEventoAlarme = repositorioTipoEventoAlarme;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeTipoEventoAlarme request,
                                                            CancellationToken cancellationToken)
        {
            // The identity from the request is wrapped in the domain identity type before the
            // lookup, and a null result means no alarm event type has that identity.
            var tipoEventoAlarme = await repositorioTipoEventoAlarme.Restaurar(new IdentidadeTipoEventoAlarme(request.Identidade),
                                                                                cancellationToken).NoSync();

            if (tipoEventoAlarme == null)
                return Resultado.Evento(new Eventos.TipoEventoAlarmeNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);

            var eventos = tipoEventoAlarme.AlterarNome(nomeEntidade);

            // An unchanged name short-circuits here, so resubmitting the current name never
            // reaches the uniqueness lookup and produces no events.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The lookup uses the NomeEntidade already built above. A hit rejects the rename and
            // reports the value held by nomeEntidade rather than the raw request string.
            var nomeExiste = await repositorioTipoEventoAlarme.NomeExiste(nomeEntidade, cancellationToken).NoSync();

            if (nomeExiste)
                return Resultado.Evento(new Eventos.NomeTipoEventoAlarmeJaExiste(nomeEntidade.Valor));

            // Synchronization commands are derived from the rename request itself, and the
            // resulting session is saved inside the unit of work below, alongside the aggregate.
            var sessao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                         cancellationToken).NoSync();

            // Begin must run before either save. The aggregate is saved first, then the session,
            // and Commit follows only if both complete without throwing.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTipoEventoAlarme.Salvar(tipoEventoAlarme, unitOfWork.Context).NoSync();
                await sessao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new Eventos.NomeTipoEventoAlarmeAlterado(request.Identidade, request.NovoNome));
        }
    }
}
