/*
 * Moves a device to a different company. It restores the device and confirms through the company
 * repository that the target company exists. It then asks the device aggregate to reassociate and
 * treats a NenhumaAlteracaoFoiRealizada event as a no-op. Only a real change leads to
 * synchronization commands built from the request. The device and the synchronization are then
 * saved through one unit of work and committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoReassociarEmpresaDispositivo : CommandHandler<ReassociarEmpresaDispositivo>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioDispositivo repositorioDispositivo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoDispositivo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaDispositivo(RepositorioEmpresa repositorioEmpresa, RepositorioDispositivo repositorioDispositivo, 
                Sincronizador sincronizador, ProvedorComandosSincronizacaoDispositivo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioDispositivo = repositorioDispositivo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarEmpresaDispositivo request, CancellationToken cancellationToken)
        {
            var dispositivo = await repositorioDispositivo.Restaurar(new IdentidadeDispositivo(request.Identidade), cancellationToken).NoSync();
            // The device lookup comes first, so a request naming both an unknown device and an
            // unknown company reports DispositivoNaoEncontrado.
            if (dispositivo == null) return Resultado.Evento(new DispositivoNaoEncontrado(request.Identidade));

            var empresa = new IdentidadeEmpresa(request.NovaEmpresa);
            var empresaExiste = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            // The company check precedes ReassociarEmpresa, so the aggregate is never changed
            // toward a company the repository does not know.
            if (!empresaExiste) return Resultado.Evento(new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos.EmpresaNaoEncontrada(request.NovaEmpresa));

            var eventos = dispositivo.ReassociarEmpresa(empresa);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, nothing is synchronized or
            // saved and no events are returned.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Salvar persists the changed device and the synchronization in the same context
            // before one Commit.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioDispositivo.Salvar(dispositivo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The success event is built from the request's identity and company, not from the
            // events ReassociarEmpresa returned.
            return Resultado.Evento(new EmpresaDispositivoReassociada(request.Identidade, request.NovaEmpresa));
        }
    }
}
