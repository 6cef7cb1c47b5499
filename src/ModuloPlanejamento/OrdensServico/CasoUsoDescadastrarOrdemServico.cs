/*
 * Unregisters a service order only when it exists and nothing references it. The reference count
 * is fetched by sending a query on the bus, and any positive total stops the command with a
 * rejection event. Otherwise a synchronisation session is built from the request, and the order is
 * removed and the session saved through one unit-of-work context. After the commit, an
 * unregistered event carrying the request's identity is returned.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Infra = Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    internal sealed class CasoUsoDescadastrarOrdemServico : Infra.CommandHandler<DescadastrarOrdemServico>
    {
        private readonly Infra.Bus bus;
        private readonly RepositorioOrdemServico repositorioOrdemServico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
        private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarOrdemServico(Infra.Bus bus, RepositorioOrdemServico repositorioOrdemServico, Sincronizador sincronizador, ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao,
            Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioOrdemServico = repositorioOrdemServico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(DescadastrarOrdemServico request, CancellationToken cancellationToken)
        {
            IdentidadeOrdemServico identidade = new IdentidadeOrdemServico(request.Identidade);

            OrdemServico ordemServico = await repositorioOrdemServico.Restaurar(identidade, cancellationToken).NoSync();
            // A missing order returns early, before the reference query is sent.
            if (ordemServico == null) return Resultado.Evento(new OrdemServicoNaoEncontrada(request.Identidade));

            SomaReferenciasOrdemServico referenciasOrdemServico = await CalcularReferenciasOrdemServico(identidade, cancellationToken).NoSync();
            // Any positive total blocks removal: a total of 3, for instance, returns the rejection
            // event and nothing is written, while a total of 0 lets the removal proceed.
            if (referenciasOrdemServico.Total > 0) return Resultado.Evento(new NaoPermitidoDescadastrarOrdemServicoComSubordinados(identidade.Valor));

            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (Solribex.Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioOrdemServico.Remover(ordemServico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Remover and the session's Salvar share one context and one Commit. An exception
                // before Commit leaves the using block to dispose the unit of work uncommitted.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new OrdemServicoDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Sends the identity's raw value as a query and returns the bus reply without awaiting it,
        /// so its result and any failure surface at the caller's await.
        /// </summary>
        private Task<SomaReferenciasOrdemServico> CalcularReferenciasOrdemServico(IdentidadeOrdemServico identidade, CancellationToken cancellationToken) =>
            bus.Send<SomaReferenciasOrdemServico>(new ObterSomaReferenciasOrdemServico(identidade.Valor), cancellationToken);
    }
}
