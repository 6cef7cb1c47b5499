/*
 * Sets or clears the risk-prevention recommendation of an operation. The aggregate is loaded by
 * identity, and the request's risk and prevention texts are turned into a PrevencaoDeRisco. The
 * aggregate then either takes that value or drops its current one. If something changed,
 * synchronization commands are built from the request and a sync session is started. The aggregate
 * and the session are saved in one unit of work before the change event is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Operacoes
{
    internal sealed class CasoUsoAlterarRecomendacaoOperacao : CommandHandler<AlterarRecomendacaoOperacao>
    {
        private readonly RepositorioOperacao repositorioOperacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOperacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarRecomendacaoOperacao(RepositorioOperacao repositorioOperacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoOperacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOperacao = repositorioOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarRecomendacaoOperacao request, CancellationToken cancellationToken)
        {
            IdentidadeOperacao identidadeOperacao = new IdentidadeOperacao(request.Identidade);
            Operacao operacao = await repositorioOperacao.Restaurar(identidadeOperacao, cancellationToken);

            if(operacao == null)
            {
                return Resultado.Evento(new OperacaoNaoEncontrada(request.Identidade));
            }

            // A null result from Construir is treated as a request to remove the recommendation,
            // not as invalid input.
            PrevencaoDeRisco recomendacao = PrevencaoDeRisco.Construir(request.NovoRisco, request.NovaPrevencao);

            var eventos = recomendacao != null
                ? operacao.DefinirRecomendacao(recomendacao)
                : operacao.RemoverRecomendacao();            

            // Nothing is saved and no sync session is started when the aggregate reports that the
            // recommendation was already in the requested state.
            if (eventos.ContainsAnyOfType<Solribex.Dominio.Modelo.NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var comandos = comandosSincronizacao.CriarComandos(request);
            var sincronizacao = await sincronizador.Inicializar(comandos, cancellationToken);

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin();

                await repositorioOperacao.Salvar(operacao, unitOfWork.Context);
                await sincronizacao.Salvar(unitOfWork.Context);

                unitOfWork.Commit();
            }

            // The event carries the values read back from the aggregate after the change, so after
            // a removal both the risk and the prevention are null.
            return Resultado.Evento(new RecomendacaoOperacaoAlterada(request.Identidade, operacao.Recomendacao?.DescricaoRisco, operacao.Recomendacao?.InstrucoesPrevencao));
        }
    }
}
