/*
 * Handles three commands on controllers: registering one, renaming one and changing its number.
 * Each handler checks the request against the repositories and, on the first problem, returns a
 * single event describing it. When the checks pass, it asks the provider for the synchronization
 * commands for the request and has the Sincronizador initialize them. Only then does it open one
 * unit of work, persist the aggregate and the synchronization together, and commit. After the
 * commit it returns a single success event.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.Controladores.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoControlador;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoSecaoProdutoAplicacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.Controladores
{
    /// <summary>
    /// Registers a controller under an existing product application section. The name must not
    /// already be used by another controller.
    /// </summary>
    internal sealed class CasoUsoCadastrarControlador : CommandHandler<CadastrarControlador>
    {
        private readonly RepositorioControlador repositorioControlador;
        private readonly RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarControlador(RepositorioControlador repositorioControlador,
            RepositorioSecaoProdutoAplicacao repositorioSecaoProdutoAplicacao, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoControlador comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioControlador = repositorioControlador;
            this.repositorioSecaoProdutoAplicacao = repositorioSecaoProdutoAplicacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Runs its checks in a fixed order, and the first failure wins. The name uniqueness check
        /// comes first, then the section existence check. A new identity is requested only after
        /// both pass, so a rejected request never asks the repository for one.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(CadastrarControlador request,
            CancellationToken cancellationToken)
        {
            // Wraps the raw name and number in value objects once. The uniqueness check and the
            // Controlador constructor then receive the same instances.
            var atributos = new Atributos(request.Nome, request.NumeroControlador);

            // PreValidacao returns null when the name is free. A non-null result is already the
            // error event list and is returned unchanged.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();
            if (erros != null)
                return erros;

            var identidadeSecaoProdutoAplicacao = new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao);
            var secaoProdutoAplicacaoFoiEncontrada =
                await repositorioSecaoProdutoAplicacao.Existe(identidadeSecaoProdutoAplicacao, cancellationToken).NoSync();

            // The failure event carries the raw section id from the request, not the wrapped
            // identity.
            if (!secaoProdutoAplicacaoFoiEncontrada)
                return Resultado.Evento(
                    new Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.SecoesProdutoAplicacao.Eventos.SecaoProdutoAplicacaoNaoEncontrada(request.IdentidadeSecaoProdutoAplicacao));
                

            var identidade = await repositorioControlador.CriarNovaIdentidade(cancellationToken).NoSync();

            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns null to mean "valid", so callers must test for null rather than for an empty
        /// list. When the name is taken, it returns one NomeControladorJaExiste event built from
        /// the name's Valor.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            var nomeFoiEncontrado = await repositorioControlador.NomeExiste(atributos.Nome,
                cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(
                    new NomeControladorJaExiste(atributos.Nome.Valor));

            return null;
        }

        /// <summary>
        /// Builds the aggregate from the identity and value objects that the public Handle has
        /// already checked. It then writes the controller and its synchronization in the same unit
        /// of work, so both are committed by one Commit.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeControlador identidade, CadastrarControlador request,
            Atributos atributos, CancellationToken cancellationToken)
        {
            
            var controlador =
                      new Controlador(identidade, new IdentidadeSecaoProdutoAplicacao(request.IdentidadeSecaoProdutoAplicacao), atributos.Nome, atributos.NumeroControlador);

            // The synchronization is initialized before the unit of work is opened. Only its
            // Salvar call runs inside the transaction.
            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            // The using block disposes the unit of work on every path. If Adicionar or Salvar
            // throws, Commit is never reached.
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioControlador.Adicionar(controlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                // Commit is the last step inside the block and is called synchronously, after both
                // writes have been awaited.
                unitOfWork.Commit();
            }

            // The success event reads its values back from the constructed aggregate rather than
            // from the request.
            return Resultado.Evento(
                new ControladorCadastrado(controlador.Identidade.Valor, controlador.SecaoProdutoAplicacao.Valor, controlador.Nome.Valor, controlador.NumeroControlador.Valor));
        }

        /// <summary>
        /// Read-only pair of value objects built from the request's name and short controller
        /// number. It is private to this handler.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;
            public readonly NumeroControladorConfiguracao NumeroControlador;

            public Atributos(string nome, short numeroControlador)
            {
                Nome = new NomeEntidade(nome);
                NumeroControlador = new NumeroControladorConfiguracao(numeroControlador);
            }
        }
    }

    /// <summary>
    /// Renames an existing controller, keeping controller names unique.
    /// </summary>
    internal sealed class CasoUsoAlterarNomeControlador : CommandHandler<AlterarNomeControlador>
    {
        private readonly RepositorioControlador repositorioControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeControlador(RepositorioControlador repositorioControlador, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoControlador comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioControlador = repositorioControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Restores the controller first and reports ControladorNaoEncontrado if it is absent. The
        /// no-change test runs before NomeExiste, so a rename that the aggregate reports as
        /// unchanged returns no events instead of reaching the uniqueness check.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeControlador request, CancellationToken cancellationToken)
        {
            var controlador = await repositorioControlador.Restaurar(new IdentidadeControlador(request.Identidade), cancellationToken).NoSync();
            if (controlador == null)
                return Resultado.Evento(new ControladorNaoEncontrado(request.Identidade));

            var nomeEntidade = new NomeEntidade(request.NovoNome);
            // AlterarNome changes the in-memory aggregate before the uniqueness check. If the name
            // is then found taken, that change is simply never saved.
            var eventos = controlador.AlterarNome(nomeEntidade);
            // NenhumEvento is an empty result, not an error, so an unchanged name is treated as a
            // successful no-op.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The new name is checked only after the aggregate has accepted it as a real change.
            if (await repositorioControlador.NomeExiste(nomeEntidade, cancellationToken).NoSync())
                return Resultado.Evento(new NomeControladorJaExiste(nomeEntidade.Valor));

            var sincronizacao =
                await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioControlador.Salvar(controlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            
            // The event is built from the request's id and new name, not read back from the
            // aggregate.
            return Resultado.Evento(new NomeControladorAlterado(request.Identidade, request.NovoNome));
        }
    }

    /// <summary>
    /// Changes a controller's number. Unlike the name, the number is not checked for uniqueness
    /// here.
    /// </summary>
    internal sealed class CasoUsoAlterarNumeroControlador : CommandHandler<AlterarNumeroControlador>
    {
        private readonly RepositorioControlador repositorioControlador;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoControlador comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNumeroControlador(RepositorioControlador repositorioControlador, Sincronizador sincronizador,
            ProvedorComandosSincronizacaoControlador comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioControlador = repositorioControlador;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        /// <summary>
        /// Follows the same order as the rename handler: restore, apply the change on the
        /// aggregate, and return no events if nothing changed. Otherwise it initializes
        /// synchronization and saves both inside one unit of work.
        /// </summary>
        public async Task<IEnumerable<EventMessage>> Handle(AlterarNumeroControlador request, CancellationToken cancellationToken)
        {
            var controlador = await repositorioControlador.Restaurar(new IdentidadeControlador(request.Identidade), cancellationToken).NoSync();
            if (controlador == null)
                return Resultado.Evento(new ControladorNaoEncontrado(request.Identidade));

            var numeroControlador = new NumeroControladorConfiguracao(request.NovoNumeroControlador);
            // The aggregate decides whether the number really changed. Its events are inspected
            // only for NenhumaAlteracaoFoiRealizada.
            var eventos = controlador.AlterarNumeroControlador(numeroControlador);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            var sincronizacao =
               await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioControlador.Salvar(controlador, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }

            // Both values in the event come from the request, as in the rename handler.
            return Resultado.Evento(new NumeroControladorAlterado(request.Identidade, request.NovoNumeroControlador));
        }
    }
}
