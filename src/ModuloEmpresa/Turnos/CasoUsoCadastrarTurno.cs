/*
 * Registers a new shift from a name, a company id and start and end hours, with an identity either
 * obtained from the repository or supplied by the caller. Both public Handle methods build the
 * same Atributos, run PreValidation and then hand off to the private Handle. That method creates
 * the Turno, opens a synchronization session, adds both in one unit of work and reports
 * TurnoCadastrado. The caller-supplied variant also rejects an identity that already exists with
 * TurnoJaExiste. A validation failure comes back as a single error event and nothing is written.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEmpresa.Turnos
{
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Empresas.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.Turnos.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoEmpresa;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoTurno;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Mathematics.Model.Dimensions.Time;
    using Solribex.Mathematics.Model.TimeDate;
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;

    internal sealed class CasoUsoCadastrarTurno : CommandHandler<CadastrarTurno>, CommandHandler<CadastrarTurnoComIdentidade>
    {
        private readonly RepositorioTurno repositorioTurno;
        private readonly RepositorioEmpresa repositorioEmpresa;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoTurno comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarTurno(
            RepositorioTurno repositorioTurno,
            RepositorioEmpresa repositorioEmpresa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoTurno comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioTurno = repositorioTurno;
            this.repositorioEmpresa = repositorioEmpresa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTurno request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.Nome, request.Empresa, request.HoraInicio, request.HoraFim);

            // A null result means every check passed; a non-null list is the error to return as it
            // is.
            IEnumerable<EventMessage> erros = await PreValidation(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // A new identity is requested only after validation has passed.
            IdentidadeTurno identidadeTurno = await repositorioTurno.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidadeTurno, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarTurnoComIdentidade request, CancellationToken cancellationToken)
        {
            Atributos atributos = new Atributos(request.Nome, request.Empresa, request.HoraInicio, request.HoraFim);

            IEnumerable<EventMessage> erros = await PreValidation(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            IdentidadeTurno identidadeTurno = new IdentidadeTurno(request.Identidade);
            // The identity check runs after the name and company checks, so a request that fails
            // those as well reports the name or company error, not TurnoJaExiste.
            bool identidadeEncontrada = await repositorioTurno.Existe(identidadeTurno, cancellationToken).NoSync();

            if (identidadeEncontrada)
                return Resultado.Evento(new TurnoJaExiste(request.Identidade));

            // A CadastrarTurnoComIdentidade is passed where a CadastrarTurno is expected, so it
            // must derive from it. In both cases the synchronization commands receive the identity
            // explicitly.
            return await Handle(identidadeTurno, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// The checks run in order and stop at the first failure, so a duplicate name yields
        /// NomeTurnoJaExiste even when the company is also missing.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidation(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioTurno.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeTurnoJaExiste(atributos.Nome.Valor));

            bool empresaFoiEncontrada = await repositorioEmpresa.Existe(atributos.Empresa, cancellationToken).NoSync();
            if (!empresaFoiEncontrada)
                return Resultado.Evento(new EmpresaNaoEncontrada(atributos.Empresa.Valor));

            return null;
        }

        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeTurno identidade, Atributos atributos, CadastrarTurno request, CancellationToken cancellationToken)
        {
            Turno turno = new Turno(identidade, atributos.Nome, atributos.Empresa, atributos.Inicio, atributos.Fim);

            // The session is opened before the unit of work. Only its Salvar runs inside, next to
            // Adicionar, so both are covered by the one Commit.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();

            using (UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await repositorioTurno.Adicionar(turno, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The times go back out as hours, converted from the stored TimeOfDay millisecond
            // totals. A start of 8.5 becomes 30,600,000 ms and is reported again as 8.5.
            return Resultado.Evento(new TurnoCadastrado(turno.Identidade.Valor, turno.Nome.Valor, turno.Empresa.Valor,
                Mathematics.Model.Dimensions.Time.Conversion.ToHour(turno.Inicio.TotalMilliseconds).Value,
                Mathematics.Model.Dimensions.Time.Conversion.ToHour(turno.Fim.TotalMilliseconds).Value));
        }

        /// <summary>
        /// Converts the raw request values to domain types once, so both public handlers validate
        /// and persist exactly the same values.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly IdentidadeEmpresa Empresa;
            public readonly TimeOfDay Inicio;
            public readonly TimeOfDay Fim;

            /// <summary>
            /// The hours are read as time elapsed since midnight; for example, 22.0 gives 22:00.
            /// </summary>
            public Atributos(string nome, int empresa, float inicio, float fim)
            {
                Nome = new NomeEntidade(nome);
                Empresa = new IdentidadeEmpresa(empresa);
                Inicio = TimeOfDay.FromTimeElapsedFromMidnight(new Hour(inicio));
                Fim = TimeOfDay.FromTimeElapsedFromMidnight(new Hour(fim));
            }
        }
    }
}
