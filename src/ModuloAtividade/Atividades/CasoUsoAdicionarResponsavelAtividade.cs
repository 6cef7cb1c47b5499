/*
 * Handles the command that adds a person as responsible for an activity. The activity is restored
 * and the person's existence is checked first, and each failure returns a not-found event. The
 * aggregate then applies the change, and a no-change outcome ends the call with no event.
 * Otherwise sync commands are prepared from the request, and the updated activity and those
 * commands are saved in one unit of work before the success event is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Atividades.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Atividades
{
    internal sealed class CasoUsoAdicionarResponsavelAtividade : CommandHandler<AdicionarResponsavelAtividade>
    {
        private readonly RepositorioAtividade repositorioAtividade;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoAtividade comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelAtividade(
            RepositorioAtividade repositorioAtividade, 
            RepositorioPessoa repositorioPessoa, 
            Sincronizador sincronizador, 
            ProvedorComandosSincronizacaoAtividade comandosSincronizacao, 
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioAtividade = repositorioAtividade;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelAtividade request, CancellationToken cancellationToken)
        {
            // The activity is looked up before the person, so a request naming both an unknown
            // activity and an unknown person yields only AtividadeNaoEncontrada.
            Atividade atividade = await repositorioAtividade.Restaurar(new IdentidadeAtividade(request.Identidade), cancellationToken).NoSync();
            if (atividade == null)
                return Resultado.Evento(new AtividadeNaoEncontrada(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // These domain events are only inspected for the no-change marker; the event returned
            // at the end is built from the request ids, not taken from this collection.
            DomainEventCollection eventos = atividade.AdicionarResponsavel(identidadePessoa);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;
            
            // Sync commands are prepared only after the aggregate has confirmed a real change, so
            // a request that changes nothing writes neither the activity nor any sync record.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioAtividade.Salvar(atividade, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // If either save throws, Commit is never reached and the using block disposes the
                // unit of work without it.
                unitOfWork.Commit();
            }
            
            return Resultado.Evento(new ResponsavelAtividadeAdicionado(request.Identidade, request.IdentidadePessoa));
        }
    }
}
