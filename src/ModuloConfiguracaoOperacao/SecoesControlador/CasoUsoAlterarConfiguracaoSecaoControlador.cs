/*
 * Handles a command that changes a controller section's width and its X/Y section offset. It
 * restores the aggregate by identity, applies both changes, and stops with no events when both
 * changes report that nothing was altered. Otherwise it prepares a synchronization session from
 * the request, then saves the aggregate and that session through one unit of work. It returns an
 * event that echoes the requested values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesControlador.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoControlador;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Mathematics.Model.Dimensions.Length;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.SecoesControlador
{
    internal sealed class CasoUsoAlterarConfiguracaoSecaoControlador : CommandHandler<AlterarConfiguracaoSecaoControlador>
    {
        private readonly RepositorioSecaoControlador repositorioSecaoControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarConfiguracaoSecaoControlador(RepositorioSecaoControlador repositorioSecaoControlador,
                                                       Sincronizador sincronizador,
                                                       ProvedorComandosSincronizacaoSecaoControlador comandosSincronizacao,
                                                       UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioSecaoControlador = repositorioSecaoControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarConfiguracaoSecaoControlador request, CancellationToken cancellationToken)
        {
            // Restaurar yields null when no section matches the identity. The null check below
            // turns that into a not-found event, so no unit of work is opened.
            SecaoControlador secaoControlador = await repositorioSecaoControlador.Restaurar(new IdentidadeSecaoControlador(request.Identidade), cancellationToken).NoSync();

            if (secaoControlador == null) return Resultado.Evento(new SecaoControladorNaoEncontrada(request.Identidade));

            // Both mutations run before the early-return decision, so the restored aggregate
            // already holds whichever change was accepted when that check is evaluated.
            DomainEventCollection eventos =
                secaoControlador.AlterarLargura(new Metre(request.NovaLargura));
            DomainEventCollection deslocamento = secaoControlador.AlterarDeslocamentoSecao(request.NovoDeslocamentoX,
                                                                         request.NovoDeslocamentoY);

            // The handler returns no events only when both the width call and the offset call
            // report no change. A new width with an unchanged offset, for example, still goes on
            // to save.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>() && deslocamento.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // The synchronization session is started before the unit of work opens, and its
            // commands are built from the request alone, not from the aggregate's state.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The aggregate and the synchronization session are written through the same context,
            // so the single Commit covers both. If either save throws, Commit is not reached, and
            // the using block still disposes the unit of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioSecaoControlador.Salvar(secaoControlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event carries the request's values rather than values read back from the
            // aggregate.
            return Resultado.Evento(new ConfiguracaoSecaoControladorAlterada(request.Identidade,
                                                                                    request.NovaLargura,
                                                                                    request.NovoDeslocamentoX,
                                                                                    request.NovoDeslocamentoY));
        }
    }
}
