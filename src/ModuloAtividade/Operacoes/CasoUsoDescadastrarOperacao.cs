/*
 * Removes an operation, but only if it exists and nothing refers to it. The reference count comes
 * from an ObterSomaReferenciasOperacao query sent through the bus, and any positive total rejects
 * the removal with an event naming the operation. Otherwise, synchronization commands are built
 * from the request and a sync session is started. The removal and the session are then written in
 * one unit of work, followed by an OperacaoDescadastrada event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Dados;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    internal sealed class CasoUsoDescadastrarOperacao : CommandHandler<DescadastrarOperacao>
    {
        private readonly Bus bus;
        private readonly RepositorioOperacao repositorioOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoDescadastrarOperacao(Bus bus, RepositorioOperacao repositorioOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.bus = bus;
            this.repositorioOperacao = repositorioOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(DescadastrarOperacao request, CancellationToken cancellationToken)
        {
            IdentidadeOperacao identidade = new IdentidadeOperacao(request.Identidade);

            Operacao operacao = await repositorioOperacao.Restaurar(identidade, cancellationToken);

            if (operacao == null)
                return Resultado.Evento(new OperacaoNaoEncontrada(request.Identidade));            

            // This runs after the existence test, so a missing operation reports
            // OperacaoNaoEncontrada and never reaches the reference query.
            SomaReferenciasOperacao referenciasOperacao = await CalcularReferenciasOperacao(identidade, cancellationToken);

            // Any count above zero, such as a Total of 1, blocks the removal, and in that case the
            // sync session is never started.
            if (referenciasOperacao.Total > 0)
                return Resultado.Evento(new NaoPermitidoDescadastrarOperacaoComSubordinados(identidade.Valor));                

            var comandos = comandosSincronizacao.CriarComandos(request);
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken);

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin();

                // Unlike the edit handlers, this passes the aggregate to Remover instead of
                // Salvar. It shares the unit of work's context with the sync session, so both are
                // committed together.
                await repositorioOperacao.Remover(operacao, unitOfWork.Context);
                await sincronizacao.Salvar(unitOfWork.Context);

                unitOfWork.Commit();
            }

            return Resultado.Evento(new OperacaoDescadastrada(request.Identidade));
        }

        /// <summary>
        /// Wraps the identity's raw value in the query and returns the bus task without awaiting
        /// it, leaving the caller to await it.
        /// </summary>
        private Task<SomaReferenciasOperacao> CalcularReferenciasOperacao(IdentidadeOperacao identidade, CancellationToken cancellationToken)
        {
            var query = new ObterSomaReferenciasOperacao(identidade.Valor);

            return bus.Send(query, cancellationToken);
        }
    }
}
