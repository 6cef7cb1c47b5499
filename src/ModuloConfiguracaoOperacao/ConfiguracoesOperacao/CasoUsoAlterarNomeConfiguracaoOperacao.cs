/*
 * Handles a rename command for an operation configuration. It restores the aggregate by identity,
 * applies the new name and checks the repository for a name clash. It then prepares
 * synchronization commands built from the request and saves both the aggregate and the
 * synchronization inside one unit of work. A validation failure returns a single event before any
 * synchronization is prepared or any unit of work is opened.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao;
using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloConfiguracaoOperacao.ConfiguracoesOperacao.Eventos;
using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloConfiguracaoOperacao.AgregadoConfiguracaoOperacao;
using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloConfiguracaoOperacao;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;
using Solribex.Domain.Application;
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloConfiguracaoOperacao.ConfiguracoesOperacao
{
    internal sealed class CasoUsoAlterarNomeConfiguracaoOperacao : CommandHandler<AlterarNomeConfiguracaoOperacao>
    {
        private readonly RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao;

        private readonly Sincronizador sincronizador;

        private readonly ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao;

        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeConfiguracaoOperacao(RepositorioConfiguracaoOperacao repositorioConfiguracaoOperacao,
                                                      Sincronizador sincronizador,
                                                      ProvedorComandosSincronizacaoConfiguracaoOperacao comandosSincronizacao,
                                                      UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioConfiguracaoOperacao = repositorioConfiguracaoOperacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeConfiguracaoOperacao request,
                                                            CancellationToken cancellationToken)
        {
            var configuracaoOperacao =
                await repositorioConfiguracaoOperacao.Restaurar(new IdentidadeConfiguracaoOperacao(request.Identidade),
                                                                cancellationToken).NoSync();
            // A null aggregate means the identity is unknown, and the handler stops before
            // applying any name.
            if (configuracaoOperacao == null)
                return Resultado.Evento(new ConfiguracaoOperacaoNaoEncontrada(request.Identidade));

            NomeEntidade nomeEntidade = new NomeEntidade(request.NovoNome);
            var eventos = configuracaoOperacao.AlterarNome(nomeEntidade);
            // Renaming to the current name yields NenhumaAlteracaoFoiRealizada, so the handler
            // returns Resultado.NenhumEvento before it queries names or prepares synchronization.
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;

            // The clash check runs against the NomeEntidade already applied in memory. On a clash
            // the modified aggregate is discarded unsaved.
            bool nomeFoiEncontrado = await repositorioConfiguracaoOperacao.NomeExiste(nomeEntidade,
                                                                                      cancellationToken).NoSync();
            if (nomeFoiEncontrado)
                return Resultado.Evento(new NomeConfiguracaoOperacaoJaExiste(nomeEntidade.Valor));

            // Synchronization is prepared only after every check passes and before the unit of
            // work is created. CriarComandos receives the whole request rather than the aggregate.
            var sincronizacao = await sincronizador.Inicializar(comandosSincronizacao.CriarComandos(request),
                                                                cancellationToken).NoSync();
            using (var unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();
                await repositorioConfiguracaoOperacao.Salvar(configuracaoOperacao, unitOfWork.Context).NoSync();
                // The synchronization is saved through the same context as the aggregate, which
                // ties both writes to the single Commit that follows. If either write throws,
                // Commit is not reached.
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            // The success event carries request.NovoNome as received, while the clash event above
            // uses nomeEntidade.Valor.
            return Resultado.Evento(new NomeConfiguracaoOperacaoAlterado(request.Identidade, request.NovoNome));
        }
    }
}
