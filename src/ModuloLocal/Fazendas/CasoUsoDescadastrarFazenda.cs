/*
 * Removes an existing farm only when nothing else refers to it. The farm is first restored by
 * identity, and a missing farm returns FazendaNaoEncontrada. Next a reference total is obtained by
 * sending a query over the bus, and any positive total blocks removal with
 * NaoPermitidoDescadastrarFazendaComSubordinados. Otherwise synchronization is prepared from the
 * request. The removal and the synchronization record are then saved in one unit of work, and
 * FazendaDescadastrada is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoDescadastrarFazenda :
        CommandHandler<DescadastrarFazenda>
    {
        private readonly Bus bus;
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFazenda(
            Bus bus,
            RepositorioFazenda repositorioFazenda,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFazenda comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            DescadastrarFazenda request,
            CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeFazenda(request.Identidade);
            // Restaurar yields null when no farm has this identity, which is handled just below.
            var fazenda = await repositorioFazenda.Restaurar(identidade, cancellationToken).NoSync();
            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            var referenciasFazenda = await CalcularReferenciasFazenda(identidade, cancellationToken).NoSync();
            // Any total above zero stops the removal; for example a total of 1 returns the refusal
            // event and writes nothing.
            if (referenciasFazenda.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarFazendaComSubordinados(identidade.Valor));

            // Synchronization commands are built from the request alone, and initialization
            // happens before the unit of work is opened.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();
            // Removal and the synchronization record share the unit-of-work context, so Commit
            // applies both.
            await repositorioFazenda.Remover(fazenda, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();

            return Resultado.Evento(new FazendaDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Sends an ObterSomaReferenciasFazenda query over the bus and hands back its task without
        /// awaiting it, leaving the caller to await the reference sum.
        /// </summary>
        private Task<SomaReferenciasFazenda> CalcularReferenciasFazenda(IdentidadeFazenda identidade, CancellationToken cancellationToken)
        {
            return bus.Send(new ObterSomaReferenciasFazenda(identidade.Valor), cancellationToken);
        }
    }
}
