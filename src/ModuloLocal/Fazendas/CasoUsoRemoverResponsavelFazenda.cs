/*
 * Removes a person from the responsibles of a fazenda. The handler loads the fazenda and checks
 * that it and the person exist, returning a failure event for either. It asks the aggregate to
 * remove the person and writes nothing when the aggregate reports no change. Otherwise it saves
 * the fazenda and the synchronization records built from the request in one unit of work and
 * reports ResponsavelFazendaRemovido.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Fazendas
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Fazendas.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoFazenda;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;

    internal sealed class CasoUsoRemoverResponsavelFazenda : CommandHandler<RemoverResponsavelFazenda>
    {
        private readonly RepositorioFazenda repositorioFazenda;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        /// <summary>
        /// Builds the fazenda-specific synchronization commands from the request; these are used
        /// only after all checks pass.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoFazenda comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelFazenda(
            RepositorioFazenda repositorioFazenda,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoFazenda comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioFazenda = repositorioFazenda;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelFazenda request, CancellationToken cancellationToken)
        {
            // Restaurar yields null for an unknown identity, which is answered with
            // FazendaNaoEncontrada and no writes.
            var fazenda = await this.repositorioFazenda.Restaurar(new IdentidadeFazenda(request.Identidade), cancellationToken).NoSync();

            if (fazenda == null)
            {
                return Resultado.Evento(new FazendaNaoEncontrada(request.Identidade));
            }

            // The fully qualified name selects the Estrutura model's IdentidadePessoa, the type
            // used both for the existence check and for the aggregate call.
            var identidadePessoa = new Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa.IdentidadePessoa(request.IdentidadePessoa);

            // The person must exist before the aggregate is touched; otherwise PessoaNaoEncontrada
            // is returned and the fazenda is left as loaded.
            var pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
            {
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            }

            // A NenhumaAlteracaoFoiRealizada among the aggregate's events ends the call with no
            // events, skipping synchronization and saving.
            var eventos = fazenda.RemoverResponsavel(identidadePessoa);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // Synchronization is initialized before the unit of work opens; only its Salvar takes
            // part in the transaction.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // The fazenda and the synchronization records share unitOfWork.Context, and Commit
                // is not reached if either save throws.
                await this.repositorioFazenda.Salvar(fazenda, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                unitOfWork.Commit();
            }

            // The success event echoes the raw identifiers from the request.
            return Resultado.Evento(new ResponsavelFazendaRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
