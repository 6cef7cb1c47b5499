/*
 * Creates micro-plannings from two commands: one lets the repository choose the identity and one
 * carries its own. Both turn the request into an Atributos value and run PreValidacao. Both then
 * share a private Handle overload that builds the aggregate, prepares synchronization commands and
 * adds both in one unit of work. The command with a supplied identity also rejects an identity
 * that already exists. Every rejection returns one event and writes nothing; success returns
 * MicroPlanejamentoCadastrado built from the new aggregate.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.MicroPlanejamentos.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoMicroPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.MicroPlanejamentos
{

    /// <summary>
    ///     Atende aos dois comandos de cadastro:
    ///     <see cref="CadastrarMicroPlanejamentoComIdentidade" />
    ///     <br />
    ///     <see cref="CadastrarMicroPlanejamento" />
    /// </summary>
    internal sealed class CasoUsoCadastrarMicroPlanejamento: CommandHandler<CadastrarMicroPlanejamento>, CommandHandler<CadastrarMicroPlanejamentoComIdentidade>
    {

        private readonly RepositorioMicroPlanejamento repositorioMicroPlanejamento;
        /// <summary>
        /// Consulted only to confirm that the parent planning named in the request exists.
        /// </summary>
        private readonly RepositorioPlanejamento repositorioPlanejamento;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarMicroPlanejamento(RepositorioMicroPlanejamento repositorioMicroPlanejamento, RepositorioPlanejamento repositorioPlanejamento, Sincronizador sincronizador, ProvedorComandosSincronizacaoMicroPlanejamento comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioMicroPlanejamento = repositorioMicroPlanejamento;
            this.repositorioPlanejamento = repositorioPlanejamento;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarMicroPlanejamento request, CancellationToken cancellationToken)
        {
            // Raw request values are wrapped into value objects first, so validation and creation
            // both work on the same typed data.
            var atributos = new Atributos(request.IdentidadePlanejamento, request.Nome, request.NomeCurto);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            // A non-null result is the single rejection event from PreValidacao; null means every
            // check passed.
            if (erros != null)
                return erros;

            // A new identity is requested from the repository only after validation succeeds, so
            // rejected requests never reach it.
            var identidade = await repositorioMicroPlanejamento.CriarNovaIdentidade(cancellationToken).NoSync();
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarMicroPlanejamentoComIdentidade request, CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadePlanejamento, request.Nome, request.NomeCurto);
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidade = new IdentidadeMicroPlanejamento(request.Identidade);
            // This runs after PreValidacao, so a request that also has a duplicate name or an
            // unknown planning reports that failure instead of MicroPlanejamentoJaExiste.
            var identidadeEncontrada = await repositorioMicroPlanejamento.Existe(identidade, cancellationToken).NoSync();
            if (identidadeEncontrada)
                return Resultado.Evento(new MicroPlanejamentoJaExiste(request.Identidade));

            // The request is passed where a CadastrarMicroPlanejamento is expected, so both
            // commands end in the same creation path.
            return await Handle(identidade, atributos, request, cancellationToken).NoSync();
        }

        /// <summary>
        /// Bundles the typed planning identity, name and optional short name, so both entry points
        /// validate and create from identical values.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly IdentidadePlanejamento Planejamento;
            public readonly NomeEntidade Nome;
            public readonly NomeCurtoEntidade NomeCurto;

            public Atributos(int planejamento, string nome, string nomeCurto)
            {
                Planejamento = new IdentidadePlanejamento(planejamento);
                Nome = new NomeEntidade(nome);
                // A null short name stays null to mark it as not supplied; validation and creation
                // then skip it.
                NomeCurto = nomeCurto is null ? null : new NomeCurtoEntidade(nomeCurto);
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and returns only the first failure: name uniqueness,
        /// then planning existence, then short-name uniqueness. For example, a duplicate name with
        /// an unknown planning yields only NomeMicroPlanejamentoJaExiste.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            // Validação da integridade dos atributos
            var nomeFoiEncontrado = await repositorioMicroPlanejamento.NomeExiste(atributos.Nome, cancellationToken).NoSync();
            if (nomeFoiEncontrado) return Resultado.Evento(new NomeMicroPlanejamentoJaExiste(atributos.Nome.Valor));

            var planejamentoFoiEncontrada = await repositorioPlanejamento.Existe(atributos.Planejamento, cancellationToken).NoSync();
            if (!planejamentoFoiEncontrada) return Resultado.Evento(new PlanejamentoNaoEncontrado(atributos.Planejamento.Valor));

            // Short-name uniqueness is queried only when a short name was supplied.
            if (atributos.NomeCurto != null)
            {
                var nomeCurtoEncontrado = await repositorioMicroPlanejamento.NomeCurtoExiste(atributos.NomeCurto, cancellationToken).NoSync();
                if (nomeCurtoEncontrado) return Resultado.Evento(new NomeCurtoMicroPlanejamentoJaExiste(atributos.NomeCurto.Valor));
            }

            return null;
        }

        /// <summary>
        /// Builds the aggregate, prepares synchronization and writes both in one unit of work;
        /// callers must already have run PreValidacao.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeMicroPlanejamento identidade, Atributos atributos, CadastrarMicroPlanejamento request, CancellationToken cancellationToken)
        {
            var microPlanejamento = new MicroPlanejamento(identidade, atributos.Planejamento, atributos.Nome);
            if (atributos.NomeCurto != null)
                microPlanejamento.AlterarNomeCurto(atributos.NomeCurto);

            // The identity value is passed separately because, for CadastrarMicroPlanejamento, it
            // was generated here and is not part of the request.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request, identidade.Valor), cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioMicroPlanejamento.Adicionar(microPlanejamento, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Adicionar and the synchronization save share unitOfWork.Context, and Commit
                // follows only after both finish, so the new aggregate and its synchronization
                // data are committed together.
                unitOfWork.Commit();
            }

            // Event values are read back from the aggregate; NomeCurto?.Valor yields null when no
            // short name was set.
            return Resultado.Evento(new MicroPlanejamentoCadastrado(microPlanejamento.Identidade.Valor, microPlanejamento.Planejamento.Valor, microPlanejamento.Nome.Valor, microPlanejamento.NomeCurto?.Valor));
        }

    }

}
