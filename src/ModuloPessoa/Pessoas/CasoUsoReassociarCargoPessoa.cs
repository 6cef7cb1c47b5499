/*
 * Moves a person to another role. It first confirms the role exists, then loads the person, and
 * stops with one event if either is missing. The aggregate's AlterarCargo decides whether anything
 * changed. A no-op change returns no events and touches neither storage nor synchronization.
 * Otherwise the updated person and the synchronization commands are saved in one unit of work and
 * committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Cargos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoCargo;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Pessoas
{
    internal sealed class CasoUsoReassociarCargoPessoa : CommandHandler<ReassociarCargoPessoa>
    {
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly RepositorioCargo repositorioCargo;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoPessoa comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoReassociarCargoPessoa(
            RepositorioPessoa repositorioPessoa,
            RepositorioCargo repositorioCargo,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoPessoa comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioPessoa = repositorioPessoa;
            this.repositorioCargo = repositorioCargo;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(ReassociarCargoPessoa request, CancellationToken cancellationToken)
        {
            var identidadeCargo = new IdentidadeCargo(request.IdentidadeCargo);

            // The role is checked before the person is loaded, so a request naming both an unknown
            // role and an unknown person gets CargoNaoEncontrado.
            var cargoExiste = await repositorioCargo.Existe(identidadeCargo, cancellationToken).NoSync();

            if (!cargoExiste) return Resultado.Evento(new CargoNaoEncontrado(request.IdentidadeCargo));

            Pessoa pessoa = await repositorioPessoa.Restaurar(new IdentidadePessoa(request.Identidade), cancellationToken).NoSync();

            if (pessoa == null) return Resultado.Evento(new PessoaNaoEncontrada(request.Identidade));

            // AlterarCargo applies the change to the loaded aggregate and reports, through the
            // events it returns, whether anything actually changed.
            DomainEventCollection eventos = pessoa.AlterarCargo(identidadeCargo);

            // When the requested role is the one already held, the handler returns no events, and
            // nothing is saved or synchronized.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;

            // Synchronization commands are built only once a real change is known, so a no-op
            // request never prepares any.
            var sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request), cancellationToken
            ).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Salvar writes the changed aggregate in the same context as the synchronization,
                // so the single Commit covers both.
                await repositorioPessoa.Salvar(pessoa, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event repeats the identities from the request rather than reading them
            // back from the aggregate.
            return Resultado.Evento(new CargoPessoaReassociado(request.Identidade, request.IdentidadeCargo));
        }
    }
}
