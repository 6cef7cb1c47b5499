/*
 * Removes a vehicle checklist item only when it exists and nothing references it. The item is
 * restored through the read-side repository. A reference total is then obtained by sending
 * ObterSomaReferenciasItemChecklistVeiculo over the bus. Removal happens in a unit of work only
 * when that total is zero, and each outcome is reported as one event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloChecklist.ItensChecklistVeiculo.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloChecklist.AgregadoItemChecklistVeiculo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloChecklist;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloChecklist.ItensChecklistVeiculo
{
    internal sealed class CasoUsoDescadastrarItemChecklistVeiculo : CommandHandler<DescadastrarItemChecklistVeiculo>
    {
        /// <summary>
        /// Used only to ask another handler for the item's reference total.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarItemChecklistVeiculo(Bus bus, RepositorioItemChecklistVeiculo repositorioItemChecklistVeiculo, UnitOfWorkFactory unitOfWorkFactory)
            : base()
        {
            this.bus = bus;
            this.repositorioItemChecklistVeiculo = repositorioItemChecklistVeiculo;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarItemChecklistVeiculo request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeItemChecklistVeiculo(request.Identidade);

            // Restaurar returns the aggregate that Remover later needs. A null result stops here
            // with ItemChecklistVeiculoNaoEncontrado.
            var itemChecklistVeiculo = await ((RepositorioLeituraItemChecklistVeiculo) repositorioItemChecklistVeiculo).Restaurar(identidade, cancellationToken).NoSync();
            if (itemChecklistVeiculo == null)
                return Resultado.Evento(new ItemChecklistVeiculoNaoEncontrado(request.Identidade));
            // The total is requested only after the existence check, so a missing item never
            // triggers the bus query.
            var referenciasItemChecklistVeiculo = await CalcularReferenciasItemChecklistVeiculo(identidade, cancellationToken).NoSync();
            // Any positive total, even a single reference, blocks removal with
            // NaoPermitidoDescadastrarItemChecklistVeiculoComSubordinados.
            if (referenciasItemChecklistVeiculo.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarItemChecklistVeiculoComSubordinados(identidade.Valor));
            // Remover and Commit run inside the same unit of work. Commit is skipped if Remover
            // throws.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioItemChecklistVeiculo.Remover(itemChecklistVeiculo, unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ItemChecklistVeiculoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// Sends the query with the raw identity number. The reply's Total is what Handle compares
        /// with zero.
        /// </summary>
        private Task<SomaReferenciasItemChecklistVeiculo> CalcularReferenciasItemChecklistVeiculo(IdentidadeItemChecklistVeiculo identidade, CancellationToken cancellationToken)
        {
            return bus.Send<SomaReferenciasItemChecklistVeiculo>(new ObterSomaReferenciasItemChecklistVeiculo(identidade.Valor), cancellationToken);
        }
    }
}
