/*
 * Handles the command that replaces a farm's contour. The farm is restored, the optional point
 * sequence is turned into a Geometria and applied to the aggregate, and a no-change result ends
 * the call without events. On a real change, synchronization is prepared, the farm and the
 * synchronization data are saved in one unit of work, and ContornoFazendaAlterado is returned.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Area;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoAlterarContornoFazenda : CommandHandler<AlterarContornoFazenda>
    {
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarContornoFazenda(RepositorioFazenda repositorioFazenda, Sincronizador sincronizador, ProvedorComandosSincronizacaoFazenda comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarContornoFazenda request, CancellationToken cancellationToken)
        {
            var fazenda = await repositorioFazenda.Restaurar(new Capacidade.Dominio.Estrutura.Modelo.ModuloLocal.IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();

            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            // A null NovoContorno is passed on as a null Geometria. Otherwise ToArray copies the
            // sequence into a new array, so Geometria gets a fixed snapshot of the points.
            var contorno = request.NovoContorno == null ? null : new Geometria(request.NovoContorno.ToArray());
            var eventos = fazenda.AlterarContorno(contorno);

            // Synchronization and persistence are skipped when the aggregate reports
            // NenhumaAlteracaoFoiRealizada.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The farm save comes before the synchronization save, both on the same context, and
            // Commit is reached only after both complete.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // NovoContorno is enumerated again here, which produces a second array separate from
            // the one held by Geometria, and a null contour stays null in the event.
            return Resultado.Evento(new ContornoFazendaAlterado(request.Identidade, request.NovoContorno?.ToArray()));
        }
    }
}
