/*
 * Handles the command that makes a person responsible for a shift (Turno). It restores the shift,
 * confirms the person exists, asks the aggregate to add the person and persists the result only if
 * that changed something. Failures come back as result events rather than exceptions: a missing
 * shift or person returns a not-found event, and nothing is written. A synchronization session is
 * built from the request before the unit of work opens. The shift and that session are then saved
 * through the same context and committed together.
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
    internal sealed class CasoUsoAdicionarResponsavelTurno
        : CommandHandler<AdicionarResponsavelTurno>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelTurno(
            RepositorioTurno repositorioTurno,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory
)
        {
            this.repositorioTurno = repositorioTurno;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelTurno request, CancellationToken cancellationToken)
        {
            Turno turno = await repositorioTurno.Restaurar(
                new IdentidadeTurno(request.IdentidadeTurno),
                cancellationToken
            ).NoSync();

            // A null restore means no shift has that identity, so the handler stops here, before
            // the person repository is queried.
            if (turno == null)
                return Resultado.Evento(new TurnoNaoEncontrado(request.IdentidadeTurno));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            // Only existence is checked: the person aggregate is neither loaded nor changed, so
            // the shift is the only aggregate saved below.
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            DomainEventCollection eventos =
                turno.AdicionarResponsavel(identidadePessoa);

            // When the aggregate reports NenhumaAlteracaoFoiRealizada, the handler returns no
            // event and skips both synchronization and saving.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The session is prepared from the request outside the unit of work, so it must exist
            // before Begin for its Salvar to join the same transaction context.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(
                comandosSincronizacao.CriarComandos(request),
                cancellationToken
            ).NoSync();

            // Shift and session share unitOfWork.Context and one Commit. If either Salvar throws,
            // Commit is never reached and the using block still disposes the unit of work.
            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioTurno.Salvar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The success event echoes the raw identifiers from the request, not the identity
            // objects built above.
            return Resultado.Evento(
                new ResponsavelTurnoAdicionado(
                    request.IdentidadeTurno,
                    request.IdentidadePessoa
                )
            );
        }
    }
}
