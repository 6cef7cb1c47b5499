/*
 * Handles the command that changes a farm's area. The farm is restored, the optional new area is
 * wrapped as Hectare and applied to the aggregate, and a no-change result ends the call with no
 * events. A real change leads to synchronization setup and a joint save of the farm and the
 * synchronization data inside one unit of work, followed by AreaFazendaAlterada.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Area;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoAlterarAreaFazenda : CommandHandler<AlterarAreaFazenda>
    {
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarAreaFazenda(RepositorioFazenda repositorioFazenda, Sincronizador sincronizador, ProvedorComandosSincronizacaoFazenda comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarAreaFazenda request, CancellationToken cancellationToken)
        {
            // A null result from Restaurar is reported as FazendaNaoEncontrada, and nothing after
            // it runs.
            var fazenda = await repositorioFazenda.Restaurar(new Capacidade.Dominio.Estrutura.Modelo.ModuloLocal.IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();

            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            // A missing NovaArea becomes a null Hectare? and is handed to the aggregate as is,
            // while a value such as 40 becomes new Hectare(40).
            var area = request.NovaArea.HasValue ? new Hectare(request.NovaArea.Value) : default(Hectare?);
            var eventos = fazenda.AlterarArea(area);

            // Synchronization and persistence are skipped when the aggregate reports
            // NenhumaAlteracaoFoiRealizada.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Both saves share unitOfWork.Context and Commit comes last, so it runs only when both
            // succeed.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event carries the raw request value, not the Hectare, so a null NovaArea is
            // reported as null.
            return Resultado.Evento(new AreaFazendaAlterada(request.Identidade, request.NovaArea));
        }
    }
}
