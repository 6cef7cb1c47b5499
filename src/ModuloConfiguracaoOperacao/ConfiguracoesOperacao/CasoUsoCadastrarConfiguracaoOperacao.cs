/*
 * Handles a registration command for an operation configuration in two stages. The public Handle
 * builds the name value once in Atributos, rejects a name the repository already holds, rejects an
 * unknown referenced operation, and then asks the repository for a fresh identity. The private
 * Handle overload constructs the aggregate, prepares synchronization commands from the request,
 * and adds the aggregate and saves the synchronization in one unit of work. A new identity is
 * requested only after both checks pass.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloAtividade.Operacoes.Eventos;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloAtividade.AgregadoOperacao;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloAtividade;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ConfiguracoesOperacao
{
    internal sealed class CasoUsoCadastrarConfiguracaoOperacao : CommandHandler<CadastrarConfiguracaoOperacao>
    {
        private readonly RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao;
        private readonly RepositorioOperacao repositorioOperacao;

        private readonly Sincronizador sincronizador;

        private readonly ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoCadastrarConfiguracaoOperacao(
            RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao,
            RepositorioOperacao repositorioOperacao,
            Sincronizador sincronizador, ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioConfiguracaoOperacao = repositorioConfiguracaoOperacao;
            this.repositorioOperacao = repositorioOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(CadastrarConfiguracaoOperacao request,
                                                            CancellationToken cancellationToken)
        {
            var atributos = new Atributos(request.Nome);

            // PreValidacao uses null to mean the name is free, and any non-null result is returned
            // as-is. The name conflict is therefore checked before the operation lookup, and a
            // request that fails both checks gets only NomeConfiguracaoOperacaoJaExiste.
            var erros = await PreValidacao(atributos, cancellationToken).NoSync();

            if (erros != null)
                return erros;
            var identidadeOperacao = new IdentidadeOperacao(request.Operacao);
            // Only the operation's existence is checked; the operation aggregate is not loaded,
            // and the new configuration keeps just its identity.
            bool operacaoFoiEncontrada = await repositorioOperacao.Existe(identidadeOperacao, cancellationToken).NoSync();
            if (!operacaoFoiEncontrada)
                return Resultado.Evento(new OperacaoNaoEncontrada(request.Operacao));

            // The identity is allocated only on the success path, so rejected requests never
            // consume one.
            var identidade = await repositorioConfiguracaoOperacao.CriarNovaIdentidade(cancellationToken).NoSync();
            return await Handle(identidade, request, atributos, cancellationToken).NoSync();
        }

        /// <summary>
        /// Returns a one-event result when the name is taken and null otherwise. Callers must test
        /// for null rather than for an empty sequence.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> PreValidacao(Atributos atributos, CancellationToken cancellationToken)
        {
            bool nomeFoiEncontrado = await repositorioConfiguracaoOperacao.NomeExiste(atributos.Nome,
                                                                                      cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeConfiguracaoOperacaoJaExiste(atributos.Nome.Valor));
            return null;
        }

        /// <summary>
        /// Runs only after validation, with the identity already allocated. It takes the
        /// prevalidated Atributos, so the same NomeEntidade used in the duplicate check becomes the
        /// aggregate's name.
        /// </summary>
        private async Task<IEnumerable<EventMessage>> Handle(IdentidadeConfiguracaoOperacao identidade, CadastrarConfiguracaoOperacao request, Atributos atributos, CancellationToken cancellationToken)
        {
            var configuracaoOperacao = new ConfiguracaoOperacao(identidade,
                                                                new IdentidadeOperacao(request.Operacao),
                                                                atributos.Nome);
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                                cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                // The new aggregate goes through Adicionar and the synchronization through Salvar,
                // both on the same context ahead of the single Commit. If either throws, Commit is
                // not reached.
                await repositorioConfiguracaoOperacao.Adicionar(configuracaoOperacao, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The event is built from the aggregate's own identity, operation and name values
            // rather than from the request fields.
            return Resultado.Evento(new ConfiguracaoOperacaoCadastrada(configuracaoOperacao.Identidade.Valor, configuracaoOperacao.Operacao.Valor, configuracaoOperacao.Nome.Valor));
        }

        /// <summary>
        /// Holds the NomeEntidade derived from the request, so it is constructed once and shared by
        /// PreValidacao and aggregate construction. Being a readonly struct, it is copied when
        /// passed by value.
        /// </summary>
        private readonly struct Atributos
        {
            public readonly NomeEntidade Nome;

            public Atributos(string nome)
            {
                Nome = new NomeEntidade(nome);
            }
        }
    }
}
