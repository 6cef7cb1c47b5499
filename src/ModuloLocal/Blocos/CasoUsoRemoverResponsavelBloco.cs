/*
 * Removes a person from a block's responsibles after confirming that both the block and the person
 * exist, each missing one answered by its own event. The Bloco aggregate decides whether anything
 * changes. If it reports no change, the handler returns no events and writes nothing. Otherwise
 * synchronization commands are prepared, and one unit of work saves the block and the
 * synchronization before committing. The handler then reports ResponsavelBlocoRemovido.
 */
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
using Solribex.Domain.Application.Messaging;
using Solribex.Domain.Model;
using Solribex.Dominio.Aplicacao;
using Solribex.Dominio.Modelo;

namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloLocal.Blocos
{
    internal sealed class CasoUsoRemoverResponsavelBloco
        : CommandHandler<RemoverResponsavelBloco>
    {
        private readonly RepositorioBloco repositorioBloco;
        private readonly RepositorioPessoa repositorioPessoa;

        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoBloco comandosSincronizacao;
        private readonly Domain.Application.UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoRemoverResponsavelBloco(RepositorioBloco repositorioBloco, RepositorioPessoa repositorioPessoa,
            Sincronizador sincronizador, ProvedorComandosSincronizacaoBloco comandosSincronizacao, Domain.Application.UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioBloco = repositorioBloco;
            this.repositorioPessoa = repositorioPessoa;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(RemoverResponsavelBloco request,
            CancellationToken cancellationToken)
        {
            // The block is looked up before the person, so when both are missing only
            // BlocoNaoEncontrado is returned.
            var bloco = await repositorioBloco.Restaurar(new IdentidadeBloco(request.Identidade), cancellationToken).NoSync();
            if (bloco == null)
                return Resultado.Evento(new BlocoNaoEncontrado(request.Identidade));

            var identidadePessoa = new IdentidadePessoa(request.IdentidadePessoa);
            var pessoaExiste = await repositorioPessoa.Existe(identidadePessoa, cancellationToken).NoSync();
            if (!pessoaExiste)
                return Resultado.Evento(new PessoaNaoEncontrada(request.IdentidadePessoa));

            // The aggregate's events are inspected here but never returned. The caller receives
            // either no events or the handler's own ResponsavelBlocoRemovido.
            var eventos = bloco.RemoverResponsavel(identidadePessoa);
            // A no-change result is treated as success with nothing to report, not as an error,
            // and no repository or synchronization write takes place.
            if(eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                return Resultado.NenhumEvento;


            var sincronizacao = await sincronizador
                                        .Inicializar(comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();

            using (Domain.Application.UnitOfWork unitOfWork = unitOfWorkFactory.Create(cancellationToken))
            {
                await unitOfWork.Begin().NoSync();

                // Salvar is used rather than Adicionar because the block was restored and already
                // exists. It shares the context with the synchronization save so both are
                // committed together.
                await repositorioBloco.Salvar(bloco, unitOfWork.Context).NoSync();

                await sincronizacao.Salvar(unitOfWork.Context).NoSync();
                unitOfWork.Commit();
            }
            return Resultado.Evento(new ResponsavelBlocoRemovido(request.Identidade, request.IdentidadePessoa));
        }
    }
}
