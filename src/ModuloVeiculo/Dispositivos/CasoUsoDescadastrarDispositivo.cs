/*
 * Removes a device only when its reference count is zero. The device is restored by identity, and
 * a SomaReferenciasDispositivo is requested over the bus. A positive Total stops the flow with a
 * refusal event. Otherwise synchronization commands are built from the request, and the removal
 * and synchronization are saved through one unit of work's context and committed together. Results
 * are returned as events.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloVeiculo.Dispositivos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloVeiculo.AgregadoDispositivo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloVeiculo.Dispositivos
{
    internal sealed class CasoUsoDescadastrarDispositivo : CommandHandler<DescadastrarDispositivo>
    {
        private readonly Bus bus;
        private readonly RepositorioDispositivo repositorioDispositivo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoDispositivo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarDispositivo(Bus bus, RepositorioDispositivo repositorioDispositivo, Sincronizador sincronizador, ProvedorComandosSincronizacaoDispositivo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioDispositivo = repositorioDispositivo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarDispositivo request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeDispositivo(request.Identidade);
            
            var dispositivo = await repositorioDispositivo.Restaurar(identidade, cancellationToken).NoSync();
            // An unknown device short-circuits here, before any bus message is sent.
            if (dispositivo == null) return Resultado.Evento(new DispositivoNaoEncontrado(request.Identidade));

            var referenciasVeiculo = await CalcularReferenciasVeiculo(identidade, cancellationToken).NoSync();
            // For example, a Total of 2 returns NaoPermitidoDescadastrarDispositivoComSubordinados
            // with the identity's Valor, while a Total of 0 continues to the removal.
            if (referenciasVeiculo.Total > 0) return Resultado.Evento(new NaoPermitidoDescadastrarDispositivoComSubordinados(identidade.Valor));
            
            // Synchronization is initialized only after both checks pass, so refused requests
            // produce no synchronization commands.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            // Remover and sincronizacao.Salvar share unitOfWork.Context; if either throws, Commit
            // is not reached.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioDispositivo.Remover(dispositivo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new DispositivoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends ObterSomaReferenciasDispositivo with the device identity's value and returns the
        /// bus reply, whose Total decides whether removal is allowed.
        /// </summary>
        private Task<SomaReferenciasDispositivo> CalcularReferenciasVeiculo(IdentidadeDispositivo identidade, CancellationToken cancellationToken)
        {
            return bus.Send<SomaReferenciasDispositivo>(new ObterSomaReferenciasDispositivo(identidade.Valor), cancellationToken);
        }
    }
}
