/*
 * Handles the command that changes the application linked to an activity. It restores the
 * activity, checks that the new application exists and lets the aggregate apply the change. It
 * stops with a not-found event, or with no event when the aggregate reports that nothing changed.
 * For a real change it prepares sync commands from the request, saves the activity and those
 * commands in one unit of work, and returns an event carrying the activity id and the new
 * application id.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Aplicativos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAplicativo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    internal sealed class CasoUsoAlterarAplicativoAtividade : CommandHandler<AlterarAplicativoAtividade>
    {
        private readonly RepositorioAplicativo repositorioAplicativo;
        private readonly RepositorioAtividade repositorioAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarAplicativoAtividade(
            RepositorioAplicativo repositorioAplicativo,
            RepositorioAtividade repositorioAtividade,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoAtividade comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioAplicativo = repositorioAplicativo;
            this.repositorioAtividade = repositorioAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarAplicativoAtividade request, CancellationToken cancellationToken)
        {
            // The activity is checked first, so if both the activity and the application are
            // unknown the caller only sees AtividadeNaoEncontrada.
            Atividade atividade = await repositorioAtividade.Restaurar(new IdentidadeAtividade(request.Identidade), cancellationToken).NoSync();
            if (atividade == null)
                return Resultado.Evento(new AtividadeNaoEncontrada(request.Identidade));
            
            var aplicativo = new IdentidadeAplicativo(request.NovoAplicativo);
            var aplicativoFoiEncontrado = await repositorioAplicativo.Existe(aplicativo, cancellationToken).NoSync();
            // The not-found event reports the wrapped id, which comes from request.NovoAplicativo.
            if (!aplicativoFoiEncontrado)
                return Resultado.Evento(new AplicativoNaoEncontrado(aplicativo.Valor));

            DomainEventCollection eventos = atividade.AlterarAplicativo(aplicativo);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the method returns before
            // any sync commands are prepared or anything is saved.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;
            
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before both saves, which share unitOfWork.Context, so the
                // activity change and its sync commands are committed together by the single
                // Commit.
                await unitOfWork.Begin().NoSync();
                await repositorioAtividade.Salvar(atividade, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            
            return Resultado.Evento(new AplicativoAtividadeAlterado(request.Identidade, request.NovoAplicativo));
        }
    }
}
