/*
 * Changes the unit of measure of an occupation event. It follows the same restore, change,
 * synchronize and save sequence used for maintenance events, but against the occupation repository
 * and synchronization command provider. A missing aggregate produces EventoOcupacaoNaoEncontrado,
 * and a change the aggregate reports as a no-op produces no events and no writes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
using Solribex.Capacidade.Aplicacao.Estrutura.Mensagens;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    internal sealed class CasoUsoAlterarUnidadeMedidaEventoOcupacao
        : CommandHandler<AlterarUnidadeMedidaEventoOcupacao>
    {
        private readonly RepositorioEventoOcupacao repositorioEventoOcupacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarUnidadeMedidaEventoOcupacao(
            RepositorioEventoOcupacao repositorioEventoOcupacao,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoOcupacao = repositorioEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            AlterarUnidadeMedidaEventoOcupacao request,
            CancellationToken cancellationToken)
        {
            EventoOcupacao eventoOcupacao = await repositorioEventoOcupacao.Restaurar(
                new IdentidadeEventoOcupacao(request.Identidade),
                cancellationToken).NoSync();

            // Returning an event instead of throwing lets a missing identity flow back to the
            // caller as an ordinary result.
            if (eventoOcupacao == null) return Resultado.Evento(new EventoOcupacaoNaoEncontrado(request.Identidade));

            // Mapping is by enum member name with ignoreCase false, so the two enumerations must
            // keep matching names. Numeric values play no part, and a mismatch throws before any
            // write.
            var eventos = eventoOcupacao.AlterarUnidadeMedida(
                (Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida)Enum.Parse(typeof(Solribex.Capacidade.Dominio.Estrutura.Modelo.UnidadeMedida), request.NovoUnidadeMedida.ToString(), false));

            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Sync commands are built only after the change is confirmed, so a no-op request never
            // initializes synchronization.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioEventoOcupacao.Salvar(eventoOcupacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Both the aggregate save and the synchronization save must finish before Commit
                // is called. If either throws, the using block disposes the unit without reaching
                // this line.
                unitOfWork.Commit();
            }

            return Resultado.Evento(
                new UnidadeMedidaEventoOcupacaoAlterada(request.Identidade, request.NovoUnidadeMedida));
        }
    }
}
