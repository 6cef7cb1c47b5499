/*
 * Moves an existing vehicle to another company. It checks the vehicle first and the company
 * second, so a request where both are missing reports only the vehicle. The aggregate decides
 * whether anything changed; if not, the handler returns no events and skips synchronization and
 * storage. Otherwise it prepares synchronization commands from the request and saves the vehicle
 * and the synchronization in one unit of work. It then answers with its own reassociation event.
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
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoVeiculo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Veiculos.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;


namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Veiculos
{
    internal sealed class CasoUsoReassociarEmpresaVeiculo : CommandHandler<ReassociarEmpresaVeiculo>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioVeiculo repositorioVeiculo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoVeiculo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaVeiculo(RepositorioEmpresa repositorioEmpresa, RepositorioVeiculo repositorioVeiculo, Sincronizador sincronizador, ProvedorComandosSincronizacaoVeiculo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioVeiculo = repositorioVeiculo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarEmpresaVeiculo request, CancellationToken cancellationToken)
        {     
			var veiculo = await repositorioVeiculo.Restaurar(new IdentidadeVeiculo(request.Identidade), cancellationToken).NoSync();
			if (veiculo == null) return Resultado.Evento(new VeiculoNaoEncontrado(request.Identidade));

            var empresa = new IdentidadeEmpresa(request.NovaEmpresa);
            // Only existence is checked; the company aggregate itself is never loaded.
            var empresaExiste = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            if (!empresaExiste) return Resultado.Evento(new EmpresaNaoEncontrada(request.NovaEmpresa));

            // The aggregate's returned events are used only to detect a no-op and are not passed
            // back to the caller.
            var eventos = veiculo.ReassociarEmpresa(empresa);
            // A no-op ends here, so no synchronization is prepared and nothing is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            
			var comandos = comandosSincronizacao.CriarComandos(request);
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken).NoSync();
			
			// The vehicle save and the synchronization save use the same context and are committed
			// together only when neither throws.
			using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioVeiculo.Salvar(veiculo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
      
    		// The reply is built from the request values rather than from the aggregate's events.
    		return Resultado.Evento(new EmpresaVeiculoReassociada(request.Identidade, request.NovaEmpresa));
        }
    }
}
