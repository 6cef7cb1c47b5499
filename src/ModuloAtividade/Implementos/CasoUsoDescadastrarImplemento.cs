/*
 * Removes an implement in response to DescadastrarImplemento. The handler restores the aggregate,
 * asks over the bus how many references to it exist, and refuses the removal while any remain.
 * Otherwise it prepares synchronization commands and removes the aggregate and saves the
 * synchronization in one unit of work. Every outcome, success or refusal, is returned as an event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoDescadastrarImplemento :
        CommandHandler<DescadastrarImplemento>
    {
        /// <summary>
        /// Used only to send the reference-count query for the implement.
        /// </summary>
        private readonly Bus bus;
        private readonly RepositorioImplemento repositorioImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarImplemento(
            Bus bus,
            RepositorioImplemento repositorioImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioImplemento = repositorioImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarImplemento request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeImplemento(request.Identidade);

            var implemento = await repositorioImplemento.Restaurar(identidade, cancellationToken).NoSync();
            // A missing implement ends the command with ImplementoNaoEncontrado before anything
            // else is queried.
            if (implemento == null) return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            var referenciasImplemento = await CalcularReferenciasImplemento(identidade, cancellationToken).NoSync();
            // Any positive total blocks removal, e.g. a total of 2 returns
            // NaoPermitidoDescadastrarImplementoComSubordinados, while 0 lets the removal proceed.
            if (referenciasImplemento.Total > 0) return Resultado.Evento(new NaoPermitidoDescadastrarImplementoComSubordinados(identidade.Valor));

            // Synchronization is prepared only after both checks pass, so a refused request
            // creates no synchronization commands.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // Removal and synchronization are committed together; an exception before Commit
            // leaves the commit unreached.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioImplemento.Remover(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            return Resultado.Evento(new ImplementoDescadastrado(request.Identidade));
        }

        /// <summary>
        /// The reference total comes from a query sent through the bus rather than from a
        /// repository held by this handler.
        /// </summary>
        private Task<SomaReferenciasImplemento> CalcularReferenciasImplemento(IdentidadeImplemento identidade, CancellationToken cancellationToken) =>
            bus.Send(new ObterSomaReferenciasImplemento(identidade.Valor), cancellationToken);
    }
}
