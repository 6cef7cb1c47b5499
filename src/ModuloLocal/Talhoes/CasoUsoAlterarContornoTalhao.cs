/*
 * Replaces or clears the boundary geometry of a talhao. The talhao is restored, the requested
 * points are turned into a Geometria, and the aggregate decides whether the boundary actually
 * changed. Only a real change opens a sync session and saves the aggregate and the session in one
 * unit of work. The outcome is a not-found event, no event, or an event carrying the new boundary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Talhoes.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoTalhao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Talhoes
{
    internal sealed class CasoUsoAlterarContornoTalhao : CommandHandler<AlterarContornoTalhao>
    {
        private readonly RepositorioTalhao repositorioTalhao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTalhao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarContornoTalhao(RepositorioTalhao repositorioTalhao, Sincronizador sincronizador, ProvedorComandosSincronizacaoTalhao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTalhao = repositorioTalhao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarContornoTalhao request, CancellationToken cancellationToken)
        {
            Talhao talhao = await repositorioTalhao.Restaurar(new IdentidadeTalhao(request.Identidade), cancellationToken).NoSync();
            if (talhao == null)
                return Resultado.Evento(new TalhaoNaoEncontrado(request.Identidade));

            // A null NovoContorno clears the boundary; otherwise the points are copied into a
            // fresh array for the Geometria.
            Geometria contorno = request.NovoContorno == null ? null : new Geometria(request.NovoContorno.ToArray());

            // Passing the same boundary as the stored one yields NenhumaAlteracaoFoiRealizada and
            // ends the command without saving.
            DomainEventCollection eventos = talhao.AlterarContorno(contorno);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is created only after a real change is known, so no-op commands produce
            // no sync traffic.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin opens the transaction; the talhao and its sync commands share the context
                // and are committed as one.
                await unitOfWork.Begin().NoSync();
                await repositorioTalhao.Salvar(talhao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // ToArray builds a separate array for the event, so the event shares no array with the
            // Geometria built earlier; null stays null.
            return Resultado.Evento(new ContornoTalhaoAlterado(request.Identidade, request.NovoContorno?.ToArray()));
        }
    }
}
