/*
 * Renames an occupation event. It loads the aggregate, lets the aggregate decide whether the name
 * actually changes, rejects a name already in use, and then saves the aggregate together with its
 * synchronization commands in one unit of work. Each outcome is reported as a single event message
 * (not found, duplicate name, or renamed), while an unchanged name yields the no-event result.
 */
namespace Solribex.Capacidade.Dominio.Escritorio.CasosDeUso.ModuloEvento.EventosOcupacao
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao;
    using Solribex.Capacidade.Aplicacao.Escritorio.Mensagens.ModuloEvento.EventosOcupacao.Eventos;
    using Solribex.Capacidade.Dominio.Escritorio.Modelo.ModuloEvento.AgregadoEventoOcupacao;
    using Solribex.Capacidade.Dominio.Estrutura.Modelo.ModuloEvento;
    using Solribex.Domain.Application;
    using Solribex.Domain.Application.Messaging;
    using Solribex.Dominio.Aplicacao;
    using Solribex.Dominio.Modelo;

    internal sealed class CasoUsoAlterarNomeEventoOcupacao : CommandHandler<AlterarNomeEventoOcupacao>
    {
        private readonly RepositorioEventoOcupacao repositorioEventoOcupacao;
        private readonly Sincronizador sincronizador;
        private readonly ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao;
        private readonly UnitOfWorkFactory unitOfWorkFactory;

        public CasoUsoAlterarNomeEventoOcupacao(RepositorioEventoOcupacao repositorioEventoOcupacao, Sincronizador sincronizador, ProvedorComandosSincronizacaoEventoOcupacao comandosSincronizacao, UnitOfWorkFactory unitOfWorkFactory)
        {
            this.repositorioEventoOcupacao = repositorioEventoOcupacao;
            this.sincronizador = sincronizador;
            this.comandosSincronizacao = comandosSincronizacao;
            this.unitOfWorkFactory = unitOfWorkFactory;
        }

        public async Task<IEnumerable<EventMessage>> Handle(AlterarNomeEventoOcupacao request, CancellationToken cancellationToken)
        {
            var eventoOcupacao = await this.repositorioEventoOcupacao.Restaurar(new IdentidadeEventoOcupacao(request.Identidade), cancellationToken).NoSync();

            // A null from Restaurar means no aggregate has that identity, and this is reported as
            // an event rather than as an exception.
            if (eventoOcupacao == null)
                return Resultado.Evento(new EventoOcupacaoNaoEncontrado(request.Identidade));
            else
            {
                var novoNome = new NomeEntidade(request.NovoNome);

                var eventos = eventoOcupacao.AlterarNome(novoNome);

                // The no-change check comes before the duplicate-name lookup so that renaming an
                // event to its current name, which the repository already holds, ends quietly
                // instead of being reported as taken.
                if (eventos.ContainsAnyOfType<NenhumaAlteracaoFoiRealizada>())
                    return Resultado.NenhumEvento;
                else
                {
                    var nomeEncontrado = await this.repositorioEventoOcupacao.NomeExiste(novoNome, cancellationToken).NoSync();
                    // When the name is taken, the aggregate has already been changed in memory but
                    // is returned without being saved, so nothing is persisted.
                    if (nomeEncontrado) return Resultado.Evento(new NomeEventoOcupacaoJaExiste(novoNome.Valor));

                    // Synchronization commands are built from the request and initialized before
                    // the unit of work opens. They are then written through the same context as
                    // the aggregate, so both go out under the single Commit.
                    var sincronizacao = await this.sincronizador.Inicializar(this.comandosSincronizacao.CriarComandos(request), cancellationToken).NoSync();
                    using (var unitOfWork = this.unitOfWorkFactory.Create(cancellationToken))
                    {
                        await unitOfWork.Begin().NoSync();

                        await this.repositorioEventoOcupacao.Salvar(eventoOcupacao, unitOfWork.Context).NoSync();
                        await sincronizacao.Salvar(unitOfWork.Context).NoSync();

                        unitOfWork.Commit();
                    }

                    return Resultado.Evento(new NomeEventoOcupacaoAlterado(request.Identidade, request.NovoNome));
                }
            }
        }
    }
}
