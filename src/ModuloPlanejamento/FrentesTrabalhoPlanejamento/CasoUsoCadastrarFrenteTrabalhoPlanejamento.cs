/*
 * Handles the CadastrarFrenteTrabalhoPlanejamento command by linking a FrenteTrabalho to a
 * Planejamento. The public Handle turns the two integer ids from the request into typed identities
 * through Atributos. PreValidacao then confirms that both referenced records exist and returns a
 * not-found event for the first one missing. When both exist, the private Handle creates the
 * aggregate, prepares synchronization commands from the request, and writes the aggregate and the
 * synchronization data in one unit of work before it commits. Each exit returns Resultado.Evento
 * built from a single event.
 */
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEmpresa.AgregadoFrenteTrabalho;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoFrenteTrabalhoPlanejamento;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPlanejamento.AgregadoPlanejamento;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEmpresa;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEmpresa.FrentesTrabalho.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.Planejamentos.Eventos;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloPlanejamento.FrentesTrabalhoPlanejamento
{
    /// <summary>
    /// Dependencies are injected and read-only; no state is kept between requests.
    /// </summary>
    internal sealed class CasoUsoCadastrarFrenteTrabalhoPlanejamento : 
        CommandHandler<Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.CadastrarFrenteTrabalhoPlanejamento>
    {
        readonly RepositorioFrenteTrabalhoPlanejamento repositorioFrenteTrabalhoPlanejamento;
        readonly RepositorioPlanejamento repositorioPlanejamento;
        readonly RepositorioFrenteTrabalho repositorioFrenteTrabalho;

        readonly Sincronizador sincronizador;
        readonly ProvedorComandosSincronizacaoFrenteTrabalhoPlanejamento comandosSincronizacao;
        readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarFrenteTrabalhoPlanejamento(
            RepositorioFrenteTrabalhoPlanejamento repositorioFrenteTrabalhoPlanejamento, 
            RepositorioPlanejamento repositorioPlanejamento, 
            RepositorioFrenteTrabalho repositorioFrenteTrabalho,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFrenteTrabalhoPlanejamento comandosSincronizacao,  
            UnitOfWorkFactory unitOfWorkFactory)
        {            
            this.repositorioFrenteTrabalhoPlanejamento = repositorioFrenteTrabalhoPlanejamento;
            this.repositorioPlanejamento = repositorioPlanejamento;
            this.repositorioFrenteTrabalho = repositorioFrenteTrabalho;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Public entry point that validates first and only then delegates to the private overload
        /// that writes.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(
            Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.CadastrarFrenteTrabalhoPlanejamento request, 
            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.IdentidadeFrenteTrabalho, request.IdentidadePlanejamento);

            // A non-null result from PreValidacao is already the error to return; null means
            // continue.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;

            // The composite identity is built only once both parts are confirmed to exist.
            var identidade = new IdentidadeFrenteTrabalhoPlanejamento(atributos.FrenteTrabalho, atributos.Planejamento);

            return await Handle(
                identidade,
                request,
                cancellationToken).NoSync();
        }

        /// <summary>
        /// Queries in order, FrenteTrabalho then Planejamento. When both are missing, only
        /// FrenteTrabalhoNaoEncontrada is returned and the second lookup is skipped.
        /// </summary>
        async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var frenteTrabalhoFoiEncontrada =
                await repositorioFrenteTrabalho.Existe(atributos.FrenteTrabalho, cancellationToken).NoSync();

            if (!frenteTrabalhoFoiEncontrada)
                return Resultado.Evento(new FrenteTrabalhoNaoEncontrada(atributos.FrenteTrabalho.Valor));

            var planejamentoFoiEncontrado =
                await repositorioPlanejamento.Existe(atributos.Planejamento, cancellationToken).NoSync();

            if (!planejamentoFoiEncontrado)
                return Resultado.Evento(new PlanejamentoNaoEncontrado(atributos.Planejamento.Valor));

            // Null signals that both records were found.
            return null;
        }

        /// <summary>
        /// Overload told apart by its IdentidadeFrenteTrabalhoPlanejamento parameter; it builds and
        /// persists the aggregate.
        /// </summary>
        async Task<IEnumerable<EventMessage>> Handle(
            IdentidadeFrenteTrabalhoPlanejamento identidade, 
            Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPlanejamento.FrentesTrabalhoPlanejamento.CadastrarFrenteTrabalhoPlanejamento request, 
            CancellationToken cancellationToken)
        {
            var frenteTrabalhoPlanejamento = new FrenteTrabalhoPlanejamento(identidade);

            // The synchronization is prepared from the request before the transaction begins, so
            // this awaited call is not part of it.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Adding the aggregate and saving the synchronization share unitOfWork.Context, so
                // they land in one transaction.
                await repositorioFrenteTrabalhoPlanejamento.Adicionar(frenteTrabalhoPlanejamento, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Reached only if both writes above completed without an exception.
                unitOfWork.Commit();
            }

            // The values come from the aggregate's identity, which holds the request's ids; for
            // example, ids 3 and 15 produce an event with 3 and 15.
            return Resultado.Evento(
                new FrenteTrabalhoPlanejamentoCadastrado(
                    frenteTrabalhoPlanejamento.Identidade.FrenteTrabalho.Valor,
                    frenteTrabalhoPlanejamento.Identidade.Planejamento.Valor));
        }

        /// <summary>
        /// Holds the converted identities so validation and the identity build work from the same
        /// values.
        /// </summary>
        readonly struct Atributos
        {
            public readonly IdentidadeFrenteTrabalho FrenteTrabalho;
            public readonly IdentidadePlanejamento Planejamento;

            public Atributos(int frota, int planejamento)
            {
                FrenteTrabalho = new IdentidadeFrenteTrabalho(frota);
                Planejamento = new IdentidadePlanejamento(planejamento);
            }
        }
    }
}
