/*
 * Handles a removal command for an operation configuration. It restores the aggregate by identity
 * and returns a not-found event if none exists. Otherwise it prepares synchronization commands
 * from the request and, in one unit of work, removes the aggregate and saves the synchronization
 * before committing. The aggregate is loaded rather than only checked, because Remover receives
 * the aggregate itself and the result event reports its name.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ConfiguracoesOperacao
{
    internal sealed class CasoUsoDescadastrarConfiguracaoOperacao : CommandHandler<DescadastrarConfiguracaoOperacao>
    {
        private readonly Bus bus;
        private readonly RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarConfiguracaoOperacao(Bus bus,
                                                       RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao,
                                                       Sincronizador sincronizador,
                                                       ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao,
                                                       UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioConfiguracaoOperacao = repositorioConfiguracaoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarConfiguracaoOperacao request, CancellationToken cancellationToken)
        {
            var identidade = new IdentidadeConfiguracaoOperacao(request.Identidade);
            var configuracaoOperacao = await repositorioConfiguracaoOperacao.Restaurar(identidade, cancellationToken).NoSync();
            if (configuracaoOperacao == null)
                return Resultado.Evento(new ConfiguracaoOperacaoNaoEncontrada(request.Identidade));
            // Synchronization is prepared only after the aggregate is found and before the unit of
            // work opens, so a missing configuration produces no synchronization.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Remover and the synchronization write share the unit of work context. If either
                // throws, Commit is not reached.
                await repositorioConfiguracaoOperacao.Remover(configuracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The name comes from the aggregate restored earlier, which is still held in memory
            // after Remover.
            return Resultado.Evento(new ConfiguracaoOperacaoDescadastrada(request.Identidade,
                                                                          configuracaoOperacao.Nome.Valor));
        }
    }
}
