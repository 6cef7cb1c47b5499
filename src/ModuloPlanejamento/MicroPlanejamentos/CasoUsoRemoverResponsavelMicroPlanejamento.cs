/*
 * Removes a person as responsible from a micro-planning. The handler restores the aggregate,
 * confirms the person exists and asks the aggregate to drop that person. It stops with no events
 * if the aggregate reports no change. Otherwise the aggregate and its synchronization records are
 * saved in one unit of work and ResponsavelMicroPlanejamentoRemovido is returned. Each rejection
 * returns one event and writes nothing.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{

    internal sealed class CasoUsoRemoverResponsavelMicroPlanejamento : CommandHandler<RemoverResponsavelMicroPlanejamento>
    {

        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        /// <summary>
        /// Consulted only to confirm that the person in the request exists.
        /// </summary>
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelMicroPlanejamento(RepositorioMicroPlanejamento repositorioMicroPlanejamento, RepositorioPessoa repositorioPessoa, Sincronizador sincronizador, ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // Restore gives null for an unknown identity, which becomes
            // MicroPlanejamentoNaoEncontrado before the person is checked.
            var microPlanejamento = await repositorioMicroPlanejamento.Restaurar(new IdentidadeMicroPlanejamento(request.Identidade), cancellationToken).NoSync();
            if (microPlanejamento is null)
                return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // The person is verified before the aggregate is touched, so an unknown person is
            // reported as PessoaNaoEncontrada and never passed to RemoverResponsavel.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // RemoverResponsavel updates the in-memory aggregate and returns domain events, which
            // serve here only to detect a no-op.
            var eventos = microPlanejamento.RemoverResponsavel(identidadePessoa);
            // When the aggregate reports no change, nothing is saved and no event is returned.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // Synchronization commands are prepared before the unit of work opens; only their
            // Salvar runs inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMicroPlanejamento.Salvar(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Commit is reached only after both saves on unitOfWork.Context finish, so the
                // aggregate and synchronization data are committed together.
                unitOfWork.Commit();
            }

            // The event carries the request's raw identifiers rather than values read back from
            // the aggregate.
            return Resultado.Evento(new ResponsavelMicroPlanejamentoRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }

}
