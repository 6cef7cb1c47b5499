/*
 * Removes a Pessoa as responsible of a Cargo. The handler restores the Cargo and confirms that the
 * Pessoa exists without loading it, and it returns a not-found event if either is absent. It then
 * applies the removal on the Cargo aggregate. When the aggregate reports no change, the command
 * ends with no events and no writes. Otherwise, synchronization commands are initialized from the
 * request, and the Cargo and the synchronization records are saved under one unit of work and
 * committed together.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex;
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

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPessoa.Cargos
{
    internal sealed class CasoUsoRemoverResponsavelCargo
        : CommandHandler<RemoverResponsavelCargo>
    {
        private readonly RepositorioCargo repositorioCargo;
        /// <summary>
        /// Used only to check that the Pessoa exists; that aggregate is never restored or saved
        /// here.
        /// </summary>
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoCargo comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelCargo(RepositorioCargo repositorioCargo,
                                              RepositorioPessoa repositorioPessoa,
                                              Sincronizador sincronizador,
                                              ProvedorComandosSincronizacaoCargo comandosSincronizacao,
                                              UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioCargo = repositorioCargo;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelCargo request, CancellationToken cancellationToken)
        {
            var cargo = await repositorioCargo.Restaurar(identidade: new IdentidadeCargo(request.IdentidadeCargo),
                                                         cancellationToken).NoSync();

            // The Cargo is checked first, so a command naming both a missing Cargo and a missing
            // Pessoa reports CargoNaoEncontrado.
            if (cargo is null)
                return Resultado.Evento(new CargoNaoEncontrado(request.IdentidadeCargo));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);

            // Only existence is asked for, because the change is applied to the Cargo alone.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();

            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The aggregate decides whether the Pessoa was listed. The handler only checks the
            // returned events for the no-change marker.
            var eventos = cargo.RemoverResponsavel(identidade: identidadePessoa);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // This runs only when the Cargo actually changed, and it runs before the transaction
            // opens.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Only the Cargo is saved, and it shares the context with the synchronization save
                // so that Commit writes both.
                await repositorioCargo.Salvar(cargo, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The event echoes both raw ids from the request.
            return Resultado.Evento(new ResponsavelCargoRemovido(request.IdentidadeCargo,
                                                                 request.IdentidadePessoa));
        }
    }
}
