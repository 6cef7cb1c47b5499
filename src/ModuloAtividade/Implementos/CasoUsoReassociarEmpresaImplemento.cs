/*
 * Moves an existing implement to a different company on ReassociarEmpresaImplemento. The handler
 * restores the aggregate, checks that the target company exists, and lets the aggregate perform
 * the change. If the aggregate reports that nothing changed, it returns no events and persists
 * nothing. Otherwise it prepares synchronization commands and saves the aggregate and the
 * synchronization in one unit of work, then reports EmpresaImplementoReassociada.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Implementos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoImplemento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloAtividade.Implementos
{
    internal sealed class CasoUsoReassociarEmpresaImplemento
        : CommandHandler<ReassociarEmpresaImplemento>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioImplemento repositorioImplemento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoImplemento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaImplemento(
            RepositorioEmpresa repositorioEmpresa,
            RepositorioImplemento repositorioImplemento,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoImplemento comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioImplemento = repositorioImplemento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarEmpresaImplemento request, CancellationToken cancellationToken)
        {
            var implemento = await repositorioImplemento.Restaurar(new IdentidadeImplemento(request.Identidade), cancellationToken).NoSync();
            // The implement is checked first, so a request naming both a missing implement and a
            // missing company reports only ImplementoNaoEncontrado.
            if (implemento == null) return Resultado.Evento(new ImplementoNaoEncontrado(request.Identidade));

            var empresa = new IdentidadeEmpresa(request.NovaEmpresa);

            var empresaExiste = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            if (!empresaExiste) return Resultado.Evento(new EmpresaNaoEncontrada(request.NovaEmpresa));

            // The aggregate decides whether the reassociation changes anything and reports that
            // through the events it returns.
            var eventos = implemento.ReassociarEmpresa(empresa);
            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns
            // Resultado.NenhumEvento before synchronization is prepared, so nothing is saved or
            // synchronized.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Salvar is used here rather than Adicionar because the aggregate was restored and
                // already exists.
                await repositorioImplemento.Salvar(implemento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event carries the request's identity and new company, which match the aggregate
            // after a successful reassociation.
            return Resultado.Evento(
                new EmpresaImplementoReassociada(
                    request.Identidade,
                    request.NovaEmpresa));
        }
    }
}
