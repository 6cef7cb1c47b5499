/*
 * Moves an existing farm to another company. The farm is restored first and the target company's
 * existence is checked second, each failure returning its own not-found event. The aggregate's
 * ReassociarEmpresa decides whether anything changed. If it reports NenhumaAlteracaoFoiRealizada,
 * no events are returned and nothing is synchronized or saved. Otherwise synchronization is
 * prepared from the request, the updated farm and the synchronization are saved in one unit of
 * work, and EmpresaFazendaReassociada is returned.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    internal sealed class CasoUsoReassociarEmpresaFazenda :
        CommandHandler<ReassociarEmpresaFazenda>
    {
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaFazenda(
            RepositorioEmpresa repositorioEmpresa,
            RepositorioFazenda repositorioFazenda,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFazenda comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioFazenda = repositorioFazenda;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(
            ReassociarEmpresaFazenda request,
            CancellationToken cancellationToken)
        {
            // The farm is checked before the company, so a request with both a missing farm and a
            // missing company reports only FazendaNaoEncontrada.
            var fazenda = await repositorioFazenda.Restaurar(new IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();
            if (fazenda == null)
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));

            var empresa = new IdentidadeEmpresa(request.NovaEmpresa);

            var empresaExiste = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            if (!empresaExiste)
                return Resultado.Evento(new EmpresaNaoEncontrada(request.NovaEmpresa));

            // The change is applied to the aggregate in memory here; nothing is written until the
            // unit of work below.
            var eventos = fazenda.ReassociarEmpresa(empresa);
            // When the aggregate reports no change, the method returns before synchronization or
            // the unit of work, so a no-op request leaves storage untouched.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization is initialized only once a real change exists, and before the unit
            // of work begins.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using var unitOfWork = unitOfWorkFactory.Create(cancellationToken);

            await unitOfWork.Begin().NoSync();
            // Salvar persists the modified aggregate, unlike the add and remove calls used when
            // registering or removing a farm, and the synchronization record shares the same
            // context so Commit applies both.
            await repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
            await sincronizacao.Salvar(unitOfWork.Context).NoSync();
            unitOfWork.Commit();

            // The event carries the request's farm identity and new company id, which at this
            // point match the values saved above.
            return Resultado.Evento(new EmpresaFazendaReassociada(request.Identidade, request.NovaEmpresa));
        }
    }
}
