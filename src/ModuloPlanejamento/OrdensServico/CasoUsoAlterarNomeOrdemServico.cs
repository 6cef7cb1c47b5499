/*
 * Renames one service order after three guards, each of which ends the command early with a single
 * outcome event. The order must exist, the domain model must report an actual change, and no
 * stored order may already carry the new name. Once all three pass, it builds a synchronisation
 * session from the request. It then writes the modified aggregate and the session through one
 * unit-of-work context, commits, and returns a renamed event carrying the request's identity and
 * new name.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.OrdensServico.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoOrdemServico;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Infra = Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.OrdensServico
{
    internal sealed class CasoUsoAlterarNomeOrdemServico : Infra.CommandHandler<AlterarNomeOrdemServico>
    {
        private readonly RepositorioOrdemServico repositorioOrdemServico;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao;
        private readonly Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeOrdemServico(RepositorioOrdemServico repositorioOrdemServico, Sincronizador sincronizador, ProvedorComandosSincronizacaoOrdemServico comandosSincronizacao,
            Solribex.Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioOrdemServico = repositorioOrdemServico;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<Infra.EventMessage>> Handle(AlterarNomeOrdemServico request, CancellationToken cancellationToken)
        {
            OrdemServico ordemServico = await repositorioOrdemServico.Restaurar(new IdentidadeOrdemServico(request.Identidade), cancellationToken).NoSync();
            // A missing order yields a not-found event instead of an exception, so callers read
            // the outcome from the returned events.
            if (ordemServico == null) return Resultado.Evento(new OrdemServicoNaoEncontrada(request.Identidade));

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
            Solribex.Dominio.Modelo.DomainEventCollection eventos = ordemServico.AlterarNome(nomeEntidade);
            // The no-change test comes before the name lookup, so a request that repeats the
            // current name ends with no events instead of reaching the duplicate-name check.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            bool nomeExiste = await repositorioOrdemServico.NomeExiste(nomeEntidade, cancellationToken).NoSync();
            if (nomeExiste) return Resultado.Evento(new NomeOrdemServicoJaExiste(nomeEntidade.Valor));

            // The session is created before the unit of work opens, and only its Salvar call runs
            // inside the transaction.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (Solribex.Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioOrdemServico.Salvar(ordemServico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // If an exception escapes Begin or either Salvar, the using block still disposes
                // the unit of work without Commit having run.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeOrdemServicoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
