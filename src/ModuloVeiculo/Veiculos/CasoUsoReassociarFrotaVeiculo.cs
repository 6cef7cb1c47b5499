/*
 * Moves an existing vehicle into another fleet, following the same steps as the company
 * reassociation. The vehicle is restored first, and the target fleet is checked only for
 * existence; either failure returns a not-found event. ReassociarFrota decides whether anything
 * changed, and a no-op returns no events without touching synchronization or storage. Otherwise,
 * synchronization commands built from the request are prepared. The vehicle and the
 * synchronization are then saved in one unit of work before the handler returns
 * FrotaVeiculoReassociada.
 */
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Generic;
using Solribex.Dominio.Modelo;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoFrota;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Frotas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoReassociarFrotaVeiculo : CommandHandler<ReassociarFrotaVeiculo>
    {
        private readonly RepositorioFrota repositorioFrota;
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarFrotaVeiculo(RepositorioFrota repositorioFrota, RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrota = repositorioFrota;
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarFrotaVeiculo request, CancellationToken cancellationToken)
        {     
			var veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();
			// This check runs before the fleet check, so when both are missing the caller sees
			// VeiculoNaoEncontrado.
			if (veiculo == null) return Resultado.Evento(new VeiculoNaoEncontrado(request.Identidade));

            var frota = new IdentidadeFrota(request.NovaFrota);
            var frotaExiste = await repositorioFrota.Existe(frota, cancellationToken).NoSync();
            if (!frotaExiste) return Resultado.Evento(new FrotaNaoEncontrada(request.NovaFrota));

            // The returned events serve only as a no-op test; the success event is built by the
            // handler instead.
            var eventos = veiculo.ReassociarFrota(frota);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            var comandos = comandosSincronizacao.CriarComandos(request);
            // Prepared before the unit of work opens, so a failure here leaves the vehicle
            // unsaved.
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();

            // Saving the vehicle and the synchronization share one context, and Commit runs only
            // after both finish.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new FrotaVeiculoReassociada(request.Identidade, request.NovaFrota));
        }
    }
}
