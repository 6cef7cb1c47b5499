/*
 * Splits a full farm edit into four separate commands (name, area, contour and company
 * reassociation), sends each through the bus and returns all their events joined in one list.
 */
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Domain.Application.Messaging;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoAlterarFazenda : CommandHandler<AlterarFazenda>
    {
        private readonly Bus bus;

        public CasoUsoAlterarFazenda(Bus bus)
        {
            this.bus = bus;
        }

        /// <summary>
        /// Each Send is awaited before the next, so the events appear in that order. No result is
        /// inspected between sends, so all four are sent even when an earlier one returns
        /// FazendaNaoEncontrada.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarFazenda request, CancellationToken cancellationToken)
        {
            var eventos = new List<EventMessage>();

            eventos.AddRange(await bus.Send(new AlterarNomeFazenda(request.Identidade, request.NovoNome), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new AlterarAreaFazenda(request.Identidade, request.NovaArea), cancellationToken).NoSync());
            // NovoContorno is copied to an array, or left null, before the contour command is
            // built.
            eventos.AddRange(await bus.Send(new AlterarContornoFazenda(request.Identidade, request.NovoContorno?.ToArray()), cancellationToken).NoSync());
            eventos.AddRange(await bus.Send(new ReassociarEmpresaFazenda(request.Identidade, request.NovaEmpresa), cancellationToken).NoSync());

            return eventos;
        }
    }
}
