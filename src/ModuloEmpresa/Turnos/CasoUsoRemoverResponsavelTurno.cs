/*
 * Removes a person from a Turno's responsáveis. The handler restores the Turno and requires the
 * person to still exist. It applies the removal in memory and stops with no events if the
 * aggregate reports no change. Otherwise it saves the Turno and the synchronization commands built
 * from the request in one unit of work, then returns a removed event built from the request's
 * identities.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    internal sealed class CasoUsoRemoverResponsavelTurno : CommandHandler<RemoverResponsavelTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        /// <summary>
        /// This provider is specific to Turno commands; the sincronizador initializes whatever
        /// commands it produces for the request.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelTurno(
            RepositorioTurno repositorioTurno,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTurno = repositorioTurno;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelTurno request, CancellationToken cancellationToken)
        {
            var turno = await repositorioTurno.Restaurar(new IdentidadeTurno(request.IdentidadeTurno), cancellationToken).NoSync();
            // A null restore ends the command with TurnoNaoEncontrado, and nothing is written.
            if (turno == null) return Resultado.Evento(new TurnoNaoEncontrado(request.IdentidadeTurno));
            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            // The person must exist even for a removal. If the person cannot be found, the handler
            // returns PessoaNaoEncontrada before the Turno aggregate is asked to change.
            if (!pessoaExiste) return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            // The removal happens only in memory; its events are inspected solely for the no-op
            // marker.
            var eventos = turno.RemoverResponsavel(identidadePessoa);
            // A removal that the aggregate reports as NenhumaAlteracaoFoiRealizada returns an
            // empty result without creating synchronization or saving.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>()) return Resultado.NenhumEvento;
            // Synchronization is initialized outside the unit of work, and its later Salvar places
            // it inside the same Context as the Turno.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                // Begin must come before both saves so they share Context. Commit is reached only
                // once both saves complete without throwing.
                await unitOfWork.Begin().NoSync();
                await repositorioTurno.Salvar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The success event is built from the request's identities, not from the aggregate's
            // events.
            return Resultado.Evento(new ResponsavelTurnoRemovido(request.IdentidadeTurno, request.IdentidadePessoa));
        }
    }
}
