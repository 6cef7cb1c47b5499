/*
 * Handles the command that makes a person responsible for a cargo, and answers with a single event
 * message for each outcome. It loads the cargo aggregate, confirms the person exists, and asks the
 * aggregate to add that person as responsible. If the aggregate reports
 * NenhumaAlteracaoFoiRealizada, nothing is persisted and no event is returned. Otherwise it
 * prepares synchronization commands from the request, saves the cargo and that synchronization
 * state through one unit of work, commits, and returns ResponsavelCargoAdicionado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Infrastructure.DependencyInversion.Atributos;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    [Injetavel(Ciclo.PorSolicitacao)]
    internal sealed class CasoUsoAdicionarResponsavelCargo : CommandHandler<AdicionarResponsavelCargo>
    {
        private readonly RepositorioCargo repositorioCargo;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCargo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelCargo(RepositorioCargo repositorioCargo, RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoCargo comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCargo = repositorioCargo;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelCargo request, CancellationToken cancellationToken)
        {
            var cargo = await repositorioCargo.Restaurar(new IdentidadeCargo(request.IdentidadeCargo), cancellationToken).NoSync();
            // The cargo is checked before the person, so when both identities are unknown only
            // CargoNaoEncontrado is returned and no person lookup happens.
            if (cargo == null) return Resultado.Evento(new CargoNaoEncontrado(request.IdentidadeCargo));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            // The person is only checked for existence and is not loaded; the cargo receives just
            // the IdentidadePessoa built above.
            if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            var eventos = cargo.AdicionarResponsavel(identidadePessoa);

            // An early exit here happens before synchronization is prepared or a unit of work is
            // opened, so a request the aggregate treats as no change writes nothing.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Synchronization is initialized outside the unit of work; only its Salvar call below
            // uses the unit of work's context.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The cargo and the synchronization state share one unit of work context, and
                // Commit comes after both saves, so an exception from either Salvar leaves the
                // block without reaching Commit.
                await repositorioCargo.Salvar(cargo, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event is built from the request identities, not from the events the
            // aggregate returned.
            return Resultado.Evento(new ResponsavelCargoAdicionado(request.IdentidadeCargo, request.IdentidadePessoa));
        }
    }
}
