/*
 * Handles the command that removes the link between a fleet and an activity. The link is restored
 * by its composite fleet-and-activity identity, and if none exists a not-found event is returned.
 * Otherwise sync commands are prepared from the request, the link is removed and the commands are
 * saved in one unit of work. An event with the fleet and activity ids is then returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.FrotasAtividade.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoFrotaAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloVeiculo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.FrotasAtividade
{
    internal sealed class CasoUsoDescadastrarFrotaAtividade : CommandHandler<DescadastrarFrotaAtividade>
    {
        private readonly Bus bus;
        private readonly RepositorioFrotaAtividade repositorioFrotaAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrotaAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarFrotaAtividade(
            Bus bus, 
            RepositorioFrotaAtividade repositorioFrotaAtividade, 
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrotaAtividade comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioFrotaAtividade = repositorioFrotaAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarFrotaAtividade request, CancellationToken cancellationToken)
        {
            // The composite identity takes the fleet first and the activity second, the same order
            // CasoUsoCadastrarFrotaAtividade uses when it creates the link.
            var identidade = new IdentidadeFrotaAtividade(
                new IdentidadeFrota(request.Frota), 
                new IdentidadeAtividade(request.Atividade));

            var frotaAtividade = await repositorioFrotaAtividade.Restaurar(identidade, cancellationToken).NoSync();
            // A missing link is reported with both request ids; no sync commands are prepared and
            // nothing is written.
            if (frotaAtividade == null)
                return Resultado.Evento(new FrotaAtividadeNaoEncontrado(request.Frota, request.Atividade));

            // Sync commands are prepared before the unit of work opens and are only persisted by
            // the Salvar call inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioFrotaAtividade.Remover(frotaAtividade, unitOfWork.Context).NoSync();
                // The link removal and its sync commands are committed together.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            
            // The event is built from the request ids, which match the removed link because
            // Restaurar was called with them.
            return Resultado.Evento(new FrotaAtividadeDescadastrado(request.Frota, request.Atividade));
        }
    }
}
