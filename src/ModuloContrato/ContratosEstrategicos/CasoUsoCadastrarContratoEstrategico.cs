/*
 * Registers a new strategic contract, keyed by the pair of plan and activity type. The public
 * Handle first turns the raw request values into an Atributos value once, so that validation and
 * creation see the same value objects. PreValidacao then returns either the first error event or
 * null. Only on null does the private Handle build the aggregate and initialize a synchronization
 * session from the request. It adds the aggregate and saves the session through one unit of work
 * context, commits, and reports the stored values as an event.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.TiposAtividade.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloContrato.ContratosEstrategicos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoTipoAtividade;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloContrato.AgregadoContratoEstrategico;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloContrato;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Infrastructure.DependencyInversion;
using Dados = Solribex.Capacidade.Aplicacao.Estrutura.Mensagens.ModuloContrato.Contratos.Dados;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloContrato.ContratosEstrategicos
{
    [InjetarUnidadeOfTrabalho]
    internal sealed class CasoUsoCadastrarContratoEstrategico
        : CommandHandler<CadastrarContratoEstrategico>
    {
        private readonly RepositorioContratoEstrategico repositorioContratoEstrategico;
        private readonly RepositorioPlanejamento repositorioPlanejamento;
        private readonly RepositorioTipoAtividade repositorioTipoAtividade;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarContratoEstrategico(
            RepositorioContratoEstrategico repositorioContratoEstrategico,
            RepositorioPlanejamento repositorioPlanejamento,
            RepositorioTipoAtividade repositorioTipoAtividade,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoContratoEstrategico comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioContratoEstrategico = repositorioContratoEstrategico;
            this.repositorioPlanejamento = repositorioPlanejamento;
            this.repositorioTipoAtividade = repositorioTipoAtividade;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Converts the request into Atributos, runs the checks, and hands over to the private
        /// overload only when every check passed.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarContratoEstrategico request, CancellationToken cancellationToken)
        {
            Atributos atributos = new(request.IdentidadePlanejamento,
                request.IdentidadeTipoAtividade,
                request.Nome,
                request.DataInicio,
                request.DataFim,
                request.Status);

            // A non-null result is the error event list from the first failing check and is
            // returned unchanged; null means continue.
            IEnumerable<EventMessage>? erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            // This is the same plan and activity type pair that the last check in PreValidacao
            // found unused.
            IdentidadeContratoEstrategico identidade = new(atributos.Planejamento, atributos.TipoAtividade);
            // Overload resolution picks the private Handle here, because this call passes the
            // identity and attributes as well as the request.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// The checks run in a fixed order: name uniqueness, then activity type, then plan, then
        /// that no contract has that plan and activity type yet. When several checks would fail,
        /// only the first one is reported. A null name skips the uniqueness check.
        /// </summary>
        private async Task<IEnumerable<EventMessage>?> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            if (atributos.Nome != null)
            {
                bool nomeFoiEncontrado = await repositorioContratoEstrategico.NomeExiste(atributos.Nome, cancellationToken).NoSync();
                if (nomeFoiEncontrado)
                    return Resultado.Evento(new NomeContratoEstrategicoJaExiste(atributos.Nome.Valor));
            }

            bool tipoAtividadeFoiEncontrada = await repositorioTipoAtividade.Existe(atributos.TipoAtividade, cancellationToken).NoSync();
            if (!tipoAtividadeFoiEncontrada)
                return Resultado.Evento(new TipoAtividadeNaoEncontrada(atributos.TipoAtividade.Valor));

            bool planejamentoFoiEncontrada = await repositorioPlanejamento.Existe(atributos.Planejamento, cancellationToken).NoSync();
            if (!planejamentoFoiEncontrada)
                return Resultado.Evento(new PlanejamentoNaoEncontrado(atributos.Planejamento.Valor));

            // The key passed here is built exactly like the identity created later in the public
            // Handle, so this check guards the same key that Adicionar will use.
            bool contratoEstrategicoFoiEncontrado = await repositorioContratoEstrategico.Existe(new IdentidadeContratoEstrategico(atributos.Planejamento, atributos.TipoAtividade), cancellationToken).NoSync();
            if (contratoEstrategicoFoiEncontrado)
                return Resultado.Evento(new ContratoEstrategicoJaExiste(atributos.Planejamento.Valor, atributos.TipoAtividade.Valor));

            // Null is the only success signal; the caller treats any non-null value as the result
            // to return.
            return null;
        }

        /// <summary>
        /// The contract's identity is the pair of plan and activity type, which the pre-validation
        /// has found free.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeContratoEstrategico identidade, Atributos atributos, CadastrarContratoEstrategico request, CancellationToken cancellationToken)
        {
            // The requested status reaches the aggregate only as the EstaAberto boolean prepared
            // in Atributos.
            ContratoEstrategico contratoEstrategico = new(identidade, atributos.Nome,
                atributos.DataInicio, atributos.DataFim, atributos.EstaAberto);

            // Sync commands come from the original request, and the session is initialized before
            // the unit of work is opened.
            SessaoSincronizacao sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // Adicionar is used for the new aggregate, unlike the other handlers, which save a
                // restored one; the session is saved through the same context, and Commit comes
                // last, so an exception in either step skips Commit.
                await repositorioContratoEstrategico.Adicionar(contratoEstrategico, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // The event is built from the aggregate's properties, and the status is mapped back
            // from the boolean: a request with Fechado gives EstaAberto false, and the event then
            // reports Fechado.
            return Resultado
                .Evento(new ContratoEstrategicoCadastrado(contratoEstrategico.Identidade.Planejamento.Valor,
                    contratoEstrategico.Identidade.TipoAtividade.Valor,
                    contratoEstrategico.Nome?.Valor,
                    contratoEstrategico.DataInicio,
                    contratoEstrategico.DataFim,
                    contratoEstrategico.EstaAberto ? Dados.StatusContrato.Aberto : Dados.StatusContrato.Fechado));
        }

        /// <summary>
        /// Holds the request's raw values converted to domain types, so the conversion happens once
        /// per request.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadePlanejamento Planejamento;
            public readonly IdentidadeTipoAtividade TipoAtividade;
            /// <summary>
            /// Null when the request had no name, which makes PreValidacao skip the uniqueness
            /// check.
            /// </summary>
            public readonly NomeEntidade? Nome;
            public readonly DateTime? DataInicio;
            public readonly DateTime? DataFim;
            public readonly bool EstaAberto;

            /// <summary>
            /// Only Dados.StatusContrato.Aberto yields EstaAberto true; any other status value
            /// becomes false.
            /// </summary>
            public Atributos(int planejamento, int tipoAtividade, string? nome, DateTime? dataInicio, DateTime? dataFim, Dados.StatusContrato status)
            {
                Planejamento = new(planejamento);
                TipoAtividade = new(tipoAtividade);
                Nome = nome != null ? new(nome) : null;
                DataInicio = dataInicio;
                DataFim = dataFim;
                EstaAberto = status == Dados.StatusContrato.Aberto;
            }
        }
    }
}
