/*
 * Renames a micro-planning. The aggregate is restored by identity and given the new name. The
 * request then stops if the aggregate reports no change or the name is already in use. Otherwise
 * the aggregate is saved with its synchronization records in one unit of work. Each rejection
 * returns a single event before any unit of work opens, a no-op returns no events, and success
 * returns NomeMicroPlanejamentoAlterado.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{

    internal sealed class CasoUsoAlterarNomeMicroPlanejamento: CommandHandler<AlterarNomeMicroPlanejamento>
    {

        /// <summary>
        /// Loads and saves the aggregate and also answers whether a name is already taken.
        /// </summary>
        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeMicroPlanejamento(RepositorioMicroPlanejamento repositorioMicroPlanejamento, Sincronizador sincronizador, ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // Restore gives null when no micro-planning has this identity; that becomes
            // MicroPlanejamentoNaoEncontrado with nothing written.
            var microPlanejamento = await repositorioMicroPlanejamento.Restaurar(new IdentidadeMicroPlanejamento(request.Identidade), cancellationToken).NoSync();
            if (microPlanejamento is null)
                return Resultado.Evento(new MicroPlanejamentoNaoEncontrado(request.Identidade));

            var nome = new NomeEntidade(request.NovoNome);
            // AlterarNome changes the in-memory aggregate and returns domain events, which serve
            // here only to detect a no-op and are not returned to the caller.
            var eventos = microPlanejamento.AlterarNome(nome);
            // Because this check runs first, a request the aggregate treats as no change never
            // reaches the uniqueness query below.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // On a name clash the renamed aggregate is discarded without being saved.
            if (await repositorioMicroPlanejamento.NomeExiste(nome, cancellationToken).NoSync())
                return Resultado.Evento(new NomeMicroPlanejamentoJaExiste(nome.Valor));

            // Synchronization commands are prepared before the unit of work opens; only their
            // Salvar runs inside it.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMicroPlanejamento.Salvar(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Both saves use unitOfWork.Context, and Commit is reached only after both finish,
                // so the aggregate and synchronization data are committed together.
                unitOfWork.Commit();
            }

            return Resultado.Evento(new NomeMicroPlanejamentoAlterado(request.Identidade, request.NovoNome));
        }
    }

}
