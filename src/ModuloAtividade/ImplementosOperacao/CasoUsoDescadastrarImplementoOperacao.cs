/*
 * Handles the command that removes the link between an implement and an operation. It restores the
 * link by its composite implement-and-operation identity and returns a not-found event when it is
 * absent. Otherwise it prepares sync commands, removes the link and saves the commands in one unit
 * of work. The returned event carries the removed link's travel and work settings, read from the
 * object restored before removal.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.ImplementosOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplementoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.ImplementosOperacao
{
    internal sealed class CasoUsoDescadastrarImplementoOperacao : CommandHandler<DescadastrarImplementoOperacao>
    {
        private readonly Bus bus;
        private readonly RepositorioImplementoOperacao repositorioImplementoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarImplementoOperacao(
            Bus bus, 
            RepositorioImplementoOperacao repositorioImplementoOperacao, 
            Sincronizador sincronizador, 
            ProvedorComandosSincronizacaoImplementoOperacao comandosSincronizacao, 
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioImplementoOperacao = repositorioImplementoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarImplementoOperacao request, CancellationToken cancellationToken)
        {
            // The composite identity takes the implement first and the operation second, and the
            // not-found event below reports them in the same order.
            var identidade = new IdentidadeImplementoOperacao (
                new IdentidadeImplemento(request.Implemento),
                new IdentidadeOperacao  (request.Operacao));

            var implementoOperacao = await repositorioImplementoOperacao.Restaurar(identidade, cancellationToken).NoSync();
            if (implementoOperacao == null)
                return Resultado.Evento(new ImplementoOperacaoNaoEncontrado(request.Implemento, request.Operacao));

            // Sync commands are prepared only after the link was found, so a request for a missing
            // link leaves no sync record.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioImplementoOperacao.Remover(implementoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // If removal or saving the sync commands throws, Commit is skipped and the using
                // block disposes the unit of work without it.
                unitOfWork.Commit();
            }

            // The link's values can still be read after Remover because the restored instance is
            // still held here, which lets the event describe what was removed.
            return Resultado.Evento(
                new ImplementoOperacaoDescadastrado(
                    request.Implemento, 
                    request.Operacao, 
                    implementoOperacao.RpmMinimoTranslado, 
                    implementoOperacao.RpmMaximoTranslado, 
                    implementoOperacao.VelocidadeMinimaTranslado?.Value, 
                    implementoOperacao.VelocidadeMaximaTranslado?.Value, 
                    implementoOperacao.RpmMinimoTrabalho, 
                    implementoOperacao.RpmMaximoTrabalho, 
                    implementoOperacao.VelocidadeMinimaTrabalho?.Value, 
                    implementoOperacao.VelocidadeMaximaTrabalho?.Value, 
                    implementoOperacao.RecomendacaoImplemento));
        }
    }
}
