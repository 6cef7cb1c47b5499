/*
 * Changes the PermissaoVisualizacaoPlanejamento of a FrenteTrabalho. The flow is restore, convert
 * the request's enum to the domain enum by member name, apply it in memory, and return nothing if
 * no change was reported. Otherwise the handler saves the aggregate and the request's
 * synchronization commands together in one unit of work and returns the altered event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.FrentesTrabalho
{
    internal sealed class CasoUsoAlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho : CommandHandler<AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho>
    {
        private readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho(
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalho comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarPermissaoVisualizacaoPlanejamentoFrenteTrabalho request, CancellationToken cancellationToken)
        {
            var frenteTrabalho = await repositorioFrenteTrabalho.Restaurar(new IdentidadeFrenteTrabalho(request.Identidade), cancellationToken).NoSync();
            // A missing FrenteTrabalho yields the not-found event before any conversion or write
            // happens.
            if (frenteTrabalho == null) return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(request.Identidade));
            // Enum.Parse is called on the request value's ToString with ignoreCase false. The name
            // must match a PermissaoVisualizacaoPlanejamento member exactly, including case;
            // otherwise ArgumentException is thrown and nothing is saved.
            var eventos = frenteTrabalho.AlterarPermissaoVisualizacaoPlanejamento((PermissaoVisualizacaoPlanejamento)Enum.Parse(typeof(PermissaoVisualizacaoPlanejamento), request.NovaPermissaoVisualizacaoPlanejamento.ToString(), false));
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns an
            // empty result and skips synchronization and persistence.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            // Synchronization commands are derived from the request only after a real change is
            // confirmed.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Both saves share unitOfWork.Context, opened by Begin. Commit is reached only if
                // neither save throws.
                await unitOfWork.Begin().NoSync();
                await repositorioFrenteTrabalho.Salvar(frenteTrabalho, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event combines the aggregate's restored identity value with the request's
            // original enum value.
            return Resultado.Evento(new PermissaoVisualizacaoPlanejamentoFrenteTrabalhoAlterada(frenteTrabalho.Identidade.Valor, request.NovaPermissaoVisualizacaoPlanejamento));
        }
    }
}
