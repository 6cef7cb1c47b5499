/*
 * Moves a person to another company. It confirms the target company exists, loads the person
 * aggregate, and asks it to change its company. If the aggregate reports no change, it returns no
 * events and saves nothing. Otherwise it prepares synchronization commands from the request, saves
 * the person and the synchronization state through one unit of work, commits, and returns
 * EmpresaPessoaReassociada.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    [Injetavel(Ciclo.PorSolicitacao)]
    internal sealed class CasoUsoReassociarEmpresaPessoa : CommandHandler<ReassociarEmpresaPessoa>
    {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarEmpresaPessoa(RepositorioPessoa repositorioPessoa, RepositorioEmpresa repositorioEmpresa, Sincronizador sincronizador, ProvedorComandosSincronizacaoPessoa comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPessoa = repositorioPessoa;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarEmpresaPessoa request, CancellationToken cancellationToken)
        {
            // The same IdentidadeEmpresa instance is used both for the existence check and for the
            // change on the person aggregate.
            var empresa = new IdentidadeEmpresa(request.IdentidadeEmpresa);

            var empresaExiste = await repositorioEmpresa.Existe(empresa, cancellationToken).NoSync();
            // The company is validated before the person is loaded, so with both identities
            // unknown only EmpresaNaoEncontrada comes back and no person read happens.
            if (!empresaExiste) return Resultado.Evento(new EmpresaNaoEncontrada(request.IdentidadeEmpresa));

            var pessoa = await repositorioPessoa.Restaurar(new IdentidadePessoa(request.Identidade), cancellationToken).NoSync();
            if (pessoa == null) return Resultado.Evento(new PessoaNaoEncontrada(request.Identidade));

            var eventos = pessoa.AlterarEmpresa(empresa);

            // Returning here skips synchronization and the unit of work, so a reassociation the
            // aggregate treats as no change leaves storage as it was.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Synchronization commands are built from the request and initialized before the unit
            // of work opens; their state is written only by the Salvar call inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The person is saved before the synchronization state, both with the same
                // context, and Commit follows both; an exception in either save skips Commit.
                await repositorioPessoa.Salvar(pessoa, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event is built from the request identities, not from the events returned
            // by AlterarEmpresa.
            return Resultado.Evento(new EmpresaPessoaReassociada(request.Identidade, request.IdentidadeEmpresa));
        }
    }
}
