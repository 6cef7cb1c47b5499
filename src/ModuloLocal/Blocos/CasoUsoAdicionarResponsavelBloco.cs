/*
 * Adds a person as responsible for a block. The handler loads the block and checks that both the
 * block and the person exist. It then asks the block aggregate to make the change and persists
 * only if the aggregate reports one. The block and the synchronization records built from the same
 * request are saved inside one unit of work. Each early exit returns a single failure event, or no
 * events, and writes nothing.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloLocal.Blocos.Eventos;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloPessoa.Pessoas.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloLocal.AgregadoBloco;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloPessoa.AgregadoPessoa;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloLocal;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;

    internal sealed class CasoUsoAdicionarResponsavelBloco : CommandHandler<AdicionarResponsavelBloco>
    {
        private readonly RepositorioBloco repositorioBloco;
        private readonly RepositorioPessoa repositorioPessoa;
        private readonly Sincronizador sincronizador;
        /// <summary>
        /// Turns the incoming request into synchronization commands, which are handed to
        /// sincronizador before any write starts.
        /// </summary>
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAdicionarResponsavelBloco(
            RepositorioBloco repositorioBloco,
            RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador,
            ProvedorComandosSincronizacaoBloco comandosSincronizacao,
            UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioBloco = repositorioBloco;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AdicionarResponsavelBloco request, CancellationToken cancellationToken)
        {
            // Restaurar yields null for an unknown identity, and that becomes a BlocoNaoEncontrado
            // event rather than an exception.
            var bloco = await this.repositorioBloco.Restaurar(new IdentidadeBloco(request.Identidade), cancellationToken).NoSync();

            if (bloco == null)
            {
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));
            }

            // The fully qualified name selects the IdentidadePessoa from the Estrutura model, the
            // type passed both to RepositorioPessoa.Existe and to the aggregate below.
            var identidadePessoa = new Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloPessoa.IdentidadePessoa(request.IdentidadePessoa);

            // validar se pessoa existe
            var pessoaExiste = await this.repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
            {
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));
            }

            // The aggregate applies the change in memory and returns its events; a
            // NenhumaAlteracaoFoiRealizada among them ends the call with no events, so a repeated
            // command writes nothing.
            var eventos = bloco.AdicionarResponsavel(identidadePessoa);
            if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
            {
                return Resultado.NenhumEvento;
            }

            // Synchronization is initialized outside the unit of work; only its Salvar below joins
            // the transaction.
            var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                await this.repositorioBloco.Salvar(bloco, unitOfWork.Context).NoSync();
                await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                // Commit is reached only after both saves finish, so an exception from either
                // leaves the using block without committing.
                unitOfWork.Commit();
            }

            // The success event echoes the raw identifiers from the request.
            return Resultado.Evento(new ResponsavelBlocoAdicionado(request.Identidade, request.IdentidadePessoa));
        }
    }
}
